/*
 * A Xamarin.Forms page that, when constructed, loads its XAML and stores the client returned by
 * ClientService. A few event handlers hide a grid or detach the list's selection handler, and the
 * rest have empty bodies. LoadDataTemplate builds a list cell in code from nested grids whose
 * labels and images are bound to fields of each list item. It uses small helpers for star-sized
 * grid lengths, styled labels and scaled icons. Label styles and fonts are looked up first in the
 * page's resources and then in the application's.
 */
using System;
using Rg.Plugins.Popup.Services;
using Fendelor.Models;
using Fendelor.Services;
using Rg.Plugins.Popup.Events;
using Fendelor.Views.NavBar;
using Fendelor.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syvidor.Controls;
using Fendelor.Helpers;

namespace Syvidor.Views
{
    public partial class FilltterListPage : ContentPage
    {
        /// <summary>
        /// Holds the client returned by ClientService.GetClient; both constructors assign it right
        /// after loading the XAML.
        /// </summary>
        public Client client1;
        Grid NewPropertyGrid;
        ListView lstPropertyName;
        public FilltterListPage()
        {
        
            // Loads the page's XAML, so the elements declared there exist before any later code on
            // the page touches them.
            InitializeComponent();
            var client = new ClientService();
            client1 = client.GetClient();
        }

        /// <summary>
        /// Performs the same XAML loading and client lookup as the parameterless constructor.
        /// </summary>
        public FilltterListPage(int filterInt)
        {
            InitializeComponent();
            var client = new ClientService();
            client1 = client.GetClient();
        }

private async void NewPropertyButton_Click(object sender, EventArgs e)
{
}

        private void lstPropertyName_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }

        void Handle_Tapped(object sender, EventArgs e)
        {
        }


        private void FilterButton_Click(object sender, EventArgs e)
        {
        }

        private void ClearFilterButton_Click(object sender, EventArgs e)
        {
            // Clearing the filter works only by hiding this grid; nothing else on the page is
            // reset here.
            NewPropertyGrid.IsVisible = false;
        }

        private void FilterButton_Click_1(object sender, EventArgs e)
        {
        }

        void Handle_Disappearing(object sender, System.EventArgs e)
        {
            // Detaches the selection handler when the page disappears, so the list no longer calls
            // back into this page. In C#, removing a delegate that was never attached does nothing
            // and does not throw.
            lstPropertyName.ItemSelected -= lstPropertyName_ItemSelected;
        }

        // Item template of the lead list.
        private ViewCell LoadDataTemplate()
        {
            // Thin coloured strip on the card's left edge; its colour comes from the bound
            // On_Off_message value, which must be usable as a Color.
            var stripBox = new BoxView
            {
                StyleId = "Box1",
                WidthRequest = 10,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                MinimumHeightRequest = 15,
                Margin = new Thickness(-15, -1, 0, -5)
            };
            // The path is resolved against the BindingContext of each cell, meaning the list item
            // it shows.
            stripBox.SetBinding(VisualElement.BackgroundColorProperty, "On_Off_message");

            var backgroundBox = new BoxView
            {
                StyleId = "Box2",
                WidthRequest = 400,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                MinimumHeightRequest = 15,
                Margin = new Thickness(-16, -1, 0, -5),
                BackgroundColor = Color.FromHex("#374248")
            };

            // The two columns are sized 0.3 and 9.7 stars, 10 in total, so the strip gets 3% of
            // the card's width and the dark background gets 97%.
            var stripGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            stripGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(1) });
            stripGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(0.3) });
            stripGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(9.7) });
            // The strip goes in column 0 and the background in column 1; the grid has a single
            // star-sized row, so both fill its height.
            stripGrid.Children.Add(stripBox, 0, 0);
            stripGrid.Children.Add(backgroundBox, 1, 0);

            // Header: name and view count
            var nameText = new FormattedString();
            // The name is built from three spans, first name, a literal space and last name, so
            // "Ann" and "Lee" show as "Ann Lee" in a single label.
            var firstNameSpan = new Span();
            firstNameSpan.SetBinding(Span.TextProperty, "FirstName");
            nameText.Spans.Add(firstNameSpan);
            nameText.Spans.Add(new Span { Text = " " });
            var lastNameSpan = new Span();
            lastNameSpan.SetBinding(Span.TextProperty, "LastName");
            nameText.Spans.Add(lastNameSpan);

            // The style is applied first, and the FontSize set afterwards overrides any size the
            // style sets.
            var nameLabel = CreateLabel("lable-lg-2", "FontRobotoRegular", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
            nameLabel.FontSize = 14;
            nameLabel.FormattedText = nameText;

            var viewCountLabel = CreateLabel("lable-lg-3", "FontRobotoBold", LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand);
            viewCountLabel.SetBinding(Label.TextProperty, "view_count");

            var viewsLabel = CreateLabel("lable-lg-3", "FontRobotoBold", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
            viewsLabel.Text = "Views";

            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(10, 0, 0, 0)
            };
            // The Auto column (2) is sized to the view count text. Whatever width is left is
            // shared 8 : 0.5 : 1.2 among the star columns, so the name gets about 8/9.7, roughly
            // 82%, of that remaining width.
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(8) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(0.5) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(1.2) });
            headerGrid.Children.Add(nameLabel, 0, 0);
            headerGrid.Children.Add(CreateIcon("views.png", LayoutOptions.EndAndExpand, 12), 1, 0);
            headerGrid.Children.Add(viewCountLabel, 2, 0);
            headerGrid.Children.Add(viewsLabel, 3, 0);

            // Details: address, duration and lead type
            var addressLabel = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
            addressLabel.SetBinding(Label.TextProperty, "Address");

            var durationLabel = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
            durationLabel.SetBinding(Label.TextProperty, "Duration");

            var emptyLabel = CreateLabel("lable-lg-3", "FontRobotoBold", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
            // An empty label placed in the third row of the info grid, below the address and
            // duration rows.
            emptyLabel.Text = "";

            var infoGrid = new Grid();
            // Row heights of 3.3, 3.4 and 3.3 stars add up to 10, splitting the info area into
            // near-equal thirds for address, duration and the empty label.
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(3.3) });
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(3.4) });
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(3.3) });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(0.5) });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(9.5) });
            infoGrid.Children.Add(CreateIcon("location.png", LayoutOptions.StartAndExpand, 10), 0, 0);
            infoGrid.Children.Add(addressLabel, 1, 0);
            infoGrid.Children.Add(CreateIcon("time.png", LayoutOptions.StartAndExpand, 10), 0, 1);
            infoGrid.Children.Add(durationLabel, 1, 1);
            infoGrid.Children.Add(emptyLabel, 1, 2);

            var leadTypeImage = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Scale = 1,
                MinimumHeightRequest = 10,
                Margin = new Thickness(-5, 0, 15, 0)
            };
            // The lead type value is bound to the image source, so each item's LeadType decides
            // which picture is shown.
            leadTypeImage.SetBinding(Image.SourceProperty, "LeadType");

            var detailsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(10, 0, 0, 0)
            };
            // The address and duration block gets 8 parts of the width and the lead type image
            // gets 1, an 8 : 1 split.
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(8) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(1) });
            detailsGrid.Children.Add(infoGrid, 0, 0);
            detailsGrid.Children.Add(leadTypeImage, 1, 0);

            // Separator line
            var separatorGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            // A 1-unit-high, 400-wide line drawn between the details and the footer.
            separatorGrid.Children.Add(new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1,
                WidthRequest = 400,
                BackgroundColor = Color.FromHex("#656768")
            });

            // Footer: counters, lead source and price
            var saveCountLabel = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
            // The negative left and top margins pull each counter label toward its icon and
            // slightly up. The fav counter also keeps a 5-unit right margin.
            saveCountLabel.Margin = new Thickness(-5, -3, 0, 0);
            saveCountLabel.SetBinding(Label.TextProperty, "save_count");

            var favCountLabel = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
            favCountLabel.Margin = new Thickness(-5, -3, 5, 0);
            favCountLabel.SetBinding(Label.TextProperty, "favcount");

            var helpCountLabel = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
            helpCountLabel.Margin = new Thickness(-5, -3, 0, 0);
            helpCountLabel.SetBinding(Label.TextProperty, "helpcount");

            var countersGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            // Six columns alternate icon (1 star) and count (2 stars), giving three icon-count
            // pairs. Out of 9 stars, each icon gets 1/9 and each count 2/9 of the width.
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(1) });
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(2) });
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(1) });
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(2) });
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(1) });
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(2) });
            countersGrid.Children.Add(CreateIcon("find.png", LayoutOptions.StartAndExpand, 10), 0, 0);
            countersGrid.Children.Add(saveCountLabel, 1, 0);
            countersGrid.Children.Add(CreateIcon("fav.png", LayoutOptions.StartAndExpand, 10), 2, 0);
            countersGrid.Children.Add(favCountLabel, 3, 0);
            countersGrid.Children.Add(CreateIcon("moreinfo.png", LayoutOptions.StartAndExpand, 10), 4, 0);
            countersGrid.Children.Add(helpCountLabel, 5, 0);

            var leadSourceLabel = CreateLabel("lable-lg-6", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.End);
            leadSourceLabel.Margin = new Thickness(0, -6, 0, 0);
            leadSourceLabel.SetBinding(Label.TextProperty, "Leadsourcename");

            var currencyLabel = CreateLabel("lable-lg-6", "FontRobotoRegular", LayoutOptions.End, LayoutOptions.CenterAndExpand);
            currencyLabel.Margin = new Thickness(5, -6, -5, 0);
            currencyLabel.Text = "$";

            var priceLabel = CreateLabel("lable-lg-4", "FontRobotoBold", LayoutOptions.End, LayoutOptions.End);
            priceLabel.Margin = new Thickness(0, -10, 10, 0);
            priceLabel.SetBinding(Label.TextProperty, "fld_price");

            var footerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 0, 0)
            };
            // The two footer rows are equal halves: counters on top, and lead source, "$" and
            // price below. Column 0 takes whatever width the two Auto columns leave over.
            footerGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(5) });
            footerGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(5) });
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = Stars(5) });
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            footerGrid.Children.Add(countersGrid, 0, 0);
            footerGrid.Children.Add(leadSourceLabel, 0, 1);
            footerGrid.Children.Add(currencyLabel, 1, 1);
            footerGrid.Children.Add(priceLabel, 2, 1);

            var contentGrid = new Grid
            {
                Margin = new Thickness(0, 10, 0, 10)
            };
            // The row heights 1.3, 3.6, 0.1 and 2.1 total 7.1 stars, so the header gets about 18%
            // of the height, the details about 51%, the separator about 1% and the footer about
            // 30%.
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(1.3) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(3.6) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(0.1) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(2.1) });
            contentGrid.Children.Add(headerGrid, 0, 0);
            contentGrid.Children.Add(detailsGrid, 0, 1);
            contentGrid.Children.Add(separatorGrid, 0, 2);
            contentGrid.Children.Add(footerGrid, 0, 3);

            // The fixed height request of 150 is the space that the content grid's star rows are
            // divided from, after the content grid's own 10-unit top and bottom margins.
            var cardGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 5, 10, 5),
                HeightRequest = 150,
                Padding = new Thickness(0, -10, 0, -10)
            };
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = Stars(1) });
            // The strip grid and the content grid share cell (0,0), so the content is drawn over
            // the coloured strip and background. The content grid is added later, so it sits on
            // top.
            cardGrid.Children.Add(stripGrid, 0, 0);
            cardGrid.Children.Add(contentGrid, 0, 0);

            var stack = new StackLayout
            {
                Margin = new Thickness(10, 10, 10, 10),
                Orientation = StackOrientation.Vertical
            };
            stack.Children.Add(cardGrid);

            // Each call builds a new tree of views, so no view is shared between cells that come
            // from separate calls.
            return new ViewCell { View = stack };
        }

        /// <summary>
        /// Shorthand for a proportional grid length; for example, Stars(2) next to Stars(1) takes
        /// twice the space.
        /// </summary>
        private static GridLength Stars(double value)
        {
            return new GridLength(value, GridUnitType.Star);
        }

        private Label CreateLabel(string styleKey, string fontKey, LayoutOptions horizontal, LayoutOptions vertical)
        {
            // Both the style and the font family come from resource keys. A missing key, or a
            // value of the wrong type, leaves the property null through the as-cast, so the label
            // keeps its default look.
            return new Label
            {
                HorizontalOptions = horizontal,
                VerticalOptions = vertical,
                Style = FindResource(styleKey) as Style,
                FontFamily = FindResource(fontKey) as string
            };
        }

        /// <summary>
        /// Builds a file-based icon that is scaled down to 70% of its laid-out size and vertically
        /// centred. The minimum height differs per call site, 10 or 12.
        /// </summary>
        private static Image CreateIcon(string source, LayoutOptions horizontal, double minimumHeight)
        {
            return new Image
            {
                Source = ImageSource.FromFile(source),
                HorizontalOptions = horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Scale = 0.7,
                MinimumHeightRequest = minimumHeight
            };
        }

        /// <summary>
        /// Resolves a resource key by checking the page's own dictionary first, so a page entry
        /// wins over an application entry with the same key.
        /// </summary>
        private object FindResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            // Application.Current and its resources are checked for null before the lookup, so the
            // search never dereferences null.
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // No dictionary had the key; callers turn this null into a null Style or font family.
            return null;
        }
    }
}
