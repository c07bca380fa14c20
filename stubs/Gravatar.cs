/*
 * Stand-in for Microsoft.Web.Helpers.Gravatar, which is not served here. GetHtml writes the img
 * of the address's Gravatar image URL; nothing is fetched.
 */
namespace Microsoft.Web.Helpers
{
    using System;
    using System.Web;
    using System.Web.Helpers;

    public static class Gravatar
    {
        public static IHtmlString GetHtml(string email, int imageSize = 80, string defaultImage = null)
        {
            string hash = Crypto.Hash((email ?? string.Empty).Trim().ToLowerInvariant(), "md5").ToLowerInvariant();

            string url = "http://www.gravatar.com/avatar/" + hash + "?s=" + imageSize;
            if (!String.IsNullOrEmpty(defaultImage))
            {
                url += "&d=" + HttpUtility.UrlEncode(defaultImage);
            }

            return new HtmlString("<img src=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" alt=\"gravatar\" />");
        }
    }
}
