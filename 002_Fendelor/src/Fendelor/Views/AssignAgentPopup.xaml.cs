/*
 * A popup page for handing a customer over to another agent. The constructor shows the signed-in
 * agent's name from saved settings. When the device is online, it fetches the agent list for the
 * customer and binds it to the picker. Picking an entry stores an identifier in brokerIDs, and the
 * reassign button sends that identifier with the customer ID. Both requests share one HttpClient
 * and show a loading dialog that is disposed when the request finishes.
 */
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Plugin.Connectivity;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssignAgentPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public List<AgentLists> agentLists;
        public List<AgentLists> ListNews;
        public List<string> agentListsNew;
        string cID;
        string agentFirstname;
        string agentLastName;
        string brokerIDs;
        string finalUrl;

        /// <summary>
        /// One client is reused for the list request and the reassign request.
        /// </summary>
        readonly HttpClient _clientHttp = new HttpClient();
        public AssignAgentPopup(string customerID)
        {
            InitializeComponent();
            Console.WriteLine("CustomerIDS :" + customerID);
            cID = customerID;
            agentFirstname = SaveSettings.FirstName;
            agentLastName = SaveSettings.LastName;
            currentAgentName.Text = agentFirstname + " " + agentLastName;
            // GetAgentList is async void, so the constructor returns before the list arrives and
            // the picker stays empty until then.
            agentList(cID);
            Console.WriteLine(" Customer ID ", cID);
           
        }
     
        /// <summary>
        /// When the chosen agent's brokerId is not null, its userId is parsed and kept. Otherwise 0
        /// is kept. For example, userId "42" sets brokerIDs to "42". Non-numeric text makes
        /// Convert.ToInt32 throw.
        /// </summary>
        void listAgentPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            int chkBrokeris;
            var OptionsData = (AgentLists)listAgentPicker.SelectedItem;
            if (OptionsData.brokerId != null)
                chkBrokeris = Convert.ToInt32(OptionsData.userId);
            else
                chkBrokeris = 0;
            brokerIDs = chkBrokeris.ToString();
            Console.WriteLine(" Broker ID" + chkBrokeris.ToString());
        }

        /// <summary>
        /// The URL is built from the saved API key, the saved user ID and the customer ID. When
        /// offline, only a toast is shown.
        /// </summary>
        void agentList(string cID)
        {
            UrlRepository urlRepository = new UrlRepository();
            finalUrl = urlRepository.leads_details(SaveSettings.API_KEY, SaveSettings.USER_ID, cID);
            if (CrossConnectivity.Current.IsConnected)
            {
                GetAgentList(finalUrl);

            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection", null);
            }
        }

        /// <summary>
        /// Each entry of the lstAgents array becomes an AgentLists holding brokerId, firstName and
        /// userId as strings. A network error, a missing key or bad JSON lands in the catch and
        /// shows a toast.
        /// </summary>
        private async void GetAgentList(string finalUrl)
        {
            using (var progress = UserDialogs.Instance.Loading("Loading..."))
            {
                try
                {
                    var jsonString = await _clientHttp.GetStringAsync(finalUrl);

                    Console.WriteLine("AGENT RESPONSE :" + jsonString);
                    ListNews = JObject.Parse(jsonString)["lstAgents"]
                        .Select(x => new AgentLists() { brokerId = x["brokerId"].ToString(), firstName = x["firstName"].ToString(), userId = x["userId"].ToString() })
                        .ToList();
                    listAgentPicker.ItemsSource = ListNews;
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong, null);
                }
            }
        }
        /// <summary>
        /// Every open popup is removed, not just this one.
        /// </summary>
        async void TapGestureRecognizer_Tapped_Closed(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAllAsync(true);

          
        }
    
        /// <summary>
        /// brokerIDs holds whatever the last picker selection stored. When offline, the click does
        /// nothing and shows no message.
        /// </summary>
        void reAssignAgents_Clicked(object sender, EventArgs e)
        {
            UrlRepository urlRepository = new UrlRepository();
            finalUrl = urlRepository.reAssignLeads(SaveSettings.API_KEY, cID, brokerIDs);
            if (CrossConnectivity.Current.IsConnected)
            {
                assignResponseDetails(finalUrl);

            }
        }
        private async void assignResponseDetails(string finalUrl)
        {
         using (var progress = UserDialogs.Instance.Loading("Please wait ..."))
            {
                try
                {
                    // The reassignment is sent as a GET request, and the reply is JSON carrying a
                    // Status field.
                    var jsonString = await _clientHttp.GetStringAsync(finalUrl);
                    var assignResp = new AssignResposneDetails();
                    var pI = JsonConvert.DeserializeObject<AssignResposneDetails>(jsonString);
                    // Only Status 1 closes the popup; any other status leaves it open with no
                    // message, and a failed request or parse shows a toast.
                    if (pI.Status == 1)
                    {
                        UserDialogs.Instance.Toast("Agent reassign sucesssfully..", TimeSpan.FromSeconds(3));
                        await PopupNavigation.Instance.PopAllAsync(true);
                    }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong, null);
                }
            }
        }
    }
}
