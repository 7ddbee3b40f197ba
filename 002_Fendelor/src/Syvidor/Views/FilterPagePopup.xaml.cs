/*
 * Shows a popup with three fixed filter choices. Picking one opens a list page filtered by that
 * choice's group name and then closes the popups, while the tap handler only closes them.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Syvidor.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterPagePopup : PopupPage
    {

        public FilterPagePopup()
        {
            InitializeComponent();
            // Each model is one row in the list. Only groupName is passed on when a row is picked,
            // so choosing "Buyer" sends "Buy".
            FilterListsDetails.ItemsSource = new List<FilterPageModel>
            {
            new FilterPageModel{CategoryID ="1",categoryName ="Buyer",groupName="Buy"},
            new FilterPageModel{CategoryID ="2",categoryName ="Seller",groupName="Sell"},
            new FilterPageModel{CategoryID ="3" , categoryName ="Both",groupName="Both"}
            };
        }

        private async void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            // Pops every open popup with animation, not just this one.
            await PopupNavigation.Instance.PopAllAsync(true);
        }

        private async void FilterListsDetails_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            var FilterName = (e.SelectedItem as FilterPageModel).groupName;
            Console.WriteLine(" Filteritem {0}", FilterName);
            // The list page is pushed first, and the popup stack is cleared only after that push
            // completes.
            await Navigation.PushAsync(new FilltterListPage(FilterName));
            await PopupNavigation.Instance.PopAllAsync(true);
        }
    }

}
