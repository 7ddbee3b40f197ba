/*
 * Builds, entirely in code, the list cell for the follow-up page: a card that layers a colored
 * stripe and a dark panel beneath a four-row content grid holding a header, details, a separator
 * and a footer. Each label and image binds by property name to whatever item becomes the cell's
 * binding context, so the cell shows that item's name, counts, address, duration, lead type, lead
 * source and price. Every style and font family is looked up through FindCellResource, which
 * checks the page's own resources before the application's. CreateFollowUpCell therefore needs
 * Application.Current to be set, and each resource key it asks for must resolve to an object of
 * the cast type.
 */
using System;
using Newtonsoft.Json;
using Xamarin.Forms;
using Fendelor.Models;
using Fendelor.Services;
using Fendelor.Views.NavBar;
using Plugin.Settings;
using System.Net.Http;
using Fendelor.ViewModels;
using Fendelor.Controls;
using Akavache;
using System.Reactive.Linq;
using Acr.UserDialogs;
using Plugin.InputKit.Shared.Controls;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Animations;

namespace Fendelor.Views
{
    public partial class FollowUpPage : ContentPage
    {
        /// <summary>
        /// Looks in the page's own dictionary first, so a page-level entry with the same key wins
        /// over the application-wide one. The null check keeps a page without a dictionary from
        /// being dereferenced and sends the lookup straight to the application.
        /// </summary>
        private object FindCellResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            // The ResourceDictionary indexer throws KeyNotFoundException for an absent key, so a
            // key missing from both dictionaries fails the whole cell build rather than returning
            // null.
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Each call builds a fresh control tree, so no views are shared between cells. Layout is
        /// nested grids: cardGrid overlays backgroundGrid and contentGrid, and contentGrid stacks
        /// headerGrid, detailsGrid, separatorGrid and footerGrid in rows 0 to 3. Values shown come
        /// only from bindings, so the same tree can display any item assigned to it.
        /// </summary>
        private ViewCell CreateFollowUpCell()
        {
            // Stripe at the card's left edge. Its color comes from the On_Off_message property,
            // which must supply a value the binding can apply as a Color. The negative margins
            // push it 15 units left, 1 up and 5 down beyond its grid cell.
            var colorBox = new BoxView
            {
                StyleId = "Box1",
                WidthRequest = 15d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                MinimumHeightRequest = 15d,
                Margin = new Thickness(-15, -1, 0, -5)
            };
            colorBox.SetBinding(VisualElement.BackgroundColorProperty, "On_Off_message");
            Grid.SetRow(colorBox, 0);
            Grid.SetColumn(colorBox, 0);

            // Fixed dark panel behind the text. Unlike the stripe, its color is not bound and is
            // the same for every item.
            var backgroundBox = new BoxView
            {
                StyleId = "Box2",
                WidthRequest = 400d,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                MinimumHeightRequest = 15d,
                Margin = new Thickness(-16, -1, 0, -5),
                BackgroundColor = Color.FromRgb(55, 66, 72)
            };
            Grid.SetRow(backgroundBox, 0);
            Grid.SetColumn(backgroundBox, 1);

            // Splits the width 0.3 to 9.7, so the stripe gets 3 percent. At 300 units wide the
            // columns come to 9 and 291.
            var backgroundGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(9.7, GridUnitType.Star) }
                }
            };
            // Shares row 0 of cardGrid with contentGrid, so the two occupy the same area and the
            // boxes sit behind the text.
            Grid.SetRow(backgroundGrid, 0);
            backgroundGrid.Children.Add(colorBox);
            backgroundGrid.Children.Add(backgroundBox);

            // Header: name and view count
            var nameText = new FormattedString();
            // The full name is built from three spans: FirstName, a literal space and LastName.
            // Each span binds on its own, so a missing last name still leaves the first name and
            // the trailing space.
            var firstNameSpan = new Span();
            firstNameSpan.SetBinding(Span.TextProperty, "FirstName");
            nameText.Spans.Add(firstNameSpan);
            nameText.Spans.Add(new Span { Text = " " });
            var lastNameSpan = new Span();
            lastNameSpan.SetBinding(Span.TextProperty, "LastName");
            nameText.Spans.Add(lastNameSpan);

            // FindCellResource returns object, so each lookup is cast. The cast throws if the key
            // resolves to a different type. FontSize is set here as a local value, which takes
            // precedence over any font size the style sets.
            var nameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14d,
                Style = (Style)FindCellResource("lable-lg-2"),
                FontFamily = (OnPlatform<string>)FindCellResource("FontRobotoRegular"),
                FormattedText = nameText
            };
            Grid.SetColumn(nameLabel, 0);

            var viewsIcon = new Image
            {
                Source = "views.png",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Scale = 0.7,
                MinimumHeightRequest = 12d
            };
            Grid.SetColumn(viewsIcon, 1);

            // Shows the item's view_count. It sits in an Auto column, so its width follows the
            // length of the number.
            var viewCountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)FindCellResource("lable-lg-3"),
                FontFamily = (OnPlatform<string>)FindCellResource("FontRobotoBold")
            };
            viewCountLabel.SetBinding(Label.TextProperty, "view_count");
            Grid.SetColumn(viewCountLabel, 2);

            var viewsLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)FindCellResource("lable-lg-3"),
                FontFamily = (OnPlatform<string>)FindCellResource("FontRobotoBold"),
                Text = "Views"
            };
            Grid.SetColumn(viewsLabel, 3);

            // The Auto column is sized first, and the remaining width is shared 8 : 0.5 : 1.2
            // among the star columns. With 300 units and a 20-unit count, the leftover 280 splits
            // into about 231 for the name, 14 for the icon and 35 for the "Views" label.
            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(10, 0, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1.2, GridUnitType.Star) }
                }
            };
            // Header row of contentGrid, which gets 1.3 of the 7.1 total star units.
            Grid.SetRow(headerGrid, 0);
            headerGrid.Children.Add(nameLabel);
            headerGrid.Children.Add(viewsIcon);
            headerGrid.Children.Add(viewCountLabel);
            headerGrid.Children.Add(viewsLabel);

            // Details: address, duration and lead type
            var locationIcon = new Image
            {
                Source = "location.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Scale = 0.7,
                MinimumHeightRequest = 10d
            };
            Grid.SetRow(locationIcon, 0);
            Grid.SetColumn(locationIcon, 0);

            // Bound to Address, in the first column beside the location icon.
            var addressLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)FindCellResource("lable-lg-3"),
                FontFamily = (OnPlatform<string>)FindCellResource("FontRobotoRegular")
            };
            addressLabel.SetBinding(Label.TextProperty, "Address");
            Grid.SetRow(addressLabel, 0);
            Grid.SetColumn(addressLabel, 1);

            var timeIcon = new Image
            {
                Source = "time.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Scale = 0.7,
                MinimumHeightRequest = 10d
            };
            Grid.SetRow(timeIcon, 1);
            Grid.SetColumn(timeIcon, 0);

            // HorizontalOptions is Start rather than StartAndExpand, so the duration text keeps
            // its natural width inside its column.
            var durationLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)FindCellResource("lable-lg-3"),
                FontFamily = (OnPlatform<string>)FindCellResource("FontRobotoRegular")
            };
            // Duration is shown as supplied by the item, with no formatting applied here.
            durationLabel.SetBinding(Label.TextProperty, "Duration");
            Grid.SetRow(durationLabel, 1);
            Grid.SetColumn(durationLabel, 1);

            var extraLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)FindCellResource("lable-lg-3"),
                FontFamily = (OnPlatform<string>)FindCellResource("FontRobotoBold"),
                Text = ""
            };
            Grid.SetRow(extraLabel, 2);
            Grid.SetColumn(extraLabel, 1);

            // Three rows at 3.3, 3.4 and 3.3 divide the height into near-equal thirds. The 0.5 to
            // 9.5 columns give the icons 5 percent of the width, for example 10 of 200 units.
            var infoGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(3.3, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(3.4, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(3.3, GridUnitType.Star) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(9.5, GridUnitType.Star) }
                }
            };
            // Only a column is set, so the grid lands in row 0, the only row of detailsGrid.
            Grid.SetColumn(infoGrid, 0);
            infoGrid.Children.Add(locationIcon);
            infoGrid.Children.Add(addressLabel);
            infoGrid.Children.Add(timeIcon);
            infoGrid.Children.Add(durationLabel);
            infoGrid.Children.Add(extraLabel);

            // The Source is bound to LeadType rather than fixed, so the item's value decides which
            // image appears. The right margin of 15 keeps it off the card's right edge.
            var leadTypeImage = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Scale = 1d,
                MinimumHeightRequest = 10d,
                Margin = new Thickness(-5, 0, 15, 0)
            };
            leadTypeImage.SetBinding(Image.SourceProperty, "LeadType");
            Grid.SetColumn(leadTypeImage, 1);

            // Splits the width 8 to 1 between the address block and the lead-type image. At 270
            // units that is 240 and 30.
            var detailsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(10, 0, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };
            // Details row of contentGrid, the tallest at 3.6 star units.
            Grid.SetRow(detailsGrid, 1);
            detailsGrid.Children.Add(infoGrid);
            detailsGrid.Children.Add(leadTypeImage);

            // Separator
            var separator = new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1d,
                WidthRequest = 400d,
                BackgroundColor = Color.FromRgb(101, 103, 104)
            };

            var separatorGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            // Row 2 of contentGrid has only 0.1 star units, so it holds little more than the line.
            Grid.SetRow(separatorGrid, 2);
            separatorGrid.Children.Add(separator);

            // Footer: counts, lead source and price
            var findIcon = new Image
            {
                Source = "find.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Scale = 0.7,
                MinimumHeightRequest = 10d
            };
            Grid.SetColumn(findIcon, 0);

            // Shows save_count beside the find icon. The negative top margin raises the text 3
            // units so it lines up with the scaled icon.
            var saveCountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)FindCellResource("lable-lg-3"),
                FontFamily = (OnPlatform<string>)FindCellResource("FontRobotoRegular"),
                Margin = new Thickness(-5, -3, 0, 0)
            };
            // The save, favorite and help counts each bind to a differently styled name
            // (save_count, favcount, helpcount), and these must match the item's property names
            // exactly.
            saveCountLabel.SetBinding(Label.TextProperty, "save_count");
            Grid.SetColumn(saveCountLabel, 1);

            var favIcon = new Image
            {
                Source = "fav.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Scale = 0.7,
                MinimumHeightRequest = 10d
            };
            Grid.SetColumn(favIcon, 2);

            var favCountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)FindCellResource("lable-lg-3"),
                FontFamily = (OnPlatform<string>)FindCellResource("FontRobotoRegular"),
                Margin = new Thickness(-5, -3, 5, 0)
            };
            favCountLabel.SetBinding(Label.TextProperty, "favcount");
            Grid.SetColumn(favCountLabel, 3);

            var moreInfoIcon = new Image
            {
                Source = "moreinfo.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Scale = 0.7,
                MinimumHeightRequest = 10d
            };
            Grid.SetColumn(moreInfoIcon, 4);

            var helpCountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)FindCellResource("lable-lg-3"),
                FontFamily = (OnPlatform<string>)FindCellResource("FontRobotoRegular"),
                Margin = new Thickness(-5, -3, 0, 0)
            };
            helpCountLabel.SetBinding(Label.TextProperty, "helpcount");
            Grid.SetColumn(helpCountLabel, 5);

            // Alternating 1 and 2 star columns give each icon one third of its icon-and-count
            // pair. If the grid is given 180 units, that is 9 parts of 20, so each icon gets 20
            // and each count 40.
            var countsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) }
                }
            };
            // Upper-left cell of footerGrid, with the lead source name directly beneath it.
            Grid.SetRow(countsGrid, 0);
            Grid.SetColumn(countsGrid, 0);
            countsGrid.Children.Add(findIcon);
            countsGrid.Children.Add(saveCountLabel);
            countsGrid.Children.Add(favIcon);
            countsGrid.Children.Add(favCountLabel);
            countsGrid.Children.Add(moreInfoIcon);
            countsGrid.Children.Add(helpCountLabel);

            // Bound to Leadsourcename. The -6 top margin pulls it up toward the counts row.
            var leadSourceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, -6, 0, 0),
                VerticalOptions = LayoutOptions.End,
                Style = (Style)FindCellResource("lable-lg-6"),
                FontFamily = (OnPlatform<string>)FindCellResource("FontRobotoRegular")
            };
            leadSourceLabel.SetBinding(Label.TextProperty, "Leadsourcename");
            Grid.SetRow(leadSourceLabel, 1);
            Grid.SetColumn(leadSourceLabel, 0);

            // The currency symbol is fixed text, not bound, so every price shows with "$". It sits
            // in an Auto column just left of the price.
            var currencyLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(5, -6, -5, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Style = (Style)FindCellResource("lable-lg-6"),
                FontFamily = (OnPlatform<string>)FindCellResource("FontRobotoRegular"),
                Text = "$"
            };
            Grid.SetRow(currencyLabel, 1);
            Grid.SetColumn(currencyLabel, 1);

            // Bound to fld_price. Its -10 top margin lifts the larger price text so it aligns with
            // the lead source line.
            var priceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, -10, 10, 0),
                VerticalOptions = LayoutOptions.End,
                Style = (Style)FindCellResource("lable-lg-4"),
                FontFamily = (OnPlatform<string>)FindCellResource("FontRobotoBold")
            };
            priceLabel.SetBinding(Label.TextProperty, "fld_price");
            Grid.SetRow(priceLabel, 1);
            Grid.SetColumn(priceLabel, 2);

            // Two equal rows at 5 and 5. The star column takes whatever width is left after the
            // two Auto columns size themselves to the "$" and the price.
            var footerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 0, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(5, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(5, GridUnitType.Star) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            // Footer row of contentGrid, at 2.1 of the 7.1 star units.
            Grid.SetRow(footerGrid, 3);
            footerGrid.Children.Add(countsGrid);
            footerGrid.Children.Add(leadSourceLabel);
            footerGrid.Children.Add(currencyLabel);
            footerGrid.Children.Add(priceLabel);

            // Row heights total 7.1 star units. If the grid gets 142 units of height, each unit is
            // 20, giving 26 for the header, 72 for the details, 2 for the separator and 42 for the
            // footer.
            var contentGrid = new Grid
            {
                Margin = new Thickness(0, 10, 0, 10),
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1.3, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(3.6, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(2.1, GridUnitType.Star) }
                }
            };
            Grid.SetRow(contentGrid, 0);
            contentGrid.Children.Add(headerGrid);
            contentGrid.Children.Add(detailsGrid);
            contentGrid.Children.Add(separatorGrid);
            contentGrid.Children.Add(footerGrid);

            // HeightRequest fixes the card at 150 units, which the content grid's star rows then
            // divide. The negative vertical padding gives its children 10 extra units at the top
            // and bottom.
            var cardGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 5, 10, 5),
                HeightRequest = 150d,
                Padding = new Thickness(0, -10, 0, -10),
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                }
            };
            // Children are drawn in the order added, so the background grid must be added before
            // the content grid to stay behind the text.
            cardGrid.Children.Add(backgroundGrid);
            cardGrid.Children.Add(contentGrid);

            // Wraps the card with a 10-unit margin on every side, which separates neighboring
            // cells in the list.
            var cellLayout = new StackLayout
            {
                Margin = new Thickness(10),
                Orientation = StackOrientation.Vertical
            };
            cellLayout.Children.Add(cardGrid);

            return new ViewCell { View = cellLayout };
        }
    }
}
