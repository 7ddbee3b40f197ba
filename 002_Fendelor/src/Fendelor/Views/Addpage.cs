/*
 * Popup page for adding a note to the customer whose ID it is given. On construction it fetches
 * the agent list and binds it to a picker. Choosing an agent stores an ID string, and the two
 * status check boxes pick a status. The save button checks that both are set and that the note is
 * not empty, then builds the add-note URL and sends a GET. A reply whose status is 1 opens the
 * note list for the customer and closes every popup.
 */
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions.Abstractions;
using Plugin.Settings;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.InputKit.Shared.Controls;
using System.Linq;
using System.Net.Http;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Addpage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// One client, shared by the agent-list request and the add-note request.
        /// </summary>
        private readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// Filled from the agent-list response and used as the picker's item source.
        /// </summary>
        public List<AgentLists> agentLists;
        /// <summary>
        /// Copy of the same response made through JArray, holding only brokerId, firstName and
        /// userId.
        /// </summary>
        public List<AgentLists> ListNews;
        public List<string> agentListsNew;
        private bool ischeckedOnGeneral;
        private string userID;
        private string customerID;
        private string cusID;
        /// <summary>
        /// Stays null until an agent is picked; the save button checks this before sending.
        /// </summary>
        private string brokerIDs;
        private bool isChekedOnCall = true;
        private string finalUrl;

        public Addpage(string cusID)
        {
            InitializeComponent();
            Console.WriteLine("CustomerIDS :" + cusID);
            customerID = cusID;
            // Starts the agent request before userID is set. That request reads
            // SaveSettings.USER_ID directly, so the order does not matter to it.
            agentList(cusID);
            userID = SaveSettings.USER_ID;
            Console.WriteLine(" user ID ", userID);
            saveNotes.Text = "Save";
        }

        /// <summary>
        /// Builds the agent-list URL from the saved API key and user ID. When the device is offline
        /// it shows a toast and makes no request.
        /// </summary>
        private void agentList(string cusID)
        {
            UrlRepository urlRepository = new UrlRepository();
            finalUrl = urlRepository.agentList(SaveSettings.API_KEY, SaveSettings.USER_ID);
            if (CrossConnectivity.Current.IsConnected)
            {
                GetAgentList(finalUrl);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection", null);
                return;
            }
        }

        /// <summary>
        /// The loading dialog wraps the awaited request, so it stays up until the list arrives or
        /// fails. If the download, the JSON parse or a missing brokerId, firstName or userId field
        /// throws, the catch shows the generic error toast and the picker is left empty.
        /// </summary>
        private async void GetAgentList(string finalUrl)
        {
            using (UserDialogs.Instance.Loading("Please Wait...", null, null, true))
            {
                try
                {
                    string response = await _clientHttp.GetStringAsync(finalUrl);
                    agentLists = JsonConvert.DeserializeObject<List<AgentLists>>(response);
                    this.ListNews = JArray.Parse(response).Select(x => new AgentLists { brokerId = x["brokerId"].ToString(), firstName = x["firstName"].ToString(), userId = x["userId"].ToString() }).ToList();
                    Console.WriteLine(" News UserList" + ListNews);
                    Console.WriteLine(" Normal listing" + agentLists);
                    listAgentPicker.ItemsSource = agentLists;
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                }
            }
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            string notesDetails = this.notesDetails.Text;
            string stats = null;

            // When both boxes are checked, onCall wins because it is tested first. If neither is
            // checked, stats stays null and the "select status" alert is shown.
            if (onCall.IsChecked == true)
            {
                isChekedOnCall = true;
                ischeckedOnGeneral = false;
                stats = "onCall";
            }
            else if (onGeneral.IsChecked == true)
            {
                isChekedOnCall = false;
                ischeckedOnGeneral = true;
                stats = "onGeneral";
            }

            if (stats != null)
            {
                if (brokerIDs != null)
                {
                    // Only an empty string stops the save here.
                    if (notesDetails == "")
                    {
                        DisplayAlert("Syvidor", "Notes details is not empty.", "Ok");
                        return;
                    }
                    // Date is sent as a four-digit year, month and day (yyyy-MM-dd), and time as a
                    // 24-hour clock with seconds (HH:mm:ss).
                    var date = DateTime.Now.ToString("yyyy-MM-dd");
                    var time = DateTime.Now.ToString("HH:mm:ss");
                    Console.WriteLine(" urur ", userID);

                    using (UserDialogs.Instance.Loading("Please Wait...", null, null, true))
                    {
                        UrlRepository urlRepository = new UrlRepository();
                        string addNoteUrl = urlRepository.addNotedata(SaveSettings.API_KEY, userID, customerID, notesDetails, date, time, stats, brokerIDs);
                        if (CrossConnectivity.Current.IsConnected)
                        {
                            // GetResponseDetails is async void and is not awaited, so the call
                            // returns as soon as the request starts.
                            GetResponseDetails(addNoteUrl);
                        }
                        else
                        {
                            UserDialogs.Instance.Toast("Please check internet connection", null);
                        }
                    }
                }
                else
                {
                    DisplayAlert("Syvidor", "Please select a person.", "Ok");
                }
            }
            else
            {
                DisplayAlert("Syvidor", "Please select status.", "Ok");
            }

            return;
        }

        /// <summary>
        /// Sends the add-note GET and reads the status field of the reply. Only status 1 counts as
        /// success. Any other value gives no message, and any exception gives the generic error
        /// toast.
        /// </summary>
        private async void GetResponseDetails(string addNoteUrl)
        {
            try
            {
                string response = await _clientHttp.GetStringAsync(addNoteUrl);
                AddresponsePostData addresponsePostData = new AddresponsePostData();
                addresponsePostData = JsonConvert.DeserializeObject<AddresponsePostData>(response);
                int addNoteStatus = addresponsePostData.status;
                if (addNoteStatus == 1)
                {
                    UserDialogs.Instance.Toast("Notes added sucesssfully..", TimeSpan.FromSeconds(3));
                    // Pushes the note list for this customer first, then closes all popups,
                    // including this one.
                    await Navigation.PushAsync(new NotestDetailListPage(customerID));
                    await PopupNavigation.Instance.PopAllAsync();
                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }
        }

        /// <summary>
        /// Closes every open popup, not only this page.
        /// </summary>
        private async void TapGestureRecognizer_Tapped_Closed(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PopAllAsync();
        }

        void SelectionView_SelectedItemChanged(object sender, Plugin.InputKit.Shared.Utils.SelectedItemChangedArgs e)
        {
        }

        /// <summary>
        /// Stores the selected agent's userId as a string, or "0" when its brokerId is null.
        /// Convert.ToInt32 throws if userId is not a number.
        /// </summary>
        private void ListAgentPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            AgentLists selectedAgent = (AgentLists)listAgentPicker.SelectedItem;
            int brokerID = selectedAgent.brokerId == null ? 0 : Convert.ToInt32(selectedAgent.userId);
            this.brokerIDs = brokerID.ToString();
            Console.WriteLine(" Broker ID" + brokerID.ToString());
        }

        /// <summary>
        /// These handlers only set the two flags. Button_Clicked reads the check boxes themselves
        /// when deciding the status.
        /// </summary>
        void onCall_Checked(object sender, EventArgs e)
        {
            isChekedOnCall = true;
            ischeckedOnGeneral = false;
        }

        void onGeneral_Checked(object sender, EventArgs e)
        {
            ischeckedOnGeneral = true;
            isChekedOnCall = false;
        }
    }
}
