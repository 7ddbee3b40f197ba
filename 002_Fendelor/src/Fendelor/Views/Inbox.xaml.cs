using Fendelor.Model;
using Fendelor.ViewModels;
using System;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Inbox : ContentPage
    {

        private bool isEmpty;
        public bool IsEmpty
        {
            get
            {
                return isEmpty;
            }

            set
            {
                isEmpty = value;
                OnPropertyChanged("IsEmpty");

            }
        }

        public bool IsNotEmpty
        {
            get
            {
                // IsNotEmpty raises no change notice of its own, so bindings to it do not refresh
                // when IsEmpty changes.
                return !IsEmpty;
            }
        }

        public int MyProperty { get; set; }


        readonly HttpClient _clientHttp = new HttpClient();

        public Inbox()
        {
            InitializeComponent();

            // The leading space in the format separates the time from the "Last Updated:" span in
            // the XAML label.
            string currentTime = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = currentTime;

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(tapGestureRecognizer);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // BindingContext is replaced with a new InboxViewModel each time the page appears, so
            // the list reloads whenever the user returns to it.
            BindingContext = new InboxViewModel(Navigation);
        }

        public async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Dashboard());
        }

        private void Lstinbox_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped row is expected to be a Result, and its uid picks the e-mail to open.
            var email = e.Item as Result;
            string id = email.uid;
            Navigation.PushAsync(new ViewEmailPage(id));
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ComposeMailPage());
        }
    }
}
