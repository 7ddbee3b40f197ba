using System;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamForms.Controls;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarAppointment2 : ContentPage
    {
        DateTime appointDate;
        string dateAppointment;
        string userID;
        public CalendarAppointment2()
        {
            InitializeComponent();
            // Read once here, so every popup from this page gets the ID held at construction.
            userID = Helper.SaveSettings.USER_ID;
            var calendar = new Calendar();
            calendar.WidthRequest = 300;
            calendar.HeightRequest = 300;
            calendar.SelectedDate = DateTime.Now;

            // Leading space separates this text from the "Last Updated:" span. hh with tt gives
            // 12-hour time plus AM/PM. Set once, when the page is built.
            var timeNow = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = timeNow;
            calendar1.DateClicked += (s, e) =>
            {
                var time = calendar1.SelectedDate;
                appointDate = e.DateTime;
                // Invariant-style pattern, e.g. the 5th of March becomes "yyyy-03-05", with month
                // and day zero-padded.
                dateAppointment = appointDate.ToString("yyyy-MM-dd");
                calendar1.SelectedDates.Add(DateTime.Now);
                
                // Not awaited, so the handler returns before the popup finishes opening.
                PopupNavigation.Instance.PushAsync(new AppointmentPopupPage(userID, dateAppointment));

                return;
            };
        }

        public ICommand DateChosen
        {
            get
            {
                return new Command(obj =>
                {
                    return;
                });
            }
        }
    }
}
