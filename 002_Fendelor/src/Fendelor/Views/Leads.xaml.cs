using Akavache;
using Fendelor.Helper;
using Fendelor.Model;
using Fendelor.Views;
using Syvidor.Model;
using Syvidor.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Calendars;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Leads : ContentPage
	{
		private readonly HttpClient _clientHttp = new HttpClient();
		public Leads()
		{
			InitializeComponent();
			// This runs after InitializeComponent, so this colour replaces the one set there.
			this.BackgroundColor =Color.FromHex("354557");
			// Runs before toDay is set; GetLeadList reads toDay only after its await, when this
			// constructor has already set it.
			ConnectAndFetch();
			DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
			toDay = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			TapGestureRecognizer tap = new TapGestureRecognizer();
			tap.Tapped += TapBackDashboard_Tapped;
			BackDashboard.GestureRecognizers.Add(tap);
		}
		#region On Start
		private void ConnectAndFetch()
		{
			UrlRepository urlRepository = new UrlRepository();
			var url =urlRepository.GetLeadsList(SaveSettings.API_KEY, SaveSettings.USER_ID);
			// The fetch only starts when the device reports a connection; otherwise a toast is
			// shown and the list stays as it is until the page is built again.
			if (CrossConnectivity.Current.IsConnected)
			{ GetLeadList(url); }
			else { Acr.UserDialogs.UserDialogs.Instance.Toast("Please check internet connection"); }
		}
		/// <summary>
		/// Loads the agent's leads from the GetLeadsList reply into lstLeads and the list; the
		/// "No Leads Found" label shows only when there are none.
		/// </summary>
		private async void GetLeadList(string url)
		{
			try
			{
				var result = JObject.Parse(await _clientHttp.GetStringAsync(url));
				lstLeads = (bool)result["status"] ? LeadRows(result["leadsDetailss"], toDay) : new List<LeadsDetailss>();
				lstleads.ItemsSource = lstLeads;
				ZeroRecord.IsVisible = lstLeads.Count == 0;
			}
			catch (Exception)
			{
				Acr.UserDialogs.UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong);
			}
		}

		/// <summary>
		/// The rows of a GetLeadsList reply with the card's values computed as Leads.3 computes
		/// them: the lead type's image, the online colour and the time since registration up to
		/// toDay. A placeholder date of "0000-00-00 00:00:00" counts from now.
		/// </summary>
		internal static List<LeadsDetailss> LeadRows(JToken rows, string toDay)
		{
			var now = Convert.ToString(DateTime.Now);
			return rows.Select(x =>
			{
				var elapsed = Convert.ToDateTime(toDay).Subtract(Convert.ToDateTime((string)x["reg_datetime"] == "0000-00-00 00:00:00" ? now : (string)x["reg_datetime"]));
				return new LeadsDetailss
				{
					CustomerId = (string)x["CustomerId"],
					FirstName = (string)x["FirstName"],
					LastName = (string)x["LastName"],
					view_count = (string)x["view_count"],
					Address = (string)x["Address"],
					LeadType = (string)x["LeadType"] == "1" ? ImageSource.FromFile("drawable/buyer.png").ToString().Replace("File: ", "") :
						(string)x["LeadType"] == "2" ? ImageSource.FromFile("drawable/seller.png").ToString().Replace("File: ", "") :
						(string)x["LeadType"] == "3" ? ImageSource.FromFile("drawable/buyer_seller.png").ToString().Replace("File: ", "") : "",
					save_count = (string)x["save_count"],
					favcount = (string)x["favcount"],
					helpcount = (string)x["helpcount"],
					Leadsourcename = (string)x["Leadsourcename"],
					fld_price = (string)x["fld_price"],
					Duration = String.Format("{0} days, {1} hours, {2} minutes ago", elapsed.Days, elapsed.Hours, elapsed.Minutes),
					On_Off_message = (string)x["On_Off_message"] == "Offline" ? "#004b8d" : (string)x["On_Off_message"] == "Online" ? "Green" : "",
					LeadStatusId = (string)x["LeadStatusId"]
				};
			}).ToList();
		}
		private string reg_date = "2019-09-09 06:22:37";
		public async void TapBackDashboard_Tapped(object sender, EventArgs e)
		{
			await Navigation.PushAsync(new Dashboard());
		}

		private void Lstleads_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			// The cast gives null for an item of another type, and reading CustomerId then throws.
			var data = e.Item as LeadsDetailss;
			Navigation.PushAsync(new CusromerDetailPage(data.CustomerId));
		}

		private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (string.IsNullOrEmpty(e.NewTextValue))
			{
				// An empty or cleared search box restores the full list instead of filtering on an
				// empty string.
				lstleads.ItemsSource = lstLeads;
			}
			else
			{
				// A null FirstName on any lead throws here; the filter is lazy and runs when the
				// list view enumerates it, against whatever lstLeads holds at that moment. Before
				// the leads have loaded, lstLeads is null and the list stays empty.
				lstleads.ItemsSource = lstLeads?.Where(x => x.FirstName.ToLower().Contains(e.NewTextValue.ToLower()));
			}
		}

		public bool IsEmpty
		{
			get { return isEmpty; }
			set
			{
				isEmpty = value;
				OnPropertyChanged("IsEmpty");
			}
		}
		public bool IsNotEmpty
		{
			get
			{
				// Derived from IsEmpty, and no change notification is raised for IsNotEmpty
				// itself.
				return !IsEmpty;
			}
		}
		private bool isEmpty;
		public int MyProperty { get; set; }
		private Dictionary<string, string> statusValus;
		private string toDay;
		public List<LeadsDetailss> lstLeads;
		public List<LabelList> labelLists;
		private string leadTypeIDs;
		#endregion
		private async void pipline_Clicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new PiplineListPopupPage(), true);
		}

		private async void Labels_Clicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new LabelPopupPages(), true);
		}

		private async void Fillter_Clicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new FilterPagePopup(), true);
		}

		private async void domain_Clicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new DomainPopupPage(), true);
		}

		private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
		{
		
		}
	}
}
