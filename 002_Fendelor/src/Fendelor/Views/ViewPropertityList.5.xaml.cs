using Fendelor.Asset.Confog;
using Fendelor.Asset.Element;
using Fendelor.Localization;
using Fendelor.Services;
using Plugin.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewPropertityList : ContentPage
    {
    }
}
