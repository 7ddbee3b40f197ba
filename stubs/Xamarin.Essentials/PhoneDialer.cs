// Stand-in for the Xamarin.Essentials package (its served build throws on every device call
// here): there is no phone to dial, so Open records the number in Numbers and raises Opened,
// which the platform stand-in shows; with no handler it is written to the console.
using System;
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        static readonly List<string> numbers = new List<string>();

        /// <summary>Raised with the number each time the app asks to dial one.</summary>
        public static event Action<string> Opened;

        /// <summary>Every number the app asked to dial, oldest first.</summary>
        public static IReadOnlyList<string> Numbers
        {
            get
            {
                lock (numbers)
                {
                    return numbers.ToArray();
                }
            }
        }

        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
            {
                throw new ArgumentNullException(nameof(number));
            }
            lock (numbers)
            {
                numbers.Add(number);
            }
            Action<string> handler = Opened;
            if (handler != null)
            {
                handler(number);
            }
            else
            {
                Console.WriteLine("[PhoneDialer] dial " + number);
            }
        }
    }
}
