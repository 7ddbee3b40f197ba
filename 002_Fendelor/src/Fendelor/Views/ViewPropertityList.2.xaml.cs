/*
 * Builds a property-listing page in code, with a header holding a back arrow and a last-updated
 * time, a property list, a saved-search list and a navigation bar. On appearing, the time stamp is
 * set and properties are fetched on a background task. The list, the saved searches and the scroll
 * position are then applied on the main thread. Tapping a property pushes its detail page. Tapping
 * a saved search, or going back with the checkbox checked, hands a day value to a dashboard page:
 * either the current main page, or a new one inserted under the navigation stack before the top
 * page is popped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fendelor.Controls;
using Fendelor.Models;
using Fendelor.Services;
using Fendelor.Utills;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Fendelor.Models.SavedSearchModel;
using PropertyModel = Fendelor.Models.PropertyModel;

namespace Fendelor.Views
{
    public partial class ViewPropertityList : ContentPage
    {
        /// <summary>
        /// Used by BindData to log the saved-search count through Add_System_Error.
        /// </summary>
        LocalService _localservice = new LocalService();
        LocalService obj_localservice = new LocalService();

        private Label BackDashboard;
        private Span CurrentTime;
        private ListView propertyViewList;
        private ListView lstsavedSearch;
        private Label lblChangeSaveSearchText;
        /// <summary>
        /// Assigned only in chkCheckBox_Tapped and read by GetBack.
        /// </summary>
        private Fendelor.Controls.CheckboxControl chkCheckBox;
        /// <summary>
        /// Supplies checkForReplace, which GetBack uses to decide whether to show the save popup.
        /// </summary>
        private IsSaveSearch objPopup;

        /// <summary>
        /// The page is a four-row star grid sized 2:7:4:1.4 for the header, property list, saved
        /// searches and navbar. The header splits 1:5:4, with the title in row 1 and the
        /// last-updated line in row 2.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = Color.FromHex("#353E45");

            var backTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            backTap.Tapped += TapBackDashboard_Tapped;
            var backArrow = new Image
            {
                Source = "Arrow.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                Scale = 0.6
            };
            backArrow.GestureRecognizers.Add(backTap);
            Grid.SetColumn(backArrow, 0);

            BackDashboard = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoMedium"],
                Text = ""
            };
            Grid.SetColumn(BackDashboard, 0);

            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoBold"],
                Text = "View Property"
            };
            Grid.SetColumn(titleLabel, 1);

            var titleGrid = new Grid { VerticalOptions = LayoutOptions.StartAndExpand };
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });
            titleGrid.Children.Add(backArrow);
            titleGrid.Children.Add(BackDashboard);
            titleGrid.Children.Add(titleLabel);
            Grid.SetRow(titleGrid, 1);

            CurrentTime = new Span();
            var lastUpdatedText = new FormattedString();
            lastUpdatedText.Spans.Add(new Span { Text = "Last Updated:" });
            lastUpdatedText.Spans.Add(CurrentTime);
            var lastUpdatedLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["lable-lg-4"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"],
                FormattedText = lastUpdatedText
            };
            Grid.SetColumn(lastUpdatedLabel, 1);

            var lastUpdatedGrid = new Grid { VerticalOptions = LayoutOptions.Center };
            lastUpdatedGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            lastUpdatedGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
            lastUpdatedGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            lastUpdatedGrid.Children.Add(lastUpdatedLabel);
            Grid.SetRow(lastUpdatedGrid, 2);

            var headerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });
            headerGrid.Children.Add(titleGrid);
            headerGrid.Children.Add(lastUpdatedGrid);

            var headerLayout = new StackLayout
            {
                BackgroundColor = Color.FromHex("#899BA9"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            headerLayout.Children.Add(headerGrid);
            Grid.SetRow(headerLayout, 0);

            propertyViewList = new ListView
            {
                SeparatorVisibility = SeparatorVisibility.None,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HasUnevenRows = true,
                BackgroundColor = Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS
                    ? Color.FromHex("#353E45")
                    : Color.Default,
                ItemTemplate = new DataTemplate(LoadPropertyTemplate)
            };
            propertyViewList.ItemTapped += propertyViewList_ItemTapped;

            var propertyLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            propertyLayout.Children.Add(propertyViewList);
            Grid.SetRow(propertyLayout, 1);

            var savedSearchTitle = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoBold"],
                Text = "Saved Search"
            };
            var savedSearchTitleLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Padding = new Thickness(30, 10, 0, 0)
            };
            savedSearchTitleLayout.Children.Add(savedSearchTitle);

            lstsavedSearch = new ListView
            {
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(LoadSavedSearchTemplate)
            };
            var savedSearchListLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            savedSearchListLayout.Children.Add(lstsavedSearch);

            var savedSearchLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            savedSearchLayout.Children.Add(savedSearchTitleLayout);
            savedSearchLayout.Children.Add(savedSearchListLayout);
            Grid.SetRow(savedSearchLayout, 2);

            var navbarLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            navbarLayout.Children.Add(new NavBar.Navbar());
            Grid.SetRow(navbarLayout, 3);

            var mainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.4, GridUnitType.Star) });
            mainGrid.Children.Add(headerLayout);
            mainGrid.Children.Add(propertyLayout);
            mainGrid.Children.Add(savedSearchLayout);
            mainGrid.Children.Add(navbarLayout);

            var innerLayout = new StackLayout();
            innerLayout.Children.Add(mainGrid);
            var outerLayout = new StackLayout();
            outerLayout.Children.Add(innerLayout);
            Content = outerLayout;
        }

        private void TapBackDashboard_Tapped2(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private void propertyViewList_ItemTapped2(object sender, ItemTappedEventArgs e)
        {
            INavigation nav = App.Current.MainPage.Navigation;
            Page p = new propertydetails((PropertyModel)e.Item);
            nav.PushAsync(p);
        }

        //For Binding saved search================
        public void BindData()
        {
            FavourateListModel modal = Utill.GetSearch();
            // Only entries flagged selected are listed. An empty result switches the label to the
            // prompt to create a search.
            var favouriteSearch = modal.favList.FindAll(p => p.selected == true);
            lstsavedSearch.ItemsSource = favouriteSearch;
            _localservice.Add_System_Error("Saved Search Count---" + favouriteSearch.Count.ToString());
            string[] defaultHeaders = new string[] { "Time online", "Marketing Time (Est.)", "Lead Score" };
            string value = favouriteSearch.Count > 0 ? "Saved Search Name" : "You don't have any other saved searches. Head to the search screen to create a new one.";
            if ((from t in defaultHeaders
                 where value.ToLower().Contains(t.ToLower())
                 select t).Count() > 0)
            {
                value = "You don't have any other saved searches. Head to the search screen to create a new one.";
            }
            lblChangeSaveSearchText.Text = value;
        }
        protected void OnAppearing2()
        {
            try
        {
                // The time is UTC shifted by the configured minute offset and formatted with the
                // app's date and time formats. The fixed PST suffix is added whatever the offset
                // is.
                CurrentTime.Text = DateTime.UtcNow.AddMinutes(App.Settings.Default.TimeDiffrence).ToString(Utill.DateFormat + " " + Utill.TimeFormat) + " PST";
                // This reload assigns the result even when it is empty, so each appearance replaces
                // the previous list.
                Task.Run(async () =>
            {
                List<PropertyModel> properties = await PropertyService.Instance.GetEntries_();
                // The fetch runs on a pool thread, so list and label updates are marshalled back
                // to the UI thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    propertyViewList.ItemsSource = properties;
                    BindData();
                    // If the last-viewed property is not in the list, FindIndex returns -1 and the
                    // indexer throws. The empty catch then skips the scroll and leaves TabIndex
                    // unreset, and a null history entry ends the same way.
                    try
                    {
                        // Returning with TabIndex 3 pins the item to the top; otherwise it is only
                        // scrolled into view.
                        if (App.Details.TabIndex == 3)
                            propertyViewList.ScrollTo(properties[properties.FindIndex(p => p.property_Id == App.Details.HistoryproprtyData.property_Id)], ScrollToPosition.Start, animated: true);
                        else
                            propertyViewList.ScrollTo(properties[properties.FindIndex(p => p.property_Id == App.Details.HistoryproprtyData.property_Id)], ScrollToPosition.MakeVisible, animated: true);
                        App.Details.TabIndex = 0;
                    }
                    catch
                    {

                    }
                });
                });
                // Sent right after the fetch is started, without waiting for it to finish.
                AnalyticsService.SendEvent("page_views", new Dictionary<string, string>()
            {
                {"page_path", "/property-list" }
                });
            }
            catch (Exception r) { }

        }

        private void OnSaveSearch(object sender, EventArgs e)
        {
            var tappedArgs = e as TappedEventArgs;
            var data = tappedArgs.Parameter as SaveSearchModel;
            Console.WriteLine(data.Day);
            INavigation nav = App.Current.MainPage.Navigation;
            var homepage = App.Current.MainPage;
            // An existing dashboard main page is reused: it is flagged and given the day, then the
            // current page is popped.
            if (homepage.GetType() == typeof(dashboard))
            {
                ((dashboard)homepage).FromSavedSearch = true;
                ((dashboard)homepage).Post(data.Day);
                INavigation nav1 = App.Current.MainPage.Navigation;
                Page p = new dashboard();
                nav1.PopAsync();
            }
            else
            {
                Page p = new dashboard(true,null,false,data.Day);
                // Otherwise a new dashboard carrying the day is inserted beneath the first stack
                // entry, and the top page is popped.
                nav.InsertPageBefore(p, nav.NavigationStack[0]);
                nav.PopAsync();
            }
        }

        private async void GetBack(object sender, EventArgs e)
        {
            // Relies on chkCheckBox having been set by chkCheckBox_Tapped. Nothing happens when it
            // is unchecked.
            if (chkCheckBox.IsChecked)
            {
                IsSavePopUpObject pop = new IsSavePopUpObject();
                pop.isFav = chkCheckBox.IsChecked;
                // The day key comes from the sending checkbox's ClassId, so the sender must be a
                // CheckboxControl.
                Utill.SelectedDay = ((Fendelor.Controls.CheckboxControl)sender).ClassId;
                if (lstsavedSearch.ItemsSource != null)
                {
                    List<SaveSearchModel> favSearch = (List<SaveSearchModel>)lstsavedSearch.ItemsSource;
                    // When checkForReplace returns false for this day against the shown saved
                    // searches, the save popup opens instead of navigating.
                    if (!objPopup.checkForReplace(favSearch, Utill.SelectedDay))
                    {
                        await PopupNavigation.Instance.PushAsync(new IsSaveSearch(pop));
                        return;
                    }
                }
                INavigation nav = App.Current.MainPage.Navigation;
                Page p = new dashboard(true, chkCheckBox.IsChecked, false, Utill.SelectedDay);
                nav.InsertPageBefore(p, nav.NavigationStack[0]);
                nav.PopAsync();
            }
        }

        private async void chkCheckBox_Tapped(object sender, Plugin.InputKit.Shared.Controls.CheckBoxEventArgs e)
        {
            chkCheckBox = ((Fendelor.Controls.CheckboxControl)sender);
        }
        private async void chkCheckBox_CheckBoxTapped(object sender, Plugin.InputKit.Shared.Controls.CheckBoxEventArgs e)
        {

        }
    }
}
