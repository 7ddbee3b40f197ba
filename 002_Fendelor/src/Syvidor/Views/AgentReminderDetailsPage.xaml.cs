/*
 * Shows one reminder's name, type and date-time as page text, and a tap handler opens the
 * dashboard.
 */
using System;
using Fendelor.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgentReminderDetailsPage : ContentPage
    {
        System.DateTime reDate;
        public AgentReminderDetailsPage(string remindName,string remindDateTime,string remindType)
        {
            InitializeComponent ();
            // Parsing uses the current culture; unparseable text throws FormatException, while
            // null yields DateTime.MinValue.
            reDate = Convert.ToDateTime(remindDateTime);
            // Day-month-year with a 12-hour clock, e.g. "05-03-2024 02:30 PM".
            reminderTime.Text = reDate.ToString("dd-MM-yyyy hh:mm tt");
            remindDetails.Text = remindName.ToString();
            remindTypes.Text = remindType.ToString();
           
        }
     
        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Pushes a new dashboard on top, so going back returns here.
            await Navigation.PushAsync(new Dashboard());
        }
    }
}
