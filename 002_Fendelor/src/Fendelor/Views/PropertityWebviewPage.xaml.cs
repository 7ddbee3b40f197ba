using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    /// <summary>
    /// A saved or viewed property's listing page, opened from the lead's property lists.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PropertityWebviewPage : ContentPage
    {
        public PropertityWebviewPage(string url, string customerId)
        {
            InitializeComponent();
            Webview.Source = url;
        }

        async void TapBack_Tapped(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
