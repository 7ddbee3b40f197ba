/*
 * Page for online users: the constructor makes BackDashboard tappable, and each appearance binds a
 * new OnlineUserViewModel that gets this page's Navigation.
 */
using System;
using Fendelor.Helpers;
using Syvidor.Model;
using Fendelor.Model;
using Fendelor.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OnlineUsers : ContentPage
	{
		public OnlineUsers()
		{
			InitializeComponent();
			// Added in code so that a tap on BackDashboard runs TapBackDashboard_Tapped.
			var BackTap = new TapGestureRecognizer();
			BackTap.Tapped += TapBackDashboard_Tapped;
			BackDashboard.GestureRecognizers.Add(BackTap);
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Runs on every appearance, so coming back to the page replaces the earlier view
			// model.
			this.BindingContext = new OnlineUserViewModel(Navigation);
		}

		public async void TapBackDashboard_Tapped(object sender, EventArgs e)
		{
			// Pushes a new Dashboard onto the navigation stack instead of popping this page.
			await Navigation.PushAsync(new Dashboard());
		}

		private void lstOnlineUsers_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			var selctedUser = e.Item as OfflineonlineUsers;
		}
	}
}
