/*
 * Builds in code the view for one row of a lead list: a fixed-height card with a colored strip on
 * the left and, over a shaded backdrop, a header with the full name and view count, a detail block
 * with address, duration and a lead-type image, a thin separator, and a footer with three
 * counters, a lead source and a price. LoadLeadTemplate creates a new PipelineItemTemplate on each
 * call and returns the ViewCell that LoadDataTemplate assembles. Every displayed value except
 * fixed captions comes from a binding against the cell's BindingContext, so each row shows
 * whatever item the list gives it. The two static helpers give icons and labels shared defaults,
 * and labels take their style and font from resource keys looked up at runtime.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Fendelor.Views
{
    public partial class PipelineFillterPage : ContentPage
    {
        /// <summary>
        /// Row factory handed to lstleads: one PipelineItemTemplate card per row.
        /// </summary>
        object LoadLeadTemplate()
        {
            // Each call builds a new tree of views, so no view instance is shared between rows;
            // the helpers hold no state.
            return new PipelineItemTemplate().LoadDataTemplate();
        }

        private sealed partial class PipelineItemTemplate
        {
            /// <summary>
            /// Builds the leaves first, places them in inner grids, stacks those in contentGrid,
            /// then layers contentGrid over statusGrid inside outerGrid; the cell is returned as
            /// object.
            /// </summary>
            internal object LoadDataTemplate()
            {
                ViewCell viewCell = new ViewCell();
                // Each cell gets its own NameScope, so the names Box1 and Box2 registered below
                // belong to this cell only and do not clash with the same names in other rows.
                NameScope nameScope = new NameScope();
                NameScope.SetNameScope(viewCell, nameScope);

                BoxView statusBox = new BoxView
                {
                    WidthRequest = 10.0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    MinimumHeightRequest = 15.0,
                    Margin = new Thickness(-15.0, -1.0, 0.0, -5.0)
                };
                // The strip's color comes only from the bound On_Off_message value and no
                // converter is set, so that value has to be a Color or convertible to one;
                // otherwise the strip keeps its default background.
                statusBox.SetBinding(VisualElement.BackgroundColorProperty, "On_Off_message");

                // Fixed-color backdrop behind the card text; its negative margins let it extend
                // past the edges of its grid cell, like the strip's do.
                BoxView backgroundBox = new BoxView
                {
                    WidthRequest = 400.0,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    MinimumHeightRequest = 15.0,
                    Margin = new Thickness(-16.0, -1.0, 0.0, -5.0),
                    BackgroundColor = new Color(0.21568627655506134, 0.25882354378700256, 0.2823529541492462, 1.0)
                };

                ((INameScope)nameScope).RegisterName("Box1", statusBox);
                // Copies the registered name into StyleId only when none is set, so an existing
                // StyleId is never overwritten.
                if (statusBox.StyleId == null)
                    statusBox.StyleId = "Box1";
                ((INameScope)nameScope).RegisterName("Box2", backgroundBox);
                if (backgroundBox.StyleId == null)
                    backgroundBox.StyleId = "Box2";

                // Star widths 0.3 and 9.7 split the width 3% to 97%; on a 400-unit-wide card that
                // gives the strip 12 units and the backdrop 388.
                Grid statusGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(9.7, GridUnitType.Star) }
                    }
                };
                statusGrid.Children.Add(statusBox, 0, 0);
                statusGrid.Children.Add(backgroundBox, 1, 0);

                // Header: name and view count
                Grid headerGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(10.0, 0.0, 0.0, 0.0),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(8.0, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = new GridLength(1.2, GridUnitType.Star) }
                    }
                };

                // FontSize is set as a local value, which takes precedence over any font size in
                // the dynamically applied style.
                Label nameLabel = CreateLabel("lable-lg-2", "FontRobotoRegular", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
                nameLabel.FontSize = 14.0;
                // The name is built from three spans: first name, a literal space, last name, so
                // "Ann" and "Lee" show as "Ann Lee"; if one binding is empty, the space is still
                // shown.
                Span firstNameSpan = new Span();
                firstNameSpan.SetBinding(Span.TextProperty, "FirstName");
                Span lastNameSpan = new Span();
                lastNameSpan.SetBinding(Span.TextProperty, "LastName");
                FormattedString formattedName = new FormattedString();
                formattedName.Spans.Add(firstNameSpan);
                formattedName.Spans.Add(new Span { Text = " " });
                formattedName.Spans.Add(lastNameSpan);
                nameLabel.FormattedText = formattedName;
                headerGrid.Children.Add(nameLabel, 0, 0);

                // The views icon sits in the 0.5-star column. The count goes in the Auto column,
                // which widens with the number's text. Leftover width is split 8 : 0.5 : 1.2, so
                // 97 spare units give about 80 to the name, 5 to the icon and 12 to the "Views"
                // caption.
                Image viewsImage = CreateIcon("views.png");
                viewsImage.HorizontalOptions = LayoutOptions.EndAndExpand;
                viewsImage.MinimumHeightRequest = 12.0;
                headerGrid.Children.Add(viewsImage, 1, 0);

                Label viewCountLabel = CreateLabel("lable-lg-3", "FontRobotoBold", LayoutOptions.EndAndExpand, LayoutOptions.CenterAndExpand);
                viewCountLabel.SetBinding(Label.TextProperty, "view_count");
                headerGrid.Children.Add(viewCountLabel, 2, 0);

                Label viewsLabel = CreateLabel("lable-lg-3", "FontRobotoBold", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
                viewsLabel.Text = "Views";
                headerGrid.Children.Add(viewsLabel, 3, 0);

                // Details: address, duration and lead type
                Grid detailGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(10.0, 0.0, 0.0, 0.0),
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(8.0, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) }
                    }
                };

                // Three rows weighted 3.3, 3.4 and 3.3 take roughly a third of the height each;
                // the 0.5 : 9.5 columns give each icon 5% of the width and its text 95%.
                Grid infoGrid = new Grid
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

                infoGrid.Children.Add(CreateIcon("location.png"), 0, 0);

                Label addressLabel = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.StartAndExpand, LayoutOptions.CenterAndExpand);
                addressLabel.SetBinding(Label.TextProperty, "Address");
                infoGrid.Children.Add(addressLabel, 1, 0);

                infoGrid.Children.Add(CreateIcon("time.png"), 0, 1);

                Label durationLabel = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
                durationLabel.SetBinding(Label.TextProperty, "Duration");
                infoGrid.Children.Add(durationLabel, 1, 1);

                // The third row has a bold label with fixed, unbound text.
                Label emptyLabel = CreateLabel("lable-lg-3", "FontRobotoBold", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
                emptyLabel.Text = "";
                infoGrid.Children.Add(emptyLabel, 1, 2);

                detailGrid.Children.Add(infoGrid, 0, 0);

                // The lead-type image sits in the narrow right column of detailGrid (8 : 1 split,
                // about 11% of the width), with a right margin of 15 keeping it off the card edge.
                Image leadTypeImage = new Image
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Scale = 1.0,
                    MinimumHeightRequest = 10.0,
                    Margin = new Thickness(-5.0, 0.0, 15.0, 0.0)
                };
                // Image.Source is bound to LeadType, so the bound value has to be an ImageSource
                // or something convertible to one, such as a file name string.
                leadTypeImage.SetBinding(Image.SourceProperty, "LeadType");
                detailGrid.Children.Add(leadTypeImage, 1, 0);

                // Separator
                Grid separatorGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                // A 1-unit-high line centered in the separator row; that row has weight 0.1 in
                // contentGrid, so the line takes almost no height.
                separatorGrid.Children.Add(new BoxView
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HeightRequest = 1.0,
                    WidthRequest = 400.0,
                    BackgroundColor = new Color(0.3960784375667572, 0.40392157435417175, 0.40784314274787903, 1.0)
                });

                // Footer: counters, lead source and price
                Grid footerGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10.0, 0.0, 0.0, 0.0),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(5.0, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(5.0, GridUnitType.Star) }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(5.0, GridUnitType.Star) },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };

                // Columns repeat 1 : 2 for icon then count, so with all six filled each icon gets
                // 1/9 of the width and each count 2/9.
                Grid countsGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(2.0, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(2.0, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1.0, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(2.0, GridUnitType.Star) }
                    }
                };

                countsGrid.Children.Add(CreateIcon("find.png"), 0, 0);

                Label saveCountLabel = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
                // The left margin of -5 pulls each count toward its icon and the top margin of -3
                // raises it slightly; the favorite count also keeps 5 units of right margin before
                // the next icon.
                saveCountLabel.Margin = new Thickness(-5.0, -3.0, 0.0, 0.0);
                saveCountLabel.SetBinding(Label.TextProperty, "save_count");
                countsGrid.Children.Add(saveCountLabel, 1, 0);

                countsGrid.Children.Add(CreateIcon("fav.png"), 2, 0);

                Label favCountLabel = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
                favCountLabel.Margin = new Thickness(-5.0, -3.0, 5.0, 0.0);
                favCountLabel.SetBinding(Label.TextProperty, "favcount");
                countsGrid.Children.Add(favCountLabel, 3, 0);

                countsGrid.Children.Add(CreateIcon("moreinfo.png"), 4, 0);

                Label helpCountLabel = CreateLabel("lable-lg-3", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.CenterAndExpand);
                helpCountLabel.Margin = new Thickness(-5.0, -3.0, 0.0, 0.0);
                helpCountLabel.SetBinding(Label.TextProperty, "helpcount");
                countsGrid.Children.Add(helpCountLabel, 5, 0);

                footerGrid.Children.Add(countsGrid, 0, 0);

                // The lead source label, the "$" label and the price share the footer's second
                // row; the negative top margins (-6, -6, -10) move them up toward the counters.
                Label leadSourceLabel = CreateLabel("lable-lg-6", "FontRobotoRegular", LayoutOptions.Start, LayoutOptions.End);
                leadSourceLabel.Margin = new Thickness(0.0, -6.0, 0.0, 0.0);
                leadSourceLabel.SetBinding(Label.TextProperty, "Leadsourcename");
                footerGrid.Children.Add(leadSourceLabel, 0, 1);

                Label currencyLabel = CreateLabel("lable-lg-6", "FontRobotoRegular", LayoutOptions.End, LayoutOptions.CenterAndExpand);
                currencyLabel.Margin = new Thickness(5.0, -6.0, -5.0, 0.0);
                currencyLabel.Text = "$";
                footerGrid.Children.Add(currencyLabel, 1, 1);

                Label priceLabel = CreateLabel("lable-lg-4", "FontRobotoBold", LayoutOptions.End, LayoutOptions.End);
                priceLabel.Margin = new Thickness(0.0, -10.0, 10.0, 0.0);
                priceLabel.SetBinding(Label.TextProperty, "fld_price");
                footerGrid.Children.Add(priceLabel, 2, 1);

                // Row weights 1.3, 3.6, 0.1 and 2.1 total 7.1, so the header gets about 18% of the
                // height, details about 51%, the separator about 1% and the footer about 30%.
                Grid contentGrid = new Grid
                {
                    Margin = new Thickness(0.0, 10.0, 0.0, 10.0),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1.3, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(3.6, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(0.1, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(2.1, GridUnitType.Star) }
                    }
                };
                contentGrid.Children.Add(headerGrid, 0, 0);
                contentGrid.Children.Add(detailGrid, 0, 1);
                contentGrid.Children.Add(separatorGrid, 0, 2);
                contentGrid.Children.Add(footerGrid, 0, 3);

                // HeightRequest 150 fixes the card height. The -10 top and bottom padding lets the
                // children extend 10 units beyond the grid's own bounds.
                Grid outerGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10.0, 5.0, 10.0, 5.0),
                    HeightRequest = 150.0,
                    Padding = new Thickness(0.0, -10.0, 0.0, -10.0),
                    RowDefinitions = { new RowDefinition { Height = GridLength.Star } }
                };
                // Both grids go in the same cell (0,0). The child added later is drawn on top, so
                // this order keeps the strip and backdrop behind the text; reversing it would hide
                // the content.
                outerGrid.Children.Add(statusGrid, 0, 0);
                outerGrid.Children.Add(contentGrid, 0, 0);

                StackLayout stackLayout = new StackLayout
                {
                    Margin = new Thickness(10.0, 10.0, 10.0, 10.0),
                    Orientation = StackOrientation.Vertical
                };
                // The StackLayout only adds a 10-unit margin around the card before it becomes the
                // cell's View.
                stackLayout.Children.Add(outerGrid);

                viewCell.View = stackLayout;
                return viewCell;
            }

            /// <summary>
            /// The string Source becomes an ImageSource through its implicit conversion. Scale 0.7
            /// draws the icon at 70% of its size without changing the space it takes in layout.
            /// Callers may override the layout options afterwards.
            /// </summary>
            private static Image CreateIcon(string file)
            {
                return new Image
                {
                    Source = file,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Scale = 0.7,
                    MinimumHeightRequest = 10.0
                };
            }

            /// <summary>
            /// Style and font family are set as dynamic resources by key, so the label picks up the
            /// values found under those keys and follows them if the resources change. Callers then
            /// add margins, text or bindings on top.
            /// </summary>
            private static Label CreateLabel(string styleKey, string fontKey, LayoutOptions horizontalOptions, LayoutOptions verticalOptions)
            {
                Label label = new Label
                {
                    HorizontalOptions = horizontalOptions,
                    VerticalOptions = verticalOptions
                };
                label.SetDynamicResource(VisualElement.StyleProperty, styleKey);
                label.SetDynamicResource(Label.FontFamilyProperty, fontKey);
                return label;
            }
        }
    }
}
