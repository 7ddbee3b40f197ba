/*
 * Shows a customer's notes in two lists, both filled from one web request. The constructor stores
 * the customer ID, checks connectivity and starts an async fetch. The JSON section under key "1"
 * fills lstNotes_lead, and the section under key "2" fills lstNotes. Tapping a note, or the add
 * control, opens a popup that receives the stored cusID, so the constructor must set cusID before
 * either handler can run.
 */
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotestDetailListPage : ContentPage
    {
        bool isEmpty;
        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }
            set
            {
                isEmpty = value;
                // Only IsEmpty raises a change notification; IsNotEmpty is derived from it and
                // gets no notification of its own.
                OnPropertyChanged(nameof(IsEmpty));
            }
        }
        public bool IsNotEmpty
        {
            get
            {
                return !IsEmpty;
            }
        }
        public int MyProperty { get; set; }

        readonly HttpClient _clientHttp = new HttpClient();
        public string cusID;
        private DateTime noteDate, noteTime;
        public NotestDetailListPage(string customerID)
        {
            InitializeComponent();
            cusID = customerID;

            // GetNotesListDetails is async void, so this call returns before the download
            // completes and the lists may fill after the constructor has finished.
            ConnectAndFetch(customerID);

            // The format string starts with a space, so the displayed text also starts with a
            // space.
            var currentTime = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = currentTime;

            TapGestureRecognizer TGRBackDashboard = new TapGestureRecognizer();
            TGRBackDashboard.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(TGRBackDashboard);
        }

        private void ConnectAndFetch(string customerID)
        {
            //----------------------------- api ------------------------------------//

            UrlRepository urlRepository = new UrlRepository();
            string apifrst = urlRepository.leads_details(SaveSettings.API_KEY, SaveSettings.USER_ID, customerID);
            // When offline, no request is sent and both lists keep whatever ItemsSource they
            // already had.
            if (CrossConnectivity.Current.IsConnected)
            {

                GetNotesListDetails(apifrst);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection", null);
            }
        }
        //---------------------- this api is to fect all notes data from api ------------------//

        async void GetNotesListDetails(string finalUrl)
        {
            var progress = UserDialogs.Instance.Progress("Please Wait..");
            try
            {
                // GetStringAsync throws on a non-success status code, and the catch below handles
                // it.
                var json = await _clientHttp.GetStringAsync(finalUrl);
                JObject joResponse = JObject.Parse(json);
                // The progress dialog is hidden right after parsing, and the catch hides it again
                // if a later mapping step throws.
                progress.Hide();

                // Each child of section "1" Result becomes one entry: its "<br>" tags are replaced
                // by spaces and its reg_datetime is reformatted as day-month-year with a 12-hour
                // clock.
                var lstNotes_leadlist = joResponse["1"]["Result"].Values().Select(k => new
                {
                    Notes = k["Notes"].ToString(),
                    reg_datetime = Convert.ToDateTime(k["reg_datetime"]).ToString("dd-MMM-yyyy hh:mm tt")
                }).Select(h => new Syvidor.Model.LeadDetailsNotes
                {
                    Notes = h.Notes.Replace("<br>", " "),
                    reg_datetime = h.reg_datetime
                }).ToList();

                // This list is assigned before section "2" is read, so a failure there leaves this
                // list filled while the error toast shows.
                lstNotes_lead.ItemsSource = lstNotes_leadlist;

                // NoteDate and NoteTime are parsed from separate fields: one keeps only the date,
                // the other keeps only the 12-hour time.
                var lstNoteslist = joResponse["2"]["Result"].Values().Select(y => new
                {
                    Notes = y["Notes"].ToString(),
                    CustLeadNoteId = y["CustLeadNoteId"].ToString(),
                    NoteCategory = y["NoteCategory"].ToString(),
                    NoteDate = Convert.ToDateTime(y["NoteDate"]).ToString("dd-MMM-yyyy"),
                    NoteTime = Convert.ToDateTime(y["NoteTime"]).ToString("hh:mm tt"),


                }).Select(x => new NotestListDetails
                {
                    Notes = x.Notes,
                    CustLeadNoteId = x.CustLeadNoteId,
                    NoteDate = x.NoteDate,
                    NoteTime = x.NoteTime,
                    NoteCategory =x.NoteCategory
                }).ToList();

                lstNotes.ItemsSource = lstNoteslist;
            }
            catch (Exception)
            {
                // A network error, a missing key or an unparsable date all end here with the same
                // generic toast.
                progress.Hide();
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }
        }








        //............................. Tap gesture........................//

        async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            // This pushes a new customer page onto the stack rather than popping back to the
            // previous one.
            await Navigation.PushAsync(new Syvidor.Views.CusromerDetailPage(cusID));
        }

        private async void lstNotes_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var note = e.Item as NotestListDetails;
            // Any tapped item that is not a NotestListDetails is ignored.
            if (note == null)
                return;
            var Noteid = note.CustLeadNoteId;
            await PopupNavigation.Instance.PushAsync(new Syvidor.Views.NotesEditPopupPage(Noteid, cusID), true);
        }

        [Obsolete]
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Console.WriteLine("CustomerIDS :" + cusID);
            await PopupNavigation.Instance.PushAsync(new Views.Addpage(cusID), true);
        }
    }
}
