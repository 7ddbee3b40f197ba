/*
 * Page code-behind that writes the current local time into a label and opens the Leads page when
 * BackDashboard is tapped.
 */
using System;
using Xamarin.Forms.Xaml;
namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComposeNotesPage
    {
       
        public ComposeNotesPage()
        {
            // Must run first, because it assigns the XAML-named CurrentTime and BackDashboard
            // fields.
            InitializeComponent();
           // The format's leading space stays in the text; hh with tt gives a 12-hour clock with
           // an AM/PM marker.
           var currentTimeContent = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = currentTimeContent;
            


            var TapBackDashboard = new Xamarin.Forms.TapGestureRecognizer();
            TapBackDashboard.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(TapBackDashboard);
        }

        async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            // Pushes a new Leads page on top of this one instead of popping back.
            await Navigation.PushAsync(new Leads());
        }
    }
}
