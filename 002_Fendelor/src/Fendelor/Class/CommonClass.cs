using Xamarin.Forms;

namespace Fendelor.Class
{
    /// <summary>
    /// Shared navigation holder handed from page to page.
    /// </summary>
    public class CommonClass
    {
        public INavigation navigationPage { get; set; }
    }
}
