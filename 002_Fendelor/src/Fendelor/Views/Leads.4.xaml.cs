/*
 * Builds, in code, the visual cell for one lead: a layered card whose labels and images bind by
 * property name to whatever object becomes the cell's binding context. LoadDataTemplate wraps a
 * factory lambda in a DataTemplate and immediately calls CreateContent, so each call returns one
 * newly built ExtendedViewCell, not a template. The card stacks four rows (name with view count,
 * address block, divider, counts with price) over a coloured backing grid. It also routes taps on
 * the price label to the page's TapGestureRecognizer_Tapped and gives the cell its own name scope
 * holding the two backing boxes. Styles and fonts are read from application resources, so those
 * keys must already be loaded when a cell is built.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Extensions;
using Acr.UserDialogs;
using Fendelor.Services;
using Newtonsoft.Json;
using Fendelor.Models;
using Plugin.Settings;
using Syvidor.Controls;


namespace Fendelor.Views
{
    /// <summary>
    /// Leads
    /// </summary>
    public partial class Leads : ContentPage
    {
        
        /// <summary>
        /// Builds one lead card for the list's template.
        /// </summary>
        /// <returns>The card's cell.</returns>
        private object LoadDataTemplate()
        {
            // Invoked by the list for every cell it creates, so each
            // card gets its own controls; nothing here is shared between cells except the tap
            // handler on this page.
            return new DataTemplate(() =>
            {
                // Outer layout of the card: four star rows sharing 1.3 + 3.6 + 0.1 + 2.1 = 7.1
                // parts, so the address row gets about 3.6 / 7.1 ≈ 51% of the height and the
                // divider row only about 1.4%.
                Grid leadview = new Grid
                {
                    RowDefinitions = {
                        new RowDefinition {Height=new GridLength(1.3,GridUnitType.Star)},
                        new RowDefinition {Height=new GridLength(3.6,GridUnitType.Star)},
                        new RowDefinition {Height=new GridLength(0.1,GridUnitType.Star)},
                        new RowDefinition {Height=new GridLength(2.1,GridUnitType.Star)}
                    },
                    Margin=new Thickness(0,10,0,10)
                };

                // Header row. The Auto column is sized to the view-count text, and the three star
                // columns split what remains 8 : 0.5 : 1.2, so the name column takes about 82% of
                // that remainder.
                var grid1 = new Grid
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = new GridLength(1.2, GridUnitType.Star) }
                        },
                    Margin = new Thickness(10, 0, 0, 0)
                };
                
                // The resource lookups and casts require "lable-lg-2" to be a Style and
                // "FontRobotoRegular" to be an OnPlatform<string>; a resource of another type
                // makes the cast throw while the cell is being built.
                Label fullname = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    FontSize=14,
                    Style= (Style)Application.Current.Resources["lable-lg-2"],
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"]
                };
                // The full name is composed from spans rather than one bound label, so two
                // separate properties can share one line. For example, FirstName "Ann" and
                // LastName "Lee" display as "Ann Lee".
                var formattedString = new FormattedString();
                var firstName = new Span();
                firstName.SetBinding(Span.TextProperty, "FirstName");
                formattedString.Spans.Add(firstName);
                // The fixed space span stays even when a name part is empty, so a missing
                // FirstName shows the last name with a leading space.
                formattedString.Spans.Add(new Span { Text = " " });
                var lastName = new Span();
                lastName.SetBinding(Span.TextProperty, "LastName");
                formattedString.Spans.Add(lastName);
                // The spans bind against the label's inherited binding context, so they only show
                // data once the cell receives a lead as its context.
                fullname.FormattedText = formattedString;
                grid1.Children.Add(fullname, 0, 0);

                // Icon placed in the narrow 0.5-star column beside the count, so the count and its
                // "Views" caption line up to the right of it.
                var ProfImage = new Image
                {
                    Source = "views.png",
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.EndAndExpand,                 
                    Scale = 0.7,
                    MinimumHeightRequest = 12
                };
                grid1.Children.Add(ProfImage, 1, 0);
                var Viewcount = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Style = (Style)Application.Current.Resources["lable-lg-3"],
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoBold"]
                };
                // Shows the lead's view_count as text. The word "Views" after it is fixed text in
                // the last column.
                Viewcount.SetBinding(Label.TextProperty, "view_count");
                grid1.Children.Add(Viewcount, 2, 0);
                var views = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    
                    Style = (Style)Application.Current.Resources["lable-lg-3"],
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoBold"]
                };
                views.Text = "Views";
                grid1.Children.Add(views, 3, 0);

                // Second card row: an 8 : 1 split, with the location/time block on the left and
                // the lead-type icon on the right.
                var addressGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(10, 0, 0, 0),
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    }
                };
                // Three rows in a 3.3 : 3.4 : 3.3 split hold address, duration and an extra line.
                // The narrow 0.5-star column holds the icons and the 9.5-star column holds the
                // text.
                var locationGrid = new Grid
                {
                    RowDefinitions = {
                        new RowDefinition { Height = new GridLength(3.3, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(3.4, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(3.3, GridUnitType.Star) }
                    },
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(9.5, GridUnitType.Star) }
                    }
                };

                var locationimage = new Image
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Source = "location.png",
                    HorizontalOptions = LayoutOptions.StartAndExpand,                  
                    Scale = 0.7,
                    MinimumHeightRequest = 10
                };
                locationGrid.Children.Add(locationimage, 0, 0);
                var address = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Style = (Style)Application.Current.Resources["lable-lg-3"],
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"]
                };
                // Address and Duration each bind one line of text beside their icon, in rows 0 and
                // 1 of the location block.
                address.SetBinding(Label.TextProperty, "Address");
                locationGrid.Children.Add(address, 1, 0);
                var timeimage = new Image
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Source = "time.png",
                    HorizontalOptions = LayoutOptions.StartAndExpand,                  
                    Scale = 0.7,
                    MinimumHeightRequest = 10
                };
                locationGrid.Children.Add(timeimage, 0, 1);
                var duration = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start,
                   
                    Style = (Style)Application.Current.Resources["lable-lg-3"],
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"]
                };
                duration.SetBinding(Label.TextProperty, "Duration");
                locationGrid.Children.Add(duration, 1, 1);
                // This third-row label starts with empty text and has no binding here, so the
                // bottom line of the location block stays blank.
                var Locationview = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start,                  
                    Style = (Style)Application.Current.Resources["lable-lg-3"],
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoBold"],
                    Text=""
                };
                locationGrid.Children.Add(Locationview, 1, 2);
                addressGrid.Children.Add(locationGrid, 0, 0);

                // The Margin's -5 left and 15 right pull the icon away from the card edge. Its
                // source comes from the lead's LeadType value, so the picture varies per lead.
                var iconimage = new Image
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.End,
                    Scale = 1,
                    MinimumHeightRequest = 10,
                    Margin = new Thickness(-5, 0, 15, 0)
                };
                iconimage.SetBinding(Image.SourceProperty, "LeadType");
                addressGrid.Children.Add(iconimage, 1, 0);

                // Third card row holds only a one-unit-high grey line. Its 0.1-star row is tiny,
                // so the line's HeightRequest of 1 is what makes it visible.
                var separatorGrid = new Grid
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };
                separatorGrid.Children.Add(new BoxView
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.FromHex("#656768"),
                    HeightRequest = 1,
                    WidthRequest = 400
                });

                // Bottom card row. The first row holds the three icon/count pairs and the second
                // holds the lead source name, a "$" sign and the price. The two Auto columns are
                // sized to the "$" label and the price, which pushes them to the right of the
                // 5-star column.
                Grid viewcounts = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10, 0, 0, 0),
                    RowDefinitions = {
                        new RowDefinition { Height = new GridLength(5, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(5, GridUnitType.Star) }
                    },
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) },
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };

                // Three icon/count pairs in 1 : 2 column pairs. Of the 9 star parts, each icon
                // gets 1/9 and each count 2/9 of the width.
                Grid gridview = new Grid
                {
                    ColumnDefinitions = {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                         new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                          new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                           new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                            new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) }
                    },
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.StartAndExpand
                };

                gridview.Children.Add(new Image
                {
                    Source="find.png",
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    
                    Scale = 0.7,
                    MinimumHeightRequest = 10
                }, 0, 0);
                var viewcount = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start,
                    
                    Style = (Style)Application.Current.Resources["lable-lg-3"],
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"]
                };
                // The negative left and top margins pull the count toward its icon and lift it
                // slightly to line up with the scaled-down image.
                viewcount.Margin =new Thickness(-5, -3, 0, 0);              
              

                // The label named viewcount actually displays save_count, next to the find.png
                // icon.
                viewcount.SetBinding(Label.TextProperty, "save_count");
                gridview.Children.Add(viewcount, 1, 0);
                gridview.Children.Add(new Image
                {
                    Source = "fav.png",
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                   
                    Scale = 0.7,
                    MinimumHeightRequest = 10
                }, 2, 0); var favcount = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start,
                    
                    Style = (Style)Application.Current.Resources["lable-lg-3"],
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"]
                };
                // Unlike the other counts, this one has a 5-unit right margin to keep it clear of
                // the following icon.
                favcount.Margin = new Thickness(-5, -3, 5, 0);
                favcount.SetBinding(Label.TextProperty, "favcount");
                gridview.Children.Add(favcount, 3, 0);
                gridview.Children.Add(new Image
                {
                    Source = "moreinfo.png",
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                   
                    Scale = 0.7,
                    MinimumHeightRequest = 10
                }, 4, 0);

                var helpcount = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Start,
                    
                    Style = (Style)Application.Current.Resources["lable-lg-3"],
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"]
                };
                helpcount.Margin = new Thickness(-5, -3, 0, 0);
                helpcount.SetBinding(Label.TextProperty, "helpcount");
                gridview.Children.Add(helpcount, 5, 0);
                // The whole counts strip occupies only the top-left cell of the bottom grid.
                viewcounts.Children.Add(gridview, 0, 0);

                var view_count = new Label
                {
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.Start,
                 
                    Margin = new Thickness(0, -6, 0, 0),
                    Style = (Style)Application.Current.Resources["lable-lg-6"],
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"]
                };

                // Shows Leadsourcename on the second row. The -6 top margin pulls it up toward the
                // counts strip.
                view_count.SetBinding(Label.TextProperty, "Leadsourcename");
                viewcounts.Children.Add(view_count, 0, 1);
                // Fixed "$" sign placed in the first Auto column, immediately to the left of the
                // price.
                viewcounts.Children.Add(new Label
                {
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Margin=new Thickness(5,-6,-5,0),
                    Text = "$",
                    Style = (Style)Application.Current.Resources["lable-lg-6"],
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"]
                }, 1, 1);
                // Price label. It uses the larger "lable-lg-4" style and the bold font, and its
                // 10-unit right margin keeps it off the card edge.
                var fld_price = new Label
                {
                   
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.End,
                    Margin = new Thickness(0, -10, 10, 0),
                    Style = (Style)Application.Current.Resources["lable-lg-4"],
                    FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoBold"]
                };

                fld_price.SetBinding(Label.TextProperty, "fld_price");
                // Only the price label is tappable on the card. Each built cell adds its own
                // recognizer whose handler is this page's method.
                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += this.TapGestureRecognizer_Tapped;
                tapGestureRecognizer.NumberOfTapsRequired = 1;
                fld_price.GestureRecognizers.Add(tapGestureRecognizer);
                viewcounts.Children.Add(fld_price, 2, 1);

                // The four sections fill the outer grid's rows in order: header, address, divider,
                // counts.
                leadview.Children.Add(grid1, 0, 0);
                leadview.Children.Add(addressGrid, 0, 1);
                leadview.Children.Add(separatorGrid, 0, 2);
                leadview.Children.Add(viewcounts, 0, 3);

                // Left stripe of the backing layer. Its -15 left margin pushes it past the start
                // of its narrow column toward the card edge.
                var box1 = new BoxView
                {
                    StyleId = "Box1",
                    Margin = new Thickness(-15,-1,0,-5),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    MinimumHeightRequest=15,
                    WidthRequest=10
                };
                // The stripe colour comes from On_Off_message, so that property must supply a
                // Color-compatible value for the stripe to show.
                box1.SetBinding(VisualElement.BackgroundColorProperty, "On_Off_message");
                // Dark backing panel with a fixed RGB colour (55, 66, 72) behind the card's text.
                // Its 400 width request and -16 left margin let it reach across under the stripe's
                // edge.
                var box2 = new BoxView
                {
                    StyleId = "Box2",
                    Margin = new Thickness(-16,-1,0,-5),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    MinimumHeightRequest=15,
                    WidthRequest=400,
                    BackgroundColor= Color.FromRgb(55, 66, 72)
                };
                // Columns split 0.3 : 9.7 of 10 parts, giving the coloured stripe about 3% of the
                // width and the dark panel the rest.
                var colorGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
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
                colorGrid.Children.Add(box1, 0, 0);
                colorGrid.Children.Add(box2, 1, 0);

                // The single-row grid stacks children in the same cell, so the backing colours and
                // the card content overlap. Negative top and bottom padding of -10 lets them
                // extend past the 150 height request.
                var cardGrid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(10, 5, 10, 5),
                    HeightRequest = 150,
                    Padding = new Thickness(0, -10, 0, -10),
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                    }
                };
                // The backing layer is added first so it is drawn underneath.
                cardGrid.Children.Add(colorGrid, 0, 0);
                // The content grid is added second, so it renders on top of the coloured boxes.
                cardGrid.Children.Add(leadview, 0, 0);

                // The wrapper adds a 10-unit margin around the card, which separates neighbouring
                // cells in the list.
                var cellWrapper = new StackLayout
                {
                    Margin = new Thickness(10),
                    Orientation = StackOrientation.Vertical,
                    Children = {
                        cardGrid
                    }
                };
                // The cell's view is the wrapper, and SelectedBackgroundColor is set to white on
                // this control.
                var cell = new ExtendedViewCell
                {
                    SelectedBackgroundColor=Color.White,
                    View=cellWrapper
                };
                // Each call creates a fresh name scope, so every cell can register the same "Box1"
                // and "Box2" names without clashing. A name lookup on a cell then finds that
                // cell's own boxes.
                var nameScope = new Xamarin.Forms.Internals.NameScope();
                Xamarin.Forms.Internals.NameScope.SetNameScope(cell, nameScope);
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("Box1", box1);
                ((Xamarin.Forms.Internals.INameScope)nameScope).RegisterName("Box2", box2);
                // The returned value is the built cell, because CreateContent has already run the
                // factory.
                return cell;
            }).CreateContent();
        }
    }
}
