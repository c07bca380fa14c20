/*
 * Builds a product card for the shop's listing pages and provides factories for the helper types.
 * ProductsInfo.productInfo returns a HelperResult that, once rendered, writes a span4 column
 * holding a thumbnail. The thumbnail shows the product image from Products.ShowProductImage, then
 * the name, description and price, and a button linking to the product's details page.
 * FastObjectFactory_app_code in the __ASP namespace has parameterless static methods that each
 * construct one of ASP.ProductsInfo, ASP.Validation, ASP.Admin, ASP.MembershipHelpers or
 * ASP.Products.
 */
namespace ASP
{
    using System;
    using System.IO;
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


    /// <summary>
    /// Keeps no state of its own; its helper is static and works only from its arguments.
    /// </summary>
    public class ProductsInfo : System.Web.WebPages.HelperPage
    {
        /// <summary>
        /// Nothing is written when this method is called. The lambda runs only when the
        /// HelperResult is rendered, into whatever writer the page supplies. For example,
        /// productInfo(7, "Mug", "Blue mug", 12) renders a card headed Mug with "Price:12 $" and a
        /// link to ProductDetails/7.
        /// </summary>
        public static System.Web.WebPages.HelperResult productInfo(int ProdId, string name, string desc, int price)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {


                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, "\t<div");

                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, " class=\"span4\"");

                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, ">\n\t\t<div");

                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, " class=\"thumbnail\"");

                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, ">\n");

                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, "\t       ");

                // The image helper takes the id as text, so ProdId is converted here. Its output
                // is written through WriteTo like the other values.
                System.Web.WebPages.HelperPage.WriteTo(__razor_helper_writer, Products.ShowProductImage(ProdId.ToString()));


                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, "\n\n\t\t <div");

                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, " class=\"caption\"");

                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, ">\n\t\t   <h5 >");

                // WriteTo HTML-encodes values that are not already HTML strings, so any markup in
                // a product name or description shows as text instead of changing the card.
                System.Web.WebPages.HelperPage.WriteTo(__razor_helper_writer, name);

                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, "</h5>\n\t\t   <p>");

                System.Web.WebPages.HelperPage.WriteTo(__razor_helper_writer, desc);

                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, "</p>\n             <p>Price:");

                // Price is an int, so it prints as a whole number right after "Price:" and before
                // " $". A price of 12 gives "Price:12 $".
                System.Web.WebPages.HelperPage.WriteTo(__razor_helper_writer, price);

                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, " $</p>\n\t\t    \n             <p><a");

                // The href is built from two parts. Href resolves the app-relative
                // ~/ProductDetails/ path against the application root, and ProdId is appended
                // straight after it. With the site at the root and ProdId 7, the link becomes
                // /ProductDetails/7.
                System.Web.WebPages.HelperPage.WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 295), Tuple.Create("\"", 326)
                
                , Tuple.Create(Tuple.Create("", 302), Tuple.Create<System.Object, System.Int32>(System.Web.WebPages.HelperPage.Href("~/ProductDetails/")
                
                , 302), false)
                , Tuple.Create(Tuple.Create("", 319), Tuple.Create<System.Object, System.Int32>(ProdId
                
                , 319), false)
                );

                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-primary\"");

                // Closes the link, paragraph, caption, thumbnail and column elements opened above,
                // innermost first, so each card is a self-contained block.
                System.Web.WebPages.HelperPage.WriteLiteralTo(__razor_helper_writer, ">\n                        More Details\n                    </a>\n             </p>\n\t\t </div>\n\t\t</div>\n\t</div>            \r\n");

            });

        }

        public ProductsInfo()
        {
        }

        /// <summary>
        /// A static property that reads the application instance from
        /// the current helper context.
        /// </summary>
        protected static new System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return System.Web.WebPages.HelperPage.Context.ApplicationInstance;
            }
        }
    }
}

namespace __ASP
{
    using System;
    using System.IO;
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

    /// <summary>
    /// Its only constructor is private, so the class is used only through its static methods. Each
    /// of them returns a new instance on every call, with nothing cached or shared between calls.
    /// </summary>
    internal class FastObjectFactory_app_code
    {
        FastObjectFactory_app_code()
        {
        }

        static object Create_ASP_ProductsInfo()
        {
            return new ASP.ProductsInfo();
        }

        static object Create_ASP_Validation()
        {
            return new ASP.Validation();
        }

        static object Create_ASP_Admin()
        {
            return new ASP.Admin();
        }

        static object Create_ASP_MembershipHelpers()
        {
            return new ASP.MembershipHelpers();
        }

        static object Create_ASP_Products()
        {
            return new ASP.Products();
        }
    }
}
