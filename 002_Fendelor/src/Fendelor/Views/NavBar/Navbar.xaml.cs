/*
 * Navigation bar view whose tap handlers each push a newly created destination page onto the
 * navigation stack of whatever hosts this view.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views.NavBar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Navbar : ContentView
    {
        public Navbar()
        {
            // Builds the markup-defined controls and connects the tap handlers, so it must run
            // before the view is used.
            InitializeComponent();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {

            // The push is not awaited, so the handler returns at once, and each tap stacks another
            // new page.
            Navigation.PushAsync(new Dashboard());
        }

        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Leads());
        }

        private void TapGestureRecognizer_Tapped_2(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Inbox());
        }

        private void TapGestureRecognizer_Tapped_3(object sender, EventArgs e)
        {
            Navigation.PushAsync(new CalendarAppointment());
        }

        private void TapGestureRecognizer_Tapped_4(object sender, EventArgs e)
        {
            Navigation.PushAsync(new MorePage());
        }
    }
}
