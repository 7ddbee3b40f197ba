/*
 * A Xamarin.Forms page that lets the user pick a from and to date, fetches lead status counts for
 * that range from a web service, and draws them as a bar chart. The click handler reads both date
 * pickers, formats them as yyyy-MM-dd and passes them to the async loader, which builds the
 * request URL from the saved API key and user id. The loader deserializes the JSON, refills the
 * shared modelsGraphs list, turns each item into one chart entry and sizes the chart to the number
 * of bars.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Acr.UserDialogs;
using Fendelor.Helper;
using Syvidor.Model;
using Microcharts;
using Newtonsoft.Json;
using Plugin.Connectivity;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Entry = Microcharts.Entry;
namespace Syvidor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeadStatuswiseGraphData : ContentPage
    {
        private DateTime fromDate;
        private DateTime toDate;
        readonly HttpClient _clientHttp = new HttpClient();
        List<LeadsWiseMonthlyGraphModel> graphModels = new List<LeadsWiseMonthlyGraphModel>();
        private List<AgentLeadStatusCountGraph> modelsGraphs = new List<AgentLeadStatusCountGraph>();
        private List<Entry> entries;
        public LeadStatuswiseGraphData()
        {
            InitializeComponent();
            // The format string begins with a space, so the label text does too, and the time is
            // taken once when the page is built and not refreshed.
            string time = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = time;
        }

        private void From_DateSelected(object sender, DateChangedEventArgs e)
        {
            fromDate = e.NewDate;
        }
        private void checkStatusdetails_Clicked(object sender, EventArgs e)
        {
            // Reads the pickers directly, so the shown dates are used even when no DateSelected
            // event has fired yet.
            fromDate = From.Date;
            toDate = To.Date;
            var fromDates = fromDate.ToString("yyyy-MM-dd");
            var toDateDate = toDate.ToString("yyyy-MM-dd");
            getleadWiseGraphData(fromDates, toDateDate);
        }
        private async void getleadWiseGraphData(string dateFrom, string dateTo)
        {
            Console.WriteLine(" From ", dateFrom);
            Console.WriteLine(" To ", dateTo);
            // When there is no connection the method returns without any message.
            if (CrossConnectivity.Current.IsConnected)
            {
                // The loading dialog is disposed when this block ends, so it closes after success
                // and after the catch shows its toast.
                using (UserDialogs.Instance.Loading("Please wait ..."))
                {
                    var url = new UrlRepository();
                    var _url = url.leadWiseGraphData(SaveSettings.API_KEY, SaveSettings.USER_ID, dateFrom, dateTo);
                    try
                    {
                        var response = await _clientHttp.GetStringAsync(_url);
                        LeadsWiseMonthlyGraphModel model = new LeadsWiseMonthlyGraphModel();
                        model = JsonConvert.DeserializeObject<LeadsWiseMonthlyGraphModel>(response);
                        // Clearing first makes each query replace the earlier results instead of
                        // appending to them.
                        modelsGraphs.Clear();
                        modelsGraphs.AddRange(model.agent_das_lead_status_count_graph);

                        entries = new List<Entry>();
                        foreach (var data in modelsGraphs)
                        {
                            // leadstatuscount is text, so a non-numeric value makes Parse throw,
                            // the catch shows the toast and no new chart is set; "12" gives a bar
                            // of 12 labelled "12".
                            entries.Add(new Entry(Int32.Parse(data.leadstatuscount))
                            {
                                Color = SKColor.Parse("#00CED1"),
                                Label = data.leadStatusName,
                                ValueLabel = data.leadstatuscount,
                                TextColor = SKColor.Parse("#000")
                            });
                        }
                        // The scale is fixed at 0 to 100 rather than taken from the data.
                        BarChart chart = new Microcharts.BarChart()
                        {
                            Entries = entries,
                            Margin = 20,
                            MaxValue = 100,
                            MinValue = 0,
                            LabelTextSize = 12
                        };
                        Chart2.Chart = chart;
                        int variable = 50;
                        // Gives 50 units of width per bar, so 8 statuses make the chart 400 wide.
                        Chart2.WidthRequest = (entries.Count * variable);
                    }
                    catch (Exception)
                    {
                        UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong, null);
                    }
                }
            }
        }

        private void To_DateSelected(object sender, DateChangedEventArgs e)
        {
            toDate = e.NewDate;
        }
        public async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            // Pushes a new Dashboard onto the stack instead of popping this page.
            await Navigation.PushAsync(new Fendelor.Views.Dashboard());
        }
    }
}
