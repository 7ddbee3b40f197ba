/*
 * Builds the filter page in code: a four-row grid stacks a header with back arrow and four tab
 * buttons, a search entry, a leads list and a navbar.
 */
using Fendelor.Controls;
using Fendelor.Views.NavBar;
using Xamarin.Forms;

namespace Syvidor.Views
{
    public partial class FilltterListPage : ContentPage
    {
        Label BackDashboard;
        Button Fillter;
        Button pipline;
        Button Labels;
        Button domain;
        BorderlessEntry Find;
        Label ZeroRecord;
        ListView lstFillterLstleads;

        /// <summary>
        /// Resource returns null when no application exists or the key is missing, so the style or
        /// font is simply left unset.
        /// </summary>
        void InitializeComponent()
        {
            object Resource(string key)
            {
                object value = null;
                if (Application.Current != null)
                    Application.Current.Resources.TryGetValue(key, out value);
                return value;
            }

            Button TabButton(string text, System.EventHandler clicked)
            {
                Button button = new Button
                {
                    Text = text,
                    TextColor = Color.White,
                    FontSize = 10,
                    WidthRequest = 70,
                    HeightRequest = 40
                };
                button.Clicked += clicked;
                button.BackgroundColor = Color.FromHex("#37424A");
                return button;
            }

            BackgroundColor = Color.FromHex("#353E45");
            NavigationPage.SetHasNavigationBar(this, false);

            Grid mainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(0.9, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(3.7, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star) }
                }
            };

            // Header
            StackLayout header = new StackLayout { BackgroundColor = Color.FromHex("#899BA9") };
            Grid.SetRow(header, 0);

            Grid headerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(5, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(4, GridUnitType.Star) }
                }
            };

            Grid titleGrid = new Grid
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) }
                }
            };
            Grid.SetRow(titleGrid, 1);

            Image backArrow = new Image
            {
                Source = "Arrow.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                Scale = 0.6
            };
            Grid.SetColumn(backArrow, 0);
            TapGestureRecognizer backTap = new TapGestureRecognizer();
            backTap.Tapped += TapBackDashboard_Tapped;
            backTap.NumberOfTapsRequired = 1;
            backArrow.GestureRecognizers.Add(backTap);
            titleGrid.Children.Add(backArrow);

            BackDashboard = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(BackDashboard, 0);
            BackDashboard.SetValue(VisualElement.StyleProperty, Resource("lable-lg-2"));
            BackDashboard.SetValue(Label.FontFamilyProperty, Resource("FontRobotoMedium"));
            BackDashboard.Text = "";
            titleGrid.Children.Add(BackDashboard);

            Label title = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(title, 1);
            title.SetValue(VisualElement.StyleProperty, Resource("lable-lg-2"));
            title.SetValue(Label.FontFamilyProperty, Resource("FontRobotoBold"));
            title.Text = "Filter";
            titleGrid.Children.Add(title);

            headerGrid.Children.Add(titleGrid);

            Grid tabsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            Grid.SetRow(tabsGrid, 2);

            StackLayout tabs = new StackLayout
            {
                Spacing = 5,
                Margin = new Thickness(10, 0, 5, 5),
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(tabs, 1);

            Fillter = TabButton("Filter", Fillter_Clicked);
            tabs.Children.Add(Fillter);
            pipline = TabButton("Pipeline", pipline_Clicked);
            tabs.Children.Add(pipline);
            Labels = TabButton("Labels", Labels_Clicked);
            tabs.Children.Add(Labels);
            domain = TabButton("Domain", domain_Clicked);
            tabs.Children.Add(domain);

            tabsGrid.Children.Add(tabs);
            headerGrid.Children.Add(tabsGrid);
            header.Children.Add(headerGrid);
            mainGrid.Children.Add(header);

            // Search box
            StackLayout searchLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(searchLayout, 1);

            CustomFrame searchFrame = new CustomFrame
            {
                BorderColor = Color.FromHex("#57FAAC"),
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, -2, 1, 0),
                Margin = new Thickness(15, 0, 15, 0)
            };

            Grid searchGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            Image findIcon = new Image
            {
                Margin = new Thickness(8, 0, 0, 0),
                Source = "find.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Scale = 1
            };
            Grid.SetColumn(findIcon, 0);
            Grid.SetColumnSpan(findIcon, 2);
            searchGrid.Children.Add(findIcon);

            Find = new BorderlessEntry
            {
                Margin = new Thickness(20, 0, 0, 0),
                HeightRequest = 60,
                VerticalOptions = LayoutOptions.Center,
                Placeholder = "Search",
                FontSize = 14
            };
            Grid.SetColumn(Find, 1);
            Grid.SetColumnSpan(Find, 1);
            Find.SetValue(VisualElement.StyleProperty, Resource("CustomEntryStyle2"));
            Find.TextChanged += SearchBar_TextChanged;
            searchGrid.Children.Add(Find);

            searchFrame.Content = searchGrid;
            searchLayout.Children.Add(searchFrame);
            mainGrid.Children.Add(searchLayout);

            // Leads list
            StackLayout listLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(listLayout, 2);

            ZeroRecord = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            ZeroRecord.SetValue(VisualElement.StyleProperty, Resource("lable-lg-2"));
            ZeroRecord.Margin = new Thickness(0, 10, 0, 0);
            ZeroRecord.SetValue(Label.FontFamilyProperty, Resource("FontRobotoRegular"));
            ZeroRecord.Text = "No Leads Found";
            listLayout.Children.Add(ZeroRecord);

            lstFillterLstleads = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SeparatorVisibility = SeparatorVisibility.None,
                HorizontalOptions = LayoutOptions.Center
            };
            lstFillterLstleads.ItemTapped += lstFillterLstleads_ItemTapped;
            lstFillterLstleads.HasUnevenRows = true;
            lstFillterLstleads.BackgroundColor = new OnPlatform<Color>
            {
                Android = Color.FromHex("#353E45"),
                iOS = Color.FromHex("#353E45")
            };
            lstFillterLstleads.ItemTemplate = new DataTemplate(LoadDataTemplate);
            listLayout.Children.Add(lstFillterLstleads);
            mainGrid.Children.Add(listLayout);

            // Bottom navigation
            StackLayout navLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(navLayout, 3);
            navLayout.Children.Add(new Navbar());
            mainGrid.Children.Add(navLayout);

            StackLayout root = new StackLayout();
            root.Children.Add(mainGrid);
            Content = root;
        }
    }
}
