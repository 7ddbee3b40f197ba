/*
 * Builds in code the row cell for the saved-search list on the property-list page: a ViewCell
 * whose outer grid holds a BoxView strip with a details grid laid over it. LoadSavedSearchTemplate
 * creates a js instance whose parentValues hold the page, and js.LoadDataTemplate creates every
 * element, configures it and attaches it to its container. Styles and font families come from
 * static resources through ProvideResource, which searches the label's own container chain first
 * and then parentValues. The created-on date and the city, type, bed, bath and min/max price
 * values are bound by path to the row's binding context, while captions are fixed strings.
 */
namespace Fendelor.Views {
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;
    using Xamarin.Forms.Xaml.Internals;
    
    
    public partial class ViewPropertityList : Xamarin.Forms.ContentPage {
        /// <summary>
        /// Row template of lstsavedSearch: one saved-search cell per row, its resources looked up
        /// from this page outward.
        /// </summary>
        private object LoadSavedSearchTemplate()
        {
            // A fresh js is built on every call, and its only outer parent is this page, so
            // resources not found on the cell's own elements are looked up on the page next.
            return new js { parentValues = new object[] { this } }.LoadDataTemplate();
        }

        private sealed partial class js {
            /// <summary>
            /// The objects that hold the template, nearest first; ProvideResource searches them
            /// after the cell's own elements.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Nothing is cached, so each call returns a separate cell with its own elements.
            /// Elements are created up front and wired together below, and the tree reaches the
            /// cell only when cell.View is set at the end.
            /// </summary>
            internal object LoadDataTemplate() {
                ViewCell cell = new ViewCell();
                // The name scope is attached to this cell alone, so "Box2" is resolved per row
                // rather than across rows. The same scope is passed to every resource lookup.
                NameScope nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);

                Grid outerGrid = new Grid();
                Grid barGrid = new Grid();
                BoxView box2 = new BoxView();
                Grid contentGrid = new Grid();
                Grid headerGrid = new Grid();
                Grid detailsGrid = new Grid();
                StackLayout detailsStack = new StackLayout();
                StackLayout cityStack = new StackLayout();
                StackLayout typeStack = new StackLayout();
                StackLayout roomsStack = new StackLayout();
                StackLayout bedStack = new StackLayout();
                StackLayout bathStack = new StackLayout();
                StackLayout priceStack = new StackLayout();
                StackLayout minPriceStack = new StackLayout();
                StackLayout maxPriceStack = new StackLayout();

                ((INameScope)nameScope).RegisterName("Box2", box2);

                // Copies the registered name into StyleId only when nothing has set one, so an
                // existing StyleId is kept.
                if (box2.StyleId == null) {
                    box2.StyleId = "Box2";
                }

                outerGrid.VerticalOptions = LayoutOptions.FillAndExpand;
                outerGrid.Margin = new Thickness(10, 10, 12, 5);
                // outerGrid has a single star row, and contentGrid is never given a row, so it
                // defaults to row 0. The bar grid and the content grid therefore share the same
                // 130-high cell and overlap.
                outerGrid.HeightRequest = 130;
                outerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                Grid.SetRow(barGrid, 0);
                barGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
                barGrid.VerticalOptions = LayoutOptions.FillAndExpand;
                barGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                Grid.SetRow(box2, 0);
                box2.WidthRequest = 400;
                // The 400-wide request with StartAndExpand keeps the strip left-aligned instead of
                // stretched across the row.
                box2.HorizontalOptions = LayoutOptions.StartAndExpand;
                box2.VerticalOptions = LayoutOptions.FillAndExpand;
                box2.HeightRequest = 15;
                box2.BackgroundColor = Color.FromRgb(55, 66, 72);
                barGrid.Children.Add(box2);
                outerGrid.Children.Add(barGrid);

                contentGrid.HorizontalOptions = LayoutOptions.StartAndExpand;
                contentGrid.VerticalOptions = LayoutOptions.StartAndExpand;
                contentGrid.Margin = new Thickness(20, 2, 10, 10);
                // Star heights 0.2 and 1 split the height in the ratio 0.2:1.2. For example, 120
                // units gives the header row 20 and the details row 100.
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.2, GridUnitType.Star) });
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                Grid.SetRow(headerGrid, 0);
                headerGrid.HorizontalOptions = LayoutOptions.StartAndExpand;
                headerGrid.VerticalOptions = LayoutOptions.StartAndExpand;
                // The Auto column takes the date label's width first, and columns 8* and 0.5*
                // share what is left. For example, 170 units left gives 160 and 10.
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                Label headerLabel = new Label();
                // The label comes first, then each container outward to the cell, nearest first,
                // and ProvideResource appends the page after these. A key defined on a nearer
                // element therefore shadows the same key farther out.
                object[] headerLabelParents = new object[] { headerLabel, headerGrid, contentGrid, outerGrid, cell };
                Grid.SetColumn(headerLabel, 0);
                headerLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                headerLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                headerLabel.FontSize = 14;
                headerLabel.Style = (Style)ProvideResource("lable-lg-2", VisualElement.StyleProperty, nameScope, headerLabelParents);
                headerLabel.FontFamily = (string)ProvideResource("FontRobotoRegular", Label.FontFamilyProperty, nameScope, headerLabelParents);
                // The text is empty and unbound, so this column shows nothing but still takes the
                // 8* share of the width.
                headerLabel.Text = "";
                headerGrid.Children.Add(headerLabel);

                Image timeIcon = new Image();
                Grid.SetColumn(timeIcon, 1);
                // Scale shrinks the rendered image to 70% without changing the size it is laid out
                // with.
                timeIcon.Source = ImageSource.FromFile("time.png");
                timeIcon.HorizontalOptions = LayoutOptions.EndAndExpand;
                timeIcon.VerticalOptions = LayoutOptions.CenterAndExpand;
                timeIcon.Scale = 0.7;
                timeIcon.MinimumHeightRequest = 12;
                headerGrid.Children.Add(timeIcon);

                Label createdOnLabel = new Label();
                object[] createdOnParents = new object[] { createdOnLabel, headerGrid, contentGrid, outerGrid, cell };
                Grid.SetColumn(createdOnLabel, 2);
                createdOnLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                createdOnLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                createdOnLabel.Style = (Style)ProvideResource("lable-lg-3", VisualElement.StyleProperty, nameScope, createdOnParents);
                createdOnLabel.FontFamily = (string)ProvideResource("FontRobotoBold", Label.FontFamilyProperty, nameScope, createdOnParents);
                // The path is resolved against the cell's BindingContext. A missing property
                // leaves the label empty instead of throwing.
                createdOnLabel.SetBinding(Label.TextProperty, "CreatedOn");
                headerGrid.Children.Add(createdOnLabel);
                contentGrid.Children.Add(headerGrid);

                // Row 1 places the details below the header row of contentGrid.
                Grid.SetRow(detailsGrid, 1);
                detailsStack.Orientation = StackOrientation.Horizontal;

                cityStack.Orientation = StackOrientation.Vertical;
                // Each detail column is a vertical stack of a caption over a value. The ancestors
                // passed match the containers the label ends up in, so the resource lookup walks
                // the same chain the label will sit in.
                cityStack.Children.Add(CreateCaptionLabel("City", nameScope, cityStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                cityStack.Children.Add(CreateValueLabel("P_City", nameScope, cityStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                detailsStack.Children.Add(cityStack);

                typeStack.Orientation = StackOrientation.Vertical;
                typeStack.Children.Add(CreateCaptionLabel("Type", nameScope, typeStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                typeStack.Children.Add(CreateValueLabel("P_Type", nameScope, typeStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                detailsStack.Children.Add(typeStack);

                roomsStack.Orientation = StackOrientation.Vertical;
                bedStack.Orientation = StackOrientation.Vertical;
                // Bed and bath add a ":" caption between name and value, so they stack three
                // labels where city and type stack two.
                bedStack.Children.Add(CreateCaptionLabel("Bed Room", nameScope, bedStack, roomsStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                bedStack.Children.Add(CreateCaptionLabel(":", nameScope, bedStack, roomsStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                bedStack.Children.Add(CreateValueLabel("P_Bed", nameScope, bedStack, roomsStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                roomsStack.Children.Add(bedStack);

                // roomsStack is vertical, so the bath stack sits below the bed stack, indented 80
                // from the left.
                bathStack.Margin = new Thickness(80, 0, 0, 0);
                bathStack.Orientation = StackOrientation.Vertical;
                bathStack.Children.Add(CreateCaptionLabel("Bath Room", nameScope, bathStack, roomsStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                bathStack.Children.Add(CreateCaptionLabel(":", nameScope, bathStack, roomsStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                bathStack.Children.Add(CreateValueLabel("P_Bath", nameScope, bathStack, roomsStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                roomsStack.Children.Add(bathStack);
                detailsStack.Children.Add(roomsStack);

                priceStack.Orientation = StackOrientation.Vertical;
                minPriceStack.Orientation = StackOrientation.Vertical;
                minPriceStack.Children.Add(CreateCaptionLabel("Min ", nameScope, minPriceStack, priceStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                minPriceStack.Children.Add(CreateCaptionLabel(":", nameScope, minPriceStack, priceStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                minPriceStack.Children.Add(CreateValueLabel("P_MinPrice", nameScope, minPriceStack, priceStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                priceStack.Children.Add(minPriceStack);

                // As with bath, the max-price stack sits below the min-price stack in the vertical
                // priceStack, here indented 54.
                maxPriceStack.Margin = new Thickness(54, 0, 0, 0);
                maxPriceStack.Orientation = StackOrientation.Vertical;
                maxPriceStack.Children.Add(CreateCaptionLabel("Max ", nameScope, maxPriceStack, priceStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                maxPriceStack.Children.Add(CreateCaptionLabel(":", nameScope, maxPriceStack, priceStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                maxPriceStack.Children.Add(CreateValueLabel("P_MaxPrice", nameScope, maxPriceStack, priceStack, detailsStack, detailsGrid, contentGrid, outerGrid, cell));
                priceStack.Children.Add(maxPriceStack);
                detailsStack.Children.Add(priceStack);

                detailsGrid.Children.Add(detailsStack);
                contentGrid.Children.Add(detailsGrid);
                outerGrid.Children.Add(contentGrid);

                // Assigning the view last hands the cell the finished tree.
                cell.View = outerGrid;

                return cell;
            }

            /// <summary>
            /// The ancestors list excludes the label itself, because ApplyDetailStyle puts the
            /// label at the front of the chain.
            /// </summary>
            private Label CreateCaptionLabel(string text, INameScope nameScope, params object[] ancestors) {
                Label label = new Label();
                label.Text = text;
                ApplyDetailStyle(label, nameScope, ancestors);
                return label;
            }

            /// <summary>
            /// Unlike a caption, this label has no fixed text; its Text comes only from the binding
            /// path on the row item.
            /// </summary>
            private Label CreateValueLabel(string bindingPath, INameScope nameScope, params object[] ancestors) {
                Label label = new Label();
                Grid.SetRow(label, 1);
                ApplyDetailStyle(label, nameScope, ancestors);
                label.SetBinding(Label.TextProperty, bindingPath);
                return label;
            }

            private void ApplyDetailStyle(Label label, INameScope nameScope, object[] ancestors) {
                // The chain is one entry longer than ancestors, with the label at index 0. For
                // example, 6 ancestors give 7 entries.
                object[] chain = new object[ancestors.Length + 1];
                chain[0] = label;
                Array.Copy(ancestors, 0, chain, 1, ancestors.Length);

                label.VerticalOptions = LayoutOptions.StartAndExpand;
                label.HorizontalOptions = LayoutOptions.FillAndExpand;
                label.VerticalTextAlignment = TextAlignment.Start;
                // FontFamily is set directly after the style is applied, and a locally set value
                // takes precedence over a style setter, so this family wins over any family in the
                // "lable-lg-4" style.
                label.Style = (Style)ProvideResource("lable-lg-4", VisualElement.StyleProperty, nameScope, chain);
                label.HorizontalTextAlignment = TextAlignment.Start;
                label.FontFamily = (string)ProvideResource("FontRobotoLight", Label.FontFamilyProperty, nameScope, chain);
            }

            // Looks up a static resource through the element's parents, then the template's own parents.
            private object ProvideResource(string key, BindableProperty property, INameScope nameScope, object[] ancestors) {
                // The merged array is the element chain followed by parentValues. For example, the
                // city value label's chain of 7 plus the page gives 8 entries.
                object[] parents = new object[ancestors.Length + parentValues.Length];
                Array.Copy(ancestors, 0, parents, 0, ancestors.Length);
                Array.Copy(parentValues, 0, parents, ancestors.Length, parentValues.Length);

                XamlServiceProvider serviceProvider = new XamlServiceProvider();
                // The target provider hands the extension the parent list and the property being
                // set. StaticResourceExtension checks these parents' resources in order, then
                // application resources, and throws if no holder has the key.
                serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(parents, property, nameScope));

                StaticResourceExtension resource = new StaticResourceExtension();
                resource.Key = key;
                // The result is returned as object and callers cast it to Style or string, so a
                // resource of any other type fails at the caller's cast.
                return ((IMarkupExtension)resource).ProvideValue(serviceProvider);
            }
        }
    }
}
