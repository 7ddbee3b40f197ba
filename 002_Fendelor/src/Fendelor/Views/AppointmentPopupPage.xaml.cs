/*
 * Shows a popup listing one user's reminders for a given date. The constructor builds the request
 * URL from the API key, user ID and date, and fetches it only when the device is online. The fetch
 * turns the JSON reply into reminder details, which fill the list or show the empty layout.
 * Tapping close dismisses every open popup.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Fendelor.Helper;
using Fendelor.Model;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;

namespace Fendelor.Views {
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class AppointmentPopupPage : PopupPage{
        readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// Kept for the page's life and bound as the list's ItemsSource, so it is cleared before
        /// each load to avoid doubled entries.
        /// </summary>
        List<RemDetail> detailsReminder = new List<RemDetail>();
        public AppointmentPopupPage (string userID,string dateAppointment) {
            InitializeComponent ();
            var urlRepository = new UrlRepository();
            var finalUrl = urlRepository.reminderListAgent(SaveSettings.API_KEY, userID, dateAppointment);

            if (CrossConnectivity.Current.IsConnected)
            {
                reminderLisrData(finalUrl);   
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");
            }
        }

        /// <summary>
        /// Async void so it can run from the constructor; nothing awaits it, so a failed request
        /// or reply is caught and told here.
        /// </summary>
        private async void reminderLisrData(string finalUrl)
        {
            detailsReminder.Clear();
            // The loading dialog closes when this block exits, including the early return after a
            // failure.
            using (UserDialogs.Instance.Loading("Please wait ...", null, null, true))
            {
                try
                {
                    var content = await (_clientHttp.GetStringAsync(finalUrl));
                    RemindListAgentDetailModel resultList = new RemindListAgentDetailModel();
                    resultList = JsonConvert.DeserializeObject<RemindListAgentDetailModel>(content);
                    // If rem_details is null, AddRange throws and the catch shows the same toast.
                    detailsReminder.AddRange(resultList.rem_details);
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                    return;
                }
                // A count can't be negative, so this branch means an empty reply.
                if (detailsReminder.Count <= 0)
                {
                    noDataLayout.IsVisible = true;
                }
                else if (detailsReminder.Count > 0)
                {
                    noDataLayout.IsVisible = false;
                    dailylstRemainders.ItemsSource = detailsReminder;
                }
            }
        }

        async void TapGestureRecognizer_Tapped_Closed(System.Object sender, System.EventArgs e)
        {
            // This pops the whole popup stack, not just this page.
            await PopupNavigation.Instance.PopAllAsync();
        }

    }
}
