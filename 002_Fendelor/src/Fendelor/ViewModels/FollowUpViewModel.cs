using System.Collections.Generic;
using System.ComponentModel;
using Fendelor.Models;
using Xamarin.Forms;

namespace Fendelor.ViewModels
{
    /// <summary>
    /// The follow-up list's state: the follow-ups, the filtered ones, the chosen label and the tapped one.
    /// </summary>
    public class FollowUpViewModel : INotifyPropertyChanged
    {
        private List<FollowUpsMaster> allLeads = new List<FollowUpsMaster>();
        private List<FollowUpsMaster> filteredLeads = new List<FollowUpsMaster>();

        public event PropertyChangedEventHandler PropertyChanged;

        public List<FollowUpsMaster> AllLeads
        {
            get { return allLeads; }
            set
            {
                allLeads = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AllLeads)));
            }
        }

        public List<FollowUpsMaster> FilteredLeads
        {
            get { return filteredLeads; }
            set
            {
                filteredLeads = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FilteredLeads)));
            }
        }

        public LABELS LabelsModel { get; set; }
        public List<FollowUpsMaster> DataList { get; set; } = new List<FollowUpsMaster>();
        public ProgressBar progressBar { get; set; }
        public FollowUpsMaster R_Data { get; set; }
        public string Lead_Id { get; set; }
    }
}
