/*
 * Inbox page: the constructor stamps the current time into a label, keeps the customer and mail
 * IDs, and wires the back control to open the dashboard. Each time the page appears it binds a new
 * InboxViewModel built from its Navigation. Tapping a list item opens that email in ViewEmailPage
 * by its uid.
 */
using System;
using Fendelor.ViewModels;
using Fendelor.Controls;
using System.Net.Http;
using Newtonsoft.Json;
using Fendelor.Model;
using Xamarin.Essentials;
using Syvidor.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerInBoxMenu : ContentPage
    {
        bool isEmpty;
        public bool IsEmpty
        {
            get { return isEmpty; }
            set
            {
                isEmpty = value;
                OnPropertyChanged("IsEmpty");
            }
        }
        public bool IsNotEmpty { get { return !IsEmpty; } }
        private readonly HttpClient _clientHttp = new HttpClient();
        string customerID;
        string mailID;

        public int MyProperty { get; set; }

        public CustomerInBoxMenu(string customerID, string emailID)
        {
            InitializeComponent();

            // The format gives a leading space and a 12-hour clock, so 3:05 in the afternoon shows
            // as 03:05 PM; it is set once here and not refreshed when the page reappears.
            string DateTimeToday = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = DateTimeToday;

            this.customerID = customerID;
            mailID = emailID;

    
            var back_tap = new TapGestureRecognizer();
            back_tap.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(back_tap);


        }
        protected override void OnAppearing()
        {

            base.OnAppearing();
            // A fresh view model replaces any earlier binding context on every appearance, so the
            // page carries no view-model state between visits.
            this.BindingContext = new InboxViewModel(Navigation);

        }

        public async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            // This pushes a new Dashboard rather than popping, so this page stays beneath it on
            // the navigation stack.
            await Navigation.PushAsync(new Dashboard());
        }

        void Lstinbox_ItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // List items must be Model.Result instances; their uid is what ViewEmailPage receives.
            var mailId = (e.Item as Model.Result).uid;
            Navigation.PushAsync(new ViewEmailPage(mailId));
        }
        async void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {

        }





    }
}
