/*
 * Shows a popup list of six fixed lead statuses. Picking one pushes a filter page built from that
 * status's ID and then closes every open popup. A separate tap handler only closes the popups.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syvidor.Model;
using Fendelor.Model;
using Fendelor.Views;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PiplineListPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {

        public List<LeadStatus> pipelineList = new List<LeadStatus>();
        public PiplineListPopupPage()
        {
            InitializeComponent();
            // IDs are the strings "1" to "6" in list order, and the selected one is passed on
            // unchanged.
            pipelineListsDetails.ItemsSource = new List<LeadStatusNew>()
            {
                new LeadStatusNew
                {
                    statusID = "1",
                    statusName = "New Lead"
                },
                new LeadStatusNew
                {
                    statusID = "2",
                    statusName = "Attemped Contact"
                },
                new LeadStatusNew
                {
                    statusID = "3",
                    statusName = "Contacted"
                },
                new LeadStatusNew
                {
                    statusID = "4",
                    statusName = "App set"
                },
                new LeadStatusNew
                {
                    statusID = "5",
                    statusName = "Showing"
                },
                new LeadStatusNew
                {
                    statusID = "6",
                    statusName = "Sold"
                }
            };
        }

        async void TapGestureRecognizer_Tapped_1(System.Object sender, System.EventArgs e)
        {
            // PopAllAsync(true) clears the whole popup stack with animation, not just this page.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
        }

        async void pipelineListsDetails_ItemSelected(System.Object sender, SelectedItemChangedEventArgs e)
        {
            var pipelineData = e.SelectedItem as LeadStatusNew;

            var pipelineID = pipelineData.statusID;

            System.Console.WriteLine(" PipeLine ID", pipelineID);

            // The filter page is pushed before the popups are cleared. For example, choosing
            // "Sold" gives it "6".
            await Navigation.PushAsync(new PipelineFillterPage(pipelineID));

            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
        }
    }
}
