namespace ASP
{
    /// <summary>
    /// Helper class that the application's object factory constructs; it holds no helpers of its own.
    /// </summary>
    public class Validation : System.Web.WebPages.HelperPage
    {
        public Validation()
        {
        }
    }
}
