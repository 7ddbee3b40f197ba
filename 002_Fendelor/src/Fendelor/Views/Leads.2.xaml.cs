/*
 * Builds a leads page entirely in code. It has a header with a back arrow and Filter, Pipeline,
 * Labels and Domain buttons, a search entry, a lead list and a nav bar. The Filter button's text
 * is the current mode: the other buttons copy their own text into it and call RefreshItems, which
 * clears the shared App.Leads and starts GetLeadsAsync. GetLeadsAsync loads that mode's leads from
 * the local database only while App.Leads is empty, drops excluded leads and binds a copy to the
 * list; Domain mode builds groups instead. Tapping a lead or an address opens its detail page and
 * removes this page from the stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fendelor.Repository.Database;
using AkavacheHelper = Fendelor.Repository.Database.LocalDatabase;
using Fendelor.Api;
using Fendelor.Api.DataModels.DataObjects;
using Fendelor.Controls;
using Fendelor.Helpers;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    public partial class Leads : ContentPage
    {
        /// <summary>
        /// Replaced with a new instance before each load, so no helper state carries over between
        /// loads.
        /// </summary>
        AkavacheHelper akavache;
        /// <summary>
        /// Compared with the mode text at load time; when they differ, App.Leads is cleared so
        /// cached leads from another mode are not shown.
        /// </summary>
        string previousPageName;
        /// <summary>
        /// When not null, Pipeline mode keeps only leads whose source equals this value; the
        /// Pipeline button resets it to null.
        /// </summary>
        string source;

        Label BackDashboard;
        Button Fillter;
        Button pipline;
        Button Labels;
        Button domain;
        BorderlessEntry Find;
        Label ZeroRecord;
        ListView lstleads;

        /// <summary>
        /// Row star weights 0.9, 0.3, 3.7 and 0.6 sum to 5.5, so the header gets about 16.4% of the
        /// height, search 5.5%, the list 67.3% and the nav bar 10.9%. The event handlers are wired
        /// here as each control is created.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            this.BackgroundColor = Color.FromHex("#353E45");

            var mainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.9, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3.7, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.6, GridUnitType.Star) });

            // Header
            var headerLayout = new StackLayout
            {
                BackgroundColor = Color.FromHex("#899BA9"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var headerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5, GridUnitType.Star) });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });

            var titleGrid = new Grid
            {
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });

            var backArrow = new Image
            {
                Source = "Arrow.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                Scale = 0.7
            };
            var backTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            backTap.Tapped += TapBackDashboard_Tapped;
            backArrow.GestureRecognizers.Add(backTap);
            titleGrid.Children.Add(backArrow, 0, 0);

            BackDashboard = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoMedium"],
                Text = ""
            };
            titleGrid.Children.Add(BackDashboard, 0, 0);

            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoBold"],
                Text = "Leads"
            };
            titleGrid.Children.Add(titleLabel, 1, 0);
            Grid.SetRow(titleGrid, 1);
            headerGrid.Children.Add(titleGrid);

            var buttonsGrid = new Grid
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var buttonsLayout = new StackLayout
            {
                Spacing = 5,
                Margin = new Thickness(10, 0, 5, 5),
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };

            Fillter = new Button
            {
                Text = "Filter",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 80,
                Margin = new Thickness(0, -3, 0, 0),
                BackgroundColor = Color.FromHex("#374248")
            };
            Fillter.Clicked += Fillter_Clicked;
            buttonsLayout.Children.Add(Fillter);

            pipline = new Button
            {
                Text = "Pipeline",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 80,
                Margin = new Thickness(0, -3, 0, 0),
                BackgroundColor = Color.FromHex("#374248")
            };
            pipline.Clicked += pipline_Clicked;
            buttonsLayout.Children.Add(pipline);

            Labels = new Button
            {
                Text = "Labels",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 80,
                Margin = new Thickness(0, -3, 0, 0),
                BackgroundColor = Color.FromHex("#374248")
            };
            Labels.Clicked += Labels_Clicked;
            buttonsLayout.Children.Add(Labels);

            domain = new Button
            {
                Text = "Domain",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 80,
                Margin = new Thickness(0, -3, 0, 0),
                BackgroundColor = Color.FromHex("#374248")
            };
            domain.Clicked += domain_Clicked;
            buttonsLayout.Children.Add(domain);

            buttonsGrid.Children.Add(buttonsLayout, 1, 0);
            Grid.SetRow(buttonsGrid, 2);
            headerGrid.Children.Add(buttonsGrid);

            headerLayout.Children.Add(headerGrid);
            Grid.SetRow(headerLayout, 0);
            mainGrid.Children.Add(headerLayout);

            // Search
            var searchLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            var searchFrame = new CustomFrame
            {
                BorderColor = Color.FromHex("#2059A6"),
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, -2, 1, 0),
                Margin = new Thickness(15, 0, 15, 0)
            };
            var searchGrid = new Grid();
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var searchIcon = new Image
            {
                Margin = new Thickness(8, 0, 0, 0),
                Source = "find.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Scale = 1
            };
            Grid.SetColumnSpan(searchIcon, 2);
            searchGrid.Children.Add(searchIcon, 0, 0);

            Find = new BorderlessEntry
            {
                Margin = new Thickness(20, 0, 0, 0),
                HeightRequest = 70,
                VerticalOptions = LayoutOptions.Center,
                Placeholder = "Search",
                FontSize = 12,
                Style = (Style)Application.Current.Resources["CustomEntryStyle2"]
            };
            Find.TextChanged += SearchBar_TextChanged;
            Grid.SetColumnSpan(Find, 1);
            searchGrid.Children.Add(Find, 1, 0);

            searchFrame.Content = searchGrid;
            searchLayout.Children.Add(searchFrame);
            Grid.SetRow(searchLayout, 1);
            mainGrid.Children.Add(searchLayout);

            // Leads list
            var listLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            ZeroRecord = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"],
                Text = "No Leads Found",
                TextColor = Device.RuntimePlatform == Device.Android ? Color.White : Color.Default
            };
            listLayout.Children.Add(ZeroRecord);

            lstleads = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                HorizontalOptions = LayoutOptions.Center,
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                BackgroundColor = Color.FromHex("#353E45"),
                ItemTemplate = new DataTemplate(LoadDataTemplate)
            };
            lstleads.ItemTapped += Lstleads_ItemTapped;
            listLayout.Children.Add(lstleads);
            Grid.SetRow(listLayout, 2);
            mainGrid.Children.Add(listLayout);

            // Navigation bar
            var navLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            navLayout.Children.Add(new NavBar.Navbar());
            Grid.SetRow(navLayout, 3);
            mainGrid.Children.Add(navLayout);

            this.Content = mainGrid;
        }

        protected async void OnAppearing_2()
        {
            try
            {
                base.OnAppearing();
                // Each appearance reloads through GetLeadsAsync. Failures are swallowed here
                // because nothing awaits an async void method.
                await GetLeadsAsync();
                
            }
            catch (Exception)
            {
                return;
            }
        }
        
        void SearchBar_TextChanged_2(System.Object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // Every text change triggers a full reload, since RefreshItems empties the App.Leads
            // cache first.
            RefreshItems();
        }

        void TapBackDashboard_Tapped_2(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The page is pushed before this one is removed, so the stack never becomes empty.
                // PushAsync is not awaited, so RemovePage runs while the push is still in
                // progress.
                App.DashboardLoaded = false;
                this.Navigation.PushAsync(new Dashboard());
                this.Navigation.RemovePage(this);
            }
            catch (Exception)
            {
                return;
            }

        }

        async void Fillter_Clicked_2(System.Object sender, System.EventArgs e)
        {
            try
            {
                App.DashboardLoaded = false;
                // Opens the filter list page with the current mode text.
                await this.Navigation.PushAsync(new Syvidor.Views.FilltterListPage(Fillter.Text));

            }
            catch (Exception)
            {
                return;
            }
        }

        public async System.Threading.Tasks.Task GetLeadsAsync()
        {
            try
            {
                // Clearing the source first leaves the list empty while loading and lets
                // IsGroupingEnabled change without grouped data still bound.
                lstleads.ItemsSource = null;
                // Only the Domain view shows its leads in groups.
                lstleads.IsGroupingEnabled = Fillter.Text == "Domain";
                // With the initial text "Filter", none of the branches below match, so the list
                // stays empty.
                if (previousPageName != Fillter.Text)
                {
                    App.Leads.Clear();
                }
                if (Fillter.Text == "GC")
                {
                    if (App.Leads.Count == 0)
                    {
                        akavache = new AkavacheHelper();
                        var LeadsList = await akavache.GetGc_Leads();
                        // Drops deleted and inactive leads and those in Sell, Take to court or
                        // Relisted progress. For example, a lead with status false goes even if
                        // its progress is Accepted.
                        LeadsList.RemoveAll(x => x.deleted == true || x.status == false || x.leadProgress == "Sell" || x.leadProgress == "Take to court" || x.leadProgress == "Relisted");
                        // Cleared again after the await: a load started meanwhile may have filled
                        // App.Leads, and its leads must not be added twice.
                        App.Leads.Clear();
                        foreach (var item in LeadsList)
                        {
                            App.Leads.Add(item);
                        }
                    }
                    // ToList binds a separate list, so a later App.Leads.Clear does not empty what
                    // is shown.
                    lstleads.ItemsSource = App.Leads.ToList();

                }
                else if (Fillter.Text == "SC")
                {
                    if (App.Leads.Count == 0)
                    {
                        akavache = new AkavacheHelper();
                        var LeadsList = await akavache.GetSc_Leads();
                        LeadsList.RemoveAll(x => x.deleted == true || x.status == false || x.leadProgress == "Sell" || x.leadProgress == "Take to court" || x.leadProgress == "Relisted");
                        App.Leads.Clear();
                        foreach (var item in LeadsList)
                        {
                            App.Leads.Add(item);
                        }
                    }
                    lstleads.ItemsSource = App.Leads.ToList();
                }
                else if (Fillter.Text == "Pipeline")
                {
                    if (App.Leads.Count == 0)
                    {
                        akavache = new AkavacheHelper();
                        var LeadsList = await akavache.Get_PipelineLeads();
                        LeadsList.RemoveAll(x => x.deleted == true || x.status == false || x.leadProgress == "Sell" || x.leadProgress == "Take to court" || x.leadProgress == "Relisted");
                        if (source != null)
                        {
                            // Applied after the common exclusions, so a lead must pass both
                            // filters.
                            LeadsList.RemoveAll(x => x.source != source);
                        }
                        App.Leads.Clear();
                        foreach (var item in LeadsList)
                        {
                            App.Leads.Add(item);
                        }
                    }
                    lstleads.ItemsSource = App.Leads.ToList();
                    
                }
                else if (Fillter.Text == "Labels")
                {
                    if (App.Leads.Count == 0)
                    {
                        akavache = new AkavacheHelper();
                        // Unlike the other modes, Labels applies no exclusion filter.
                        var LeadsList = await akavache.Get_PipelineLeadsWithLabels();
                        App.Leads.Clear();
                        foreach (var item in LeadsList)
                        {
                            App.Leads.Add(item);
                        }
                    }
                    lstleads.ItemsSource = App.Leads.ToList();
                }
                else if (Fillter.Text == "Domain")
                {
                    if (App.Leads.Count == 0)
                    {
                        akavache = new AkavacheHelper();
                        var LeadsList = await akavache.Get_PipelineLeadsForDomain();
                        LeadsList.RemoveAll(x => x.deleted == true || x.status == false || x.leadProgress == "Sell" || x.leadProgress == "Take to court" || x.leadProgress == "Relisted");
                        App.Leads.Clear();
                        foreach (var item in LeadsList)
                        {
                            App.Leads.Add(item);
                        }
                    }
                    // Rebuilt on every load. Index 0 is always Accepted, index 1 is Rejected, and
                    // any further groups are empty-titled links of the rejected chain.
                    LeadsList2.Clear();
                    for (int i = 0; i < App.Leads.Count(); i++)
                    {
                        // Groups are created inside the loop, so with no leads there are no groups
                        // at all, not even empty headers.
                        if(i == 0)
                        {
                            var dashboarditem = new LeadsGroupList("Accepted");
                            LeadsList2.Add(dashboarditem);
                        }
                        if(App.Leads[i].leadProgress == "Accepted")
                        {
                            LeadsList2[0].Add(App.Leads[i]);
                        }
                        // Only on the last iteration, so the Rejected group always follows the
                        // completed Accepted group at index 1.
                        if (App.Leads.Count == i+1)
                        {
                            var dashboarditem = new LeadsGroupList("Rejected");
                            LeadsList2.Add(dashboarditem);
                            // Starts the rejected chain from the last Rejected lead. For example,
                            // if it is L3, made from L2 and L2 from L1, and both of those are
                            // Rejected too, the groups are Rejected[L3], ""[L2], ""[L1].
                            var lastRejected = App.Leads.LastOrDefault(m => m.leadProgress == "Rejected");
                            if (lastRejected != null)
                            {
                                GetDomainReject(lastRejected, 1);
                            }
                        }
                    }
                    // The shared field is bound directly, not copied.
                    lstleads.ItemsSource = LeadsList2;
                }

             }
            catch (Exception)
            {
                return;
            }
            finally
            {
                // Runs on success, on the caught failure and on the early return, so the refresh
                // spinner always stops.
                lstleads.IsRefreshing = false;
            }
        }

       

        void Lstleads_ItemTapped_2(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                // Marks the dashboard as loaded before leaving, unlike the back arrow, which
                // clears it.
                App.DashboardLoaded = true;
                previousPageName = Fillter.Text;
                // The tapped item is cast to LeadModel; a failed cast lands in the catch and
                // nothing happens.
                this.Navigation.PushAsync(new Syvidor.Views.CusromerDetailPage(((LeadModel)e.Item).id));
                this.Navigation.RemovePage(this);

            }
            catch (Exception)
            {
                return;
            }


        }

        void domain_Clicked_2(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The Filter button takes this button's text, which picks the branch in
                // GetLeadsAsync; previousPageName takes it too and is compared with it there.
                Fillter.Text = domain.Text;
                previousPageName = domain.Text;
                RefreshItems();

            }
            catch (Exception)
            {
                return;
            }

        }

        async void pipline_Clicked_2(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Resetting source makes Pipeline mode show every pipeline lead that passes the
                // common exclusions.
                source = null;
                Fillter.Text = pipline.Text;
                previousPageName = pipline.Text;
                RefreshItems();
            }
            catch (Exception)
            {
                return;
            }

        }

        void Labels_Clicked_2(System.Object sender, System.EventArgs e)
        {
            try
            {
                Fillter.Text = Labels.Text;
                previousPageName = Labels.Text;
                RefreshItems();
            }
            catch (Exception)
            {
                return;
            }

        }
        void RefreshItems()
        {
            // Emptying the cache forces GetLeadsAsync to reload from the database rather than
            // reuse App.Leads. IsRefreshing stays true until that method's finally block. The
            // discarded task's errors are caught inside it.
            App.Leads.Clear();
            lstleads.ItemsSource = null;
            lstleads.IsRefreshing = true;
            _ = GetLeadsAsync();
        }

        async void DeleteRecord_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {

            }
            catch (Exception)
            {
            }
        }

        void SplitLeadButton_Clicked(System.Object sender, System.EventArgs e)
        {
            try
            {

            }
            catch (Exception)
            {
            }
        }

        void Lstleads_Refreshing(System.Object sender, System.EventArgs e)
        {
            try
            {
                lstleads.IsRefreshing = true;
                App.Leads.Clear();
                lstleads.ItemsSource = null;
                akavache = new AkavacheHelper();
                // Drops the stored lead tables before reloading. Neither call is awaited.
                _ = akavache.RemoveLeadsTables();
                _ = GetLeadsAsync();
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// Holds the Domain mode groups, filled by GetLeadsAsync and GetDomainReject.
        /// </summary>
        List<LeadsGroupList> LeadsList2 = new List<LeadsGroupList>();
        /// <summary>
        /// Adds item to the group at index, then follows MadeFrom_Lead to a Rejected lead with that
        /// id. If found, it appends an empty-titled group and recurses with index + 1. It stops
        /// when there is no parent id or the parent is missing or not Rejected. The group at index
        /// must already exist: the caller creates index 1, and each step adds the next group before
        /// recursing. Always returns the shared list.
        /// </summary>
        List<LeadsGroupList> GetDomainReject(LeadModel item, int index)
        {
            LeadsList2[index].Add(item);
            var nextLead = item.MadeFrom_Lead;
            if (nextLead != null)
            {
                // If several leads share the id, the first Rejected one is taken.
                var nextLeadItem = App.Leads.FirstOrDefault(m => m.id == nextLead && m.leadProgress == "Rejected");
                if(nextLeadItem == null)
                {
                    return LeadsList2;
                }
                int dd = index + 1;
                var dashboarditem = new LeadsGroupList("");
                LeadsList2.Add(dashboarditem);

                return GetDomainReject(nextLeadItem, dd);
            }
            
            return LeadsList2;
        }
        void Address_Tapped(System.Object sender, System.EventArgs e)
        {
            try
            {
                App.DashboardLoaded = true;
                // The lead comes from the CommandParameter of the label's first gesture
                // recognizer. A label without one, or a parameter that is not a LeadModel, throws
                // and is caught below.
                var lead = (LeadModel)((TapGestureRecognizer)((Label)sender).GestureRecognizers.FirstOrDefault()).CommandParameter;

                previousPageName = Fillter.Text;
                this.Navigation.PushAsync(new Syvidor.Views.CusromerDetailPage(((LeadModel)lead).id));
                this.Navigation.RemovePage(this);
              
            }
            catch (Exception)
            {
                return;
            }
        }

    }
}
