/*
 * Shows the leads for one domain in a searchable list. The constructor stores the domain name and
 * starts a fetch that builds a URL from the saved API key, user id and domain. The fetch loads
 * that URL as an HTML document, strips the "RE^" marker from its text, base64-decodes the rest as
 * UTF-8 JSON and binds the resulting leads to lstdomainleads. lstLeadsd keeps the full fetched
 * list, which the search box filters by first name. Buttons open popups, and tapping a lead opens
 * its customer details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using Acr.UserDialogs;
using Fendelor.Controls;
using Fendelor.Helper;
using Syvidor.Model;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DomainWiseList : ContentPage
	{
		public List<FilterModelNew> lstLeadsd;
		private bool isEmpty;

		public bool IsEmpty
		{
			get => isEmpty;
			set
			{
				isEmpty = value;
				OnPropertyChanged(nameof(IsEmpty));
			}
		}


		public bool IsNotEmpty => !IsEmpty;
		public int MyProperty { get; set; }

		readonly HttpClient _clientHttp = new HttpClient();
		string reg_date = "2019-09-09 06:22:37";

		string domainNames;
		string toDay;
		string leadTypeIDs;

		public DomainWiseList(string domainName)
		{
			InitializeComponent();

			// The URL in conntectTofetch is built from this field rather than from its parameter,
			// so the field must be set before the fetch starts.
			domainNames = domainName;
			toDay = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

			var BackDashboardTapped = new TapGestureRecognizer();
			BackDashboardTapped.Tapped += TapBackDashboard_Tapped;
			BackDashboard.GestureRecognizers.Add(BackDashboardTapped);

			// The fetch is async void, so the constructor returns before any data arrives and the
			// list fills in later.
			conntectTofetch(domainName);
		}

		void conntectTofetch(string domainName)
		{
			var url = new UrlRepository();

			var finalUrl = url.DomainList(SaveSettings.API_KEY, SaveSettings.USER_ID, domainNames);

			// When offline, only a toast is shown and the list keeps its initial visibility.
			if (CrossConnectivity.Current.IsConnected)
			{
				getdomainListDetails(finalUrl);
			}
			else
			{
				UserDialogs.Instance.Toast("Please check internet connection");
			}
		}
		async void getdomainListDetails(string finalUrl)
		{		
			try
			{
				
				HtmlWeb web = new HtmlWeb();
				var htmlDoc = await web.LoadFromWebAsync(finalUrl);

                HtmlAgilityPack.HtmlNode node = htmlDoc.DocumentNode;
				var iD = node.InnerText;
				// Removing the marker leaves the base64 payload. If the remaining text is not
				// valid base64, FromBase64String throws and the catch shows its toast.
				var Test = iD.Replace("RE^", "");
				byte[] encodebase64EncodedBytes = Convert.FromBase64String(Test);
				var finalDecde = System.Text.Encoding.UTF8.GetString(encodebase64EncodedBytes);
				var foods = JsonConvert.DeserializeObject<List<FilterModelNew>>(finalDecde);

				// A JSON literal null deserializes to null and shows the zero-record view. An
				// empty array takes the else branch and binds an empty list.
				if (foods == null)
				{
					ZeroRecord.IsVisible = true;
					lstdomainleads.IsVisible = false;
				}
				else
				{
					lstLeadsd = new List<FilterModelNew>();
					lstLeadsd = JsonConvert.DeserializeObject<List<FilterModelNew>>(finalDecde);
					// Both lists are parsed from the same JSON array, so index i refers to the
					// same lead in each and their counts match.
					var rows = JArray.Parse(finalDecde).Select(aou).ToList();
					for (int i = 0; i < rows.Count; i++)
					{
						lstLeadsd[i].LeadType = rows[i].LeadType;
						lstLeadsd[i].Duration = rows[i].Duration;
						lstLeadsd[i].On_Off_message = rows[i].On_Off_message;
					}
					lstdomainleads.ItemsSource = lstLeadsd;
					lstdomainleads.IsVisible = true;
					ZeroRecord.IsVisible = false;
				}
			}
		 
		   	catch (Exception ex)
			{
				// Network, decoding and JSON failures all land here, and the list and zero-record
				// visibility are left as they were.
				UserDialogs.Instance.Toast("No Record Found", new TimeSpan(1));
			}
		}

		public async void TapBackDashboard_Tapped(object sender, EventArgs e)
		{
			await Navigation.PushAsync(new Leads());
		}

		async void pipline_Clicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new Syvidor.Views.PiplineListPopupPage(),true);
		}
		async void Labels_Clicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new Syvidor.Views.LabelPopupPages(),true);
		}
		async void Fillter_Clicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new Syvidor.Views.FilterPagePopup(), true);
		}
		async void domain_Clicked(object sender, EventArgs e)
		{
			await PopupNavigation.Instance.PushAsync(new DomainPopupPage(),true);
		}

		/// <summary>
		/// Until a fetch succeeds, lstLeadsd is null, so clearing or typing in the search leaves
		/// the list with no items.
		/// </summary>
		void Find_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (string.IsNullOrEmpty(e.NewTextValue))
			{
				lstdomainleads.ItemsSource = lstLeadsd;

			}
			else
			{

				// Lowercasing both sides makes the substring match on FirstName case-insensitive,
				// so "jo" matches "John".
				lstdomainleads.ItemsSource = lstLeadsd?.Where(x => x.FirstName.ToLower().Contains(e.NewTextValue.ToLower()));

			}
		}

		void lstLabelleads_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			var myModel = e.Item as FilterModelNew;
			// Opens the details page for the tapped lead's CustomerId.
			Navigation.PushAsync(new Syvidor.Views.CusromerDetailPage(myModel.CustomerId));
		}
	}
}
