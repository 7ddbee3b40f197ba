/*
 * Creates an appointment for one customer from the page's name, location, description, date and
 * time inputs. On save, it checks the inputs and builds start and end timestamps from the date
 * pickers and the times cached by OnTimePickerPropertyChanged. If online, it sends a status update
 * and, when that succeeds, uploads the event. It also saves a local dashboard reminder and, if
 * that save succeeds, adds the event to the device calendar and opens the customer detail page.
 * The server calls run without being awaited, so they can finish after the page has navigated
 * away.
 */
using Acr.UserDialogs;
using HtmlAgilityPack;
using Fendelor.Helper;
using Fendelor.Model;
using Syvidor.Interface;
using Syvidor.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Collections.Generic;
 using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using Plugin.Connectivity;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppCreateEventPage : ContentPage
    {
        private string agentName;
        private string eventname;
        private string eventlocation;
        private string Decription;
        private string eventStartDate;
        private string eventEndDate;
        /// <summary>
        /// One client instance is reused for every GET request this page makes.
        /// </summary>
        private readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// Sent as the customer's new status in the status-update URL built on save.
        /// </summary>
        private string statusID = "4";
        private string statusName = "App set";
        private bool permissionGranted;

        /// <summary>
        /// Only the time of day of these values is used later, through the "HH:mm:ss" format. Until
        /// OnTimePickerPropertyChanged runs, they hold default(DateTime), so the time part is
        /// 00:00:00.
        /// </summary>
        DateTime _triggerTime_start;
        DateTime _triggerTime_End;
        DateTime _triggerDate_End;
        DateTime _triggerDate_start;

        #region Fields
        private DateTime _mDate = DateTime.Now.AddDays(0);
        /// <summary>
        /// Set 364 days ahead of the moment the page is constructed.
        /// </summary>
        private DateTime _maxDate = DateTime.Now.AddDays(364);
        private string CusId;
        private string passwordEmail;
        #endregion
        private string description;
        public AppCreateEventPage(string customerID)
        {
            CusId = customerID;
            // The first and last names are joined directly, with no separator between them.
            agentName = Fendelor.Helper.SaveSettings.FirstName +Fendelor.Helper.SaveSettings.LastName;
            InitializeComponent();
            // Both pickers start at the current time of day. The cached trigger times are set only
            // when OnTimePickerPropertyChanged runs.
            timePickerAlaramStart.Time = System.DateTime.Now.TimeOfDay;
            timePickerAlaramEnd.Time = System.DateTime.Now.TimeOfDay;
            AgentName.Text = agentName;
        }
        #region Public Fields
        /// <summary>
        /// The setter raises a property-changed notification, so anything bound to MDate sees the
        /// new value.
        /// </summary>
        public DateTime MDate
        {
            get => _mDate;
            set
            {
                _mDate = value;
                OnPropertyChanged(nameof(MDate));
            }
        }
        public DateTime MaxDate
        {
            get => _maxDate;
            set
            {
                _maxDate = value;
                OnPropertyChanged(nameof(MaxDate));
            }
        }
        #endregion

        string remdateTimeStart;
        string remdateTimeend;
        DateTime dateTime_start_new1;
        DateTime dateTime_end_new1;
        DateTime dateTime_start_new;
        DateTime dateTime_end_new;

        private void alaramDatePicker_DateSelected_start(object sender, DateChangedEventArgs e)
        {
            _triggerDate_start = e.NewDate;
        }

        private async void saveAppointment_Clicked(object sender, EventArgs e)
        {
            eventname = eventName.Text;
            eventlocation = eventLocation.Text;
            Decription = decription.Text;
            
            // Only null counts as missing here. An empty string from a cleared entry passes the
            // check.
            if (eventname == null)
            {
                await DisplayAlert("Fendelor", " Please enter event name", "Ok");
            }
            else if (eventlocation == null)
            {
                await DisplayAlert("Fendelor", " Please enter event location", "Ok");
            }
            else if (Decription == null)
            {
                await DisplayAlert("Fendelor", " Please enter description", "Ok");
            }
            else
            {
                DateTime StartDate = alaramDatePickerStart.Date;
                DateTime EndDate = alaramDatePickerEnd.Date;
                // Joins the picker's date with the cached start time, then parses the text back
                // into a DateTime. For example, with the date part D at 09:30:00 for the start and
                // D at 09:00:00 for the end, start is later than end and the invalid-date alert is
                // shown.
                remdateTimeStart = StartDate.ToString("yyyy-MM-dd") + "  " + _triggerTime_start.ToString("HH:mm:ss");
                dateTime_start_new1 = DateTime.Parse(remdateTimeStart);

                remdateTimeend = EndDate.ToString("yyyy-MM-dd") + "  " + _triggerTime_End.ToString("HH:mm:ss");
                dateTime_end_new1 = DateTime.Parse(remdateTimeend);

                Console.WriteLine("Start Date", dateTime_start_new1);
                Console.WriteLine("End Date", dateTime_end_new1);




                // Equal start and end times are accepted.
                if (dateTime_start_new1 <= dateTime_end_new1)
                {
                    string LastUpdate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    UrlRepository url = new UrlRepository();
                    var finalURLss = url.StatusUpdated(Fendelor.Helper.SaveSettings.API_KEY, CusId, statusID, LastUpdate);
                    // These fields must be set before GetstatusUpdate starts, as it reads them for
                    // the event upload.
                    eventStartDate = dateTime_start_new1.ToString("yyyy-MM-dd HH:mm:ss");
                    eventEndDate = dateTime_end_new1.ToString("yyyy-MM-dd HH:mm:ss");
                    if (CrossConnectivity.Current.IsConnected)
                    {
                        // This call is not awaited, so the local save and calendar steps below run
                        // whether or not the server calls succeed. When offline, only the server
                        // steps are skipped.
                        GetstatusUpdate(finalURLss);
                    }
                    else
                    {
                        UserDialogs.Instance.Toast("Please check internet connection");
                    }
                    var calendars = await Plugin.Calendars.CrossCalendars.Current.GetCalendarsAsync();
                    var newCalendarEvent = new Plugin.Calendars.Abstractions.CalendarEvent
                    {
                        Name = "Syvidor Appointment " + eventname,
                        Start = dateTime_start_new1,
                        End = dateTime_end_new1,
                        Description = Decription,
                        Location = eventlocation,
                        Reminders = new List<CalendarEventReminder>
                {
                    new CalendarEventReminder(),
                }
                    };



                   
                    // These strings use the current culture's default DateTime format, not the
                    // yyyy-MM-dd format sent to the server.
                    var vs_1 = dateTime_start_new1.ToString();
                    var vs_2 = dateTime_end_new1.ToString();



                    DashboardReminder dashboard = new DashboardReminder();
                    dashboard.Name = eventname;
                    dashboard.Description = Decription;
                    dashboard.StartDate = vs_1;
                    dashboard.EndDate = vs_2;
                    dashboard.EventLocation = eventlocation;



                    // The calendar event and the navigation both depend on the local save
                    // returning true. On false, the page stays put and shows nothing.
                    if(DependencyService.Get<ISQLite>().SaveDashBoard(dashboard))
                    {
                        // Uses the first calendar GetCalendarsAsync returns, if the device has one.
                        // No calendar permission is requested on this page.
                        if (calendars.Count > 0)
                        {
                            await Plugin.Calendars.CrossCalendars.Current.AddOrUpdateEventAsync(calendars[0], newCalendarEvent);
                        }

                        await Navigation.PushAsync(new Views.CusromerDetailPage(CusId));
                    }


                    

                }
                else if (dateTime_start_new1 > dateTime_end_new1)
                {
                    await DisplayAlert("Syvidor", "Plaese enter valid date time", "Ok");
                }
                

            }

        }

        private void alaramDatePicker_DateSelected_end(object sender, DateChangedEventArgs e)
        {
            _triggerDate_End = e.NewDate;
        }

        /// <summary>
        /// Returns to the customer detail page by pushing a new instance onto the navigation stack.
        /// </summary>
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new CusromerDetailPage(CusId));
        }
        private void getEmailPassword()
        {
            // Builds the email-password URL from the stored API key and user ID, then hands it to
            // viewEmailPassword without awaiting.
            UrlRepository url = new UrlRepository();
            var finalURLss = url.emailPassword(Fendelor.Helper.SaveSettings.API_KEY, Fendelor.Helper.SaveSettings.USER_ID);
            viewEmailPassword(finalURLss);
        }
        private async void viewEmailPassword(string finalUrl)
        {

            string content = await _clientHttp.GetStringAsync(finalUrl);
            EmailPassWordresponse templatePopular_ID = new EmailPassWordresponse();
            templatePopular_ID = JsonConvert.DeserializeObject<EmailPassWordresponse>(content);
            // The pid value from the response is kept in passwordEmail.
            passwordEmail = templatePopular_ID.pid;




        }
        private async void GetstatusUpdate(string finalURLs)
        {
            // The loading dialog stays up while the status request is awaited and closes when the
            // using block ends. The event upload started below is not awaited, so it can still be
            // running after the dialog closes.
            using (UserDialogs.Instance.Loading("Please wait ...", null, null, true))
            {
                try
                {
                    var content = await _clientHttp.GetStringAsync(finalURLs);
                    var resultJObj = JObject.Parse(content);
                    // A failed request, invalid JSON or a status_data value that can't be cast to
                    // bool throws, and the catch below turns it into a generic toast.
                    var dd = (bool)resultJObj["status_data"];
                    if (dd == true)
                    {
                        UrlRepository url = new UrlRepository();
                        // Reads the event fields that saveAppointment_Clicked set before starting
                        // this method.
                        var finalURLss = url.eventStored(SaveSettings.API_KEY, CusId, Fendelor.Helper.SaveSettings.USER_ID, eventname, eventlocation, Decription,eventStartDate, eventEndDate);
                        ComposeMailID(finalURLss);
                    }
                }
                catch (Exception)
                {
                    UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
                }
            }
        }
        private async void ComposeMailID(string finalUrl)
        {
            try
            {
                string content = await _clientHttp.GetStringAsync(finalUrl);
                EventSavedResponseModel Resendmail = new EventSavedResponseModel();
                Resendmail = JsonConvert.DeserializeObject<EventSavedResponseModel>(content);
                // Only status 1 gives feedback, a toast shown for 3 seconds. Any other status is
                // silently ignored.
                if (Resendmail.status == 1)
                {
                    Acr.UserDialogs.UserDialogs.Instance.Toast("Appointment has been added successfully", new TimeSpan(0, 0, 3));


                }
            }
            catch (Exception)
            {
                UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
            }

        }
        /// <summary>
        /// Both cached times are rebuilt on every property change of the pickers, using today's
        /// date plus each picker's time.
        /// </summary>
        public void OnTimePickerPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            _triggerTime_start = DateTime.Today + timePickerAlaramStart.Time;
            _triggerTime_End = DateTime.Today + timePickerAlaramEnd.Time;
            if (_triggerTime_start < DateTime.Now)
            {
                // Adding zero days leaves the value unchanged, so a start time earlier than now is
                // kept as it is.
                _triggerTime_start += TimeSpan.FromDays(0);
            }
        }

    }
}
