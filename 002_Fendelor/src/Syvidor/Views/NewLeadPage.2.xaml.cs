/*
 * Builds a new-leads page in code and reloads its list from HController.Instance.NewLeads() each
 * time one of the button-style handlers runs. Each handler highlights one button, clears the
 * search box and puts a mode string in domain.ClassId. It then sets the Labels button's text to
 * the first group key found in the reloaded leads. The search handler reads that same ClassId, so
 * whichever handler ran last decides how ConvertTolist filters. Tapping a lead opens its details
 * page, but only while the stored network flag reads "TRUE".
 */
using Akavache;
using Fendelor;
using Fendelor.Common;
using Fendelor.Controls;
using Fendelor.Models;
using Fendelor.Views;
using Syvidor.Controls;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Leads = Fendelor.Models.Leads;

namespace Syvidor.Views
{
    public partial class NewLeadPage : ContentPage
    {
        /// <summary>
        /// These controls are created in InitializeComponent, not XAML, so they stay null until it
        /// has run and every handler below depends on that.
        /// </summary>
        Label BackDashboard;
        Button Fillter;
        Button pipline;
        Button Labels;
        Button domain;
        Fendelor.Controls.BorderlessEntry Find;
        Label ZeroRecord;
        ListView lstleads;

        /// <summary>
        /// The four rows share 5.5 star units, for example the list row gets 3.7/5.5, about 67% of
        /// the height, and the header about 16%.
        /// </summary>
        void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = Color.FromHex("#353E45");

            var mainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.9, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3.7, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.6, GridUnitType.Star) });

            var header = new StackLayout
            {
                BackgroundColor = Color.FromHex("#899BA9"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            Grid.SetRow(header, 0);

            var headerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });

            var titleGrid = new Grid
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
            };
            Grid.SetRow(titleGrid, 1);
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });

            var backArrow = new Image
            {
                Source = "Arrow.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                Scale = 0.7,
            };
            Grid.SetColumn(backArrow, 0);
            var backTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            backTap.Tapped += TapGestureRecognizer_Tapped_1;
            backArrow.GestureRecognizers.Add(backTap);
            titleGrid.Children.Add(backArrow);

            BackDashboard = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Style = (Xamarin.Forms.Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoMedium"],
                Text = "",
            };
            Grid.SetColumn(BackDashboard, 0);
            titleGrid.Children.Add(BackDashboard);

            var title = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = (Xamarin.Forms.Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoBold"],
                Text = "New Leads",
            };
            Grid.SetColumn(title, 1);
            titleGrid.Children.Add(title);
            headerGrid.Children.Add(titleGrid);

            var tabsGrid = new Grid
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
            };
            Grid.SetRow(tabsGrid, 2);
            tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            tabsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var tabs = new StackLayout
            {
                Spacing = 5,
                Margin = new Thickness(10, 0, 5, 5),
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
            };
            Grid.SetColumn(tabs, 1);

            Fillter = new Button
            {
                Text = "Filter",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 80,
                Margin = new Thickness(0, -3, 0, 0),
                BackgroundColor = Color.FromHex("#374248"),
            };
            Fillter.Clicked += Fillter_Clicked;
            tabs.Children.Add(Fillter);

            pipline = new Button
            {
                Text = "Pipeline",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 80,
                Margin = new Thickness(0, -3, 0, 0),
                BackgroundColor = Color.FromHex("#374248"),
            };
            pipline.Clicked += pipline_Clicked;
            tabs.Children.Add(pipline);

            Labels = new Button
            {
                Text = "Labels",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 80,
                Margin = new Thickness(0, -3, 0, 0),
                BackgroundColor = Color.FromHex("#374248"),
            };
            Labels.Clicked += Labels_Clicked;
            tabs.Children.Add(Labels);

            domain = new Button
            {
                Text = "Domain",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 80,
                Margin = new Thickness(0, -3, 0, 0),
                BackgroundColor = Color.FromHex("#374248"),
            };
            domain.Clicked += domain_Clicked;
            tabs.Children.Add(domain);

            tabsGrid.Children.Add(tabs);
            headerGrid.Children.Add(tabsGrid);
            header.Children.Add(headerGrid);
            mainGrid.Children.Add(header);

            var searchLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
            };
            Grid.SetRow(searchLayout, 1);

            var searchFrame = new Fendelor.Controls.CustomFrame
            {
                BorderColor = Color.FromHex("#2059A6"),
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, -2, 1, 0),
                Margin = new Thickness(15, 0, 15, 0),
            };

            var searchGrid = new Grid();
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var searchIcon = new Image
            {
                Margin = new Thickness(8, 0, 0, 0),
                Source = "find.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Scale = 1,
            };
            Grid.SetColumn(searchIcon, 0);
            Grid.SetColumnSpan(searchIcon, 2);
            searchGrid.Children.Add(searchIcon);

            Find = new Fendelor.Controls.BorderlessEntry
            {
                Margin = new Thickness(20, 0, 0, 0),
                HeightRequest = 70,
                VerticalOptions = LayoutOptions.Center,
                Placeholder = "Search",
                FontSize = 12,
                Style = (Xamarin.Forms.Style)Application.Current.Resources["CustomEntryStyle2"],
            };
            Grid.SetColumn(Find, 1);
            Grid.SetColumnSpan(Find, 1);
            Find.TextChanged += SearchBar_TextChanged;
            searchGrid.Children.Add(Find);

            searchFrame.Content = searchGrid;
            searchLayout.Children.Add(searchFrame);
            mainGrid.Children.Add(searchLayout);

            var listLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            Grid.SetRow(listLayout, 2);

            ZeroRecord = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = (Xamarin.Forms.Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"],
                Text = "No Leads Found",
                TextColor = Device.RuntimePlatform == Device.Android ? Color.White : Color.Default,
            };
            listLayout.Children.Add(ZeroRecord);

            lstleads = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                HorizontalOptions = LayoutOptions.Center,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                BackgroundColor = Color.FromHex("#353E45"),
            };
            lstleads.ItemTapped += Lstleads_ItemTapped;
            lstleads.ItemTemplate = LeadCellTemplate;
            listLayout.Children.Add(lstleads);
            mainGrid.Children.Add(listLayout);

            var navLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            Grid.SetRow(navLayout, 3);
            navLayout.Children.Add(new Fendelor.Views.NavBar.Navbar());
            mainGrid.Children.Add(navLayout);

            Content = mainGrid;
        }

        /// <summary>
        /// Each call pushes a fresh Dashboard, so repeated taps stack several Dashboard pages.
        /// </summary>
        async void TapGestureRecognizer_Tapped_1_2(object sender, EventArgs args)
          => await Navigation.PushAsync(new Fendelor.Views.Dashboard());

        void Fillter_Clicked_2(object sender, EventArgs e)
        {
            // ClassId serves as the search mode and is read by SearchBar_TextChanged_2; this
            // handler stores "domain", the same value as domain_Clicked_2.
            domain.ClassId = "domain";
            Fillter.BackgroundColor = Color.FromHex("#373f45");
            // The chosen button takes #373f45 and the others #37425B; the domain button's color is
            // never changed by these handlers.
            pipline.BackgroundColor = Color.FromHex("#37425B"); ;
            Labels.BackgroundColor = Color.FromHex("#37425B"); ;
            // Clearing the search text first makes the reload below show the full list.
            Find.Text = string.Empty;
            Device.BeginInvokeOnMainThread(async () =>
            {
                // ConfigureAwait(true) resumes on the captured UI context, so the list update
                // after the await still runs on the main thread.
                var t = await HController.Instance.NewLeads().ConfigureAwait(true);
                lstleads.BatchBegin();
                lstleads.ItemsSource = t;
                lstleads.BatchCommit();
                // With no leads, the Labels button keeps the text and visibility left by the
                // previous run.
                if (t.Count > 0)
                {
                    // Label grouping, for the "domain" tag.
                    var s = t.GroupBy(x => x.label, (key, label) => new
                    {
                        categoryName = key,
                        count = label.Count(),
                    }).FirstOrDefault();
                    // Returns null when Labels has no Style or the style has no setter for
                    // Label.TextProperty; otherwise writing lbl.Value changes that Style object
                    // itself.
                    var lbl = (Labels.Style as Xamarin.Forms.Style)?.Setters.Where(x => x.Property == Label.TextProperty)
                            .FirstOrDefault();
                    if (s == null)
                    {
                        Labels.IsVisible = false;
                        Labels.Text = "Labels";
                    }
                    else
                    {
                        Labels.Text = s.categoryName;
                        if (lbl != null) lbl.Value = s.categoryName;
                        Labels.IsVisible = true;
                    }
                }
            });
        }
        void pipline_Clicked_2(object sender, EventArgs e)
        {
            domain.ClassId = "pipeline";
            Fillter.BackgroundColor = Color.FromHex("#37425B"); ;
            pipline.BackgroundColor = Color.FromHex("#373f45");
            Labels.BackgroundColor = Color.FromHex("#37425B"); ;
            Find.Text = string.Empty;
            Device.BeginInvokeOnMainThread(async () =>
            {
                var t = await HController.Instance.NewLeads().ConfigureAwait(true);
                lstleads.BatchBegin();
                lstleads.ItemsSource = t;
                lstleads.BatchCommit();
                if (t.Count > 0)
                {
                    // Same flow as the filter handler, but the key is each lead's pipeline value.
                    var s = t.GroupBy(x => x.pipeline, (key, pipeline) => new
                    {
                        categoryName = key,
                        count = pipeline.Count(),
                    }).FirstOrDefault();
                    var lbl = (Labels.Style as Xamarin.Forms.Style)?.Setters.Where(x => x.Property == Label.TextProperty)
                            .FirstOrDefault();
                    if (s == null)
                    {
                        Labels.IsVisible = false;
                        Labels.Text = "Labels";
                    }
                    else
                    {
                        Labels.Text = s.categoryName;
                        if (lbl != null) lbl.Value = s.categoryName;
                        Labels.IsVisible = true;
                    }
                }
            });
        }

        void Labels_Clicked_2(object sender, EventArgs e)
        {
            // The "labels" tag groups by siteName.
            domain.ClassId = "labels";
            Fillter.BackgroundColor = Color.FromHex("#37425B");
            pipline.BackgroundColor = Color.FromHex("#37425B");
            Labels.BackgroundColor = Color.FromHex("#373f45");
            Find.Text = string.Empty;
            Device.BeginInvokeOnMainThread(async () =>
            {
                var t = await HController.Instance.NewLeads().ConfigureAwait(true);
                lstleads.BatchBegin();
                lstleads.ItemsSource = t;
                lstleads.BatchCommit();
                if (t.Count > 0)
                {
                    var s = t.GroupBy(x => x.siteName, (key, site) => new
                    {
                        categoryName = key,
                        count = site.Count(),
                    }).FirstOrDefault();
                    var lbl = (Labels.Style as Xamarin.Forms.Style)?.Setters.Where(x => x.Property == Label.TextProperty)
                            .FirstOrDefault();
                    if (s == null)
                    {

                        Labels.IsVisible = false;
                        Labels.Text = "Labels";
                    }
                    else
                    {
                        Labels.Text = s.categoryName;
                        if (lbl != null) lbl.Value = s.categoryName;
                        Labels.IsVisible = true;
                    }
                }
            });
        }

        void domain_Clicked_2(object sender, EventArgs e)
        {
            domain.ClassId = "domain";
            Fillter.BackgroundColor = Color.FromHex("#37425B");
            pipline.BackgroundColor = Color.FromHex("#37425B");
            Labels.BackgroundColor = Color.FromHex("#37425B");
            Find.Text = string.Empty;
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Stores the same mode and grouping key as Fillter_Clicked_2 but leaves every
                // other button unhighlighted.
                var t = await HController.Instance.NewLeads().ConfigureAwait(true);
                lstleads.BatchBegin();
                lstleads.ItemsSource = t;
                lstleads.BatchCommit();
                if (t.Count > 0)
                {
                    var s = t.GroupBy(x => x.label, (key, label) => new
                    {
                        categoryName = key,
                        count = label.Count(),
                    }).FirstOrDefault();
                    var lbl = (Labels.Style as Xamarin.Forms.Style)?.Setters.Where(x => x.Property == Label.TextProperty)
                            .FirstOrDefault();
                    if (s == null)
                    {
                        Labels.IsVisible = false;
                        Labels.Text = "Labels";
                    }
                    else
                    {
                        Labels.Text = s.categoryName;
                        if (lbl != null) lbl.Value = s.categoryName;
                        Labels.IsVisible = true;
                    }
                }

            });

        }
        /// <summary>
        /// Runs on every text change and replaces ItemsSource directly, without the batch calls or
        /// the main-thread dispatch the reload handlers use.
        /// </summary>
        void SearchBar_TextChanged_2(object sender, TextChangedEventArgs e)
       => lstleads.ItemsSource = HController.Instance.ConvertTolist(Find.Text, domain.ClassId);

        void Lstleads_ItemTapped_2(object sender, ItemTappedEventArgs e)
        {
            // When no value is stored, the default "TRUE" applies and navigation goes ahead; any
            // other stored value shows the alert.
            if (Preferences.Get("NetworkStatus", "TRUE") == "TRUE")
            {

                var leaddetail = new LeadDetails();
                // The as cast gives null for an item that isn't a Leads, and the next use of
                // Leads.LeadDataID would then throw.
                var Leads = e.Item as Leads;
                leaddetail.PageTitle = "New Leads";
                leaddetail.LeadsId = Leads.LeadDataID;
                // PushAsync is not awaited, so the handler returns before navigation finishes.
                Navigation.PushAsync(leaddetail);
            }
            else
            {
                DisplayAlert("Alert", AppResource.InternetAlert, "OK");
            }
        }
    }
}
