using System.Linq;
using WebMatrix.Data;

namespace ASP
{
    /// <summary>
    /// Description for Admin
    /// </summary>
    public partial class Admin : System.Web.WebPages.HelperPage
    {

        ///<summary>A method to check whether a category with a supplied title already exists</summary>
        ///<returns>True if a category with this title already exists; otherwise false</returns>
        public static bool CategoryExists(string categoryTitle)
        {
            using (var db = Database.Open("SydeVanData"))
            {
                var sql = "SELECT categoryID FROM Categories WHERE categoryTitle = @0";
                return db.Query(sql, categoryTitle).Count() > 0;
            }
        }

        ///<summary>A method to check whether a category contains any products</summary>
        ///<returns>True if the category contains no products; otherwise false</returns>
        public static bool CategoryIsEmpty(string categoryId)
        {
            using (var db = Database.Open("SydeVanData"))
            {
                var sql = "SELECT ProductID FROM Products WHERE category = @0";
                return db.Query(sql, categoryId).Count() == 0;
            }
        }

    }
}
