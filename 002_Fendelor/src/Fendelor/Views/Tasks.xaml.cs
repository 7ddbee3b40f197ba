/*
 * A Xamarin.Forms page whose constructor fills two list views with three fixed task entries each
 * and shows the current local time in a label. It also wires a tap on the BackDashboard element to
 * push a new Dashboard page.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Fendelor.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Tasks : ContentPage
	{
        public Tasks()
        {
            // Must run first: it builds the named XAML controls (CurrentTime, BackDashboard,
            // lstDueTask, lstOverDue) that the following lines read.
            InitializeComponent();
            ConnectAndFetch();

            // Uses a 12-hour clock with an AM/PM designator, and the format keeps a leading space.
            string currentTime = DateTime.Now.ToString(" dd MMM yyyy hh:mm tt");        
            CurrentTime.Text = currentTime;

            TapGestureRecognizer BackDashbordTapGestureRecognizer = new TapGestureRecognizer();
            BackDashbordTapGestureRecognizer.Tapped += TapBackDashboard_Tapped;
            BackDashboard.GestureRecognizers.Add(BackDashbordTapGestureRecognizer);
        }
        public class TaskName
        {
            public string Name { get; set; }
        }

        void ConnectAndFetch()
        {
            GetLeadList();
        }
        async void GetLeadList()
        {
            // Each list gets three TaskName items, all named "Task Name".
            lstDueTask.ItemsSource = new List<TaskName>
            {
                new TaskName{ Name = "Task Name"},
                new TaskName{ Name = "Task Name"},
                new TaskName{ Name = "Task Name"},
            };

            lstOverDue.ItemsSource = new List<TaskName>
            {
                new TaskName{ Name = "Task Name"},
                new TaskName{ Name = "Task Name"},
                new TaskName{ Name = "Task Name"},
            };
        }
        public async void TapBackDashboard_Tapped(object sender, EventArgs e)
        {
            // Pushes a new Dashboard instead of popping, so each tap adds another page to the
            // navigation stack.
            await Navigation.PushAsync(new Dashboard());
        }

    }
}
