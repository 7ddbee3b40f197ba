/*
 * Shows pipeline records fetched from a REST service for a date range, with a client-side name
 * search and toggle buttons that record filter choices. The constructors build the whole UI in
 * code through InitializeComponent, read the user type from settings and show or hide the
 * admin-only buttons. OnAppearing2 resets the label and domain buttons, shows the busy overlay,
 * subscribes to messages and loads data through GetDatasByMonthPer. That load stores the full
 * result in pipelineModel, which the search handler filters and restores. Each toggle handler
 * first calls BusyFillter, which turns the buttons' current background colors into the fillterPipe
 * and fillterLabel strings.
 */
using Syvidor.Controls;
using Fendelor.AlertService;
using Fendelor.Class;
using Fendelor.Controls;
using Fendelor.DataAccessLayer;
using Fendelor.Models;
using Fendelor.ViewModels;
using Newtonsoft.Json;
using Plugin.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Fendelor.Views
{
    public partial class PipelineFillterPage : ContentPage
    {

        /// <summary>
        /// Set by the "filleterListener" message; the literal string "null" is stored as an empty
        /// string.
        /// </summary>
        string FillterListener;
        /// <summary>
        /// User type read from settings; "1" gets the ALL pipeline scope and the three extra filter
        /// buttons, any other value gets MY and hidden buttons.
        /// </summary>
        string UserType;
        private bool _viewIsAlive;
        private bool _loadMoreIsAlive;
        private int counter = 1;
        int page = 1;
        bool isLoadMoreRunning;
        /// <summary>
        /// Full result of the last load, kept so an empty search can restore the list.
        /// </summary>
        List<PipelineModel> pipelineModel = new List<PipelineModel>();
        List<PipelineModel> pipelineLstFiltered = new List<PipelineModel>();
        List<PipelineModel> pipelineListBySearch = new List<PipelineModel>();
        List<PipelineDAL> pipelineDAls = new List<PipelineDAL>();
        private CommonClass common;
        /// <summary>
        /// Null unless the second constructor supplied it or a row tap created it; when set, the
        /// back tap navigates through its navigationPage.
        /// </summary>
        CommonClass commonDeligate;
        MessageAlerts customAlert;
        public PipelineFillterPage()
        {
            InitializeComponent();
            customAlert = new MessageAlerts();
            common = new CommonClass();
            UserType = CrossSettings.Current.GetValueOrDefault(AppSettingsKey.UserType, DefaultSettings.UserType);
            ButtonFillter();
            fillterType = "";
            // Broadcasts "refresh" to every SfCalendarViewModel subscriber; this page only
            // subscribes to it inside OnAppearing2.
            MessagingCenter.Send<SfCalendarViewModel>(new SfCalendarViewModel(), "refresh");

            // Ties the page's IsBusy to an IsBusy property on its BindingContext.
            this.SetBinding(IsBusyProperty, new Binding("IsBusy"));
            TriggerActionExtension action = new TriggerActionExtension();
            action.SetBinding(TriggerActionExtension.IsBusyAbsoluteLayoutProperty, "IsBusy");
            action.SetBinding(TriggerActionExtension.IsBusyGridProperty, "IsBusy");
            action.SetBinding(TriggerActionExtension.IsBusyLabelProperty, "IsBusy");
            action.SetBinding(TriggerActionExtension.LabelBusyTextGreenProperty, "BusyGreenText");
            action.SetBinding(TriggerActionExtension.IsBusyLabelProperty, "BusyRedText");
        }
        /// <summary>
        /// Used when a caller shares its CommonClass for navigation; unlike the parameterless
        /// constructor, it leaves fillterType null instead of "".
        /// </summary>
        public PipelineFillterPage(CommonClass commonclass)
        {
            InitializeComponent();
            commonDeligate = commonclass;


            customAlert = new MessageAlerts();

            common = new CommonClass();
            UserType = CrossSettings.Current.GetValueOrDefault(AppSettingsKey.UserType, DefaultSettings.UserType);
            ButtonFillter();

            this.SetBinding(IsBusyProperty, new Binding("IsBusy"));
            TriggerActionExtension action = new TriggerActionExtension();
            action.SetBinding(TriggerActionExtension.IsBusyAbsoluteLayoutProperty, "IsBusy");
            action.SetBinding(TriggerActionExtension.IsBusyGridProperty, "IsBusy");
            action.SetBinding(TriggerActionExtension.IsBusyLabelProperty, "IsBusy");
            action.SetBinding(TriggerActionExtension.LabelBusyTextGreenProperty, "BusyGreenText");
            action.SetBinding(TriggerActionExtension.IsBusyLabelProperty, "BusyRedText");
        }
        protected void OnAppearing2()
        {

            base.OnAppearing();
            if( Labels.Text != "None")
                Labels.Text = "None";
            if (domain.Text != "None")
            {
                domain.Text = "None";
            }
            // The busy overlay and the raised background stay until GetDatasByMonthPer clears them
            // after the load finishes.
            IsBusyAbsoluteLayout = IsBusyGrid = true;
            BackgroundContent.ZIndex = 0;
            BusyGreenText = PipelineListContents.GreenText;
            BusyRedText = PipelineListContents.RedText;

            MessagingCenter.Subscribe<string>(this, "filleterListener", (sender) =>
            {
                if (sender == "null")
                {
                    FillterListener = "";
                }
                else
                {
                    FillterListener = sender;
                }

            });

            MessagingCenter.Subscribe<List<PipelineFillter>>(this, "filleter", (sender) =>
            {
            });

            // Every "refresh" message reloads the list from the service.
            MessagingCenter.Subscribe<ViewModels.SfCalendarViewModel>(this, "refresh", (sender) =>
            {
                GetDatasByMonthPer();

            });
            GetDatasByMonthPer();
           
            base.OnAppearing();
        }

        /// <summary>
        /// The request asks for all domains with no search string, and the scope depends on
        /// UserType. The range runs from thumb2.Value2 to thumb2.Value, each formatted yyyy-MM-dd,
        /// so a slider at 1 to 31 March sends "2024-03-01" and "2024-03-31".
        /// </summary>
        private async void GetDatasByMonthPer()
        {
            var databaseheper = new RestService();
            var appobjects = new PipelineFillters
            {
                Domain = "All",
                SearchString = null,
                QualifiedStatus = "",
                Type = UserType == "1" ? "ALL" : "MY",
                DomainType = DomainTypes.MultipleDomainstype,


                CustomFieldFilter = CrossSettings.Current.GetValueOrDefault(LocalDataKeys.pipelinewithcustomfield, DefaultSettings.pipelinewithcustomfield),
                fromDate = thumb2.Value2.ToString("yyyy-MM-dd"),
                toDate = thumb2.Value.ToString("yyyy-MM-dd"),
                FillterState = 0
            };
   
            var leadsList = await databaseheper.GetPipeline(appobjects, true);

            // The list shows the data with Distinct applied under PipelineModel's equality, while
            // pipelineModel keeps the data as returned for the search handler.
            lstleads.ItemsSource = leadsList.data.Distinct();

            pipelineModel = leadsList.data;

            // An empty result hides the list and shows the "No Leads Found" label instead.
            if (leadsList.data.Count() > 0)
            {
                lstleads.IsVisible = true;
                ZeroRecord.IsVisible = false;
            }
            else
            {
                lstleads.IsVisible = false;
                ZeroRecord.IsVisible = true;
            }
            IsBusyAbsoluteLayout = IsBusyGrid = false;
            BackgroundContent.ZIndex = -1;
        }



        /// <summary>
        /// Only user type "1" sees the Pipeline, Labels and Domain buttons.
        /// </summary>
        void ButtonFillter()
        {
            if (UserType == "1")
            {

                pipline.IsVisible = true;
                Labels.IsVisible = true;
                domain.IsVisible = true;

            }
            else
            {
                pipline.IsVisible = false;
                Labels.IsVisible = false;
                domain.IsVisible = false;
            }
        }

        /// <summary>
        /// Reruns the search on focus loss; null arguments are enough because the handler reads
        /// only Find.Text.
        /// </summary>
        void Handle_Unfocused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            SearchBar_TextChanged(null, null);
        }
        /// <summary>
        /// An empty or null keyword restores the full pipelineModel list and ends any
        /// pull-to-refresh.
        /// </summary>
        public void SearchBar_TextChanged(object sender, EventArgs e)
        {
            var Keyword = Find.Text;
            if ((Keyword == "") || (Keyword == null))
            {
                lstleads.ItemsSource = pipelineModel;

                lstleads.EndRefresh();
                return;
            }
            try
            {
                // The match ignores case and trims only the name, so keyword "Jo" becomes "jo" and
                // matches "  John Smith ". Where is deferred, so it runs when the ListView reads
                // its items.
                lstleads.ItemsSource = pipelineModel.Where(p => p.TitleFirstMiddleLastName.Trim().ToLower().Contains(Keyword.ToLower()));
            }
            catch
            {


            }
        }

        /// <summary>
        /// Copies a recognized status from Labels.Text into fillterType, with "None" mapped to "",
        /// and clears the button text. Any other text leaves both unchanged.
        /// </summary>
        async void Fillter_Clicked2(object sender, EventArgs e)
        {

            BusyFillter();

            if (Labels.Text == "None")
            {
                Labels.Text = "";
                fillterType = "";
            }
            else if (Labels.Text == "PENDING")
            {
                Labels.Text = "";
                fillterType = "PENDING";
            }
            else if (Labels.Text == "UNDER-CONTRACT")
            {
                Labels.Text = "";
                fillterType = "UNDER-CONTRACT";
            }
            else if (Labels.Text == "SOLD-LISTING")
            {
                Labels.Text = "";
                fillterType = "SOLD-LISTING";
            }
            else if (Labels.Text == "SALES-LEADS")
            {
                Labels.Text = "";
                fillterType = "SALES-LEADS";
            }
            else if (Labels.Text == "SOLD-BUYERS")
            {
                Labels.Text = "";
                fillterType = "SOLD-BUYERS";
            }
            else if (Labels.Text == "AGENT-REFERRAL")
            {
                Labels.Text = "";
                fillterType = "AGENT-REFERRAL";
            }
            else if (Labels.Text == "AGENT-LEADS")
            {
                Labels.Text = "";
                fillterType = "AGENT-LEADS";
            }
            else if (Labels.Text == "COLD-LEADS")
            {
                Labels.Text = "";
                fillterType = "COLD-LEADS";
            }
        }

        /// <summary>
        /// For user type "1" each click flips between #374248 and #ABE966, and other types always
        /// get #ABE966. BusyFillter runs before the flip, so fillterPipe reflects the state before
        /// this click.
        /// </summary>
        public void pipline_Clicked2(object sender, EventArgs e)
        {
            BusyFillter();
            var UserType = CrossSettings.Current.GetValueOrDefault(AppSettingsKey.UserType, DefaultSettings.UserType);


            if (UserType == "1")
            {
                if (pipline.BackgroundColor == Color.FromHex("#374248"))
                {
                    pipline.BackgroundColor = Color.FromHex("#ABE966");

                }
                else
                {
                    pipline.BackgroundColor = Color.FromHex("#374248");
                }
            }
            else
            {
                pipline.BackgroundColor = Color.FromHex("#ABE966");
            }

        }
        /// <summary>
        /// Follows the same toggle rules as the pipeline button; fillterLabel is captured before
        /// the color changes.
        /// </summary>
        public void Labels_Clicked2(object sender, EventArgs e)
        {
            BusyFillter();
            var UserType = CrossSettings.Current.GetValueOrDefault(AppSettingsKey.UserType, DefaultSettings.UserType);

            if (UserType == "1")
            {
                if (Labels.BackgroundColor == Color.FromHex("#374248"))
                {
                    Labels.BackgroundColor = Color.FromHex("#ABE966");

                }
                else
                {
                    Labels.BackgroundColor = Color.FromHex("#374248");
                }
            }
            else
            {
                Labels.BackgroundColor = Color.FromHex("#ABE966");
            }

        }
        /// <summary>
        /// Follows the same toggle rules, but BusyFillter never reads the domain button's color.
        /// </summary>
        public void domain_Clicked2(object sender, EventArgs e)
        {
            BusyFillter();
            var UserType = CrossSettings.Current.GetValueOrDefault(AppSettingsKey.UserType, DefaultSettings.UserType);

            if (UserType == "1")
            {
                if (domain.BackgroundColor == Color.FromHex("#374248"))
                {
                    domain.BackgroundColor = Color.FromHex("#ABE966");

                }
                else
                {
                    domain.BackgroundColor = Color.FromHex("#374248");
                }
            }
            else
            {
                domain.BackgroundColor = Color.FromHex("#ABE966");
            }



        }
        public string fillterPipe = "";
        public string fillterLabel = "";
        /// <summary>
        /// The pipeline button in #ABE966 gives "Name" and any other color gives "All"; the Labels
        /// button in #ABE966 gives "Label" and any other color gives "". Every button starts at
        /// #374248, so the defaults are "All" and "".
        /// </summary>
        void BusyFillter()
        {
            if (pipline.BackgroundColor == Color.FromHex("#ABE966"))
            {
                fillterPipe = "Name";
            }
            else
            {
                fillterPipe = "All";
            }
            if (Labels.BackgroundColor == Color.FromHex("#ABE966"))
            {
                fillterLabel = "Label";
            }
            else
            {
                fillterLabel = "";
            }
        }
        /// <summary>
        /// Pushes the Leads page onto the shared navigation page when one was supplied, otherwise
        /// onto this page's own stack.
        /// </summary>
        void TapBackDashboard_Tapped2(System.Object sender, System.EventArgs e)
        {
            if (commonDeligate != null)
                commonDeligate.navigationPage.PushAsync(new Leads());
            else
                Navigation.PushAsync(new Leads());
            _viewIsAlive = false;
        }
        /// <summary>
        /// After the detail page for the tapped record's id is pushed, the selection is cleared so
        /// the same row can be tapped again.
        /// </summary>
        async void Lstleads_ItemTapped2(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            var selectedItem = sender as ListView;
            PipelineModel model = (PipelineModel)e.Item;

            if (commonDeligate == null)
            {
                commonDeligate = new CommonClass();
                commonDeligate.navigationPage = Navigation;
            }
            await Navigation.PushAsync(new Syvidor.Views.CusromerDetailPage(model.id));

            selectedItem.SelectedItem = null;
          
        }

        /// <summary>
        /// Control references are assigned when InitializeComponent builds the layout.
        /// </summary>
        private Label BackDashboard;
        private Button Fillter;
        private Button pipline;
        private Button Labels;
        private Button domain;
        private BorderlessEntry Find;
        private Label ZeroRecord;
        private ListView lstleads;
        private string fillterType;
        /// <summary>
        /// These are plain fields, so assigning them raises no change notification.
        /// </summary>
        private bool IsBusyAbsoluteLayout;
        private bool IsBusyGrid;
        private ZIndexContentView BackgroundContent;
        private string BusyGreenText;
        private string BusyRedText;
        /// <summary>
        /// Value2 supplies the request's fromDate and Value its toDate.
        /// </summary>
        private DateRangeSlider thumb2;

        /// <summary>
        /// Builds the page in code as a four-row star grid split 0.9/0.3/3.7/0.5, holding the
        /// header with the four buttons, the framed search entry, the list with its empty label,
        /// and the nav bar. The search entry's TextChanged feeds SearchBar_TextChanged, and the
        /// list recycles cells through RecycleElement.
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundColor = Color.FromHex("#353E45");
            NavigationPage.SetHasNavigationBar(this, false);

            var backArrow = new Image
            {
                Source = "Arrow.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                Scale = 0.9
            };
            var backTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            backTap.Tapped += TapBackDashboard_Tapped;
            backArrow.GestureRecognizers.Add(backTap);

            BackDashboard = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoMedium"],
                Text = ""
            };

            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoBold"],
                Text = "Pipeline"
            };

            var headerGrid = new Grid
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(8, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) }
                }
            };
            headerGrid.Children.Add(backArrow, 0, 0);
            headerGrid.Children.Add(BackDashboard, 0, 0);
            headerGrid.Children.Add(titleLabel, 1, 0);

            Fillter = new Button
            {
                Text = "Filter",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 70,
                HeightRequest = 40,
                BackgroundColor = Color.FromHex("#374248")
            };
            Fillter.Clicked += Fillter_Clicked;

            pipline = new Button
            {
                Text = "Pipeline",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 70,
                HeightRequest = 40,
                BackgroundColor = Color.FromHex("#374248")
            };
            pipline.Clicked += pipline_Clicked;

            Labels = new Button
            {
                Text = "Labels",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 70,
                HeightRequest = 40,
                BackgroundColor = Color.FromHex("#374248")
            };
            Labels.Clicked += Labels_Clicked;

            domain = new Button
            {
                Text = "Domain",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 70,
                HeightRequest = 40,
                BackgroundColor = Color.FromHex("#374248")
            };
            domain.Clicked += domain_Clicked;

            var buttonStack = new StackLayout
            {
                Spacing = 5,
                Margin = new Thickness(10, 0, 5, 5),
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                Children = { Fillter, pipline, Labels, domain }
            };

            var buttonGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            buttonGrid.Children.Add(buttonStack, 1, 0);

            var topGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(5, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(4, GridUnitType.Star) }
                }
            };
            topGrid.Children.Add(headerGrid, 0, 1);
            topGrid.Children.Add(buttonGrid, 0, 2);

            var topStack = new StackLayout
            {
                BackgroundColor = Color.FromHex("#899BA9"),
                Children = { topGrid }
            };

            var searchIcon = new Image
            {
                Margin = new Thickness(8, 0, 0, 0),
                Source = "find.png",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Scale = 1
            };

            Find = new BorderlessEntry
            {
                Margin = new Thickness(20, 0, 0, 0),
                HeightRequest = 60,
                VerticalOptions = LayoutOptions.Center,
                Placeholder = "Search",
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Entry)),
                Style = (Style)Application.Current.Resources["CustomEntryStyle2"]
            };
            Find.TextChanged += SearchBar_TextChanged;

            var searchGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            searchGrid.Children.Add(searchIcon, 0, 2, 0, 1);
            searchGrid.Children.Add(Find, 1, 2, 0, 1);

            var searchFrame = new CustomFrame
            {
                BorderColor = Color.FromHex("#57FAAC"),
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, -2, 1, 0),
                Margin = new Thickness(15, 0, 15, 0),
                Content = searchGrid
            };

            var searchStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Children = { searchFrame }
            };

            ZeroRecord = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                Margin = new Thickness(0, 10, 0, 0),
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"],
                Text = "No Leads Found"
            };

            lstleads = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SeparatorVisibility = SeparatorVisibility.None,
                HorizontalOptions = LayoutOptions.Center,
                HasUnevenRows = true,
                BackgroundColor = Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.iOS
                    ? Color.FromHex("#353E45")
                    : default(Color),
                ItemTemplate = new DataTemplate(LoadLeadTemplate)
            };
            lstleads.ItemTapped += Lstleads_ItemTapped;

            var listStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Children = { ZeroRecord, lstleads }
            };

            var navbarStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { new NavBar.Navbar() }
            };

            var mainGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(0.9, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(3.7, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star) }
                }
            };
            mainGrid.Children.Add(topStack, 0, 0);
            mainGrid.Children.Add(searchStack, 0, 1);
            mainGrid.Children.Add(listStack, 0, 2);
            mainGrid.Children.Add(navbarStack, 0, 3);

            Content = new StackLayout
            {
                Children = { mainGrid }
            };
        }

    }
}
