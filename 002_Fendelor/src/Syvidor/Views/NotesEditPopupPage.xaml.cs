/*
 * Edits one customer note in a popup. On construction it looks up the note by its ID over HTTP,
 * shows the customer name and note text, and keeps the note's category and notify-people value in
 * fields. When the button is pressed, those fields, the edited text and the current date and time
 * go into an update URL, which is sent as a GET request. A matching success message opens the note
 * list for the customer and closes every open popup. The update uses the fields filled by the
 * load, so they stay null if the load failed or has not finished.
 */
using System;
using System.Net.Http;
using Acr.UserDialogs;
using Fendelor;
using Fendelor.Helper;
using Fendelor.Views;
using Syvidor.Model;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Syvidor.Views
{
    /// <summary>
    /// Notes edit popup page.
    /// </summary>
    public partial class NotesEditPopupPage :  Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// The _client http.
        /// </summary>
        readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// The customer note ID.
        /// </summary>
        string CustomerNoteID;
        /// <summary>
        /// The customer ID.
        /// </summary>
        string customerID;
        /// <summary>
        /// The user ID.
        /// </summary>
        string userID;
        /// <summary>
        /// The broker IDs.
        /// </summary>
        string brokerIDs;
        /// <summary>
        /// The selected status.
        /// </summary>
        string selectedStatus;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Syvidor.Views.NotesEditPopupPage"/> class.
        /// </summary>
        /// <param name="notesID">Notes ID.</param>
        /// <param name="cusID">Customer ID.</param>
        public NotesEditPopupPage(string notesID, string cusID)
        {
            Console.WriteLine(" NotesID  : ",notesID);
            CustomerNoteID = notesID;
            customerID = cusID;
            userID = SaveSettings.USER_ID;
            InitializeComponent();
            // The load starts inside the constructor and is not awaited, so the page can appear
            // before its fields and labels are filled.
            this.getIndividualNotesDetails();
        }
        /// <summary>
        /// Gets the individual notes details.
        /// </summary>
        private void getIndividualNotesDetails()
        {
            UrlRepository urlRepository = new UrlRepository();
            string urlHttp = urlRepository.LeadIndivdualDetails(SaveSettings.API_KEY, CustomerNoteID);
            // When offline, only a toast is shown and no request is made, so the category and
            // broker fields stay null.
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                getIndividualURL(urlHttp);
            }
            else
            {
                UserDialogs.Instance.Toast("Please check internet connection");

            }
        }
        /// <summary>
        /// Gets the individual URL.
        /// </summary>
        /// <param name="httpUrl">Http URL.</param>
        private async void getIndividualURL(string httpUrl)
        {
            // The using block encloses the awaited request, so the loading dialog stays open until
            // the response has been handled or the catch has run.
            using (UserDialogs.Instance.Loading("Please wait ..."))
            {
                try
                {
                    var content = await _clientHttp.GetStringAsync(httpUrl);
                    NotesIndividualModel notesGetModel = new NotesIndividualModel();
                    notesGetModel = JsonConvert.DeserializeObject<NotesIndividualModel>(content);
                    // The two name parts are joined with no separator, so "Ann" and "Lee" become
                    // "AnnLee".
                    String namePeople = notesGetModel.firstName + notesGetModel.lastName;

                    // An empty detail list makes this index throw, and the catch below turns that
                    // into a generic toast.
                    String notesDetails = notesGetModel.individual_customer_lead_note_details[0].Notes;
                    selectedStatus = notesGetModel.individual_customer_lead_note_details[0].NoteCategory;

                    CustomerName.Text = namePeople;
                    notesDetails_update.Text = notesDetails;

                    // Each pass overwrites brokerIDs, so after the loop it holds the last entry's
                    // NotifyPeople value.
                    foreach (IndividualCustomerLeadNoteDetail get in notesGetModel.individual_customer_lead_note_details)
                    {
                        var id = get.NotifyPeople;
                        brokerIDs = id;
                        Console.WriteLine(" id ",id);
                    }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                }


            }
        }

        /// <summary>
        /// Taps the gesture recognizer_ tapped_ closed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
         async void TapGestureRecognizer_Tapped_Closed(object sender, System.EventArgs e)
        {

            // Pops the whole popup stack, not just this page.
            await PopupNavigation.Instance.PopAllAsync(true);

        }
        /// <summary>
        /// Button_s the clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void Button_Clicked(object sender, EventArgs e)
        {
            // "HH" gives 24-hour time, so 3 pm is sent as "15:00:00", and the date is sent as
            // year-month-day.
            string NotesDate = DateTime.Now.ToString("yyyy-MM-dd");
            string NotesTime = DateTime.Now.ToString("HH:mm:ss");
            String notes = notesDetails_update.Text;
            // Only an exactly empty string is rejected here; text made of spaces passes through.
            if (notes == "")
            {

                DisplayAlert("Syvidor", "Notes details is not empty.", "Ok");
                return;
            }
            using (UserDialogs.Instance.Loading("Please Wait..."))
            {

                UrlRepository urlRepository = new UrlRepository();
                // The fields set during the load supply the category, the notify-people value and
                // the note ID for this request.
                string addNoteApi = urlRepository.addNotedataUpdate(SaveSettings.API_KEY, userID, customerID, notes, NotesDate, NotesTime,
                    selectedStatus,brokerIDs,CustomerNoteID);
                GetUpdateResponseDetails(addNoteApi);
                  
               
            }
        }
        /// <summary>
        /// Gets the response details.
        /// </summary>
        /// <param name="addNoteUrl">Add note URL.</param>
        async void GetUpdateResponseDetails(String addNoteUrl)
        {
            try
            {
                var content = await _clientHttp.GetStringAsync(addNoteUrl);

                NotesUpdatedResponse notesPostEntity = new NotesUpdatedResponse();
                notesPostEntity = JsonConvert.DeserializeObject<NotesUpdatedResponse>(content);
                // Success is judged only by this exact message text; any other message closes
                // nothing and shows nothing.
                if (notesPostEntity.message.Equals("Lead Customer Note Updated"))
                {
                    UserDialogs.Instance.Toast("Notes updated sucesssfully..", TimeSpan.FromSeconds(3));
                    // The list page is pushed before the popups are removed, so it is already in
                    // place once the popup stack is cleared.
                    await Navigation.PushAsync(new NotestDetailListPage(customerID));
                    await PopupNavigation.Instance.PopAllAsync(true);

                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }

        }

    }
}
