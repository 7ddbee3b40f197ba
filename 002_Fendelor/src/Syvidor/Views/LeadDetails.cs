using Xamarin.Forms;

namespace Syvidor.Views
{
    /// <summary>
    /// Page of one lead: its id and the title of the list it was opened from.
    /// </summary>
    public class LeadDetails : ContentPage
    {
        public string PageTitle { get; set; }
        public string LeadsId { get; set; }
    }
}
