/*
 * Shows a popup with a list of domains fetched for the saved user and API key. The constructor
 * starts the fetch, which deserializes the JSON reply and binds its domain list to the list view.
 * Selecting a domain opens DomainWiseList for that name and then closes the popup. A tap on the
 * bound gesture closes it without choosing.
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Model;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System.Net.Http;

using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Rg.Plugins.Popup.Pages;
namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DomainPopupPage :PopupPage
    {
        private readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// Filled once by the fetch and then used as the list view's ItemsSource.
        /// </summary>
        public List<DomainList> domainLists = new List<DomainList>();

        public DomainPopupPage()
        {
           
            InitializeComponent();
           // The fetch is not awaited, so the constructor returns while the request is still in
           // flight.
           domainListDetails();
        }

        async void domainListDetails() {
            UrlRepository urlRepo = new UrlRepository { };
            var uri = urlRepo.domainList(SaveSettings.API_KEY,SaveSettings.USER_ID);
            // When offline, nothing is requested and no message is shown, so the list stays empty.
            if (CrossConnectivity.Current.IsConnected)
            {
                // Disposing the Loading handle hides the spinner, so it stays up until the list is
                // bound or the failure toast is shown.
                using (UserDialogs.Instance.Loading("Please wait ..."))
                {
                    var uri1 = uri;

                    try
                    {
                        // GetStringAsync throws on a non-success status or network failure.
                        var response = await _clientHttp.GetStringAsync(uri1);

                        DomainResponseModel Result = new DomainResponseModel();
                        Result = JsonConvert.DeserializeObject<DomainResponseModel>(response);
                        // A reply without domain_list makes AddRange throw, which leads to the
                        // toast below.
                        domainLists.AddRange(Result.domain_list);
                        domainListsDetails.ItemsSource = domainLists;
                    }
                    catch (Exception)
                    {
                        UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                    }
                }
            }
        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // PopAllAsync closes every popup on the stack, not only this one.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
        }

        async void domainListsDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var variable = e.SelectedItem as DomainList;


            var domainName = variable.domainName;


            Console.WriteLine(" Domain Name " + domainName);

            // The new page is pushed first, so it is in place when the popup is dismissed.
            await Navigation.PushAsync(new DomainWiseList(domainName));
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
        }
    }
}
