// Stand-in for the Xamarin.Essentials package (its served build throws on every device call
// here): there is no phone to dial, so Open raises Opened, which the platform stand-in shows.
using System;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        /// <summary>Raised with the number each time the app asks to dial one.</summary>
        public static event Action<string> Opened;

        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                throw new ArgumentNullException(nameof(number));
            }
            Opened?.Invoke(number);
        }
    }
}
