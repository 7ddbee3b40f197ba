/*
 * Builds a dark-themed page in code that lists labels. It has a header with a back arrow and four
 * tab buttons, a search box, a list and a bottom navigation bar. GetLables fetches the current
 * user's labels over HTTP into the shared ListLables field and shows them, and Find_TextChanged2
 * narrows that same collection by name. The remaining handlers open modal pages or the dashboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Fendelor.Model;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Acr.UserDialogs;
using XamForms.Controls;
using Fendelor.Services;
using Fendelor.Controls;
using Fendelor.Views.NavBar;
using Plugin.InputKit.Shared.Controls;
using Plugin.Media.Abstractions;
using Plugin.Media;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Extensions;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace Fendelor.Views
{
    public partial class DomainWiseList : ContentPage
    {
        public DomainWiseList()
        {
            InitializeComponent();
        }

        private Label BackDashboard;
        private Button Fillter;
        private Button pipline;
        private Button Labels;
        private Button domain;
        private BorderlessEntry Find;
        private Label ZeroRecord;
        private ListView lstdomainleads;
        /// <summary>
        /// Holds the full set of labels from the last fetch, so the search filter always works from
        /// it rather than from the list's current items.
        /// </summary>
        List<RaadallLabelsList.LabelData> ListLables = new List<RaadallLabelsList.LabelData>();

        /// <summary>
        /// Lays out a four-row grid with star heights 0.9, 0.3, 3.7 and 0.5 out of 5.4, so the
        /// header gets about 17% of the height, the search box 6%, the list 69% and the navbar 9%.
        /// The back arrow and BackDashboard share the first title cell, one aligned left and one
        /// right. The search icon spans both columns, and the entry sits in the second column with
        /// a 20-unit left margin so typed text clears the icon.
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundColor = Color.FromRgb(53, 62, 69);
            NavigationPage.SetHasNavigationBar(this, false);

            var mainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.9, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3.7, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star) });

            // header with title and tab buttons
            var headerLayout = new StackLayout
            {
                BackgroundColor = Color.FromRgb(137, 155, 169),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var headerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });

            var titleGrid = new Grid
            {
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });

            var backImage = new Image
            {
                Source = "Arrow.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                Scale = 0.9
            };
            var backTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            backTap.Tapped += TapBackDashboard_Tapped;
            backImage.GestureRecognizers.Add(backTap);
            titleGrid.Children.Add(backImage, 0, 0);

            BackDashboard = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoMedium"],
                Text = ""
            };
            titleGrid.Children.Add(BackDashboard, 0, 0);

            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoBold"],
                Text = "Domain wise list"
            };
            titleGrid.Children.Add(titleLabel, 1, 0);
            headerGrid.Children.Add(titleGrid, 0, 1);

            var tabGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var tabLayout = new StackLayout
            {
                Spacing = 5,
                Margin = new Thickness(10, 0, 5, 5),
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };

            Button CreateTabButton(string text, EventHandler clicked)
            {
                var button = new Button
                {
                    Text = text,
                    TextColor = Color.White,
                    FontSize = 10,
                    WidthRequest = 70,
                    HeightRequest = 40,
                    BackgroundColor = Color.FromRgb(55, 66, 72)
                };
                button.Clicked += clicked;
                return button;
            }

            Fillter = CreateTabButton("Filter", Fillter_Clicked);
            pipline = CreateTabButton("Pipeline", pipline_Clicked);
            Labels = CreateTabButton("Labels", Labels_Clicked);
            domain = CreateTabButton("Domain", domain_Clicked);
            tabLayout.Children.Add(Fillter);
            tabLayout.Children.Add(pipline);
            tabLayout.Children.Add(Labels);
            tabLayout.Children.Add(domain);
            tabGrid.Children.Add(tabLayout, 1, 0);
            headerGrid.Children.Add(tabGrid, 0, 2);

            headerLayout.Children.Add(headerGrid);
            mainGrid.Children.Add(headerLayout, 0, 0);

            // search box
            var searchLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            var searchGrid = new Grid();
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var findImage = new Image
            {
                Margin = new Thickness(8, 0, 0, 0),
                Source = "find.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Scale = 1
            };
            searchGrid.Children.Add(findImage, 0, 0);
            Grid.SetColumnSpan(findImage, 2);

            Find = new BorderlessEntry
            {
                Margin = new Thickness(20, 0, 0, 0),
                HeightRequest = 60,
                VerticalOptions = LayoutOptions.Center,
                Placeholder = "Search",
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Entry)),
                Style = (Style)Application.Current.Resources["CustomEntryStyle2"]
            };
            Find.TextChanged += Find_TextChanged;
            searchGrid.Children.Add(Find, 1, 0);

            var searchFrame = new CustomFrame
            {
                BorderColor = Color.FromRgb(32, 89, 166),
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, -2, 1, 0),
                Margin = new Thickness(15, 0, 15, 0),
                Content = searchGrid
            };
            searchLayout.Children.Add(searchFrame);
            mainGrid.Children.Add(searchLayout, 0, 1);

            // list of labels
            var listLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            ZeroRecord = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"],
                Text = "No Leads Found",
                TextColor = Device.RuntimePlatform == Device.Android ? Color.White : Color.Default
            };
            listLayout.Children.Add(ZeroRecord);

            lstdomainleads = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                HorizontalOptions = LayoutOptions.Center,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                BackgroundColor = Color.FromRgb(53, 62, 69),
                ItemTemplate = new DataTemplate(LoadDataTemplate)
            };
            lstdomainleads.ItemTapped += lstLabelleads_ItemTapped;
            listLayout.Children.Add(lstdomainleads);
            mainGrid.Children.Add(listLayout, 0, 2);

            // bottom navigation bar
            var navbarLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            navbarLayout.Children.Add(new Navbar());
            mainGrid.Children.Add(navbarLayout, 0, 3);

            var rootLayout = new StackLayout();
            rootLayout.Children.Add(mainGrid);
            Content = rootLayout;
        }

        async Task GetLables()
        {
            try
            {
                string strContentType = "application/json";
                string strRequestMethod = "GET";
                string serviceURL = string.Format(Constants.GetLabelLeads + CrossSettings.Current.GetValueOrDefault("UserId", null)); ;
                string responseToken = Constants.GetTokenData;
                Model.ResponceLeadDetaisl.leads GetleadDeatails = new Model.ResponceLeadDetaisl.leads();
                string auth = "Bearer " + responseToken;
                bool plusesError = true;
                // The request goes to BaseURL plus Api/GetLabels, with the stored UserId passed as
                // Id.
                string urlstring = string.Format(Constants.BaseURL + "Api/GetLabels?Id=" + CrossSettings.Current.GetValueOrDefault("UserId", null) + "");
                HttpClientHandler handler = new HttpClientHandler();
                HttpClient client = new HttpClient(handler);

                HttpResponseMessage response = await client.GetAsync(urlstring);
                // clear variable
                ListLables.Clear();
                // Runs only after a response arrives and the list has already been cleared, so a
                // failed parse that falls to the catch leaves ListLables empty.
                string responseSignIn = await response.Content.ReadAsStringAsync();
                var rawlog1 = JsonConvert.DeserializeObject<RaadallLabelsList>(responseSignIn);

                if (rawlog1.success == true)
                {
                    UserDialogs.Instance.HideLoading();
                    foreach (var a in rawlog1.data)
                    {
                        ListLables.Add(a);


                    }
                    // Binds the list to the live field, which later searches also filter.
                    lstdomainleads.ItemsSource = ListLables;
                    lstdomainleads.HeightRequest = 500;
                    lstdomainleads.RowHeight = 150;
                    await Navigation.PopPopupAsync();
                }
                else
                {
                    // On an unsuccessful result the list stays empty and the "No Leads Found"
                    // label is shown in its place.
                    await Navigation.PopPopupAsync();
                    lstdomainleads.ItemsSource = ListLables;
                    ZeroRecord.IsVisible = true;
                    lstdomainleads.IsVisible = false;
                }
            }
            catch (Exception e)
            {
                // Any failure, including a network error, bad JSON or a null data collection in
                // the foreach, closes the popup and shows a generic alert.
                await Navigation.PopPopupAsync();
                await DisplayAlert("Alert", "Something Went Wrong", "OK");
            }
        }

        public void TapBackDashboard_Tapped2(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new Dashboard(), false);
        }

        private void Fillter_Clicked2(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new DomainPopupPage(), false);
        }

        private void pipline_Clicked2(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new Syvidor.Views.PiplineListPopupPage(), false);
        }

        private void Labels_Clicked2(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new Syvidor.Views.LabelPopupPages(), false);
        }

        private void domain_Clicked2(object sender, EventArgs e)
        {

        }
       
        void Find_TextChanged2(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            try
            {
                var keyword = (sender as Xamarin.Forms.Entry).Text;
                // Matches names against ListLables with an ordinal, case-sensitive Contains, so
                // clearing the box brings every label back.
                lstdomainleads.ItemsSource = ListLables.Where(x => x.name.Contains(keyword));

            }
            catch (Exception)
            {
                // NA
            }
        }

        /// <summary>
        /// Closes any open popup before showing the dashboard modally, then reports the press as
        /// handled by returning true.
        /// </summary>
        protected bool OnBackButtonPressed2()
        {
            Navigation.PopPopupAsync();
            Navigation.PushModalAsync(new Dashboard(), false);
            return true;
        }

        private void lstLabelleads_ItemTapped2(object sender, ItemTappedEventArgs e)
        {
            // sellected item in leads
        }
    }
}
