/*
 * Builds the lead list page in code as a four-row star grid holding a header (back arrow, title,
 * four tab buttons), a search entry, the lead list with its empty label, and a bottom navbar. Row
 * weights 0.9/0.3/3.7/0.5 sum to 5.4, so the list row gets about 69% of the height.
 */
using Akavache;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Extensions;
using System.Net.Http.Headers;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Fendelor.Helpers;
using Fendelor.Controls;
using Fendelor.Views.NavBar;

namespace Syvidor.Views
{
    public partial class LabelWiseLeadsList : ContentPage
    {
        Label BackDashboard;
        Button Fillter;
        Button pipline;
        Button Labels;
        Button domain;
        BorderlessEntry Find;
        Label ZeroRecord;
        ListView lstLabelleads;

        private static object FindStaticResource(string key)
        {
            return Application.Current.Resources[key];
        }

        private void InitializeComponent()
        {
            BackgroundColor = Color.FromHex("#353E45");
            NavigationPage.SetHasNavigationBar(this, false);

            var rootStack = new StackLayout();

            var mainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.9, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3.7, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star) });

            // Header
            var headerStack = new StackLayout
            {
                BackgroundColor = Color.FromHex("#899BA9"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(headerStack, 0);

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
            Grid.SetRow(titleGrid, 1);
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });

            var backImage = new Image
            {
                Source = ImageSource.FromFile("Arrow.png"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                Scale = 0.9
            };
            Grid.SetColumn(backImage, 0);
            var backTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            backTap.Tapped += TapBackDashboard_Tapped;
            backImage.GestureRecognizers.Add(backTap);
            titleGrid.Children.Add(backImage);

            BackDashboard = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(BackDashboard, 0);
            BackDashboard.Style = (Style)FindStaticResource("lable-lg-2");
            BackDashboard.FontFamily = (OnPlatform<string>)FindStaticResource("FontRobotoMedium");
            BackDashboard.Text = "";
            titleGrid.Children.Add(BackDashboard);

            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(titleLabel, 1);
            titleLabel.Style = (Style)FindStaticResource("lable-lg-2");
            titleLabel.FontFamily = (OnPlatform<string>)FindStaticResource("FontRobotoBold");
            titleLabel.Text = "Leads by Label";
            titleGrid.Children.Add(titleLabel);

            headerGrid.Children.Add(titleGrid);

            var buttonsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(buttonsGrid, 2);
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var buttonsStack = new StackLayout
            {
                Spacing = 5,
                Margin = new Thickness(10, 0, 5, 5),
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(buttonsStack, 1);

            Fillter = CreateTabButton("Filter");
            Fillter.Clicked += Fillter_Clicked;
            buttonsStack.Children.Add(Fillter);

            pipline = CreateTabButton("Pipeline");
            pipline.Clicked += pipline_Clicked;
            buttonsStack.Children.Add(pipline);

            Labels = CreateTabButton("Labels");
            Labels.Clicked += Labels_Clicked;
            buttonsStack.Children.Add(Labels);

            domain = CreateTabButton("Domain");
            domain.Clicked += domain_Clicked;
            buttonsStack.Children.Add(domain);

            buttonsGrid.Children.Add(buttonsStack);
            headerGrid.Children.Add(buttonsGrid);
            headerStack.Children.Add(headerGrid);
            mainGrid.Children.Add(headerStack);

            // Search
            var searchStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(searchStack, 1);

            var searchFrame = new CustomFrame
            {
                BorderColor = Color.FromHex("#2059A6"),
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, -2, 1, 0),
                Margin = new Thickness(15, 0, 15, 0)
            };

            var searchGrid = new Grid();
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var searchIcon = new Image
            {
                Margin = new Thickness(8, 0, 0, 0),
                Source = ImageSource.FromFile("find.png"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Scale = 1
            };
            Grid.SetColumn(searchIcon, 0);
            Grid.SetColumnSpan(searchIcon, 2);
            searchGrid.Children.Add(searchIcon);

            Find = new BorderlessEntry
            {
                Margin = new Thickness(20, 0, 0, 0),
                HeightRequest = 60,
                VerticalOptions = LayoutOptions.Center,
                Placeholder = "Search",
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Entry))
            };
            Grid.SetColumn(Find, 1);
            Grid.SetColumnSpan(Find, 1);
            Find.Style = (Style)FindStaticResource("CustomEntryStyle2");
            Find.TextChanged += SearchBar_TextChanged;
            searchGrid.Children.Add(Find);

            searchFrame.Content = searchGrid;
            searchStack.Children.Add(searchFrame);
            mainGrid.Children.Add(searchStack);

            // Leads
            var listStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(listStack, 2);

            ZeroRecord = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            ZeroRecord.Style = (Style)FindStaticResource("lable-lg-2");
            ZeroRecord.FontFamily = (OnPlatform<string>)FindStaticResource("FontRobotoRegular");
            ZeroRecord.Text = "No Leads Found";
            ZeroRecord.TextColor = Device.RuntimePlatform == Device.Android ? Color.White : Color.Default;
            listStack.Children.Add(ZeroRecord);

            lstLabelleads = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                HorizontalOptions = LayoutOptions.Center,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                BackgroundColor = Color.FromHex("#353E45")
            };
            lstLabelleads.ItemTapped += Lstleads_ItemTapped;

            var templateLoader = new LeadCellTemplate { root = this };
            var leadTemplate = new DataTemplate(templateLoader.LoadDataTemplate);
            templateLoader.parentValues = new object[] { leadTemplate, lstLabelleads, listStack, mainGrid, rootStack, this };
            lstLabelleads.ItemTemplate = leadTemplate;
            listStack.Children.Add(lstLabelleads);
            mainGrid.Children.Add(listStack);

            // Navigation bar
            var navbarStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(navbarStack, 3);
            navbarStack.Children.Add(new Navbar());
            mainGrid.Children.Add(navbarStack);

            rootStack.Children.Add(mainGrid);
            Content = rootStack;
        }

        /// <summary>
        /// Gives each tab the same size, so the four-button row needs 4×70 plus 3×5 spacing, which
        /// is 295 units, plus its 15 of horizontal margin.
        /// </summary>
        private static Button CreateTabButton(string text)
        {
            return new Button
            {
                Text = text,
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 70,
                HeightRequest = 40,
                BackgroundColor = Color.FromHex("#374248")
            };
        }
    }
}
