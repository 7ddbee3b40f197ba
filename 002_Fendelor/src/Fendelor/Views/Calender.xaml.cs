/*
 * A Xamarin.Forms page whose XAML-declared calendar1, on each date click, adds the current moment
 * to its SelectedDates.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamForms.Controls;
using System.Windows.Input;
using HtmlAgilityPack;
using Fendelor.Services;
using Fendelor.ViewModels;
using Fendelor.Models;
namespace Fendelor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Calender : ContentPage
    {
        public Calender()
        {
            // Creates the XAML-named fields such as calendar1, so it must run before the handler
            // below subscribes.
            InitializeComponent();
            Calendar calender = new XamForms.Controls.Calendar();
            calender.WidthRequest = 300;
            calender.HeightRequest = 300;
            calender.SelectedDate = DateTime.Now;
            calendar1.DateClicked += (sender, e) =>
            {
                var test = calendar1.SelectedDate;
                // Adds DateTime.Now, time of day included, whatever date was clicked.
                calendar1.SelectedDates.Add(DateTime.Now);
            };
        }
        public ICommand DateChosen
        {
            get
            {
                // Each read of DateChosen builds a new Command instance.
                return new Command((obj) =>
               {

               });
            }
        }
    }
}
