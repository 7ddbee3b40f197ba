/*
 * Lets a user send an SMS to a customer and reports the result. The send button reads the phone
 * and message fields, rejects a blank message, builds a GET URL through the URL repository and, if
 * the device is online, passes it to the send routine. That routine reads the message field of the
 * JSON reply. When the message is not null, it opens the customer detail page for the stored
 * customer ID and closes all popups.
 */
using Acr.UserDialogs;
using Fendelor.Helper;
using Syvidor.Model;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;

namespace Syvidor.Views
{
    public partial class SMSPopup : PopupPage
    {
        /// <summary>
        /// userID comes from saved settings; customerIDs goes into the URL and to the detail page.
        /// </summary>
        private string userID, mobileNo, customerIDs, message_SMS, selectedStatus;
        readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// The given number prefills the phone field, which the user may edit before sending.
        /// </summary>
        public SMSPopup(string customerID, string customerMobileNo)
        {
            InitializeComponent();
            customerIDs = customerID;
            mobileNo = customerMobileNo;
            userID = SaveSettings.USER_ID;
            smsPhoneNo.Text = mobileNo;
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            message_SMS = smsDetails.Text;
            // Reading the field again means an edited number replaces the one passed in.
            mobileNo = smsPhoneNo.Text;

            if (!string.IsNullOrWhiteSpace(message_SMS))
            {
                using (UserDialogs.Instance.Loading("Please Wait..."))
                {
                    var urlRespsitory = new UrlRepository();
                    string SMShttpURL = urlRespsitory.SMSsent(SaveSettings.API_KEY, customerIDs, mobileNo, message_SMS, userID);
                    // The URL is built before this check, but offline nothing is sent and only a
                    // toast appears.
                    if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                    {
                        smsSentOperation(SMShttpURL);
                    }
                    else
                        Acr.UserDialogs.UserDialogs.Instance.Toast("Please check internet connection");
                }
            }
            else
                await DisplayAlert(" Syvidor", "Please enter message ", "Ok");
        }

        private async void smsSentOperation(string SMShttpURL)
        {
            string message;
            try
            {
                string responseMessage = await _clientHttp.GetStringAsync(SMShttpURL);
                var acceptNotificationResponse = new SMSResponse();
                message = JsonConvert.DeserializeObject<SMSResponse>(responseMessage).message;
            }
            catch (Exception)
            {
                // A failed request or an empty reply leaves the popup open, so the user can send
                // again.
                UserDialogs.Instance.Toast("SMS has been sent not sucessfully", new TimeSpan(0, 0, 3));
                return;
            }
            // A reply with a null message shows no toast and leaves the popup open.
            if (message != null)
            {
                // Only this exact, case-sensitive text counts as success; any other text shows the
                // failure toast but still navigates and closes.
                if (message.Equals("Lead Customer SMS Sent Successfully"))
                {
                    UserDialogs.Instance.Toast("SMS has been sent sucessfully", new TimeSpan(0, 0, 3));
                    await Navigation.PushAsync(new CusromerDetailPage(customerIDs));
                    await PopupNavigation.Instance.PopAllAsync(true);

                }
                else
                {
                    UserDialogs.Instance.Toast("SMS has been sent not sucessfully", new TimeSpan(0, 0, 3));
                    await Navigation.PushAsync(new CusromerDetailPage(customerIDs));
                    await PopupNavigation.Instance.PopAllAsync(true);
                }

            }
        }

        async void TapGestureRecognizer_Tapped_Closed(object sender, EventArgs e)
        {
            // Pops every open popup, not only this one, without sending.
            await PopupNavigation.Instance.PopAllAsync(true);
        }


    }
}
