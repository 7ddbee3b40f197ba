/*
 * Loads a customer's property list from a web API and binds it to a list view, with the current
 * time shown in the header. The constructor builds the request URL from the stored API key and
 * customer ID, and fetches only when a connection is available. Tapping an item opens a web-view
 * page with that item's URL and the saved customer ID.
 */
using Acr.UserDialogs;
using Syvidor.Model;
using Syvidor.Repository;
using Syvidor.Views;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewPropertityList : ContentPage
    {
        public List<ViewPropertityModels> viewPropertities;
        private readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// Kept so item taps can pass the customer on to the detail page.
        /// </summary>
        private string CusId;
        public ViewPropertityList(string customerID)
        {
            InitializeComponent();
            CusId = customerID;
            // The fetch finishes asynchronously, so the list fills after the constructor has
            // returned.
            ConnectTofetch(customerID);
            // Gives a leading space, then day, short month name, year and 12-hour time with an
            // AM/PM marker.
            var time = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = time;


            var backProperty = new TapGestureRecognizer();
            backProperty.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(backProperty);
        }
        private void ConnectTofetch(string customerID)
        {
            #region SavedLead
            var service = new Helper.UrlRepository();
            var finalUrl = service.viewPropertityList(Helper.SaveSettings.API_KEY, customerID);
            // When offline, only a toast appears and the list stays empty.
            if (CrossConnectivity.Current.IsConnected)
            {
                GetRSavedListDetails(finalUrl);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");
            }
            #endregion

        }
        async void GetRSavedListDetails(string finalUrl)
        {

            viewPropertities = await DataControllerRepository<ViewPropertityModels>.GetViewPropertitys(finalUrl);
            propertyViewList.ItemsSource = viewPropertities;
        }
        async void GetLeadListDetails(string finalUrlSaved)
        {

            // Shares the viewPropertities field, so each load replaces the previous list.
            viewPropertities = await DataControllerRepository<ViewPropertityModels>.GetViewPropertitys(finalUrlSaved);
            lstsavedSearch.ItemsSource = viewPropertities;
        }

        async void TapBackDashboard_Tapped(object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new Dashboard());
        }

        async void propertyViewList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var proDetails = e.Item as ViewPropertityModels;
            // The item's own URL becomes the web page to open.
            string finalUrl = proDetails.viewPropertyListUrl;

            await Navigation.PushAsync(new PropertityWebviewPage(finalUrl, CusId));
        }
    }

}
