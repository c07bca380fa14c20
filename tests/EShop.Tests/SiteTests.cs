/*
 * Checks each helper through HTTP requests to the shared served site, either via real pages or via
 * the Test/Call, Test/Cart and Test/SignIn pages copied into the site. Most tests start from
 * NewVisitor, so cookies never leak between tests; SignedIn adds a sign-in on top. Page bodies are
 * compared as trimmed text or matched with regular expressions. Tests that touch the database also
 * assert that no file handle on it stays open afterwards.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace EShop.Tests
{
    /// <summary>
    /// Each job of the helpers, through the pages of the served site.
    /// </summary>
    [Collection("site")]
    public class SiteTests
    {
        private readonly SiteFixture _site;

        public SiteTests(SiteFixture site)
        {
            _site = site;
        }

        /// <summary>
        /// Fails the test unless the status is 200, and returns the body with surrounding
        /// whitespace trimmed.
        /// </summary>
        private static string Text(HttpClient visitor, string path)
        {
            HttpResponseMessage response = visitor.GetAsync(path).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return response.Content.ReadAsStringAsync().Result.Trim();
        }

        /// <summary>
        /// Expects a 302. OriginalString keeps the header as sent, so a relative target such as "/"
        /// stays relative.
        /// </summary>
        private static string Location(HttpClient visitor, string path)
        {
            HttpResponseMessage response = visitor.GetAsync(path).Result;
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            return response.Headers.Location.OriginalString;
        }

        /// <summary>
        /// The sign-in cookie set by Test/SignIn stays in this visitor's container, so later
        /// requests through it are signed in.
        /// </summary>
        private HttpClient SignedIn(string user)
        {
            HttpClient visitor = _site.NewVisitor();
            Text(visitor, "Test/SignIn?user=" + WebUtility.UrlEncode(user));
            return visitor;
        }

        /// <summary>
        /// Turns each option into [value, text, "selected" or ""]. The regex matches only when
        /// selected comes before value and the text has no markup.
        /// </summary>
        private static string[][] Options(string html)
        {
            return Regex.Matches(html, "<option( selected=\"selected\")? value=\"([^\"]*)\">([^<]*)</option>")
                .Select(m => new[] { m.Groups[2].Value, m.Groups[3].Value, m.Groups[1].Success ? "selected" : "" })
                .ToArray();
        }

        [Fact]
        public void GetProductNameFromId_GivesTheProductsName()
        {
            Assert.Equal("Coffee Mug", Text(_site.NewVisitor(), "Test/Call?name=3"));
        }

        [Fact]
        public void ProductsDropDownList_StartsWithNotSelectedThenProductsByNameWithTheSelectedMarked()
        {
            string[][] options = Options(Text(_site.NewVisitor(), "Test/Call?products=3"));

            // The placeholder comes first with value 0; the product names follow in alphabetical
            // order, and only id 3 is marked.
            Assert.Equal(new[] { "0", "Not selected...", "" }, options[0]);
            Assert.Equal(new[] { "Baseball Cap", "Coffee Mug", "Tea Mug" }, options.Skip(1).Select(o => o[1]));
            Assert.Equal(new[] { "3" }, options.Where(o => o[2] == "selected").Select(o => o[0]));
        }

        [Fact]
        public void CategoriesDropDownList_ListsCategoriesByNameWithTheSelectedMarked()
        {
            string[][] options = Options(Text(_site.NewVisitor(), "Test/Call?categories=2"));

            Assert.Equal(new[] { "Bags", "Caps", "Mugs" }, options.Select(o => o[1]));
            Assert.Equal(new[] { "2" }, options.Where(o => o[2] == "selected").Select(o => o[0]));
        }

        [Theory]
        [InlineData("1", "/ProductImages/noImage.png", "/ProductImages/noThumb.png")]
        [InlineData("2", "/ProductImages/2.png", "/ProductImages/2_thumb.png")]
        public void ShowProductImageAndThumbnail_ShowTheProductsFileOrThePlaceholder(string id, string image, string thumbnail)
        {
            string html = Text(_site.NewVisitor(), "Test/Call?image=" + id);

            // The first img must be the full image and the second the thumbnail. Id 1 falls back
            // to the placeholders, while id 2 has the files the fixture copied.
            Assert.Equal(new[] { image, thumbnail }, Regex.Matches(html, "<img src=\"([^\"]*)\"").Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void ProductInfo_RendersTheCardWithEncodedTextPriceAndDetailsLink()
        {
            // Markup in the title and description checks that both are HTML-encoded in the card,
            // while the link and image still render as markup.
            string html = Text(_site.NewVisitor(), "Test/Call?card=7&price=12&title=" + WebUtility.UrlEncode("<b>Mug</b>") + "&desc=" + WebUtility.UrlEncode("<i>Blue</i>"));

            Assert.Contains("<h5 >&lt;b&gt;Mug&lt;/b&gt;</h5>", html);
            Assert.Contains("<p>&lt;i&gt;Blue&lt;/i&gt;</p>", html);
            Assert.Contains("<p>Price:12 $</p>", html);
            Assert.Contains("<a href=\"/ProductDetails/7\" class=\"btn btn-primary\">", html);
            Assert.Contains("<img src=\"/ProductImages/noImage.png\"", html);
        }

        [Theory]
        [InlineData("exists=Mugs", "True")]
        [InlineData("exists=Shoes", "False")]
        [InlineData("empty=1", "False")]
        [InlineData("empty=3", "True")]
        public void CategoryExistsAndCategoryIsEmpty_AnswerFromTheDatabase(string query, string answer)
        {
            Assert.Equal(answer, Text(_site.NewVisitor(), "Test/Call?" + query));
            // No process may still hold the database file open once the page has answered.
            Assert.Equal(0, _site.OpenDatabaseHandles());
        }

        [Fact]
        public void MyGrid_ShowsEveryProductRowInTheCentredDiv()
        {
            string html = Text(SignedIn("shopper@example.com"), "Admin/Default");

            // Starts from the centred div, requires the table to be its first element, and expects
            // exactly these nine cell values in row order.
            string grid = html.Substring(html.IndexOf("<div style=\"margin: 0 auto; width: 395px;\">"));
            Assert.Matches("^<div [^>]*>\\s*<table", grid);
            Assert.Equal(new[] { "1", "Tea Mug", "8", "2", "Baseball Cap", "15", "3", "Coffee Mug", "9" },
                Regex.Matches(grid, "<td>([^<]*)</td>").Select(m => m.Groups[1].Value));
            Assert.Equal(0, _site.OpenDatabaseHandles());
        }

        [Fact]
        public void AccountSummary_AnonymousSeesLoginRegisterAndTheCartCount()
        {
            // An empty path requests the site root.
            string html = Text(_site.NewVisitor(), "");

            Assert.Contains("<a href=\"/Account/Login\">Login</a>", html);
            Assert.Contains("<a href=\"/Account/Register\">Register</a>", html);
            Assert.Contains("Cart - 0 item(s)", html);
            Assert.DoesNotContain("Logout", html);
        }

        [Theory]
        [InlineData("shopper@example.com", false)]
        [InlineData("admin@example.com", true)]
        public void AccountSummary_SignedInSeesGravatarWelcomeLogoutAndAdminLinkOnlyInRoleAdmin(string user, bool admin)
        {
            string html = Text(SignedIn(user), "");

            Assert.Contains("gravatar.com/avatar/", html);
            // \s* allows whitespace between the opening link tag and the user name.
            Assert.Matches("Welcome <a href=\"/Account/ChangePassword\">\\s*" + Regex.Escape(user), html);
            Assert.Contains("<a href=\"/Account/Logout\">Logout</a>", html);
            Assert.DoesNotContain("Login", html);
            // The Admin link must appear for the admin user and be absent for the shopper.
            Assert.Equal(admin, html.Contains("<a href=\"/Admin/Default\">Admin</a>"));
        }

        [Fact]
        public void IsAuthenticated_RedirectsAnonymousToSigninWithThePathAndLetsSignedInThrough()
        {
            // The page=2 query is missing from the redirect because only the absolute path is
            // passed on; a signed-in visitor gets the table instead.
            Assert.Equal("/Signin/?redirect=/Admin/Default", Location(_site.NewVisitor(), "Admin/Default?page=2"));
            Assert.Contains("<table", Text(SignedIn("shopper@example.com"), "Admin/Default?page=2"));
        }

        [Theory]
        [InlineData(null, "False|False")]
        [InlineData("admin@example.com", "True|True")]
        [InlineData("shopper@example.com", "True|False")]
        public void IsUserAuthenticatedAndIsInRole_ReportTheCurrentUser(string user, string answer)
        {
            // A null user stays anonymous. The answer is "authenticated|in Admin role".
            HttpClient visitor = user == null ? _site.NewVisitor() : SignedIn(user);

            Assert.Equal(answer, Text(visitor, "Test/Call?role=Admin"));
        }

        [Fact]
        public void LogOff_RedirectsToTheRootAndSignsOut()
        {
            HttpClient visitor = SignedIn("admin@example.com");

            // After logout, the same visitor is sent to sign-in again. StartsWith allows for the
            // redirect parameter that follows.
            Assert.Equal("/", Location(visitor, "Account/Logout"));
            Assert.StartsWith("/Signin/", Location(visitor, "Admin/Default"));
        }

        [Theory]
        [InlineData("", "23|1,2,3", 3)]
        [InlineData("&remove=1", "16|1,3", 2)]
        [InlineData("&clear=1", "0|", 0)]
        public void Cart_TotalsRemovesAndClearsAndAccountSummaryCountsIt(string change, string totalAndItems, int count)
        {
            HttpClient visitor = _site.NewVisitor();

            // Prices 5, 7 and 11 total 23. remove=1 leaves items 1 and 3 for a total of 16, and
            // clear leaves 0 and an empty list. The root page's cart count must then agree.
            Assert.Equal(totalAndItems, Text(visitor, "Test/Cart?prices=5,7,11" + change));
            Assert.Contains("Cart - " + count + " item(s)", Text(visitor, ""));
        }
    }
}
