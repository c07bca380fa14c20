using System.Collections.Generic;
using System.Web.Helpers;

namespace ASP
{
    /// <summary>
    /// Helpers shared by the site's pages
    /// </summary>
    public class MyHelpers : System.Web.WebPages.HelperPage
    {
        ///<summary>A method to render rows as a grid whose columns are taken from the rows</summary>
        ///<returns>Generates the Razor helper code</returns>
        public static System.Web.WebPages.HelperResult MyGrid(IEnumerable<dynamic> rows)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer =>
            {
                var grid = new WebGrid(rows);

                WriteTo(__razor_helper_writer, grid.GetHtml());
            });
        }
    }
}
