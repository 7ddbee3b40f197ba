/*
 * SearchBar subclass with no added members, so it behaves as a plain SearchBar.
 */
using Xamarin.Forms;

namespace Syvidor.Controls
{
    public class CustomSerachBar : SearchBar
    {
        public CustomSerachBar()
        {
        }
    }
}
