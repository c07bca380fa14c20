/*
 * Wraps WebSecurity and Roles for pages that need sign-in checks. IsAuthenticated guards a page by
 * sending anonymous visitors to a sign-in page. IsUserAuthenticated and IsInRole only report
 * state, and LogOff signs the user out and returns them to the site root. The two redirecting
 * methods end the response, so code in the calling page after them does not run.
 */
namespace ASP
{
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
    using System.Web.Security;
    using WebMatrix.Data;
    using WebMatrix.WebData;


    public partial class MembershipHelpers : System.Web.WebPages.HelperPage
    {
        public MembershipHelpers()
        {
        }

        protected static new System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return System.Web.WebPages.HelperPage.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// Anonymous visitors are sent to redirectPage with their current path in the redirect
        /// query parameter, so a visitor on /Orders/Edit goes to ~/Signin/?redirect=/Orders/Edit.
        /// AbsolutePath drops the original query string, and signed-in users pass through with no
        /// effect.
        /// </summary>
        public void IsAuthenticated(string redirectPage="~/Signin/", bool redirectBack=false)
        {
            if (WebSecurity.IsAuthenticated == false)
            {
                System.Web.HttpContext.Current.Response.Redirect(redirectPage + "?redirect=" + System.Web.HttpContext.Current.Request.Url.AbsolutePath);
                System.Web.HttpContext.Current.Response.Flush();
                System.Web.HttpContext.Current.Response.End();
            }

        }

        /// <summary>
        /// Reports the current request's sign-in state without redirecting, for pages that show
        /// different content instead of blocking anonymous visitors.
        /// </summary>
        public bool IsUserAuthenticated()
        {
            if (WebSecurity.IsAuthenticated)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks the role against the current user through the configured role provider and
        /// returns the result unchanged.
        /// </summary>
        public bool IsInRole(string role)
        {
            if (Roles.IsUserInRole(role))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Logout runs before the redirect because the redirect ends the request, so nothing placed
        /// after it would execute.
        /// </summary>
        public void LogOff()
        {
            WebSecurity.Logout();
            System.Web.HttpContext.Current.Response.Redirect("~/");
            System.Web.HttpContext.Current.Response.Flush();
            System.Web.HttpContext.Current.Response.End();
        }
    }
}
