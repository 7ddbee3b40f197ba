/*
 * Shows the given labels on a titled page as a list, one text row per label, with each row's text
 * taken from that label's labelName.
 */
using System.Collections.Generic;
using Syvidor.Model;
using Xamarin.Forms;

namespace Fendelor.Views
{
    /// <summary>
    /// A page listing the agent's labels by name.
    /// </summary>
    public class Labels : ContentPage
    {
        public Labels(IEnumerable<LabelList> labels)
        {
            Title = "Labels";
            var labelsList = new ListView
            {
                ItemTemplate = new DataTemplate(typeof(TextCell)),
                ItemsSource = labels
            };
            // The binding is set on the shared template, so every cell it creates takes its text
            // from its own item's labelName.
            labelsList.ItemTemplate.SetBinding(TextCell.TextProperty, "labelName");
            Content = labelsList;
        }
    }
}
