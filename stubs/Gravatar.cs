/*
 * Stand-in for Microsoft.Web.Helpers.Gravatar, which is not served here. GetHtml writes the img
 * of the address's Gravatar image URL; nothing is fetched.
 */
namespace Microsoft.Web.Helpers
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;

    public static class Gravatar
    {
        public static IHtmlString GetHtml(string email, int imageSize = 80, string defaultImage = null)
        {
            StringBuilder hash = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes((email ?? string.Empty).Trim().ToLowerInvariant())))
                {
                    hash.Append(b.ToString("x2"));
                }
            }

            string url = "http://www.gravatar.com/avatar/" + hash + "?s=" + imageSize;
            if (!String.IsNullOrEmpty(defaultImage))
            {
                url += "&d=" + HttpUtility.UrlEncode(defaultImage);
            }

            return new HtmlString("<img src=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" alt=\"gravatar\" />");
        }
    }
}
