/*
 * Loads reminders for the saved user from a web endpoint, shows them in a list, and opens a detail
 * page for a tapped reminder. The constructor stamps the current time, wires the back tap, then
 * checks connectivity and starts the download. The download parses a JSON array, cleans each
 * reminder's text with a regex, maps each entry to ListRemainderDetails and binds the result to
 * the list. Tapping a row gathers the loaded entries sharing its LeadRemId and passes the last
 * match's text, date-time and type to the detail page.
 */
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Model;
using Fendelor.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgentReminderPage : ContentPage
    {
        public string CusId;

        /// <summary>
        /// These three fields are filled by the tap handler just before they are passed to the
        /// detail page.
        /// </summary>
        public string remindType;
        public string remindName;
        public string remindDateTime;
        DateTime remindDate;
       
        /// <summary>
        /// One client per page instance, reused for this page's request.
        /// </summary>
        readonly HttpClient _clientHttp = new HttpClient();
        List<ListRemainderDetails> listRemainders = new List<ListRemainderDetails>();
        /// <summary>
        /// Cleared at the start of each tap, so it only holds matches for the latest tapped row.
        /// </summary>
        List<ListRemainderDetails> listRemaindersnew = new List<ListRemainderDetails>();
        List<ListRemainderDetails> listRemaindersnew1 = new List<ListRemainderDetails>();


        public AgentReminderPage()
        {
            InitializeComponent();
            // The format string starts with a space, so the label text does too; hh with tt gives
            // a 12-hour clock with an AM/PM marker.
            string currentTime = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = currentTime;

            var gesture_Back = new TapGestureRecognizer();

            gesture_Back.Tapped += TapBackDashboard_Tapped;

            BackDashboard.GestureRecognizers.Add(gesture_Back);

            // GetRemainderListDetails is async void, so the constructor returns before the list is
            // filled.
            alertReminderPage();
        }

        void alertReminderPage()
        {
            UrlRepository urlRepository = new UrlRepository();

            string finalUrl = urlRepository.agentReminderList(SaveSettings.API_KEY, SaveSettings.USER_ID);

            // When offline only a toast appears and the list stays empty.
            if (CrossConnectivity.Current.IsConnected)
            {
                GetRemainderListDetails(finalUrl);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");
            }
        }

        private  async void GetRemainderListDetails(string finalUrl)
        {
            var options = new ProgressDialogConfig()
            {
                Title = "Loading",
                IsDeterministic = false,
                MaskType = MaskType.Black,
                AutoShow = false
            };

            // AutoShow is false in the config, so the dialog appears only through the explicit
            // Show call.
            var progressDialog = UserDialogs.Instance.Progress(options);

            progressDialog.Show();

            try
            {
                string jsondata = await _clientHttp.GetStringAsync(finalUrl);
                // Hidden as soon as the text arrives; if parsing then fails, the catch block hides
                // it again.
                progressDialog.Hide();

                // Strips HTML tags and a few entities from the reminder text. The laquo and raquo
                // entries include a trailing space, so they are removed only when a space follows
                // them. Example: "<p>Call&nbsp;owner</p>" becomes "Callowner".
                Regex rx = new Regex("<[^>]+>|&nbsp;|&#8220;|&#8221;|&laquo; |&raquo; ");

                JArray jarray = JArray.Parse(jsondata);
                // A key missing from an entry gives a null token, and calling ToString on it
                // throws, which sends the whole load to the catch block.
                var Items = jarray.Select(y => new
                    {
                        RemType=y["RemType"].ToString(),
                        RemTypeName=y["RemTypeName"].ToString(),
                        RemDetails= rx.Replace(((y["RemDetails"]).ToString()), ""),
                        LeadRemId=y["LeadRemId"].ToString(),
                        RemDateTime=y["RemDateTime"].ToString(),
                        RemTime=y["RemTime"].ToString(),
                    
                
                    }).ToList();

                // This step only renames RemTime to RemTimeInterval; every other value passes
                // through unchanged.
                var itemsConvertedList = Items.Select(x => new { converted = new { RemTypeName = x.RemTypeName, RemType = x.RemType, RemDetails = x.RemDetails, LeadRemId = x.LeadRemId, RemDateTime = x.RemDateTime, RemTimeInterval = x.RemTime } });

                listRemainders = itemsConvertedList.Select(x => x.converted).Select(x => new ListRemainderDetails()
                {
                    RemTypeName = x.RemTypeName,
                     RemType=x.RemType,
                    RemDetails = x.RemDetails,
                    LeadRemId=x.LeadRemId,
                    RemDateTime=x.RemDateTime,
                    RemTimeInterval=x.RemTimeInterval,

                }).ToList();

                // Replaces the list's source, so rows from any earlier load are dropped.
                lstRemainders.ItemsSource = listRemainders;
            }
            catch (Exception)
            {
                // Network, parse and missing-field failures all end here; the list keeps whatever
                // it showed before.
                progressDialog.Hide();
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }


        }
        async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            // Pushes a fresh Dashboard onto the navigation stack instead of popping back.
            await Navigation.PushAsync(new Dashboard());
        }

        async void lstRemainders_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            listRemaindersnew.Clear();
            var remindDetails = e.Item as ListRemainderDetails;
            var item = listRemainders.Where(x => x.LeadRemId == remindDetails.LeadRemId).FirstOrDefault();
            // Matching is by LeadRemId, so entries with the same id are all collected.
            foreach (var homeItem in listRemainders)
           {
                if (homeItem.LeadRemId == remindDetails.LeadRemId)
                 {		

                    listRemaindersnew.Add(homeItem);

                }
            }
           
            // With several matches, each pass overwrites the fields, so the last match's values
            // are the ones sent on.
            foreach (var homeItem in listRemaindersnew)
            {
                remindName = homeItem.RemDetails;
                remindDateTime = homeItem.RemDateTime;
                remindType = homeItem.RemType;
                
            }
            await Navigation.PushAsync(new AgentReminderDetailsPage(remindName,remindDateTime,remindType));

        }
    }
}
