/*
 * Builds a follow-up list screen in code, loads the current user's follow-ups from the API and
 * lets the user narrow them by label, search them by contact name and open one for editing. On
 * appearing with an empty view-model list, DataLoadCariers fetches follow-ups and labels in turn
 * and keeps only ACTIVE records due today in DataList, which then feeds the list. The Filter,
 * Pipeline and Labels buttons toggle three panels so that at most one is shown, and the back
 * button closes an open panel before it leaves the page. Label taps and search text pick subsets
 * of DataList into the view model's FilteredLeads, while a row tap stores the tapped record and
 * pushes an edit page for it. Most handlers first replace BindingContext with a new
 * FollowUpViewModel, so view-model state set by one handler is not seen by the next; page fields
 * such as DataList, ItemTapRecordModel and the selection flags carry state between them instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Akavache;
using Fendelor.Controls;
using Fendelor.Models;
using Fendelor.Services;
using Fendelor.ViewModels;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
    public partial class FollowUpPage : ContentPage
    {
        private Label BackDashboard;
        private Button Fillter;
        private Button pipline;
        private Button Labels;
        private BorderlessEntry serachLeads;
        private Label ZeroRecord;
        private ListView lstleads;
        private StackLayout lablesFilter;
        private ListView LabelsListview;
        private ListView PiplineListview;
        private ProgressBar progressbar;
        /// <summary>
        /// Row position of the last tapped follow-up, kept as a string; the label handlers
        /// overwrite it with the record's position in a filtered subset.
        /// </summary>
        private string ItemTapIndex;
        /// <summary>
        /// Last tapped follow-up, set by a row tap in the Labels or default branch and read back by
        /// Label_Itemtapped and Pipeline_Itemtapped as the record to act on.
        /// </summary>
        private FollowUpsMaster ItemTapRecordModel;
        /// <summary>
        /// Set together with Labels_Selected by the Pipeline and Labels buttons so that exactly one
        /// of the two is true after either is pressed; the flags stay set even when the same button
        /// closes its panel again.
        /// </summary>
        private bool Pipeline_Selected;
        private bool Labels_Selected;
        /// <summary>
        /// Cleared by the Pipeline and Labels buttons; the Filter button does not change any of the
        /// three flags.
        /// </summary>
        private bool Filter_Selected;
        /// <summary>
        /// Follow-ups kept after loading: only ACTIVE records whose follow-up date is today. Each
        /// load appends to it, and every filter and search reads from it.
        /// </summary>
        private List<FollowUpsMaster> DataList = new List<FollowUpsMaster>();
        /// <summary>
        /// Built in DataLoadCariers and read again by GetLabelResponse_async, so it has to be set
        /// before the labels request is made.
        /// </summary>
        private Dictionary<string, string> headers;
        /// <summary>
        /// The Accept value that GetHeaders puts on every request.
        /// </summary>
        private string DataHeader = "application/json";
        /// <summary>
        /// Raw follow-up records from the last load, before the ACTIVE and today filters.
        /// </summary>
        private FollowUps[] Async_response;
        /// <summary>
        /// Label records from the last load; the shown handlers filter by the Labelss values and do
        /// not read this array.
        /// </summary>
        private LABELS[] Async_response_Labels;
        /// <summary>
        /// RFID scan results; a row tap consults them only when this is not null.
        /// </summary>
        private CustomScanResults myCustomScanResults;

        /// <summary>
        /// Creates the whole view tree in code: a four-row star grid for header, search box,
        /// follow-up list and nav bar. The star weights 0.9, 0.3, 3.7 and 0.5 sum to 5.4, so the
        /// list row gets 3.7 / 5.4, about 68% of the height, the header about 17%, the nav bar
        /// about 9% and the search box about 6%. The header holds the back arrow, the title and the
        /// three toggle buttons; the list uses CreateFollowUpCell for rows and starts with the "No
        /// Follow Up Found" label above it.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = Color.FromRgb(53, 62, 69);

            var pageGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.9, GridUnitType.Star) });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3.7, GridUnitType.Star) });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star) });

            var headerStack = new StackLayout
            {
                BackgroundColor = Color.FromRgb(137, 155, 169),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(headerStack, 0);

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
            Grid.SetRow(titleGrid, 1);
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });

            var backImage = new Image
            {
                Source = "Arrow.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                Scale = 0.6
            };
            Grid.SetColumn(backImage, 0);
            var backTap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
            backTap.Tapped += TapBackDashboard_Tapped;
            backImage.GestureRecognizers.Add(backTap);
            titleGrid.Children.Add(backImage);

            BackDashboard = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoMedium"],
                Text = ""
            };
            Grid.SetColumn(BackDashboard, 0);
            titleGrid.Children.Add(BackDashboard);

            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoBold"],
                Text = "Follow Up"
            };
            Grid.SetColumn(titleLabel, 1);
            titleGrid.Children.Add(titleLabel);
            headerGrid.Children.Add(titleGrid);

            var buttonsGrid = new Grid
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(buttonsGrid, 2);
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var buttonsStack = new StackLayout
            {
                Spacing = 5,
                Margin = new Thickness(10, 0, 5, 5),
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(buttonsStack, 1);

            Fillter = new Button
            {
                Text = "Filter",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 80,
                Margin = new Thickness(0, -3, 0, 0),
                BackgroundColor = Color.FromRgb(55, 66, 72)
            };
            Fillter.Clicked += Fillter_Clicked;
            buttonsStack.Children.Add(Fillter);

            pipline = new Button
            {
                Text = "Pipeline",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 80,
                Margin = new Thickness(0, -3, 0, 0),
                BackgroundColor = Color.FromRgb(55, 66, 72)
            };
            pipline.Clicked += pipline_Clicked;
            buttonsStack.Children.Add(pipline);

            Labels = new Button
            {
                Text = "Labels",
                TextColor = Color.White,
                FontSize = 10,
                WidthRequest = 80,
                Margin = new Thickness(0, -3, 0, 0),
                BackgroundColor = Color.FromRgb(55, 66, 72)
            };
            Labels.Clicked += Labels_Clicked;
            buttonsStack.Children.Add(Labels);

            buttonsGrid.Children.Add(buttonsStack);
            headerGrid.Children.Add(buttonsGrid);
            headerStack.Children.Add(headerGrid);
            pageGrid.Children.Add(headerStack);

            var searchStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(searchStack, 1);

            var searchGrid = new Grid();
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var searchImage = new Image
            {
                Margin = new Thickness(10, 5, 0, 0),
                Source = "find.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Scale = 0.8
            };
            Grid.SetColumn(searchImage, 0);
            Grid.SetColumnSpan(searchImage, 2);
            searchGrid.Children.Add(searchImage);

            serachLeads = new BorderlessEntry
            {
                Margin = new Thickness(20, 5, 0, 0),
                HeightRequest = 80,
                VerticalOptions = LayoutOptions.Center,
                Placeholder = "Search",
                FontSize = 12
            };
            Grid.SetColumn(serachLeads, 1);
            Grid.SetColumnSpan(serachLeads, 1);
            serachLeads.TextChanged += serachLeads_TextChanged;
            serachLeads.Style = (Style)Application.Current.Resources["CustomEntryStyle2"];
            searchGrid.Children.Add(serachLeads);

            var searchFrame = new CustomFrame
            {
                BorderColor = Color.FromRgb(32, 89, 166),
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0, -2, 1, 0),
                Margin = new Thickness(15, 0, 15, 0),
                Content = searchGrid
            };
            searchStack.Children.Add(searchFrame);
            pageGrid.Children.Add(searchStack);

            var listStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(listStack, 2);

            ZeroRecord = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = (Style)Application.Current.Resources["lable-lg-2"],
                FontFamily = (OnPlatform<string>)Application.Current.Resources["FontRobotoRegular"],
                Text = "No Follow Up Found"
            };
            listStack.Children.Add(ZeroRecord);

            lstleads = new ListView
            {
                SeparatorVisibility = SeparatorVisibility.None,
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(CreateFollowUpCell)
            };
            lstleads.ItemTapped += lstleads_ItemTapped;
            listStack.Children.Add(lstleads);
            pageGrid.Children.Add(listStack);

            var navBarStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Accent
            };
            Grid.SetRow(navBarStack, 3);
            navBarStack.Children.Add(new NavBar.Navbar());
            pageGrid.Children.Add(navBarStack);

            var rootStack = new StackLayout();
            rootStack.Children.Add(pageGrid);
            Content = rootStack;
        }

        /// <summary>
        /// Page-appearing step: calls the base handler, starts a load when the bound view model has
        /// no data, then gives the view model the progress bar. BindingContext must already be a
        /// FollowUpViewModel, because the hard cast throws on any other type.
        /// </summary>
        protected void OnAppearing_2()
        {
            base.OnAppearing();
            FollowUpViewModel VM = (FollowUpViewModel)BindingContext;
            // The check reads the view model's DataList, not the page's DataList field that the
            // load fills.
            if (VM.DataList.Count == 0)
            {
                // The reset and the load are posted to the main thread; DataLoadCariers is async
                // void, so this lambda returns at its first await and the page keeps appearing
                // while the requests run.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Returns all three buttons to the unselected look, white text on dark grey,
                    // and hides the filter and labels panels before fresh data arrives.
                    Fillter.Text = "Filter";

                    Fillter.TextColor = Color.White;
                    Fillter.WidthRequest = 80;
                    Fillter.Margin = new Thickness(0, -3, 0, 0);
                    Fillter.BackgroundColor = Color.FromRgb(55, 66, 69);
                    Labels.Text = "Labels";
                    Labels.TextColor = Color.White;
                    Labels.WidthRequest = 80;
                    Labels.Margin = new Thickness(0, -3, 0, 0);
                    Labels.BackgroundColor = Color.FromRgb(55, 66, 69);
                    pipline.Text = "Pipeline";
                    pipline.TextColor = Color.White;
                    pipline.WidthRequest = 80;
                    pipline.Margin = new Thickness(0, -3, 0, 0);
                    pipline.BackgroundColor = Color.FromRgb(55, 66, 69);
                    lablesFilter.IsVisible = false;
                    LabelsListview.IsVisible = false;
                    // Starts the load after the controls are reset, so results land on a page
                    // showing no open panel.
                    DataLoadCariers();

                });
            }
            (BindingContext as FollowUpViewModel).progressBar = progressbar;

        }
        /// <summary>
        /// Back handling that closes panels one at a time in a fixed order: filter first, then
        /// labels, then pipeline. Only when none of the three is visible does it pop the page, and
        /// it returns true on every path.
        /// </summary>
        protected bool OnBackButtonPressed_2()
        {
            // Checks the filter panel first, so if several panels were visible one back press
            // closes only the filter panel.
            if (lablesFilter.IsVisible != false)
            {
                // Hides the panel and gives the Filter button back its unselected look.
                lablesFilter.IsVisible = false;
                Fillter.Text = "Filter";
                Fillter.TextColor = Color.White;
                Fillter.WidthRequest = 80;
                Fillter.Margin = new Thickness(0, -3, 0, 0);
                Fillter.BackgroundColor = Color.FromRgb(55, 66, 69);

            }
            else if (LabelsListview.IsVisible != false)
            {
                // Same closing step for the labels list and its button.
                LabelsListview.IsVisible = false;
                Labels.Text = "Labels";
                Labels.TextColor = Color.White;
                Labels.WidthRequest = 80;
                Labels.Margin = new Thickness(0, -3, 0, 0);
                Labels.BackgroundColor = Color.FromRgb(55, 66, 69);
            }
            else if (PiplineListview.IsVisible != false)
            {
                // Same closing step for the pipeline list and its button.
                PiplineListview.IsVisible = false;
                pipline.Text = "Pipeline";
                pipline.TextColor = Color.White;
                pipline.WidthRequest = 80;
                pipline.Margin = new Thickness(0, -3, 0, 0);
                pipline.BackgroundColor = Color.FromRgb(55, 66, 69);
            }
            else
            {
                // The pop is posted to the main thread without waiting, so this method returns
                // true before navigation completes.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopAsync();
                });
            }
            return true;
        }

        /// <summary>
        /// The header's back arrow pops the page right away, without the panel-by-panel closing
        /// that the back button does.
        /// </summary>
        private async void TapBackDashboard_Tapped_2(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
        /// <summary>
        /// Toggles the filter panel. Opening it turns this button white with dark text, resets the
        /// other two buttons and hides their lists; pressing again restores the button and hides
        /// all three panels.
        /// </summary>
        private void Fillter_Clicked_2(object sender, EventArgs e)
        {
            // A fresh view model replaces the binding context on each press, so any filter state
            // held by the previous one is dropped.
            FollowUpViewModel VM = new FollowUpViewModel();
            BindingContext = VM;
            try
            {
                // Visibility of the panel itself is the toggle state; no flag is kept for it.
                if (lablesFilter.IsVisible == false)
                {

                    // Inverted colours mark the selected button; the other two are put back to
                    // white on dark grey.
                    Fillter.TextColor = Color.FromRgb(55, 66, 69);
                    Fillter.BackgroundColor = Color.White;
                    Fillter.FontSize = 10;
                    Labels.BackgroundColor = Color.FromRgb(55, 66, 69);
                    Labels.TextColor = Color.White;
                    pipline.BackgroundColor = Color.FromRgb(55, 66, 69);
                    pipline.TextColor = Color.White;
                    lablesFilter.IsVisible = true;
                    LabelsListview.IsVisible = false;
                    PiplineListview.IsVisible = false;
                }
                else if (lablesFilter.IsVisible != false)
                {

                    // Closing path: only this button's text, size and colours are restored, and
                    // all three panels are hidden.
                    Fillter.Text = "Filter";
                    Fillter.TextColor = Color.White;
                    Fillter.WidthRequest = 80;
                    Fillter.Margin = new Thickness(0, -3, 0, 0);
                    Fillter.BackgroundColor = Color.FromRgb(55, 66, 69);
                    lablesFilter.IsVisible = false;
                    LabelsListview.IsVisible = false;
                    PiplineListview.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception while toggling hides a loading dialog that may be open and shows
                // the general failure toast.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Toast("Something Went Wrong or No Internet Connection");

            }
        }

        /// <summary>
        /// Toggles the pipeline list the same way the Filter button toggles its panel, and also
        /// marks Pipeline as the current selection for the row and label tap handlers.
        /// </summary>
        private void pipline_Clicked_2(object sender, EventArgs e)
        {
            FollowUpViewModel VM = new FollowUpViewModel();
            BindingContext = VM;
            // These flags are set before the toggle and are not undone when the list is closed, so
            // they describe the last button pressed rather than what is on screen.
            Pipeline_Selected = true;
            Labels_Selected = false;
            Filter_Selected = false;
            try
            {
                // Opening path: this button gets the selected look and only the pipeline list is
                // made visible.
                if (PiplineListview.IsVisible == false)
                {

                    pipline.TextColor = Color.FromRgb(55, 66, 69);
                    pipline.BackgroundColor = Color.White;
                    pipline.FontSize = 10;
                    Labels.BackgroundColor = Color.FromRgb(55, 66, 69);
                    Labels.TextColor = Color.White;
                    Fillter.BackgroundColor = Color.FromRgb(55, 66, 69);
                    Fillter.TextColor = Color.White;
                    lablesFilter.IsVisible = false;
                    LabelsListview.IsVisible = false;
                    PiplineListview.IsVisible = true;
                }
                else if (PiplineListview.IsVisible != false)
                {

                    // Closing path: the button gets back its unselected look and every panel is
                    // hidden.
                    pipline.Text = "Pipeline";
                    pipline.TextColor = Color.White;
                    pipline.WidthRequest = 80;
                    pipline.Margin = new Thickness(0, -3, 0, 0);
                    pipline.BackgroundColor = Color.FromRgb(55, 66, 69);
                    lablesFilter.IsVisible = false;
                    LabelsListview.IsVisible = false;
                    PiplineListview.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Toast("Something Went Wrong or No Internet Connection");

            }
        }

        /// <summary>
        /// Toggles the labels list and marks Labels as the current selection; it mirrors the
        /// Pipeline button with the roles swapped.
        /// </summary>
        private void Labels_Clicked_2(object sender, EventArgs e)
        {
            FollowUpViewModel VM = new FollowUpViewModel();
            BindingContext = VM;
            // After this press Labels_Selected is true and the other two flags are false, whether
            // the list opens or closes.
            Labels_Selected = true;
            Pipeline_Selected = false;
            Filter_Selected = false;
            try
            {
                // Opening shows only the labels list and gives this button the selected colours.
                if (LabelsListview.IsVisible == false)
                {

                    Labels.TextColor = Color.FromRgb(55, 66, 69);
                    Labels.BackgroundColor = Color.White;
                    Labels.FontSize = 10;
                    pipline.BackgroundColor = Color.FromRgb(55, 66, 69);
                    pipline.TextColor = Color.White;
                    Fillter.BackgroundColor = Color.FromRgb(55, 66, 69);
                    Fillter.TextColor = Color.White;
                    lablesFilter.IsVisible = false;
                    LabelsListview.IsVisible = true;
                    PiplineListview.IsVisible = false;
                }
                else if (LabelsListview.IsVisible != false)
                {

                    // Closing returns the button to its normal look and hides all three panels.
                    Labels.Text = "Labels";
                    Labels.TextColor = Color.White;
                    Labels.WidthRequest = 80;
                    Labels.Margin = new Thickness(0, -3, 0, 0);
                    Labels.BackgroundColor = Color.FromRgb(55, 66, 69);
                    lablesFilter.IsVisible = false;
                    LabelsListview.IsVisible = false;
                    PiplineListview.IsVisible = false;
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Toast("Something Went Wrong or No Internet Connection");

            }
        }
        /// <summary>
        /// Loads follow-ups and labels, keeps today's active ones in DataList and shows either the
        /// list or the empty label. The two requests run one after the other; a failure in either,
        /// or any error while building the list, ends in the general toast.
        /// </summary>
        private async void DataLoadCariers()
        {
            try
            {
                // Headers are built first because the labels request reads the same field.
                headers = GetHeaders(DataHeader);
                // The follow-up request uses ConstantClass.Allleads with
                // EntityKeys.TransactionStatus as the key; the reply is converted to a FollowUps
                // array.
                Async_response = (await GetFendeLorResponse(ConstantClass.Allleads, EntityKeys.TransactionStatus, headers)).As<Fendelor.Models.FollowUps[]>();
                // The labels request waits until the follow-up request has finished.
                Async_response_Labels = (await GetLabelResponse_async()).As<Fendelor.Models.LABELS[]>();
                // A null array fails on Length and falls through to the outer catch; an empty one
                // shows the empty state.
                if (Async_response.Length <= 0)
                {
                    // The no-record toast is shown only when the platform name does not contain
                    // the Android name; the empty label is shown everywhere.
                    if (!Device.RuntimePlatform.Contains(Device.Android))
                    {
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("No Record Found");
                    }
                    ZeroRecord.IsVisible = true;
                    ZeroRecord.BackgroundColor = Color.Black;
                    lstleads.IsVisible = false;
                }
                else
                {
                    ZeroRecord.IsVisible = false;
                    lstleads.IsVisible = true;
                    // Keeps only records whose TXNSTATUS equals "ACTIVE" exactly, with case
                    // counting.
                    var list = (from x in Async_response where x.TXNSTATUS == "ACTIVE" select x).ToArray();

                    foreach (var item in list)
                    {
                        // Each record is copied and checked in its own try, so one record whose
                        // date will not convert is skipped and the rest still load.
                        try
                        {
                            // Copies every field one to one into a new FollowUpsMaster; a few
                            // property names differ between the two types, such as FOLLWUP_ID and
                            // CITIZENAME.
                            FollowUpsMaster mm = new FollowUpsMaster();
                            mm.FOLLWUP_ID = item.FOLLOWUP_ID;
                            mm.FOLLOWDATE = item.FOLLOWDATE;
                            mm.FOLLOWTIME = item.FOLLOWTIME;
                            mm.LDID = item.LDID;
                            mm.USERID = item.USERID;
                            mm.ROWVERSION = item.ROWVERSION;
                            mm.TXNSTATUS = item.TXNSTATUS;
                            mm.SOURCETYPE = item.SOURCETYPE;
                            mm.REMINDER = item.REMINDER;
                            mm.REMARKS = item.REMARKS;
                            mm.CITIZENAME = item.CITIZENNAME;
                            mm.COMPANYID = item.COMPANYID;
                            mm.COMPANYEMAIL = item.COMPANYEMAIL;
                            mm.CONTACT = item.CONTACT;
                            mm.EMAIL = item.EMAIL;
                            mm.COMPANYNAME = item.COMPANYNAME;
                            mm.NEXT_FOLLOWDATE = item.NEXT_FOLLOWDATE;
                            mm.NEXT_FOLLOWTIME = item.NEXT_FOLLOWTIME;
                            mm.NEW_FOLLOW_UP = item.NEW_FOLLOW_UP;
                            mm.FOLLOWUP_COUNT = item.FOLLOWUP_COUNT;
                            mm.FLAG = item.FLAG;
                            mm.LAST_UPDATE_DATE = item.LAST_UPDATE_DATE;
                            mm.STATUS = item.STATUS;
                            mm.LABELS = item.LABELS;
                            mm.JSON_DATAP = item.JSON_DATAP;
                            mm.LATITUDE = item.LATITUDE;
                            mm.LONGITUDE = item.LONGITUDE;
                            // Records with no follow-up date are dropped without trying to convert
                            // one.
                            if (item.FOLLOWDATE != null)
                            {
                                // Only the date parts are compared, against the device's local
                                // date: a follow-up due at 23:59 today is kept and one due at
                                // 00:00 tomorrow is not. Convert.ToDateTime reads a string with
                                // the current culture.
                                if (Convert.ToDateTime(item.FOLLOWDATE).Date == System.DateTime.Now.Date)
                                {
                                    DataList.Add(mm);
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            // A record that fails to convert is left out of DataList.
                            continue;
                        }
                    }
                    // Reached when the server returned records but none is active and due today;
                    // here the toast is shown on every platform.
                    if (DataList.Count() == 0)
                    {
                        UserDialogs.Instance.HideLoading();
                        UserDialogs.Instance.Toast("No Record Found");
                        ZeroRecord.IsVisible = true;
                        ZeroRecord.BackgroundColor = Color.Black;
                        lstleads.IsVisible = false;
                    }
                    else
                    {
                        lstleads.IsVisible = true;
                        ZeroRecord.IsVisible = false;
                        // The list gets an AllLeads binding and then has ItemsSource set directly
                        // to DataList.
                        lstleads.SetBinding(ListView.ItemsSourceProperty, new Binding("AllLeads"));
                        // Clearing ItemsSource first makes the list rebuild its rows even when
                        // DataList is the same list instance it already shows.
                        lstleads.ItemsSource = null;
                        lstleads.ItemsSource = DataList;
                    }
                }
            }
            catch (Exception ex)
            {
                // Network, parsing and UI errors all end here with the same toast, and the list
                // keeps what it showed before.
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Toast("Something Went Wrong or No Internet Connection");
            }
        }

        /// <summary>
        /// Opens the edit page for the tapped follow-up. It shows the progress bar and loading
        /// dialog, stores the record on a fresh view model, runs the RFID step when scan results
        /// exist and then pushes FollowUpEditPage with the tapped record. The Labels and default
        /// branches also store the tap index and record for later label taps; the Pipeline branch
        /// does not.
        /// </summary>
        private void lstleads_ItemTapped_2(object sender, ItemTappedEventArgs e)
        {
            FollowUpViewModel VM = new FollowUpViewModel();
            BindingContext = VM;
            progressbar.IsVisible = true;
            UserDialogs.Instance.ShowLoading(title: "Loading", maskType: MaskType.Black);
            // The as-cast gives null for an item that is not a FollowUpsMaster, and reading
            // R_Data.LDID in the RFID step then throws.
            FollowUpsMaster FollowUpViewinfo = e.Item as FollowUpsMaster;
            VM.R_Data = FollowUpViewinfo;
            ((ListView)sender).SelectedItem = null;
            // Branch choice comes from the flag set by the last Labels or Pipeline press; with
            // neither pressed the final else runs.
            if (Labels_Selected)
            {
                // RFID step: looks up the scan entry with the tapped record's LDID; when one is
                // found, that LDID goes to Selected_RememberId and the whole results object to
                // JsonPassRFID.
                if (myCustomScanResults != null)
                {
                    // Find returns null when no entry has that LDID, which the next check handles.
                    rfid_Reader_data s = myCustomScanResults.rfid_Reader_Data.Find(x => x.LDID == VM.R_Data.LDID);
                    if (s != null && VM.R_Data.LDID == s.LDID)
                    {
                        PassRfidDataToFile p = new PassRfidDataToFile();
                        p.Selected_RememberId(VM.R_Data.LDID);
                        PassRfidDataToFile sw = new PassRfidDataToFile();
                        sw.JsonPassRFID(myCustomScanResults);
                    }
                }

                // The tapped row's position and record are kept on the page.
                ItemTapIndex = e.ItemIndex.ToString();
                // Kept so that a later label tap in Label_Itemtapped or Pipeline_Itemtapped acts
                // on this record.
                ItemTapRecordModel = FollowUpViewinfo;
                // Both outcomes of this test push an edit page for the tapped record.
                if (ItemTapRecordModel != null)
                {
                    var menuPage = new FollowUpEditPage(FollowUpViewinfo);
                    // The loading dialog is hidden before the push, and PushAsync is not awaited,
                    // so this handler returns while navigation is running.
                    UserDialogs.Instance.HideLoading();
                    Navigation.PushAsync(menuPage);
                }
                else if (ItemTapRecordModel == null)
                {
                    var menuPage = new FollowUpEditPage(FollowUpViewinfo);
                    UserDialogs.Instance.HideLoading();
                    Navigation.PushAsync(menuPage);
                }


            }
            else if (Pipeline_Selected)
            {
                // Same RFID step as the Labels branch.
                if (myCustomScanResults != null)
                {
                    rfid_Reader_data s = myCustomScanResults.rfid_Reader_Data.Find(x => x.LDID == VM.R_Data.LDID);
                    if (s != null && VM.R_Data.LDID == s.LDID)
                    {
                        PassRfidDataToFile p = new PassRfidDataToFile();
                        p.Selected_RememberId(VM.R_Data.LDID);
                        PassRfidDataToFile sw = new PassRfidDataToFile();
                        sw.JsonPassRFID(myCustomScanResults);
                    }
                }
                // This branch pushes the edit page without storing the tap index or record, so
                // later label taps still see the record from an earlier tap.
                var menuPage = new FollowUpEditPage(FollowUpViewinfo);
                UserDialogs.Instance.HideLoading();
                Navigation.PushAsync(menuPage);

            }
            else
            {
                // Default branch, used when neither Labels nor Pipeline was last pressed; it
                // stores the tap like the Labels branch.
                if (myCustomScanResults != null)
                {
                    rfid_Reader_data s = myCustomScanResults.rfid_Reader_Data.Find(x => x.LDID == VM.R_Data.LDID);
                    if (s != null && VM.R_Data.LDID == s.LDID)
                    {
                        PassRfidDataToFile p = new PassRfidDataToFile();
                        p.Selected_RememberId(VM.R_Data.LDID);
                        PassRfidDataToFile sw = new PassRfidDataToFile();
                        sw.JsonPassRFID(myCustomScanResults);
                    }
                }
                ItemTapIndex = e.ItemIndex.ToString();
                ItemTapRecordModel = FollowUpViewinfo;
                if (ItemTapRecordModel != null)
                {
                    var menuPage = new FollowUpEditPage(FollowUpViewinfo);
                    UserDialogs.Instance.HideLoading();
                    Navigation.PushAsync(menuPage);
                }
                else if (ItemTapRecordModel == null)
                {
                    var menuPage = new FollowUpEditPage(FollowUpViewinfo);
                    UserDialogs.Instance.HideLoading();
                    Navigation.PushAsync(menuPage);
                }
            }
        }
        /// <summary>
        /// Handles a tap in the labels list by picking the DataList subset for the tapped label
        /// name into FilteredLeads. Which block runs depends on LabelsModel of a freshly made view
        /// model and, when that is null, on Pipeline_Selected.
        /// </summary>
        private void Label_Itemtapped(object sender, ItemTappedEventArgs e)
        {
            FollowUpViewModel VM = new FollowUpViewModel();
            BindingContext = VM;
            try
            {
                // The tapped item must be a string; any other type throws here and ends in the
                // toast.
                string item = (string)e.Item;

                // Starts from the record stored by the last row tap, which is null if no row has
                // been tapped yet.
                VM.R_Data = ItemTapRecordModel;
                ((ListView)sender).SelectedItem = null;
                // "To Do" and the six label names each select one subset; any other name takes the
                // final else, which behaves like "Others".
                if (VM.LabelsModel != null)
                {
                    if (item == "To Do")
                    {

                        // "To Do" ignores labels and keeps records created at or after local
                        // midnight today: one created at 09:00 today is kept, one created at 23:00
                        // yesterday is not.
                        var result1 = (from x in DataList where x.CREATE_DATE >= System.DateTime.Now.Date select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Highly Interested")
                    {

                        // Each label name matches records whose LABELS equals the matching Labelss
                        // value cast to long.
                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Highly_Interested select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Wrong Number")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Wrong_Number select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Not Reachable")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Not_Reachable select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Call Back")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Call_Back select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Not Interested")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Not_Interested select x).ToList();
                        VM.FilteredLeads = result1;

                    }
                    else if (item == "Others")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Others select x).ToList();
                        VM.FilteredLeads = result1;
                        // For "Others" and any unknown name, the stored tap position becomes the
                        // stored record's position in the filtered result. A record outside it
                        // throws and shows the general toast.
                        ItemTapIndex = result1.IndexOf(ItemTapRecordModel).ToString();
                        // With result1 = [A, B, C] and the stored record B, IndexOf gives 1,
                        // ItemTapIndex becomes "1" and the record read back is B itself.
                        ItemTapRecordModel = result1[Convert.ToInt32(ItemTapIndex)];

                    }
                    else
                    {
                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Others select x).ToList();
                        VM.FilteredLeads = result1;
                        ItemTapIndex = result1.IndexOf(ItemTapRecordModel).ToString();
                        ItemTapRecordModel = result1[Convert.ToInt32(ItemTapIndex)];

                    }
                    // Only this block sets R_Data and Lead_Id; a null stored record throws on LDID
                    // and ends in the general toast.
                    VM.R_Data = ItemTapRecordModel;
                    VM.Lead_Id = VM.R_Data.LDID;
                }
                else if (Pipeline_Selected)
                {
                    if (item == "To Do")
                    {
                        // Same created-today test as the "To Do" case above.
                        var result1 = (from x in DataList where x.CREATE_DATE >= System.DateTime.Now.Date select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Highly Interested")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Highly_Interested select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Wrong Number")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Wrong_Number select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Not Reachable")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Not_Reachable select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Call Back")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Call_Back select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Not Interested")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Not_Interested select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Others")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Others select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Toast("Something Went Wrong or No Internet Connection");

            }
        }
        /// <summary>
        /// Handles a tap in the pipeline list with the same label-name subsets as Label_Itemtapped.
        /// Unlike that handler, R_Data and Lead_Id are set after both blocks, so they are set on
        /// every path that does not throw.
        /// </summary>
        private void Pipeline_Itemtapped(object sender, ItemTappedEventArgs e)
        {
            FollowUpViewModel VM = new FollowUpViewModel();
            BindingContext = VM;
            try
            {
                // A non-string item throws here and shows the general toast.
                string item = (string)e.Item;
                // Starts from the record stored by the last row tap.
                VM.R_Data = ItemTapRecordModel;
                ((ListView)sender).SelectedItem = null;
                // Neither block here changes the stored index or record except the "Others" case
                // in the pipeline block below.
                if (VM.LabelsModel != null)
                {
                    if (item == "To Do")
                    {

                        // Keeps records created at or after local midnight today, whatever their
                        // label.
                        var result1 = (from x in DataList where x.CREATE_DATE >= System.DateTime.Now.Date select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Highly Interested")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Highly_Interested select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Wrong Number")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Wrong_Number select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Not Reachable")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Not_Reachable select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Call Back")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Call_Back select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Not Interested")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Not_Interested select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Others")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Others select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                }
                else if (Pipeline_Selected)
                {
                    // Reached only when LabelsModel is null and the Pipeline button was the last
                    // of the two pressed.
                    if (item == "To Do")
                    {
                        var result1 = (from x in DataList where x.CREATE_DATE >= System.DateTime.Now.Date select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Highly Interested")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Highly_Interested select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Wrong Number")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Wrong_Number select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Not Reachable")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Not_Reachable select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Call Back")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Call_Back select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Not Interested")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Not_Interested select x).ToList();
                        VM.FilteredLeads = result1;
                    }
                    else if (item == "Others")
                    {

                        var result1 = (from x in DataList where x.LABELS == (long)Labelss.Others select x).ToList();
                        VM.FilteredLeads = result1;
                        // Only "Others" in the pipeline branch updates the stored tap position here,
                        // to the stored record's position in the filtered result.
                        ItemTapIndex = result1.IndexOf(ItemTapRecordModel).ToString();
                        ItemTapRecordModel = result1[Convert.ToInt32(ItemTapIndex)];

                    }
                }
                // Runs even when no name matched, so R_Data becomes the stored record; if no row
                // was tapped it is null, reading LDID throws and the toast is shown.
                VM.R_Data = ItemTapRecordModel;
                VM.Lead_Id = VM.R_Data.LDID;
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                UserDialogs.Instance.Toast("Something Went Wrong or No Internet Connection");

            }
        }

        /// <summary>
        /// Runs on every text change. With at least one character it narrows the chosen label's
        /// subset of DataList to names containing the text and puts the result in FilteredLeads;
        /// with empty text it sets the list's ItemsSource to the label's whole subset. An unknown
        /// or missing label name shows a "No Record" toast instead.
        /// </summary>
        private void serachLeads_TextChanged_2(object sender, TextChangedEventArgs e)
        {
            FollowUpViewModel VM = new FollowUpViewModel();
            BindingContext = VM;
            // The progress bar is shown on each keystroke and hidden again on every path below.
            progressbar.IsVisible = true;
            // The text is read from the entry itself rather than from the event arguments.
            var keyword = serachLeads.Text;
            // A single character already starts filtering; an empty text takes the rebinding path
            // at the end.
            if (keyword.Length >= 1)
            {
                // LabelsModel comes from the view model created a few lines above, so this test
                // depends on what its constructor sets.
                if (VM.LabelsModel != null)
                {
                    string item = VM.LabelsModel.LabelName;
                    if (item == "To Do")
                    {

                        var lstCarsCopy = (from x in DataList where x.CREATE_DATE >= System.DateTime.Now.Date select x).ToList(); ;
                        // The match ignores case by lowering both sides, and it matches anywhere
                        // in the name. For example, "ann" matches "Joanna". A record with no
                        // contact name does not match.
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        // The bar is hidden whether or not anything matched; the count check does
                        // not change the outcome.
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;

                    }

                    else if (item == "Highly Interested")
                    {

                        // Label subsets compare LABELS with the Labelss value cast to long, then
                        // apply the same name match.
                        var lstCarsCopy = (from x in DataList where x.LABELS == (long)Labelss.Highly_Interested select x).ToList();
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;
                    }

                    else if (item == "Wrong Number")
                    {

                        var lstCarsCopy = (from x in DataList where x.LABELS == (long)Labelss.Wrong_Number select x).ToList();
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;
                    }

                    else if (item == "Not Reachable")
                    {

                        var lstCarsCopy = (from x in DataList where x.LABELS == (long)Labelss.Not_Reachable select x).ToList();
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;
                    }

                    else if (item == "Call Back")
                    {

                        var lstCarsCopy = (from x in DataList where x.LABELS == (long)Labelss.Call_Back select x).ToList();
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;
                    }

                    else if (item == "Not Interested")
                    {

                        var lstCarsCopy = (from x in DataList where x.LABELS == (long)Labelss.Not_Interested select x).ToList();
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;
                    }

                    else if (item == "Others")
                    {

                        var lstCarsCopy = (from x in DataList where x.LABELS == (long)Labelss.Others select x).ToList();
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;
                    }
                    else
                    {
                        // An unrecognised label name leaves FilteredLeads unchanged and stops
                        // here.
                        UserDialogs.Instance.Toast("No Record");
                        progressbar.IsVisible = false;
                        return;
                    }
                }
                else if (Pipeline_Selected)
                {
                    // This block is reached only when LabelsModel is null, so item is null here,
                    // none of the names below match and the "No Record" toast path runs.
                    string item = VM.LabelsModel?.LabelName;
                    if (item == "To Do")
                    {

                        // Same created-today subset and name match as the first block.
                        var lstCarsCopy = (from x in DataList where x.CREATE_DATE >= System.DateTime.Now.Date select x).ToList(); ;
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;

                    }

                    else if (item == "Highly Interested")
                    {

                        var lstCarsCopy = (from x in DataList where x.LABELS == (long)Labelss.Highly_Interested select x).ToList();
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;
                    }

                    else if (item == "Wrong Number")
                    {

                        var lstCarsCopy = (from x in DataList where x.LABELS == (long)Labelss.Wrong_Number select x).ToList();
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;
                    }

                    else if (item == "Not Reachable")
                    {

                        var lstCarsCopy = (from x in DataList where x.LABELS == (long)Labelss.Not_Reachable select x).ToList();
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;
                    }

                    else if (item == "Call Back")
                    {

                        var lstCarsCopy = (from x in DataList where x.LABELS == (long)Labelss.Call_Back select x).ToList();
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;
                    }

                    else if (item == "Not Interested")
                    {

                        var lstCarsCopy = (from x in DataList where x.LABELS == (long)Labelss.Not_Interested select x).ToList();
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;
                    }

                    else if (item == "Others")
                    {

                        var lstCarsCopy = (from x in DataList where x.LABELS == (long)Labelss.Others select x).ToList();
                        var filtercars = (from x in lstCarsCopy where x.CITIZENAME != null && x.CITIZENAME.ToLower().Contains(keyword.ToLower()) select x).ToList();
                        VM.FilteredLeads = filtercars;
                        if (VM.FilteredLeads.Count > 0)
                        {
                            progressbar.IsVisible = false;
                        }
                        progressbar.IsVisible = false;
                    }
                    else
                    {
                        // Toast, hide the bar and return, as in the first block.
                        UserDialogs.Instance.Toast("No Record");
                        progressbar.IsVisible = false;
                        return;
                    }
                }
            }
            else
            {
                // Empty search text: the label name picks which whole subset the list shows, with
                // no name match applied.
                string item = VM.LabelsModel?.LabelName;
                if (item == "To Do")
                {

                    // In this path "To Do" requires both a creation time at or after local
                    // midnight today and the Others label.
                    var listdata = (from x in DataList where x.CREATE_DATE >= System.DateTime.Now.Date && x.LABELS == (long)Labelss.Others select x).ToList(); ;
                    // The list is bound to FilteredLeads, and ItemsSource then takes the new
                    // subset itself, which the binding would not pass on.
                    lstleads.SetBinding(ListView.ItemsSourceProperty, new Binding("FilteredLeads"));
                    lstleads.ItemsSource = listdata;
                    VM.FilteredLeads = listdata;
                    progressbar.IsVisible = false;
                    // SeeAllData then sets ItemsSource to the whole DataList, so the list shows
                    // every loaded follow-up while FilteredLeads keeps the subset.
                    SeeAllData();

                }

                else if (item == "Highly Interested")
                {

                    // Each remaining label name shows its subset in the list and stores it in
                    // FilteredLeads, with no name match.
                    var listdata = (from x in DataList where x.LABELS == (long)Labelss.Highly_Interested select x).ToList();
                    lstleads.SetBinding(ListView.ItemsSourceProperty, new Binding("FilteredLeads"));
                    lstleads.ItemsSource = listdata;
                    VM.FilteredLeads = listdata;
                    progressbar.IsVisible = false;
                }

                else if (item == "Wrong Number")
                {

                    var listdata = (from x in DataList where x.LABELS == (long)Labelss.Wrong_Number select x).ToList();
                    lstleads.SetBinding(ListView.ItemsSourceProperty, new Binding("FilteredLeads"));
                    lstleads.ItemsSource = listdata;
                    VM.FilteredLeads = listdata;
                    progressbar.IsVisible = false;
                }

                else if (item == "Not Reachable")
                {

                    var listdata = (from x in DataList where x.LABELS == (long)Labelss.Not_Reachable select x).ToList();
                    lstleads.SetBinding(ListView.ItemsSourceProperty, new Binding("FilteredLeads"));
                    lstleads.ItemsSource = listdata;
                    VM.FilteredLeads = listdata;
                    progressbar.IsVisible = false;
                }

                else if (item == "Call Back")
                {

                    var listdata = (from x in DataList where x.LABELS == (long)Labelss.Call_Back select x).ToList();
                    lstleads.SetBinding(ListView.ItemsSourceProperty, new Binding("FilteredLeads"));
                    lstleads.ItemsSource = listdata;
                    VM.FilteredLeads = listdata;
                    progressbar.IsVisible = false;
                }

                else if (item == "Not Interested")
                {

                    var listdata = (from x in DataList where x.LABELS == (long)Labelss.Not_Interested select x).ToList();
                    lstleads.SetBinding(ListView.ItemsSourceProperty, new Binding("FilteredLeads"));
                    lstleads.ItemsSource = listdata;
                    VM.FilteredLeads = listdata;
                    progressbar.IsVisible = false;
                }

                else if (item == "Others")
                {

                    var listdata = (from x in DataList where x.LABELS == (long)Labelss.Others select x).ToList();
                    lstleads.SetBinding(ListView.ItemsSourceProperty, new Binding("FilteredLeads"));
                    lstleads.ItemsSource = listdata;
                    VM.FilteredLeads = listdata;
                    progressbar.IsVisible = false;
                }
                else
                {
                    // An unknown label name, or none chosen, leaves the current list unchanged.
                    UserDialogs.Instance.Toast("No Record");
                    progressbar.IsVisible = false;
                    return;
                }
            }

        }

        /// <summary>
        /// The request headers asking for a reply of the given content type.
        /// </summary>
        private Dictionary<string, string> GetHeaders(string dataHeader)
        {
            // For the page's DataHeader this gives a single entry, Accept set to application/json.
            return new Dictionary<string, string> { { "Accept", dataHeader } };
        }

        /// <summary>
        /// Reads one entity list from the Fendelor API, sending the given headers.
        /// </summary>
        private async Task<FendeLorResponse> GetFendeLorResponse(string entity, string key, Dictionary<string, string> requestHeaders)
        {
            // Each call makes its own client and copies every given header onto it as a default
            // header.
            var client = new System.Net.Http.HttpClient();
            foreach (var header in requestHeaders)
            {
                client.DefaultRequestHeaders.Add(header.Key, header.Value);
            }
            // The address is CONNECT_URL followed by the entity and "?key=" and the key, so entity
            // "E" with key "K" ends in "E?key=K". GetStringAsync throws on a failed request or a
            // non-success status, which the caller's catch turns into the toast.
            var body = await client.GetStringAsync(new Fendelor.Helper.Constants().CONNECT_URL + entity + "?key=" + key);
            // Only the response body is kept; callers convert it with As<T>() into the array type
            // they need.
            return new FendeLorResponse { Content = body };
        }

        /// <summary>
        /// Reads the follow-up labels from the Fendelor API.
        /// </summary>
        private Task<FendeLorResponse> GetLabelResponse_async()
        {
            // Reads the headers field instead of taking headers as a parameter, so DataLoadCariers
            // must have set it first; a null field makes the header loop throw.
            return GetFendeLorResponse(ConstantClass.AllLabels, EntityKeys.TransactionStatus, headers);
        }

        /// <summary>
        /// Shows every loaded follow-up in the list.
        /// </summary>
        private void SeeAllData()
        {
            // Points the list straight at DataList, replacing whatever subset it showed before.
            lstleads.ItemsSource = DataList;
        }
    }
}
