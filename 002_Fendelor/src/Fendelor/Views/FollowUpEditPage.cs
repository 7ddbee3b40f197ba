using Fendelor.Models;
using Xamarin.Forms;

namespace Fendelor.Views
{
    /// <summary>
    /// A page to edit one follow-up's remarks.
    /// </summary>
    public class FollowUpEditPage : ContentPage
    {
        public FollowUpEditPage(FollowUpsMaster followUp)
        {
            Title = followUp.CITIZENAME;
            BindingContext = followUp;
            var remarks = new Editor { Placeholder = "Remarks" };
            remarks.SetBinding(Editor.TextProperty, "REMARKS", BindingMode.TwoWay);
            Content = new StackLayout
            {
                Padding = new Thickness(10),
                Children = { new Label { Text = followUp.FOLLOWDATE + " " + followUp.FOLLOWTIME }, remarks }
            };
        }
    }
}
