/*
 * Shows a popup listing six fixed lead statuses for one customer and saves the chosen one to the
 * server. Picking a row builds a status-update URL from the API key, the customer id, the status
 * id and the current local time, then sends it as a GET if the device is online. A true
 * status_data in the JSON reply opens the customer details page, closes every popup and confirms
 * the save. Tapping the dismiss gesture closes every popup without saving.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Syvidor.Model;
using System.Collections.Generic;
using Acr.UserDialogs;
using Plugin.Connectivity;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Fendelor.Helper;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PiplineStatusPopupPage : PopupPage
    {
        /// <summary>
        /// Set once in the constructor and used both in the update URL and for the details page
        /// opened on success.
        /// </summary>
        string CusId;
        public List<LeadStatusNew> pipelineList = new List<LeadStatusNew>();
        /// <summary>
        /// One client per popup instance, reused for every selection made while the popup is open.
        /// </summary>
        private readonly HttpClient _clientHttp = new HttpClient();
        public PiplineStatusPopupPage(string customerID)
        {
            InitializeComponent();
            CusId = customerID;
            // The list is built here rather than loaded from the server, so the statusID strings
            // below are exactly the values sent in the update URL.
            pipelineListsDetails.ItemsSource = new List<LeadStatusNew>()
            {

                new LeadStatusNew(){statusID="1",statusName="New Lead"},
                new LeadStatusNew(){statusID="2",statusName="Attemped Contact"},
                new LeadStatusNew(){statusID="3",statusName="Contacted"},
                new LeadStatusNew(){statusID="4",statusName="App set"},

                new LeadStatusNew(){statusID="5",statusName="Showing"},

                new LeadStatusNew(){statusID="6",statusName="Sold"}
            };
        }

        async void TapGestureRecognizer_Tapped_1(object sender, System.EventArgs e)
        {
            await PopupNavigation.Instance.PopAllAsync();
        }

        async void PipelineListsDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var pipelineDatas = e.SelectedItem as LeadStatusNew;
            string statusID = pipelineDatas.statusID;
            System.Console.WriteLine(" PipeLine ID", statusID);

            if (statusID != null)
            {
                statusIDUpdated(statusID);
            }
        }
        private void statusIDUpdated(string statusID)
        {
            var dateTime = DateTime.Now;
            // Local time in 24-hour year-month-day form with seconds, sent as the change
            // timestamp.
            string currentDate = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
            UrlRepository _url = new UrlRepository();
            String statusIDUpdateURL = _url.StatusUpdated(SaveSettings.API_KEY, CusId, statusID, currentDate);

            // When offline, only a toast is shown and no request is made.
            if (CrossConnectivity.Current.IsConnected)
            {
                GetstatusUpdate(statusIDUpdateURL);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");
            }
        }

        // Sends the selected status to the server and opens the customer details on success
        private async void GetstatusUpdate(string finalURLs)
        {
            // The loading dialog stays up until the request, navigation and alert finish or the
            // catch runs.
            using (UserDialogs.Instance.Loading("Please wait ...", null, null, true))
            {
                try
                {
                    string htppResponse = await _clientHttp.GetStringAsync(finalURLs);

                    var html = JObject.Parse(htppResponse);
                    // A false value closes nothing and shows no message.
                    bool status = (bool)html["status_data"];
                    if (status == true)
                    {
                        await Navigation.PushAsync(new CusromerDetailPage(CusId));
                        await PopupNavigation.Instance.PopAllAsync();
                        await DisplayAlert("Fendelor", "Status has been saved successfully", "Ok");
                    }
                }
                catch (Exception)
                {
                    // Network, parsing and navigation failures all end here with the same generic
                    // toast.
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                }
            }
        }
    }
}
