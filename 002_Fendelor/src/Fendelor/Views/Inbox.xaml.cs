/*
 * Code-behind for an inbox page that shows the view model's msgList, filters it by search text and
 * opens other pages on taps. The constructor stamps the time and wires the back tap and search
 * box. Each appearance sets a new view model as the binding context, which the search handler
 * reads from. Tapping an item opens that message by its uid.
 */
using Fendelor.Model;
using Fendelor.ViewModels;
using System;
using System.Linq;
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
                // Only IsEmpty is announced; IsNotEmpty is computed on each read.
                OnPropertyChanged("IsEmpty");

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

        public Inbox()
        {
            InitializeComponent();

            // The format gives a leading space, day, short month, year and 12-hour time with AM or
            // PM; it is set once and does not update.
            string currentTime = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = currentTime;

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(tapGestureRecognizer);
            Find.TextChanged += SearchBar_TextChanged;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Each return to the page builds a fresh view model, so the list data is reloaded from
            // it.
            BindingContext = new InboxViewModel(Navigation);
        }

        public async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Dashboard());
        }

        private void Lstinbox_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var email = e.Item as Result;
            // The tapped item's uid becomes the id handed to the message page.
            string id = email.uid;
            Navigation.PushAsync(new ViewEmailPage(id));
        }

        /// <summary>
        /// Narrows the loaded messages to those whose sender or subject holds the text, ignoring
        /// case; an empty box binds the whole list again.
        /// </summary>
        private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                // Rebinding is needed because assigning ItemsSource directly in the other branch
                // replaces the binding.
                lstinbox.SetBinding(ListView.ItemsSourceProperty, "msgList");
            }
            else
            {
                var text = e.NewTextValue.ToLower();
                // Typing "Inv" becomes "inv" and keeps a subject "Invoice due"; a null msgList
                // leaves the list with no source.
                lstinbox.ItemsSource = ((InboxViewModel)BindingContext).msgList?.Where(x => x.from.ToLower().Contains(text) || x.subject.ToLower().Contains(text));
            }
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ComposeMailPage());
        }
    }
}
