// Stand-in for the Plugin.Media package (not served by any registry here): the shared photo
// picker, and PhotoAsked, raised each time the app asks it for a photo, which the platform
// stand-in shows (as PhoneDialer.Opened shows a number dialled).
using System;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();

        /// <summary>Raised each time the app asks the picker for a photo.</summary>
        public static event Action PhotoAsked;

        internal static void OnPhotoAsked()
        {
            PhotoAsked?.Invoke();
        }
    }
}
