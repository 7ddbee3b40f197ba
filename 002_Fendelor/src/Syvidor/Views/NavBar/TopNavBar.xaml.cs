/*
 * A top navigation bar view whose two tap handlers push report pages onto the navigation stack:
 * one opens GraphWiseData and the other opens LeadStatuswiseGraphData.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syvidor.Views.NavBar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopNavBar : ContentView
    {
        public TopNavBar()
        {
            InitializeComponent();
        }
        void TapGestureRecognizer_Lead_count_report(object sender, EventArgs e)
        {
            Navigation.PushAsync(new GraphWiseData());
        }
        void TapGestureRecognizer_Status_report(object sender, EventArgs e)
        {
            Navigation.PushAsync(new LeadStatuswiseGraphData());
        }
    }
}
