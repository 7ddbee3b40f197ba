using System.Collections.Generic;
using Fendelor.Models;
using Xamarin.Forms;

namespace Fendelor.ViewModels
{
    /// <summary>
    /// The follow-up list's state: the follow-ups, the filtered ones, the chosen label and the tapped one.
    /// </summary>
    public class FollowUpViewModel
    {
        public List<FollowUpsMaster> AllLeads { get; set; } = new List<FollowUpsMaster>();
        public List<FollowUpsMaster> FilteredLeads { get; set; } = new List<FollowUpsMaster>();
        public LABELS LabelsModel { get; set; }
        public List<FollowUpsMaster> DataList { get; set; } = new List<FollowUpsMaster>();
        public ProgressBar progressBar { get; set; }
        public FollowUpsMaster R_Data { get; set; }
        public string Lead_Id { get; set; }
    }
}
