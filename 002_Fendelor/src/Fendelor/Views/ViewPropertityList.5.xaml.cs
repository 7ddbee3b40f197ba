using Fendelor.Services;
using Plugin.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    public partial class ViewPropertityList : ContentPage
    {
    }
}
