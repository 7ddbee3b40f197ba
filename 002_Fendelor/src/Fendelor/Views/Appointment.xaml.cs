/*
 * Page that stamps its header with the time it was built and reloads its appointment list from the
 * platform SQLite service each time it is shown; a tap opens the dashboard.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syvidor.Model;
using Fendelor.Interface;
using Acr.UserDialogs;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Appointment : ContentPage
    {
        List<DashboardReminder> dashboardReminders = new List<DashboardReminder>();

        public Appointment()
        {
            this.InitializeComponent();
            // The time is set once here, so it is not refreshed when the page reappears.
            string curTime = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = curTime;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Nulling first makes the list rebind even if the same collection is returned.
            listAppointments.ItemsSource = null;
            listAppointments.ItemsSource = DependencyService.Get<ISQLite>().GetDashboard();

        }
        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Each tap pushes a new Dashboard, so repeated taps stack pages.
            await Navigation.PushAsync(new Dashboard());
        }
    }
}
