/*
 * Stand-in for WebMatrix.WebData.WebSecurity, the Web Pages sign-in library, which is not served
 * here. It holds only the members the helpers call, on ASP.NET forms authentication of the
 * current request.
 */
namespace WebMatrix.WebData
{
    using System.Web;
    using System.Web.Security;

    public static class WebSecurity
    {
        public static bool IsAuthenticated
        {
            get { return HttpContext.Current.Request.IsAuthenticated; }
        }

        public static string CurrentUserName
        {
            get { return IsAuthenticated ? HttpContext.Current.User.Identity.Name : string.Empty; }
        }

        public static void Logout()
        {
            FormsAuthentication.SignOut();
        }
    }
}
