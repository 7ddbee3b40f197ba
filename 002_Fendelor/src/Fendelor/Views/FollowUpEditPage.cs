using Fendelor.Models;
using Xamarin.Forms;

namespace Fendelor.Views
{
    /// <summary>
    /// The page of one follow-up, titled with the citizen's name.
    /// </summary>
    public class FollowUpEditPage : ContentPage
    {
        public FollowUpEditPage(FollowUpsMaster followUp)
        {
            Title = followUp.CITIZENAME;
        }
    }
}
