/*
 * Loads the signed-in user's activity feed and shows it in a list view. Building the page starts
 * the fetch: it builds the feed URL from the saved API key and user id, checks connectivity,
 * downloads the JSON, picks out the current company's "Activities" and binds the mapped items to
 * the list. The fetch is not awaited, so the list fills in after the constructor returns. Tapping
 * the back control pushes the dashboard, and tapping an item opens that entry's customer detail
 * page.
 */
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Model;
using Syvidor.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityFeed : ContentPage
    {
        /// <summary>
        /// Null until a fetch gets a non-"false" response, then replaced by a new list on each
        /// load.
        /// </summary>
        public List<ActvityFeedListModel> actvityFeedLists;
        private readonly HttpClient _clientHttp = new HttpClient();
        public ActivityFeed()
        {
            InitializeComponent();

            // The async fetch returns to the constructor at its first await, so the gesture wiring
            // below runs before data arrives.
            ConnectAndFetch();
            TapGestureRecognizer TapBackDashboard = new TapGestureRecognizer();
            TapBackDashboard.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(TapBackDashboard);
        }

        private void ConnectAndFetch()
        {
            var urlRepository = new UrlRepository();
            var url = urlRepository.GetActivityFeedList(SaveSettings.API_KEY, SaveSettings.USER_ID);
            // When offline, only a toast is shown and the list keeps no items source.
            if (CrossConnectivity.Current.IsConnected)
            {
                GetActivityFeedLists(url);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");
            }
        }
        async void GetActivityFeedLists(string url)
        {
            var progress = UserDialogs.Instance.Loading("Fetching Data");
            progress.Show();
            try
            {
                string result = await _clientHttp.GetStringAsync(url);
                // A body of exactly "false" is treated as a server error rather than parsed.
                if (result != "false")
                {
                    var companyData = JsonConvert.DeserializeObject<JObject>(result);

                    actvityFeedLists = new List<ActvityFeedListModel>();

                    // Expects a top-level object keyed by the company id string, holding an
                    // "Activities" array; a missing company key yields null through ?. and shows
                    // "No contacts".
                    JToken customerList = companyData[SaveSettings.COMPANY_ID.ToString()]?["Activities"];

                    if (customerList != null)
                    {
                        // TrackId becomes CustomerId, and CreatedTo is formatted twice, so a time
                        // of 14:05 becomes "02:05 PM"; a missing field throws and lands in the
                        // catch below.
                        actvityFeedLists = customerList
                            .Select(x => new
                            {
                                UserId = x["TrackId"].ToString(),
                                FirstName = x["FirstName"].ToString(),
                                LastName = x["LastName"].ToString(),
                                Messages = x["Message"].ToString(),
                                Date = Convert.ToDateTime(x["CreatedTo"]).ToString("dd-MMM-yyyy"),
                                Time = Convert.ToDateTime(x["CreatedTo"]).ToString("hh:mm tt")
                            })
                            .Select(x => new ActvityFeedListModel()
                            {
                                CustomerId = x.UserId,
                                FirstName = x.FirstName,
                                LastName = x.LastName,
                                Message = x.Messages,
                                Date = x.Date,
                                Time = x.Time
                            })
                            .ToList();
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("No contacts");
                    }
                    progress.Hide();

                    // Bound even when empty, which clears any previously shown items.
                    lstActivityFeed.ItemsSource = actvityFeedLists;
                }
                else
                {
                    progress.Hide();
                    Toast.LongAlert("server error");
                }
            }
            catch (Exception)
            {
                progress.Hide();
                Toast.LongAlert("server error");
            }
        }
        public async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Dashboard());
        }
        private void lstActivityFeed_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var list_chat = e.Item as ActvityFeedListModel;

            // CustomerId here holds the entry's TrackId value.
            Navigation.PushAsync(new CusromerDetailPage(list_chat.CustomerId));

        }
    }
}
