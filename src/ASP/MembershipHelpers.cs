/*
 * Renders the account bar as an HTML fragment: the lambda inside a HelperResult writes literal
 * markup and encoded values to the supplied writer when the result is rendered. It reads the
 * session entry "cart", which must hold a Cart, to count items, then branches on
 * WebSecurity.IsAuthenticated. Signed-in users get a Gravatar picture, a name link to the
 * change-password page, the cart link, a logout link and, for the Admin role, an admin link.
 * Anonymous visitors get login, cart and register links instead.
 */
using System.Dynamic;
using System;
using WebMatrix.Data;
using WebMatrix.WebData;
using Microsoft.Web.Helpers;
using System.Web.WebPages.Html;

/// <summary>
/// Summary description for MembershipHelpers
/// </summary>
namespace ASP
{
    public partial class MembershipHelpers : System.Web.WebPages.HelperPage
    {
        public static System.Web.WebPages.HelperResult AccountSummary()
        {
            // The body runs only when the HelperResult is written, not when AccountSummary is
            // called, so session and authentication state are read at render time.
            return new System.Web.WebPages.HelperResult(__razor_helper_writer =>
            {

                // Stays 0 when the session holds no cart, so a new visitor sees "Cart - 0
                // item(s)".
                int ItemsInTheCart = 0;
                if (Session["cart"] != null)
                {
                    // The cast assumes the "cart" entry is a Cart; any other stored type throws
                    // InvalidCastException. Each AddItem call adds one entry, so adding the same
                    // product twice gives a count of 2.
                    ItemsInTheCart = ((Cart)Session["cart"]).Items.Count;
                }

                if (WebSecurity.IsAuthenticated)
                {
            
                WriteLiteralTo(__razor_helper_writer, "        ");

                WriteLiteralTo(__razor_helper_writer, "\n");

                WriteLiteralTo(__razor_helper_writer, "            ");

                // The current user name goes where Gravatar expects an email address; 24 sets the
                // image size in pixels and "mm" picks the fallback picture when none is
                // registered.
                WriteTo(__razor_helper_writer, Gravatar.GetHtml(WebSecurity.CurrentUserName, imageSize: 24, defaultImage: "mm"));

                WriteLiteralTo(__razor_helper_writer, "\n        \n");

                WriteLiteralTo(__razor_helper_writer, "            Welcome <a");

                // Href resolves the app-relative "~/" path against the application root, so the
                // link stays valid when the site runs under a virtual directory.
                WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 420), Tuple.Create("\"", 460)
            
                , Tuple.Create(Tuple.Create("", 427), Tuple.Create<System.Object, System.Int32>(Href("~/Account/ChangePassword")
            , 427), false)
);

                WriteLiteralTo(__razor_helper_writer, ">\n");

                WriteLiteralTo(__razor_helper_writer, "                        ");

                // WriteTo HTML-encodes the user name, unlike WriteLiteralTo, which writes its text
                // unchanged.
                WriteTo(__razor_helper_writer, WebSecurity.CurrentUserName);

                WriteLiteralTo(__razor_helper_writer, "\n");

                WriteLiteralTo(__razor_helper_writer, "                    </a> | \n            <a");

                WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 558), Tuple.Create("\"", 580)
            
                , Tuple.Create(Tuple.Create("", 565), Tuple.Create<System.Object, System.Int32>(Href("~/Cart")
            , 565), false)
);

                WriteLiteralTo(__razor_helper_writer, ">Cart - ");

                // The item count comes from the session cart read above, so both branches show the
                // same number.
                WriteTo(__razor_helper_writer, ItemsInTheCart);

                WriteLiteralTo(__razor_helper_writer, " item(s)</a> | \n");

                WriteLiteralTo(__razor_helper_writer, "\n");

                WriteLiteralTo(__razor_helper_writer, "            <a");

                WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 633), Tuple.Create("\"", 665)
            
                , Tuple.Create(Tuple.Create("", 640), Tuple.Create<System.Object, System.Int32>(Href("~/Account/Logout")
            , 640), false)
);

                WriteLiteralTo(__razor_helper_writer, ">Logout</a>\n");

                // Only members of the "Admin" role get this extra link, which continues the
                // pipe-separated list after Logout.
                if (System.Web.Security.Roles.IsUserInRole(WebSecurity.CurrentUserName, "Admin"))
                {
                
                WriteLiteralTo(__razor_helper_writer, "                ");

                WriteLiteralTo(__razor_helper_writer, "\n");

                WriteLiteralTo(__razor_helper_writer, "                    | <a");

                WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 814), Tuple.Create("\"", 845)
                
                , Tuple.Create(Tuple.Create("", 821), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/Default")
                , 821), false)
);

                WriteLiteralTo(__razor_helper_writer, ">Admin</a>\n                ");

                WriteLiteralTo(__razor_helper_writer, "   \n");

                }
                
                WriteLiteralTo(__razor_helper_writer, "        ");

                WriteLiteralTo(__razor_helper_writer, "\n");

                    
                }
                else
                {
            
                // Anonymous branch: the cart link and count match the signed-in branch, but Login
                // and Register replace the user, Logout and Admin links.
                WriteLiteralTo(__razor_helper_writer, "        ");

                WriteLiteralTo(__razor_helper_writer, "\n");

                WriteLiteralTo(__razor_helper_writer, "            <a");

                WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 956), Tuple.Create("\"", 987)
            
                , Tuple.Create(Tuple.Create("", 963), Tuple.Create<System.Object, System.Int32>(Href("~/Account/Login")
            , 963), false)
);

                WriteLiteralTo(__razor_helper_writer, ">Login</a> |\n            <a");

                WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 1015), Tuple.Create("\"", 1037)
            
                , Tuple.Create(Tuple.Create("", 1022), Tuple.Create<System.Object, System.Int32>(Href("~/Cart")
            , 1022), false)
);

                WriteLiteralTo(__razor_helper_writer, ">Cart - ");

                WriteTo(__razor_helper_writer, ItemsInTheCart);

                WriteLiteralTo(__razor_helper_writer, " item(s)</a> | \n");

                WriteLiteralTo(__razor_helper_writer, "\n");

                WriteLiteralTo(__razor_helper_writer, "            <a");

                // Register is the last link; no Gravatar or user name appears for anonymous
                // visitors.
                WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 1090), Tuple.Create("\"", 1124)
            
                , Tuple.Create(Tuple.Create("", 1097), Tuple.Create<System.Object, System.Int32>(Href("~/Account/Register")
            , 1097), false)
);

                WriteLiteralTo(__razor_helper_writer, ">Register</a>\n");

                WriteLiteralTo(__razor_helper_writer, "        ");

                WriteLiteralTo(__razor_helper_writer, "\n");

                }
            });
        }
        
    }
}
