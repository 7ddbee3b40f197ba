/*
 * Loads a monthly lead-count series for the stored user and key from a web API, then draws it as a
 * bar chart. The series is shown on the page's Chart1 view. The constructor stamps the current
 * time, then starts the load without waiting for it. The reply is parsed into a
 * GraphDataMothlyWise, and its monthly rows are gathered into lead-count lists. Those rows become
 * chart entries, and the chart's width grows with the number of bars.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using Acr.UserDialogs;
using Fendelor.Helper;
using Fendelor.Views;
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
    public partial class GraphWiseData : ContentPage
    {
        private List<Entry> entries;
    


        private readonly HttpClient _clientHttp = new HttpClient();
        /// <summary>
        /// Fields filled only by monthlyWiseGraphData and never cleared, so each call adds to what
        /// earlier calls left.
        /// </summary>
        List<GraphDataMothlyWise> graphs = new List<GraphDataMothlyWise>();
        List<AgentDasLeadCountMonthwiseGraph> leadCountMonthwiseGraphs = new List<AgentDasLeadCountMonthwiseGraph>();

        public GraphWiseData()
        {
            InitializeComponent();
            // hh is a 12-hour clock paired with the AM/PM marker tt; the format keeps its leading
            // space.
            string time = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");
            CurrentTime.Text = time;
            monthlyWiseGraphData();

       
        }


        /// <summary>
        /// async void so the constructor can start it without awaiting; a failed request or reply
        /// is told by a toast. Offline, nothing loads and the chart keeps its XAML size of 400.
        /// </summary>
        private async void monthlyWiseGraphData()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // The catch sits inside this using, so the loading dialog closes even when the
                // request or parsing fails.
                using (UserDialogs.Instance.Loading("Please wait ..."))
                {
                    UrlRepository urlRepository = new UrlRepository();
                    string url1 = urlRepository.monthlywiseGraphData(SaveSettings.API_KEY, SaveSettings.USER_ID);
                    try
                    {
                        var response = await _clientHttp.GetStringAsync(url1);
                        GraphDataMothlyWise data = new GraphDataMothlyWise();
                        // If the reply is empty or not valid JSON, the failure or the later null
                        // access ends in the catch below.
                        data = JsonConvert.DeserializeObject<GraphDataMothlyWise>(response);

                        var name = data.firstName;

                        Console.WriteLine(" Hi ", name);

                        graphs.Add(data);

                        foreach (var model in graphs)
                        {
                            leadCountMonthwiseGraphs.AddRange(model.agent_das_lead_count_monthwise_graph);
                        }
                        entries = new List<Entry>();
                        foreach (var lead in leadCountMonthwiseGraphs)
                        {
                            // int.Parse throws on a non-numeric leadcount, which drops the whole
                            // chart and shows the toast.
                            entries.Add(new Entry(int.Parse(lead.leadcount))
                            {
                                Color = SKColor.Parse("#00CED1"),
                                Label = lead.month_name,
                                ValueLabel = lead.leadcount,
                                TextColor = SKColor.Parse("#000")
                            });
                        }
                        // The scale is fixed at 0–100 instead of being taken from the data.
                        Chart1.Chart = new BarChart
                        {
                            Entries = entries,
                            Margin = 20,
                            MaxValue = 100,
                            MinValue = 0,

                            LabelTextSize = 12
                        };
                        int widthPerGrid = 50;
                        // For example, 12 months give 12 × 50 = 600 units of width.
                        Chart1.WidthRequest = entries.Count * widthPerGrid;
                    }
                    catch (Exception)
                    {
                        UserDialogs.Instance.Toast(CommonConstants.SomethingWentWrong, null);
                    }
                }
            }
        }
        public async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
         // Pushes a new Dashboard onto the stack rather than returning to an earlier page.
         await Navigation.PushAsync(new Dashboard());
        }
    }
}
