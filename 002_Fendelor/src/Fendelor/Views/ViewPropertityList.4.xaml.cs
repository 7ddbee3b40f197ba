/*
 * Builds the property list's row template in code. Each row is a ViewCell holding a card: a dark
 * background box with a grid of caption, colon and value rows laid over it, and the values bind to
 * the row item's listing ID, name, count and city. LoadPropertyTemplate returns a new cell from
 * CreatePropertityCell, which calls helpers for the field rows and labels. GetStaticResource
 * supplies the label styles and fonts, looking first in the page's resources and then in the
 * application's, so those keys must be defined in one of them before the template is used.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

using Akavache;
using Newtonsoft.Json;

using Fendelor.Views.NavBar;
using Fendelor.Services;
using Fendelor.Models;
using Fendelor.Helpers;
using XamForms.Controls;

namespace Fendelor.Views
{
    public partial class ViewPropertityList : ContentPage
    {
        /// <summary>
        /// Row template of propertyViewList: one property cell per row.
        /// </summary>
        private object LoadPropertyTemplate()
        {
            // Each call builds a new cell with its own views, so no view instance is shared
            // between rows.
            return CreatePropertityCell();
        }

        private ViewCell CreatePropertityCell()
        {
            var cell = new ViewCell();

            // The box fills the whole card behind the details grid and gives the card its dark
            // background colour.
            var box2 = new BoxView
            {
                WidthRequest = 400d,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                MinimumHeightRequest = 15d,
                BackgroundColor = Color.FromRgb(55, 66, 72),
                StyleId = "Box2"
            };
            Grid.SetRow(box2, 0);

            // Each cell gets its own name scope, so every row can register the same name "Box2"
            // without clashing with the other rows.
            var nameScope = new NameScope();
            NameScope.SetNameScope(cell, nameScope);
            ((INameScope)nameScope).RegisterName("Box2", box2);

            var backgroundGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            backgroundGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            Grid.SetRow(backgroundGrid, 0);
            backgroundGrid.Children.Add(box2);

            // The row index decides where a field appears, not the order it is added. City goes in
            // row 2 and Count in row 3, so City shows above Count even though Count is added
            // first.
            var detailsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(10d, 10d, 10d, 10d)
            };
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Each value label binds to a property path on the cell's binding context, which is
            // the list item shown in that row.
            detailsGrid.Children.Add(CreateFieldRow(0,
                CreateCaptionLabel("Listing ID", LayoutOptions.Start, new Thickness(5d, 0d, 5d, 0d)),
                CreateColonLabel(new Thickness(0d, 0d, 5d, 0d)),
                CreateValueLabel("viewListingID", LayoutOptions.StartAndExpand, LayoutOptions.StartAndExpand, new Thickness(15d, 0d, 0d, 0d))));

            detailsGrid.Children.Add(CreateFieldRow(1,
                CreateCaptionLabel("Name", LayoutOptions.CenterAndExpand, new Thickness(4d, 0d, 5d, 0d)),
                CreateColonLabel(new Thickness(18d, 0d, 5d, 0d)),
                CreateValueLabel("viewPropertityName", LayoutOptions.Center, LayoutOptions.Center, new Thickness(20d, 0d, 0d, 0d))));

            detailsGrid.Children.Add(CreateFieldRow(3,
                CreateCaptionLabel("Count", LayoutOptions.StartAndExpand, new Thickness(5d, 0d, 5d, 0d)),
                CreateColonLabel(new Thickness(18d, 0d, 5d, 0d)),
                CreateValueLabel("viewPropertityCount", LayoutOptions.StartAndExpand, LayoutOptions.FillAndExpand, new Thickness(22d, 0d, 0d, 0d))));

            detailsGrid.Children.Add(CreateFieldRow(2,
                CreateCaptionLabel("City", LayoutOptions.StartAndExpand, new Thickness(5d, 0d, 5d, 0d)),
                CreateColonLabel(new Thickness(28d, 0d, 5d, 0d)),
                CreateValueLabel("viewPropertyCity", LayoutOptions.StartAndExpand, LayoutOptions.FillAndExpand, new Thickness(22d, 0d, 0d, 0d))));

            // The background grid and the details grid both sit in the card's single row, so they
            // overlap. The details grid is added second and draws on top of the box. HeightRequest
            // fixes each card at 120 units.
            var cardGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10d, 5d, 10d, 5d),
                HeightRequest = 120d
            };
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            cardGrid.Children.Add(backgroundGrid);
            cardGrid.Children.Add(detailsGrid);

            cell.View = cardGrid;
            return cell;
        }

        /// <summary>
        /// Places caption, colon and value left to right in one horizontal stack, then assigns that
        /// stack to the given row of the details grid.
        /// </summary>
        private StackLayout CreateFieldRow(int row, Label caption, Label colon, Label value)
        {
            var stack = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(stack, row);
            stack.Children.Add(caption);
            stack.Children.Add(colon);
            stack.Children.Add(value);
            return stack;
        }

        /// <summary>
        /// Builds a caption label with static text; only its vertical options and margin change
        /// from row to row.
        /// </summary>
        private Label CreateCaptionLabel(string text, LayoutOptions verticalOptions, Thickness margin)
        {
            var label = new Label
            {
                VerticalOptions = verticalOptions,
                HorizontalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start
            };
            // Values set directly on the label override any setters for the same property in this
            // style, whatever order they are assigned in.
            label.Style = (Style)GetStaticResource("lable-lg-4");
            label.HorizontalTextAlignment = TextAlignment.Start;
            label.FontFamily = (OnPlatform<string>)GetStaticResource("FontRobotoLight");
            label.Text = text;
            label.Margin = margin;
            label.MinimumHeightRequest = 50d;
            return label;
        }

        /// <summary>
        /// The left margin changes per row, from 0 to 28, which shifts each row's colon by a
        /// different amount.
        /// </summary>
        private Label CreateColonLabel(Thickness margin)
        {
            return new Label
            {
                Text = ":",
                Margin = margin,
                TextColor = Color.White
            };
        }

        private Label CreateValueLabel(string path, LayoutOptions verticalOptions, LayoutOptions horizontalOptions, Thickness margin)
        {
            var label = new Label
            {
                VerticalOptions = verticalOptions,
                HorizontalOptions = horizontalOptions,
                VerticalTextAlignment = TextAlignment.Start
            };
            label.Style = (Style)GetStaticResource("lable-lg-4");
            label.HorizontalTextAlignment = TextAlignment.Start;
            label.Margin = margin;
            label.FontFamily = (OnPlatform<string>)GetStaticResource("FontRobotoLight");
            // The text comes only from the binding, so the label shows whatever value the row
            // item's property holds at that path.
            label.SetBinding(Label.TextProperty, path);
            label.MinimumHeightRequest = 50d;
            return label;
        }

        /// <summary>
        /// Page resources take priority: if a key is defined on both the page and the application,
        /// the page's value is returned. If neither defines it, the result is null, and the casts
        /// in the label builders receive that null.
        /// </summary>
        private object GetStaticResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
