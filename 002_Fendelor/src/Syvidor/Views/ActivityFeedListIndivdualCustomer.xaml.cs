/*
 * Shows the activity log of one customer. The constructor stores the customer id and starts a
 * fetch of the absolute GetCustomerLogs URL from UrlRepository. The parsed entries fill
 * lstActivityFeed, and the first entry's name fills userName. The fetch runs as async void, so the
 * constructor finishes before data arrives and the list stays empty until then. Tapping the back
 * control or a row pushes a CusromerDetailPage.
 */
using Acr.UserDialogs;

using Fendelor.Helper;
using Fendelor.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityFeedListIndivdualCustomer : ContentPage
    {
        public List<ActvityFeedListModel> actvityFeedLists;
        /// <summary>
        /// This client has no BaseAddress, so it can only fetch absolute URLs such as those built
        /// on ApiUrl.
        /// </summary>
        private readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// Set once in the constructor and used both for the fetch and for the back navigation.
        /// </summary>
        string CusId;
        public ActivityFeedListIndivdualCustomer(string customerID)
        {

            InitializeComponent();
            CusId = customerID;

            // The fetch returns at its first await, so the constructor goes on to wire the back
            // gesture while the request may still be pending.
            ConnectAndFetch();
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(tapGestureRecognizer);
        }


        void ConnectAndFetch()
        {
            var myCommentRepo = new UrlRepository();

            var finalUrl = myCommentRepo.GetActivityFeedListIndividual(SaveSettings.API_KEY, CusId, SaveSettings.USER_ID);

            // When offline, no request is made; only a toast appears and the list stays unfilled.
            if (CrossConnectivity.Current.IsConnected)
            {
                GetActivityFeedListsIndividual(finalUrl);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");
            }

        }

        private async void GetActivityFeedListsIndividual(string finalUrl)
        {
            // Each of the three paths below (success, Success false, exception) hides this dialog.
            var dialog = UserDialogs.Instance.Loading("Please wait...", null, null, true, MaskType.Black);
            try
            {
                string postResponse = await _clientHttp.GetStringAsync(finalUrl);

                JObject jsonResponse = JObject.Parse(postResponse);
                // A missing StatusResult or Success key, or a response that is not JSON, throws
                // here. Control then goes to the catch, which shows the generic toast.
                bool success = (bool)jsonResponse["StatusResult"]["Success"];
                string message = (string)jsonResponse["StatusResult"]["Message"];

                if (success == true)
                {
                    //Reteriving JsonArray From JsonObject
                    JArray array = (JArray)jsonResponse["LogList"];

                    //Creating List For Adding Values Of Json
                    actvityFeedLists = (from x in array
                                        select
                                        new
                                        {
                                            // TrackId is carried through the anonymous UserId
                                            // field into CustomerId, so the id later used for
                                            // navigation is the entry's TrackId. CreatedTo is
                                            // parsed with the current culture, and "hh:mm tt"
                                            // renders 14:05 as 02:05 PM.
                                            UserId = x["TrackId"].ToString(),
                                            FirstName = x["FirstName"].ToString(),
                                            LastName = x["LastName"].ToString(),
                                            Messages = x["Message"].ToString(),
                                            Date = Convert.ToDateTime(x["CreatedTo"]).ToString("dd-MMM-yyyy"),
                                            Time = Convert.ToDateTime(x["CreatedTo"]).ToString("hh:mm tt")
                                        }).ToList().Select(x => new ActvityFeedListModel { CustomerId = x.UserId, FirstName = x.FirstName, LastName = x.LastName, Message = x.Messages, Date = x.Date, Time = x.Time }).ToList();

                    lstActivityFeed.ItemsSource = actvityFeedLists;
                    // Takes the name from the first entry. An empty LogList makes FirstOrDefault
                    // return null, and the label shows nothing.
                    userName.Text = actvityFeedLists.Select(x => x.FirstName + " " + x.LastName).FirstOrDefault();

                    dialog.Hide();
                }
                else
                {
                    // When Success is false, the list and label keep whatever they held before.
                    dialog.Hide();
                }
            }
            catch (Exception)
            {
                dialog.Hide();
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong, null);
            }


        }
        public async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            // Pushes a new detail page for the stored customer instead of popping this one, so the
            // navigation stack grows with each round trip.
            await Navigation.PushAsync(new CusromerDetailPage(CusId));
        }

        private void lstActivityFeed_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ActvityFeedListModel selectedItem = e.Item as ActvityFeedListModel;
            // Opens the detail page for the tapped entry's CustomerId, which holds that entry's
            // TrackId.
            Navigation.PushAsync(new CusromerDetailPage(selectedItem.CustomerId));
        }
    }
}
