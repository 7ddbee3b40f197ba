/*
 * Builds, in code, the card layout for a list of leads, and gives the page its view model.
 * OnAppearing creates a PicturesViewModel once and makes it the binding context.
 * CreateItemTemplate returns a factory that assembles each cell from nested grids. It binds the
 * cell's labels, images and one colour box to properties of the row's item, such as FirstName,
 * Address, view_count and fld_price. LoadDataTemplate runs that factory to produce one cell.
 * Labels take their style and font from FindResource, which checks page resources before
 * application resources, and Star supplies the proportional grid sizes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Syvidor.Controls;
using Fendelor.Views;
using Fendelor.ViewModels;
using Plugin.Connectivity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    public partial class DomainWiseList : ContentPage
    {

        #region Properties
        /// <summary>
        /// Static, so one list is shared by every instance of this page rather than each page
        /// owning its own.
        /// </summary>
        public static List<ImageSource> temp = new List<ImageSource>();
        /// <summary>
        /// Static like temp, so its value is shared across page instances and outlives any single
        /// page.
        /// </summary>
        public static ObservableCollection<ImageSource> ItemImages { get; set; }

        /// <summary>
        /// Stays null until the page first appears, and OnAppearing fills it in at that point.
        /// </summary>
        PicturesViewModel viewModel;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The null check limits creation to the first appearance. Returning to the page keeps
            // the same view model and binding context, so any state it holds survives later
            // appearances.
            if (viewModel == null)
            {
                viewModel = new PicturesViewModel();
                BindingContext = viewModel;
            }
        }

        #endregion

        #region Item template
        /// <summary>
        /// Row factory handed to lstdomainleads: one card from CreateItemTemplate per row.
        /// </summary>
        object LoadDataTemplate()
        {
            // Each call runs the template's factory again, so every caller gets a new cell with
            // its own bindings and name scope.
            return CreateItemTemplate().CreateContent();
        }

        DataTemplate CreateItemTemplate()
        {
            // The lambda runs once per cell the template creates, so every object below is built
            // fresh for each row and none is shared between rows.
            return new DataTemplate(() =>
            {
                var cell = new ExtendedViewCell();
                // Each cell gets its own name scope, so the names Box1 and Box2 below are
                // registered once per cell instead of clashing in a single shared scope. A lookup
                // by name inside a cell finds that cell's own boxes.
                var nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);
                // Uses ExtendedViewCell's bindable property to make the cell's selected background
                // white.
                cell.SetValue(ExtendedViewCell.SelectedBackgroundColorProperty, Color.White);

                var container = new StackLayout
                {
                    Margin = new Thickness(10),
                    Orientation = StackOrientation.Vertical
                };

                var card = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10, 5, 10, 5),
                    HeightRequest = 150,
                    Padding = new Thickness(0, -10, 0, -10)
                };
                // With one star row, the card's single cell fills the 150-unit height request. The
                // background and content grids are both placed in that cell, and content is added
                // later, so it is layered on top.
                card.RowDefinitions.Add(new RowDefinition { Height = Star(1) });

                // status bar and background
                var background = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                background.RowDefinitions.Add(new RowDefinition { Height = Star(1) });
                // The two star columns split the width 0.3 to 9.7, which gives box1 3% of the
                // card's width and box2 97%.
                background.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(0.3) });
                background.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(9.7) });

                var box1 = new BoxView
                {
                    StyleId = "Box1",
                    WidthRequest = 10,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    MinimumHeightRequest = 15,
                    Margin = new Thickness(-15, -1, 0, -5)
                };
                // Box1's colour is not fixed here. It comes from the item's On_Off_message
                // property, so that property must hold a value the binding can apply as a Color.
                box1.SetBinding(VisualElement.BackgroundColorProperty, "On_Off_message");
                ((INameScope)nameScope).RegisterName("Box1", box1);
                background.Children.Add(box1, 0, 0);

                var box2 = new BoxView
                {
                    StyleId = "Box2",
                    WidthRequest = 400,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    MinimumHeightRequest = 15,
                    Margin = new Thickness(-16, -1, 0, -5),
                    BackgroundColor = Color.FromHex("#374248")
                };
                ((INameScope)nameScope).RegisterName("Box2", box2);
                background.Children.Add(box2, 1, 0);

                card.Children.Add(background, 0, 0);

                // content
                var content = new Grid { Margin = new Thickness(0, 10, 0, 10) };
                // Star heights of 1.3, 3.6, 0.1 and 2.1 sum to 7.1. The header therefore gets
                // about 18% of the content height, the details about 51%, the separator about 1%
                // and the footer about 30%.
                content.RowDefinitions.Add(new RowDefinition { Height = Star(1.3) });
                content.RowDefinitions.Add(new RowDefinition { Height = Star(3.6) });
                content.RowDefinitions.Add(new RowDefinition { Height = Star(0.1) });
                content.RowDefinitions.Add(new RowDefinition { Height = Star(2.1) });

                // name and views
                var header = new Grid
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(10, 0, 0, 0)
                };
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(8) });
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(0.5) });
                // The Auto column is sized to the measured view count label. The other three
                // columns split the remaining width 8 : 0.5 : 1.2.
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                header.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(1.2) });

                var nameLabel = CreateLabel("lable-lg-2", "FontRobotoRegular", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
                nameLabel.FontSize = 14;
                var nameText = new FormattedString();
                var firstName = new Span();
                firstName.SetBinding(Span.TextProperty, "FirstName");
                nameText.Spans.Add(firstName);
                // A literal space separates the two bound name spans. If either name is empty, the
                // label keeps a leading or trailing space.
                nameText.Spans.Add(new Span { Text = " " });
                var lastName = new Span();
                lastName.SetBinding(Span.TextProperty, "LastName");
                nameText.Spans.Add(lastName);
                nameLabel.FormattedText = nameText;
                header.Children.Add(nameLabel, 0, 0);

                var viewsIcon = new Image
                {
                    Source = "views.png",
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Scale = 0.7,
                    MinimumHeightRequest = 12
                };
                header.Children.Add(viewsIcon, 1, 0);

                var viewCount = CreateLabel("lable-lg-3", "FontRobotoBold", LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand);
                // view_count is shown as bound, with no formatting applied here.
                viewCount.SetBinding(Label.TextProperty, "view_count");
                header.Children.Add(viewCount, 2, 0);

                var viewsLabel = CreateLabel("lable-lg-3", "FontRobotoBold", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
                viewsLabel.Text = "Views";
                header.Children.Add(viewsLabel, 3, 0);

                content.Children.Add(header, 0, 0);

                // details and lead type
                var details = new Grid
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(10, 0, 0, 0)
                };
                details.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(8) });
                details.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(1) });

                var info = new Grid();
                // Row heights of 3.3, 3.4 and 3.3 sum to 10, so the address, duration and extra
                // rows get about a third of the height each.
                info.RowDefinitions.Add(new RowDefinition { Height = Star(3.3) });
                info.RowDefinitions.Add(new RowDefinition { Height = Star(3.4) });
                info.RowDefinitions.Add(new RowDefinition { Height = Star(3.3) });
                // The 0.5 : 9.5 split gives the icon column 5% of the width and the text column
                // 95%.
                info.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(0.5) });
                info.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(9.5) });

                info.Children.Add(CreateIcon("location.png"), 0, 0);

                var address = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
                address.SetBinding(Label.TextProperty, "Address");
                info.Children.Add(address, 1, 0);

                info.Children.Add(CreateIcon("time.png"), 0, 1);

                var duration = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
                duration.SetBinding(Label.TextProperty, "Duration");
                info.Children.Add(duration, 1, 1);

                var extra = CreateLabel("lable-lg-3", "FontRobotoBold", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
                extra.Text = "";
                info.Children.Add(extra, 1, 2);

                details.Children.Add(info, 0, 0);

                var leadType = new Image
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Scale = 1,
                    MinimumHeightRequest = 10,
                    Margin = new Thickness(-5, 0, 15, 0)
                };
                // The image source comes entirely from the item's LeadType value, so this column
                // shows nothing unless that value can be used as an image source.
                leadType.SetBinding(Image.SourceProperty, "LeadType");
                details.Children.Add(leadType, 1, 0);

                content.Children.Add(details, 0, 1);

                // separator
                var separatorRow = new Grid
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                // A one-unit-high box drawn as a horizontal rule between the details and the
                // footer.
                separatorRow.Children.Add(new BoxView
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 1,
                    WidthRequest = 400,
                    BackgroundColor = Color.FromHex("#656768")
                });
                content.Children.Add(separatorRow, 0, 2);

                // counters, source and price
                var footer = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10, 0, 0, 0)
                };
                footer.RowDefinitions.Add(new RowDefinition { Height = Star(5) });
                footer.RowDefinitions.Add(new RowDefinition { Height = Star(5) });
                // The footer's first column takes whatever width is left after the two Auto
                // columns are sized to the currency sign and the price.
                footer.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(5) });
                footer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                footer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var counters = new Grid
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                // Widths alternate 1 and 2, for a total of 9. Each icon gets 1/9 of the counters'
                // width and each count label 2/9.
                counters.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(1) });
                counters.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(2) });
                counters.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(1) });
                counters.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(2) });
                counters.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(1) });
                counters.ColumnDefinitions.Add(new ColumnDefinition { Width = Star(2) });

                counters.Children.Add(CreateIcon("find.png"), 0, 0);

                var saveCount = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
                // The negative top and left margins pull each count up and toward its icon.
                saveCount.Margin = new Thickness(-5, -3, 0, 0);
                saveCount.SetBinding(Label.TextProperty, "save_count");
                counters.Children.Add(saveCount, 1, 0);

                counters.Children.Add(CreateIcon("fav.png"), 2, 0);

                var favCount = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
                favCount.Margin = new Thickness(-5, -3, 5, 0);
                favCount.SetBinding(Label.TextProperty, "favcount");
                counters.Children.Add(favCount, 3, 0);

                counters.Children.Add(CreateIcon("moreinfo.png"), 4, 0);

                var helpCount = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
                helpCount.Margin = new Thickness(-5, -3, 0, 0);
                helpCount.SetBinding(Label.TextProperty, "helpcount");
                counters.Children.Add(helpCount, 5, 0);

                footer.Children.Add(counters, 0, 0);

                var leadSource = CreateLabel("lable-lg-6", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.End);
                leadSource.Margin = new Thickness(0, -6, 0, 0);
                leadSource.SetBinding(Label.TextProperty, "Leadsourcename");
                // The lead source sits in the footer's second row under the counters and shares
                // that row with the currency sign and the price.
                footer.Children.Add(leadSource, 0, 1);

                var currency = CreateLabel("lable-lg-6", "FontRobotoRegular", LayoutOptions.End, LayoutOptions.CenterAndExpand);
                currency.Margin = new Thickness(5, -6, -5, 0);
                currency.Text = "$";
                footer.Children.Add(currency, 1, 1);

                var price = CreateLabel("lable-lg-4", "FontRobotoBold", LayoutOptions.End, LayoutOptions.End);
                price.Margin = new Thickness(0, -10, 10, 0);
                // fld_price fills the last Auto column, so a longer price widens that column and
                // narrows the lead source column.
                price.SetBinding(Label.TextProperty, "fld_price");
                footer.Children.Add(price, 2, 1);

                content.Children.Add(footer, 0, 3);

                card.Children.Add(content, 0, 0);
                // The card is wrapped in a stack layout so that the stack layout's 10-unit margin
                // spaces the cards apart.
                container.Children.Add(card);
                cell.View = container;
                return cell;
            });
        }

        /// <summary>
        /// Looks up the style and font family by key through FindResource. A missing key gives null
        /// for both. A resource of a different type throws InvalidCastException at the cast.
        /// </summary>
        Label CreateLabel(string styleKey, string fontKey, LayoutOptions horizontal, LayoutOptions vertical)
        {
            return new Label
            {
                HorizontalOptions = horizontal,
                VerticalOptions = vertical,
                Style = (Style)FindResource(styleKey),
                FontFamily = (OnPlatform<string>)FindResource(fontKey)
            };
        }

        /// <summary>
        /// Static because it uses no page state. Every icon is laid out the same way and drawn at
        /// 70% scale.
        /// </summary>
        static Image CreateIcon(string source)
        {
            return new Image
            {
                Source = source,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Scale = 0.7,
                MinimumHeightRequest = 10
            };
        }

        /// <summary>
        /// Page resources take priority, so a key defined on both the page and the application
        /// resolves to the page's value. A key found in neither returns null rather than throwing.
        /// </summary>
        object FindResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }

        /// <summary>
        /// Wraps a value as a proportional size. A star track gets its value's share of the space
        /// left after Auto tracks, so columns of 1 and 2 take one third and two thirds.
        /// </summary>
        static GridLength Star(double value)
        {
            return new GridLength(value, GridUnitType.Star);
        }
        #endregion
    }
}
