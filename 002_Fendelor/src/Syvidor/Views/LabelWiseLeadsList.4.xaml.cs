/*
 * Builds the visual tree for one row of a leads list: an ExtendedViewCell holding a fixed-height
 * card where a coloured strip and a dark panel sit underneath a grid of labels and icons.
 * LoadDataTemplate assembles the whole tree as one nested expression and builds a fresh, unshared
 * copy on every call. The nested Bind helper attaches a path binding to an element inline, so each
 * data-driven element is both created and bound inside its parent's collection initializer. The
 * bindings resolve against whatever BindingContext the cell later receives. Styles and fonts, by
 * contrast, are looked up in Application.Current.Resources while the tree is built, so those keys
 * must already exist before the first cell is made.
 */
using Syvidor.Controls;
using Xamarin.Forms;

namespace Syvidor.Views
{
    public partial class LabelWiseLeadsList : ContentPage
    {
        private sealed partial class LeadCellTemplate
        {
            internal LabelWiseLeadsList root;
            internal object[] parentValues;

            /// <summary>
            /// Calls SetBinding on the target and then returns that same target, so an element can
            /// be created, given properties in an object initializer and bound, all inside one
            /// Spans or Children entry. The generic T keeps the concrete type, for example Span or
            /// Label, so the result fits a typed collection or a Grid (view, column, row) entry
            /// without a cast.
            /// </summary>
            static T Bind<T>(T target, BindableProperty property, string path) where T : BindableObject
            {
                // The string-path overload makes a plain binding with the property's default mode
                // and no converter, so turning the source value into the target type is left to
                // the binding engine. The path is looked up on the cell's BindingContext at the
                // time that context is set, not when this line runs.
                target.SetBinding(property, path);
                return target;
            }

            /// <summary>
            /// Returns object, which matches the Func&lt;object&gt; shape that a Xamarin.Forms
            /// DataTemplate accepts as its load function. Each call allocates every view again, so
            /// no view, span or binding is shared between two cells.
            /// </summary>
            internal object LoadDataTemplate()
            {
                return new ExtendedViewCell
                {
                    SelectedBackgroundColor = Color.White,
                    View = new StackLayout
                    {
                        Margin = new Thickness(10, 10, 10, 10),
                        Orientation = StackOrientation.Vertical,
                        Children = {

                   new Grid{
                       // The card has HeightRequest 150 and a vertical padding of -10, which lets
                       // its content reach 10 units past the top and bottom of the padded area.
                       // Both child grids are added without a position, so both land in row 0,
                       // column 0 and overlap. The later one is drawn on top, which is how the
                       // text sits over the coloured boxes; swapping their order would hide the
                       // text behind them.
                       Margin = new Thickness(10,5,10,5),
                       Padding=new Thickness(0,-10,0,-10),
                       VerticalOptions=LayoutOptions.FillAndExpand,
                       HeightRequest=150,
                       RowDefinitions =
                       {
                           new RowDefinition { Height = new GridLength(1, GridUnitType.Star) }
                       },
                       Children ={
                           new Grid{
                          // This is the background layer. Star widths of .3 and 9.7 split the
                          // width 3% to 97%; a 300-wide card gives columns of 9 and 291. The first
                          // BoxView has no position, so it goes to column 0, and its
                          // BackgroundColor comes from On_Off_message, which gives each item its
                          // own stripe colour. Its left margin of -15 pushes it out past the
                          // column's left edge.
                          HorizontalOptions=LayoutOptions.FillAndExpand,
                          VerticalOptions=LayoutOptions.FillAndExpand,
                          RowDefinitions=
                          {
                              new RowDefinition{Height=new GridLength(1,GridUnitType.Star)}
                          },
                          ColumnDefinitions=
                          {
                              new ColumnDefinition{Width=new GridLength(.3,GridUnitType.Star)},
                              new ColumnDefinition{Width=new GridLength(9.7,GridUnitType.Star)}
                          },
                          Children={
                              Bind(new BoxView()
                            {
                                WidthRequest = 10,HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,StyleId="Box1",
                                MinimumHeightRequest=15,Margin=new Thickness(-15,-1,0,-5)
                           }, VisualElement.BackgroundColorProperty, "On_Off_message"),
                              { new BoxView()
                            {
                                // This panel is added after the stripe, so it is drawn over it.
                                // Its -16 left margin pulls it back into column 0. Taking column 0
                                // as 9 wide, the stripe spans roughly -15 to 9 and the panel
                                // starts near -7, which leaves about 8 units of stripe showing on
                                // the left.
                                StyleId="Box2",
                                WidthRequest = 400,HorizontalOptions = LayoutOptions.StartAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,MinimumHeightRequest=15,
                                Margin=new Thickness(-16,-1,0,-5),
                                BackgroundColor = Color.FromHex("#374248")
                          }, 1, 0 }

                          }

                       },new Grid{Margin=new Thickness(0,10,0,10),RowDefinitions={
                              new RowDefinition{Height=new GridLength(1.3,GridUnitType.Star)},
                              new RowDefinition{Height=new GridLength(3.6,GridUnitType.Star)},
                              new RowDefinition{Height=new GridLength(.1,GridUnitType.Star)},
                              new RowDefinition{Height=new GridLength(2.1,GridUnitType.Star)}
                          },
                          Children = {

                                        new Grid{
                                        // This is row 0 of the content grid, the header line. The
                                        // star weights 8, .5 and 1.2 share whatever width is left
                                        // after the Auto column, which sizes itself to the
                                        // view_count text. For example, with 97 units left over
                                        // they get about 80, 5 and 12. The name label has no
                                        // position, so it takes column 0.
                                        HorizontalOptions=LayoutOptions.StartAndExpand,
                                        VerticalOptions=LayoutOptions.StartAndExpand,Margin=new Thickness(10,0,0,0),
                                        ColumnDefinitions=
                                        {
                                            new ColumnDefinition{Width=new GridLength(8,GridUnitType.Star)},
                                            new ColumnDefinition{Width=new GridLength(.5,GridUnitType.Star)},
                                            new ColumnDefinition{Width=GridLength.Auto},
                                            new ColumnDefinition{Width=new GridLength(1.2,GridUnitType.Star)}
                                        },
                                        Children=
                                        {
                                            new Label {
                                                // FirstName and LastName are bound to separate spans
                                                // with a literal space between them, so each part
                                                // updates on its own. If one of them is empty, the
                                                // label shows the other name next to a stray space.
                                                // Each resource lookup in this file uses the
                                                // dictionary indexer, which throws when a key is
                                                // missing. The font entry is cast to
                                                // OnPlatform<string> and then implicitly converted
                                                // to the string for the running platform.
                                                HorizontalOptions = LayoutOptions.StartAndExpand,VerticalOptions = LayoutOptions.CenterAndExpand,
                                                FontSize=14,
                                                Style = (Style)Application.Current.Resources [ "lable-lg-2" ],
                                                FontFamily=(OnPlatform<string>)Application.Current.Resources[ "FontRobotoRegular" ],
                                                FormattedText=new FormattedString{
                                                  Spans=
                                                  {
                                                      Bind(new Span(), Span.TextProperty, "FirstName"),
                                                      new Span{
                                                          Text=" "
                                                      },
                                                      Bind(new Span(), Span.TextProperty, "LastName")
                                                  }
                                                },
                                            },

                                            { new Image {
                                                // In these Grid child entries the first number is
                                                // the column and the second is the row, so this
                                                // views icon goes to column 1, row 0. Scale .7
                                                // shrinks the icon as drawn but leaves the space it
                                                // takes in layout unchanged.
                                                Source="views.png",
                                                HorizontalOptions=LayoutOptions.EndAndExpand,
                                                VerticalOptions=LayoutOptions.CenterAndExpand,
                                                Scale=.7,MinimumHeightRequest=12 }, 1, 0 },

                                            { Bind(new Label {
                                                Style = (Style)Application.Current.Resources [ "lable-lg-3" ],
                                                FontFamily=(OnPlatform<string>)Application.Current.Resources[ "FontRobotoBold" ],
                                                HorizontalOptions=LayoutOptions.EndAndExpand,
                                                VerticalOptions=LayoutOptions.CenterAndExpand,
                                            }, Label.TextProperty, "view_count"), 2, 0 },
                                            { new Label {
                                                // This fixed caption goes in column 3. Because the
                                                // count in column 2 is Auto-sized, the caption stays
                                                // right next to the number however many digits it
                                                // has.
                                                Style = (Style)Application.Current.Resources [ "lable-lg-3" ],
                                                Text="Views",
                                                FontFamily=(OnPlatform<string>)Application.Current.Resources[ "FontRobotoBold" ],
                                                HorizontalOptions=LayoutOptions.StartAndExpand,
                                                VerticalOptions=LayoutOptions.CenterAndExpand
                                            }, 3, 0 },
                                        }
                                   },

                             //2nd griddd


                             { new Grid{
                                        // Placed at column 0, row 1 of the content grid, this is
                                        // the tallest band, 3.6 of the 7.1 star units, or about
                                        // 51%. The 8:1 columns give the detail block about 89% of
                                        // the width and the lead-type image about 11%. That
                                        // image's Source is bound to LeadType, so the data value
                                        // picks which picture is shown.
                                        HorizontalOptions=LayoutOptions.StartAndExpand,
                                        VerticalOptions=LayoutOptions.StartAndExpand,
                                        Margin=new Thickness(10,0,0,0),
                                        ColumnDefinitions=
                                        {
                                            new ColumnDefinition{
                                                Width=new GridLength(8,GridUnitType.Star)
                                      },
                                            new ColumnDefinition{
                                                Width=new GridLength(1,GridUnitType.Star)
                                      }
                                        },
                                        Children={
                                        new Grid{
                                        // Has no position, so it takes column 0, row 0 of its
                                        // parent. Rows of 3.3, 3.4 and 3.3 split the height into
                                        // near-thirds, and columns of .5 and 9.5 give the icons 5%
                                        // of the width and the text 95%.
                                        RowDefinitions=
                                        {
                                            new RowDefinition{
                                                Height=new GridLength(3.3,GridUnitType.Star)
                                      },
                                            new RowDefinition{
                                                Height=new GridLength(3.4,GridUnitType.Star)
                                      },
                                            new RowDefinition{
                                                Height=new GridLength(3.3,GridUnitType.Star)
                                      }
                                        },
                                        ColumnDefinitions=
                                        {
                                            new ColumnDefinition{
                                                Width=new GridLength(.5,GridUnitType.Star)
                                      },
                                            new ColumnDefinition{
                                                Width=new GridLength(9.5,GridUnitType.Star)
                                      }
                                        },
                                        Children={
                                        new Image {
                                            // Location icon at column 0, row 0, with the bound
                                            // Address label beside it in column 1 of the same row.
                                            Source="location.png",
                                            HorizontalOptions=LayoutOptions.StartAndExpand,
                                            VerticalOptions=LayoutOptions.CenterAndExpand,
                                            Scale=.7,MinimumHeightRequest=10},

                                        { Bind(new Label {
                                            Style = (Style)Application.Current.Resources [ "lable-lg-3" ],
                                            FontFamily=(OnPlatform<string>)Application.Current.Resources[ "FontRobotoRegular" ],
                                            HorizontalOptions = LayoutOptions.StartAndExpand,
                                            VerticalOptions = LayoutOptions.CenterAndExpand,
                                        }, Label.TextProperty, "Address"), 1, 0 },
                                        { new Image {
                                            // Time icon at column 0, row 1, with the Duration
                                            // label beside it. That label uses Start rather than
                                            // StartAndExpand, so it takes only its text width.
                                            Source="time.png",
                                            HorizontalOptions=LayoutOptions.StartAndExpand,
                                            VerticalOptions=LayoutOptions.CenterAndExpand,
                                            Scale=.7,MinimumHeightRequest=10 }, 0, 1 },

                                        { Bind(new Label {
                                            Style = (Style)Application.Current.Resources [ "lable-lg-3" ],
                                            FontFamily=(OnPlatform<string>)Application.Current.Resources[ "FontRobotoRegular" ],
                                            HorizontalOptions = LayoutOptions.Start,
                                            VerticalOptions = LayoutOptions.CenterAndExpand,
                                        }, Label.TextProperty, "Duration"), 1, 1 },
                                        { new Label {
                                            // This third-row label has empty literal text and no
                                            // binding. Its row still takes its 3.3 star share of
                                            // the height, which keeps the location and duration
                                            // lines spaced as if there were three lines.
                                            Style = (Style)Application.Current.Resources [ "lable-lg-3" ],
                                            FontFamily=(OnPlatform<string>)Application.Current.Resources[ "FontRobotoBold" ],
                                            HorizontalOptions = LayoutOptions.Start,
                                            VerticalOptions = LayoutOptions.CenterAndExpand,
                                            Text=""
                                        }, 1, 2 },
                                        }
                                        },
                              { Bind(new Image { HorizontalOptions=LayoutOptions.End,VerticalOptions=LayoutOptions.StartAndExpand,Scale=1,MinimumHeightRequest=10,Margin=new Thickness(-5,0,15,0)}, Image.SourceProperty, "LeadType"), 1, 0 },
                                    }
                          }, 0, 1 },
                          { new Grid{HorizontalOptions=LayoutOptions.StartAndExpand,VerticalOptions=LayoutOptions.StartAndExpand,
                              Children ={
                                  new BoxView { VerticalOptions = LayoutOptions.Center,
                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                    HeightRequest = 1,
                                    WidthRequest = 400,
                                    BackgroundColor = Color.FromHex("#65676b")
                              }
                          }

}, 0, 2 },


{ new Grid{
                                        // This is row 3 of the content grid, the footer, taking
                                        // 2.1 of the 7.1 star units, or about 30%. The two equal
                                        // star rows split it in half. Column 0 gets whatever the
                                        // two Auto columns leave over; those two hold the fixed
                                        // "$" and the bound fld_price, so the symbol and amount
                                        // stay together at the right for any length of amount.
                                        // Leadsourcename sits below the counters at column 0, row
                                        // 1, and Bind sets only its text.
                                        HorizontalOptions=LayoutOptions.FillAndExpand,VerticalOptions=LayoutOptions.FillAndExpand,
                                        Margin=new Thickness(10,0,0,0),
                                        RowDefinitions=
                                        {
                                            new RowDefinition{
                                                // The weights 5 and 5 make the two rows equal, for
                                                // example 20 and 20 when the footer is 40 high.
                                                Height=new GridLength(5,GridUnitType.Star)
                                            },
                                            new RowDefinition{
                                                Height=new GridLength(5,GridUnitType.Star)
                                            }
                                        },
                                        ColumnDefinitions=
                                        {
                                            new ColumnDefinition{
                                                Width=new GridLength(5,GridUnitType.Star)
                                            },
                                            new ColumnDefinition{
                                                Width=GridLength.Auto
                                            },
                                            new ColumnDefinition{
                                                Width=GridLength.Auto
                                            }
                                        },
                                        Children={
                                             new Grid {
                                                 // The three icon-and-count pairs sit at column 0,
                                                 // row 0: find.png with save_count, fav.png with
                                                 // favcount, and moreinfo.png with helpcount. The
                                                 // column weights 1, 2, 1, 2, 1, 2 add up to 9, so
                                                 // each icon gets 1/9 of the width and each count
                                                 // 2/9; a 180-wide grid gives icons 20 wide and
                                                 // counts 40 wide. The counts' -5 left margins pull
                                                 // each number toward its icon.
                                                 HorizontalOptions = LayoutOptions.Start,VerticalOptions = LayoutOptions.StartAndExpand,
                                                 ColumnDefinitions={ new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                                                                     new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) },
                                                                     new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                                                                     new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) },
                                                                     new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                                                                     new ColumnDefinition{ Width = new GridLength(2, GridUnitType.Star) }
                                                   },
                                                 Children ={
                                                     new Image { Source="find.png",HorizontalOptions=LayoutOptions.StartAndExpand,VerticalOptions=LayoutOptions.CenterAndExpand,Scale=.7,MinimumHeightRequest=10},
                                                     { Bind(new Label {
                                                         Style = (Style)Application.Current.Resources [ "lable-lg-3" ],Margin=new Thickness(-5,-3,0,0),
                                                         FontFamily=(OnPlatform<string>)Application.Current.Resources[ "FontRobotoRegular" ],
                                                         HorizontalOptions = LayoutOptions.Start,VerticalOptions = LayoutOptions.CenterAndExpand,
                                                     }, Label.TextProperty, "save_count"), 1, 0 },
                                                     { new Image { Source="fav.png",HorizontalOptions=LayoutOptions.StartAndExpand,VerticalOptions=LayoutOptions.CenterAndExpand,Scale=.7,MinimumHeightRequest=10}, 2, 0 },
                                                     { Bind(new Label {
                                                         Style = (Style)Application.Current.Resources [ "lable-lg-3" ],Margin=new Thickness(-5,-3,5,0),
                                                         FontFamily=(OnPlatform<string>)Application.Current.Resources[ "FontRobotoRegular" ],
                                                         HorizontalOptions = LayoutOptions.Start,
                                                         VerticalOptions = LayoutOptions.CenterAndExpand,
                                                     }, Label.TextProperty, "favcount"), 3, 0 },
                                                     { new Image { Source="moreinfo.png",HorizontalOptions=LayoutOptions.StartAndExpand,VerticalOptions=LayoutOptions.CenterAndExpand,Scale=.7,MinimumHeightRequest=10 }, 4, 0 },
                                                     { Bind(new Label {
                                                         Style = (Style)Application.Current.Resources [ "lable-lg-3" ],
                                                         Margin=new Thickness(-5,-3,0,0),
                                                         FontFamily=(OnPlatform<string>)Application.Current.Resources[ "FontRobotoRegular" ],
                                                         HorizontalOptions = LayoutOptions.Start,
                                                         VerticalOptions = LayoutOptions.CenterAndExpand,
                                                     }, Label.TextProperty, "helpcount"), 5, 0 }
                                                  }
                                              },
                                              { Bind(new Label {
                                                  Style = (Style)Application.Current.Resources [ "lable-lg-6" ],HorizontalOptions=LayoutOptions.Start,
                                                  Margin=new Thickness(0,-6,0,0),VerticalOptions=LayoutOptions.End,
                                                  FontFamily=(OnPlatform<string>)Application.Current.Resources[ "FontRobotoRegular" ],
                                              }, Label.TextProperty, "Leadsourcename"), 0, 1 },

                                              { new Label { Style = (Style)Application.Current.Resources [ "lable-lg-6" ],
                                                  FontFamily=(OnPlatform<string>)Application.Current.Resources[ "FontRobotoRegular" ],
                                                  HorizontalOptions=LayoutOptions.End,
                                                  Margin=new Thickness(5,-6,-5,0),
                                                  VerticalOptions = LayoutOptions.CenterAndExpand,
                                                  Text="$"
                                              }, 1, 1 },

                                              { Bind(new Label {
                                                  Style = (Style)Application.Current.Resources [ "lable-lg-4" ],
                                                  FontFamily=(OnPlatform<string>)Application.Current.Resources[ "FontRobotoBold" ],
                                                  HorizontalOptions=LayoutOptions.End,Margin=new Thickness(0,-10,10,0),VerticalOptions=LayoutOptions.End,
                                              }, Label.TextProperty, "fld_price"), 2, 1 },
                                          }
}, 0, 3 },
}
                 },
                       }
             }
                        }
                    }
                };
            }
        }
    }
}
