/*
 * Renders the admin product listing as one HTML fragment. Admin.MyGrid opens a database connection
 * from the ConString application setting, reads every row of the product table and passes the rows
 * to MyHelpers.MyGrid. That output sits inside a div centred at 395 pixels wide, which is itself
 * inside an outer div. The markup is built in memory and returned as an HtmlString, so the caller
 * decides where it goes.
 */
namespace ASP
{
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Runtime;
    using System.Security;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.ServiceModel;
    using System.ServiceModel.Security;
    using System.Web;
    using System.Web.Configuration;
    using System.Web.Helpers;
    using System.Web.Http;
    using System.Web.Http.Batch;
    using System.Web.Http.Controllers;
    using System.Web.Http.Dependencies;
    using System.Web.Http.Description;
    using System.Web.Http.Filters;
    using System.Web.Http.Hosting;
    using System.Web.Http.Metadata;
    using System.Web.Http.Metadata.Providers;
    using System.Web.Http.ModelBinding;
    using System.Web.Http.OData;
    using System.Web.Http.OData.Batch;
    using System.Web.Http.OData.Builder;
    using System.Web.Http.OData.Extensions;
    using System.Web.Http.OData.Formatter;
    using System.Web.Http.OData.Formatter.Deserialization;
    using System.Web.Http.OData.Formatter.Serialization;
    using System.Web.Http.OData.Query;
    using System.Web.Http.OData.Query.Expressions;
    using System.Web.Http.Results;
    using System.Web.Http.Routing;
    using System.Web.Http.SelfHost;
    using System.Web.Http.SelfHost.Channels;
    using System.Web.Http.Services;
    using System.Web.Http.Tracing;
    using System.Web.Http.Validation;
    using System.Web.Http.Validation.Providers;
    using System.Web.Http.Validation.Validators;
    using System.Web.Http.WebHost;
    using System.Web.Http.WebHost.Routing;
    using WebMatrix.Data;
    using WebMatrix.WebData;


    public partial class Admin : System.Web.WebPages.HelperPage
    {
        public Admin()
        {
        }

        /// <summary>
        /// A static property that reads the application instance from
        /// the current helper context, so it has a value only while a request is being handled.
        /// </summary>
        protected static new System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return System.Web.WebPages.HelperPage.Context.ApplicationInstance;
            }
        }

        public HtmlString MyGrid(bool alterColor=false)
        {
            // The markup goes to an in-memory writer instead of the response, which lets the
            // method return the finished string.
            System.Web.UI.HtmlTextWriter writer = new System.Web.UI.HtmlTextWriter(new System.IO.StringWriter());
            System.Web.WebPages.HelperPage.WriteLiteralTo(writer, "<div>\r\n    ");

            System.Web.WebPages.HelperPage.WriteLiteralTo(writer, "<div");

            System.Web.WebPages.HelperPage.WriteLiteralTo(writer, " style=\"margin: 0 auto; width: 395px;\"");

            System.Web.WebPages.HelperPage.WriteLiteralTo(writer, ">\r\n");

            System.Web.WebPages.HelperPage.WriteLiteralTo(writer, "    ");

            // The connection string is looked up by name on every call, and the query has no
            // filter or paging, so every product row reaches the grid.
            using (var db = Database.OpenConnectionString(System.Configuration.ConfigurationManager.AppSettings.Get("ConString")))
            {
                System.Web.WebPages.HelperPage.WriteTo(writer, MyHelpers.MyGrid(db.Query("select * from product")));
            }


            System.Web.WebPages.HelperPage.WriteLiteralTo(writer, "\r\n");

            System.Web.WebPages.HelperPage.WriteLiteralTo(writer, "</div>\r\n");

            System.Web.WebPages.HelperPage.WriteLiteralTo(writer, "</div>");

            // InnerWriter is the StringWriter created above. Wrapping its text in HtmlString keeps
            // Razor from encoding the markup a second time when a page outputs it.
            return new HtmlString(writer.InnerWriter.ToString());
        }
    }
}
