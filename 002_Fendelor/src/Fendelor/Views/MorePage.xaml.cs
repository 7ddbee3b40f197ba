/*
 * Shows a page of account extras: the constructor reads the saved user id, fills the help label
 * and a timestamp, wires taps for logout and feedback, then starts the agent details request.
 * agentDetails builds the URL from the saved API key and user id and, when a connection exists,
 * hands it to getMoredetails, which downloads JSON and writes the agent's domain name to a label.
 * Logout clears the user values held in Constants and SaveSettings, then pushes the login page;
 * feedback opens a popup page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.Net.Http;
using Fendelor.Model;
using Fendelor.Helper;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;
using Syvidor.Views;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MorePage : ContentPage
    {
        string userID;
        private readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// Filled only by getMoredetails; entries are appended, not replaced.
        /// </summary>
        List<AgentDomainInformation> domainName = new List<AgentDomainInformation>();

        public MorePage()
        {
            InitializeComponent();

            userID = SaveSettings.USER_ID;
            Help.Text = "Help & Training";
            // Format begins with a space, then day, short month name, year and 12-hour time with
            // AM or PM.
            string currentDate = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = currentDate;

            var tapGestureRecognizer5 = new TapGestureRecognizer();
            tapGestureRecognizer5.Tapped += LogOut_Tapped;
            TapLogOut.GestureRecognizers.Add(tapGestureRecognizer5);

            var fbSend = new TapGestureRecognizer();
            fbSend.Tapped += FeedBack_Tapped;
            emailFeedBack.GestureRecognizers.Add(fbSend);

            // Runs last so the labels are set before the request begins.
            agentDetails(userID);
        }

        void agentDetails(string userID)
        {
            // getMoredetails is not awaited, so this dialog closes once that call reaches its
            // first await; its own dialog covers the download.
            using (UserDialogs.Instance.Loading("Please wait..."))
            {
                UrlRepository url = new UrlRepository();
                var finalUrl = url.moreDetails(SaveSettings.API_KEY,userID);

                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    getMoredetails(finalUrl);
                }
                else
                {
                    UserDialogs.Instance.Toast("Please check internet connection");
                }
            }
        }

        /// <summary>
        /// async void: the caller does not await this, so the constructor finishes and the page
        /// shows before the data arrives; a network or parse failure is told by a toast.
        /// </summary>
        private async void getMoredetails(string finalUrl)
        {
            using (UserDialogs.Instance.Loading("Please wait..."))
            {
                try
                {
                    var response = await _clientHttp.GetStringAsync(finalUrl);
                    MoreInformationModel basicInformation = new MoreInformationModel();
                    basicInformation = JsonConvert.DeserializeObject<MoreInformationModel>(response);

                    // If the JSON has no agent_domain_information, AddRange throws and the catch
                    // below shows the toast.
                    domainName.AddRange(basicInformation.agent_domain_information);

                    if(domainName.Count > 0)
                    {
                        // Each entry overwrites the label, so the last entry's domainName is the
                        // one shown.
                        foreach(AgentDomainInformation d in domainName)
                        {
                            domainNameAgent.Text = d.domainName;
                        }
                    }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong, null);
                }
            }
        }

        public void LogOut_Tapped(object sender, EventArgs e)
        {
            using (UserDialogs.Instance.Loading("Please wait..."))
            {
                Constants.firstName = "";
                Constants.lastName = "";
                Constants.userId = "";
                Constants.api_key = "";

                // Empties the persisted copies as well as the in-memory Constants above.
                SaveSettings.API_KEY = string.Empty;
                SaveSettings.USER_ID = string.Empty;
                SaveSettings.FirstName = string.Empty;
                SaveSettings.LastName = string.Empty;
            }

            // The login page is pushed on top of the current navigation stack.
            Navigation.PushAsync(new LoginPage());
        }

        private async void FeedBack_Tapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new FeedbackSubmitPage());
        }

    }
}
