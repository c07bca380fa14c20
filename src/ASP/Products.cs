using System.Dynamic;
using System;
using WebMatrix.Data;
using System.Web.WebPages.Html;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// A set of helpers to work with Product functions
/// </summary>

namespace ASP
{
    public class Products : System.Web.WebPages.HelperPage
    {

        ///<summary>A method to return the name of a product based on the product id</summary>
        ///<returns>The name of the product as a string</returns>
        public static string GetProductNameFromId(int productID)
        {
            using (var db = Database.Open("EShop"))
            {
                var sql = "SELECT Prod_Name FROM tbl_Products WHERE Prod_Id = @0";
                var product = db.QuerySingle(sql, productID);
                return product == null ? null : product.Prod_Name;
            }
        }


        ///<summary>A method to create a drop down list of products using the name of the drop down list and the currently selected value</summary>
        ///<returns>Generates the Razor helper code</returns>
        public static System.Web.WebPages.HelperResult ProductsDropDownList(string name, string selectedValue)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer =>
            {

                List<SelectListItem> items = new List<SelectListItem>();

                using (var db = Database.Open("EShop"))
                {
                    var sql = "SELECT Prod_Id, Prod_Name FROM tbl_Products ORDER BY Prod_Name";
                    var products = db.Query(sql);

                    items.Add(new SelectListItem() { Value = "0", Text = "Not selected..." });

                    foreach (var product in products)
                    {
                        items.Add(new SelectListItem()
                        {
                            Value = product.Prod_Id.ToString(),
                            Text = product.Prod_Name
                        });
                    }
                }

                WriteTo(__razor_helper_writer, Html.DropDownList(name, null, items, selectedValue, null));
             });
        }




        ///<summary>A method to create a drop down list of categories using the name of the drop down list and the currently selected value</summary>
        ///<returns>Generates the Razor helper code</returns>
        public static System.Web.WebPages.HelperResult CategoriesDropDownList(string name, string selectedValue)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer =>
            {
                List<SelectListItem> items = new List<SelectListItem>();

                using (var db = Database.Open("EShop"))
                {
                    var sql = "SELECT Cat_Id, Cat_Name FROM tbl_Categories ORDER BY Cat_Name";
                    var categories = db.Query(sql);

                    foreach (var category in categories)
                    {
                        items.Add(new SelectListItem() { Value = category.Cat_Id.ToString(), Text = category.Cat_Name});
                    }
                }

                WriteTo(__razor_helper_writer, Html.DropDownList(name, null, items, selectedValue, null));
            });
        }




        ///<summary>A method to display the large image of a given product using the product id</summary>
        ///<returns>Generates the Razor helper code, if image is found, display. Otherwise display noImage as default.</returns>
        public static System.Web.WebPages.HelperResult ShowProductImage(string productId)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer =>
            {
                var imagePath = "~/ProductImages/" + productId + ".png";

                if (!File.Exists(System.Web.WebPages.HelperPage.Server.MapPath(imagePath)))
                {
                    imagePath = "~/ProductImages/noImage.png";
                }


                WriteLiteralTo(__razor_helper_writer, "    <img");

                WriteAttributeTo(__razor_helper_writer, "src", Tuple.Create(" src=\"", 1759), Tuple.Create("\"", 1781)
            
                , Tuple.Create(Tuple.Create("", 1765), Tuple.Create<System.Object, System.Int32>(Href(imagePath)
            , 1765), false)
);

                WriteLiteralTo(__razor_helper_writer, " alt=\"Product Image\"");

                WriteLiteralTo(__razor_helper_writer, "/>\n");

            });
        }



        ///<summary>A method to display the thumbnail image of a given product using the product id</summary>
        ///<returns>Generates the Razor helper code, if thumbnail is found, display. Otherwise display noImage as default.</returns>
        public static System.Web.WebPages.HelperResult ShowProductThumbnail(string productId)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer =>
            {
                var imagePath = "~/ProductImages/" + productId + "_thumb.png";

                if (!File.Exists(Server.MapPath(imagePath)))
                {
                    imagePath = "~/ProductImages/noThumb.png";
                }


                WriteLiteralTo(__razor_helper_writer, "    <img");

                WriteAttributeTo(__razor_helper_writer, "src", Tuple.Create(" src=\"", 2045), Tuple.Create("\"", 2067)
            
                , Tuple.Create(Tuple.Create("", 2051), Tuple.Create<System.Object, System.Int32>(Href(imagePath)
            , 2051), false)
);

                WriteLiteralTo(__razor_helper_writer, " alt=\"Product Image\"");

                WriteLiteralTo(__razor_helper_writer, "/>\n");
            });
        }


    }
}
