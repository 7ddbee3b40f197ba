/*
 * View model with only a parameterless constructor; it holds no state and does nothing.
 */
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Acr.UserDialogs;
using Xamarin.Forms;
using Fendelor.Model;


namespace Fendelor.ViewModel
{
    public class AppointmentSetViewModel
    {
        public AppointmentSetViewModel()
        {
        }
    }
}
