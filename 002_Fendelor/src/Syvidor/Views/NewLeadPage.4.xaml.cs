/*
 * Builds the row template for a list of leads in code: each row is an ExtendedViewCell whose
 * controls are bound to properties of the row's item, so one template serves every lead.
 * CreateLeadCell puts a coloured status stripe and a dark backing box in the same grid cell as a
 * content grid, so the content is drawn over them. The content grid stacks a header (name and view
 * count), an info block (address, duration, lead-type image), a one-unit divider and a footer
 * (counters, source and tappable price). CreateLeadLabel and CreateLeadIcon keep the repeated
 * control setup in one place, and labels get their style and font through FindLeadResource, which
 * checks page resources before application resources.
 */
using Syvidor.Controls;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Syvidor.Views
{
    public partial class NewLeadPage : ContentPage
    {
        /// <summary>
        /// Being static, one value is shared by every instance of this page.
        /// </summary>
        public static string address = "";

        /// <summary>
        /// A new DataTemplate is built each time this property is read; the list calls
        /// CreateLeadCell for every cell it creates, so no two rows share controls.
        /// </summary>
        private DataTemplate LeadCellTemplate => new DataTemplate(CreateLeadCell);

        private ExtendedViewCell CreateLeadCell()
        {
            var cell = new ExtendedViewCell();
            // Sets the ExtendedViewCell bindable property so a selected row's background is white.
            cell.SetValue(ExtendedViewCell.SelectedBackgroundColorProperty, Color.White);

            // Status stripe
            var statusBox = new BoxView
            {
                StyleId = "Box1",
                WidthRequest = 10,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                MinimumHeightRequest = 15,
                Margin = new Thickness(-15, -1, 0, -5)
            };
            // The stripe's colour comes from the item's On_Off_message property, so that property
            // must hold a Color for the stripe to take it.
            statusBox.SetBinding(VisualElement.BackgroundColorProperty, "On_Off_message");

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

            // Star widths 0.3 and 9.7 give the stripe 3% of the row: on a 300-unit-wide row that
            // is 9 units for the stripe and 291 for the dark box. The boxes' negative margins pull
            // them past the cell edges.
            var statusGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = { new RowDefinition { Height = Star(1) } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = Star(0.3) },
                    new ColumnDefinition { Width = Star(9.7) }
                }
            };
            statusGrid.Children.Add(statusBox, 0, 0);
            statusGrid.Children.Add(backgroundBox, 1, 0);

            // Header: name and views
            var nameLabel = CreateLeadLabel("lable-lg-2", "FontRobotoRegular", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
            nameLabel.FontSize = 14;
            var firstNameSpan = new Span();
            firstNameSpan.SetBinding(Span.TextProperty, "FirstName");
            var lastNameSpan = new Span();
            lastNameSpan.SetBinding(Span.TextProperty, "LastName");
            // The literal space span sits between the two bound spans, so the space still shows
            // when one of the names is empty.
            nameLabel.FormattedText = new FormattedString
            {
                Spans = { firstNameSpan, new Span { Text = " " }, lastNameSpan }
            };

            var viewsIcon = CreateLeadIcon("views.png", LayoutOptions.EndAndExpand, 12);

            var viewCountLabel = CreateLeadLabel("lable-lg-3", "FontRobotoBold", LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand);
            viewCountLabel.SetBinding(Label.TextProperty, "view_count");

            var viewsLabel = CreateLeadLabel("lable-lg-3", "FontRobotoBold", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
            viewsLabel.Text = "Views";

            // The Auto column is sized to the view count text first, and the rest is split 8 : 0.5
            // : 1.2 among the star columns. Of a 9.7 total, the name gets about 82%.
            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(10, 0, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = Star(8) },
                    new ColumnDefinition { Width = Star(0.5) },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = Star(1.2) }
                }
            };
            headerGrid.Children.Add(nameLabel, 0, 0);
            headerGrid.Children.Add(viewsIcon, 1, 0);
            headerGrid.Children.Add(viewCountLabel, 2, 0);
            headerGrid.Children.Add(viewsLabel, 3, 0);

            // Details: address, duration and lead type
            var addressLabel = CreateLeadLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
            addressLabel.SetBinding(Label.TextProperty, "Address");

            var durationLabel = CreateLeadLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
            durationLabel.SetBinding(Label.TextProperty, "Duration");

            var extraLabel = CreateLeadLabel("lable-lg-3", "FontRobotoBold", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
            extraLabel.Text = "";

            // Rows of 3.3, 3.4 and 3.3 star split the height into near thirds. The 0.5 : 9.5
            // columns leave 5% of the width for the location and time icons.
            var detailsGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = Star(3.3) },
                    new RowDefinition { Height = Star(3.4) },
                    new RowDefinition { Height = Star(3.3) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = Star(0.5) },
                    new ColumnDefinition { Width = Star(9.5) }
                }
            };
            detailsGrid.Children.Add(CreateLeadIcon("location.png", LayoutOptions.StartAndExpand, 10), 0, 0);
            detailsGrid.Children.Add(addressLabel, 1, 0);
            detailsGrid.Children.Add(CreateLeadIcon("time.png", LayoutOptions.StartAndExpand, 10), 0, 1);
            detailsGrid.Children.Add(durationLabel, 1, 1);
            // The third row has no icon, and this label is the only control in it.
            detailsGrid.Children.Add(extraLabel, 1, 2);

            var leadTypeImage = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Scale = 1,
                MinimumHeightRequest = 10,
                Margin = new Thickness(-5, 0, 15, 0)
            };
            // The image source is bound to LeadType, so each lead's type value chooses the picture
            // shown at the right of the details.
            leadTypeImage.SetBinding(Image.SourceProperty, "LeadType");

            // An 8 : 1 split leaves the lead-type image one ninth of this grid's width beside the
            // details.
            var infoGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(10, 0, 0, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = Star(8) },
                    new ColumnDefinition { Width = Star(1) }
                }
            };
            infoGrid.Children.Add(detailsGrid, 0, 0);
            infoGrid.Children.Add(leadTypeImage, 1, 0);

            // Divider
            var dividerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            // A 1-unit-high box stretched across the width draws the divider line between the
            // details and the footer.
            dividerGrid.Children.Add(new BoxView
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 1,
                WidthRequest = 400,
                BackgroundColor = Color.FromHex("#656768")
            });

            // Footer: counters, source and price
            var saveCountLabel = CreateLeadLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
            saveCountLabel.Margin = new Thickness(-5, -3, 0, 0);
            saveCountLabel.SetBinding(Label.TextProperty, "save_count");

            var favCountLabel = CreateLeadLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
            favCountLabel.Margin = new Thickness(-5, -3, 5, 0);
            favCountLabel.SetBinding(Label.TextProperty, "favcount");

            var helpCountLabel = CreateLeadLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
            helpCountLabel.Margin = new Thickness(-5, -3, 0, 0);
            helpCountLabel.SetBinding(Label.TextProperty, "helpcount");

            // The star widths 1, 2, 1, 2, 1, 2 alternate icon and count, so each count column is
            // twice as wide as its icon's column.
            var countersGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.StartAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = Star(1) },
                    new ColumnDefinition { Width = Star(2) },
                    new ColumnDefinition { Width = Star(1) },
                    new ColumnDefinition { Width = Star(2) },
                    new ColumnDefinition { Width = Star(1) },
                    new ColumnDefinition { Width = Star(2) }
                }
            };
            countersGrid.Children.Add(CreateLeadIcon("find.png", LayoutOptions.StartAndExpand, 10), 0, 0);
            countersGrid.Children.Add(saveCountLabel, 1, 0);
            countersGrid.Children.Add(CreateLeadIcon("fav.png", LayoutOptions.StartAndExpand, 10), 2, 0);
            countersGrid.Children.Add(favCountLabel, 3, 0);
            countersGrid.Children.Add(CreateLeadIcon("moreinfo.png", LayoutOptions.StartAndExpand, 10), 4, 0);
            countersGrid.Children.Add(helpCountLabel, 5, 0);

            var sourceLabel = CreateLeadLabel("lable-lg-6", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.End);
            sourceLabel.Margin = new Thickness(0, -6, 0, 0);
            sourceLabel.SetBinding(Label.TextProperty, "Leadsourcename");

            var currencyLabel = CreateLeadLabel("lable-lg-6", "FontRobotoRegular", LayoutOptions.End, LayoutOptions.CenterAndExpand);
            currencyLabel.Margin = new Thickness(5, -6, -5, 0);
            currencyLabel.Text = "$";

            var priceLabel = CreateLeadLabel("lable-lg-4", "FontRobotoBold", LayoutOptions.End, LayoutOptions.End);
            priceLabel.Margin = new Thickness(0, -10, 10, 0);
            priceLabel.SetBinding(Label.TextProperty, "fld_price");
            // Each cell gets its own recognizer, and all of them are wired to the page's
            // TapGestureRecognizer_Tapped handler. Only the price label responds to taps.
            var priceTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            priceTap.Tapped += TapGestureRecognizer_Tapped;
            priceLabel.GestureRecognizers.Add(priceTap);

            // Two equal star rows put the counters above the source name. The two Auto columns
            // hold the "$" and the price, so the price sits at the right edge of the second row,
            // with the currency sign just before it.
            var footerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 0, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = Star(5) },
                    new RowDefinition { Height = Star(5) }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = Star(5) },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            footerGrid.Children.Add(countersGrid, 0, 0);
            footerGrid.Children.Add(sourceLabel, 0, 1);
            footerGrid.Children.Add(currencyLabel, 1, 1);
            footerGrid.Children.Add(priceLabel, 2, 1);

            // Content
            var contentGrid = new Grid
            {
                Margin = new Thickness(0, 10, 0, 10),
                RowDefinitions =
                {
                    new RowDefinition { Height = Star(1.3) },
                    new RowDefinition { Height = Star(3.6) },
                    new RowDefinition { Height = Star(0.1) },
                    new RowDefinition { Height = Star(2.1) }
                }
            };
            contentGrid.Children.Add(headerGrid, 0, 0);
            contentGrid.Children.Add(infoGrid, 0, 1);
            contentGrid.Children.Add(dividerGrid, 0, 2);
            contentGrid.Children.Add(footerGrid, 0, 3);

            // One star row holds both statusGrid and contentGrid in cell (0,0). HeightRequest
            // fixes the card at 150 units, and the negative vertical padding lets the children
            // extend past it.
            var rootGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 5, 10, 5),
                HeightRequest = 150,
                Padding = new Thickness(0, -10, 0, -10),
                RowDefinitions = { new RowDefinition { Height = Star(1) } }
            };
            // The order of these two Add calls sets the stacking: children added later are drawn
            // on top, so the stripe and backing box must be added before the content grid or they
            // would hide it.
            rootGrid.Children.Add(statusGrid, 0, 0);
            rootGrid.Children.Add(contentGrid, 0, 0);

            var stack = new StackLayout
            {
                Margin = new Thickness(10, 10, 10, 10),
                Orientation = StackOrientation.Vertical
            };
            stack.Children.Add(rootGrid);

            cell.View = stack;
            return cell;
        }

        /// <summary>
        /// Builds a proportional GridLength. For example, columns of Star(1) and Star(3) get one
        /// quarter and three quarters of the space left after Auto and absolute sizes.
        /// </summary>
        private static GridLength Star(double value)
        {
            return new GridLength(value, GridUnitType.Star);
        }

        /// <summary>
        /// The style key must name a Style and the font key an OnPlatform&lt;string&gt;. The casts
        /// throw InvalidCastException if a resource has another type, and the OnPlatform value is
        /// converted to the current platform's string.
        /// </summary>
        private Label CreateLeadLabel(string styleKey, string fontKey, LayoutOptions horizontal, LayoutOptions vertical)
        {
            return new Label
            {
                HorizontalOptions = horizontal,
                VerticalOptions = vertical,
                Style = (Style)FindLeadResource(styleKey),
                FontFamily = (OnPlatform<string>)FindLeadResource(fontKey)
            };
        }

        /// <summary>
        /// Every icon is drawn at 0.7 scale and centred vertically. Only the source, horizontal
        /// placement and minimum height vary between callers.
        /// </summary>
        private static Image CreateLeadIcon(string source, LayoutOptions horizontal, double minimumHeight)
        {
            return new Image
            {
                Source = source,
                HorizontalOptions = horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Scale = 0.7,
                MinimumHeightRequest = minimumHeight
            };
        }

        /// <summary>
        /// Looks a key up in the page's own resources first, so a page-level resource overrides one
        /// with the same key in the application.
        /// </summary>
        private object FindLeadResource(string key)
        {
            // The null check covers a page that has no resource dictionary.
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            // If neither dictionary has the key, the application dictionary's indexer throws
            // KeyNotFoundException, and the cell is not built.
            return Application.Current.Resources[key];
        }
    }
}
