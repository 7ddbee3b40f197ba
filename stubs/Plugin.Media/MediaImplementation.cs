// Stand-in for the Plugin.Media package (not served by any registry here): this machine has no
// photo library, so picking is not supported. The app then shows its own "not supported" alert;
// a PickPhotoAsync call anyway says so on the console and picks nothing (null), as a cancelled
// pick does.
using System;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    internal class MediaImplementation : IMedia
    {
        public bool IsPickPhotoSupported
        {
            get { return false; }
        }

        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        public Task<MediaFile> PickPhotoAsync()
        {
            Console.WriteLine("[Media] photo picker asked for a photo: no photo library on this machine, nothing picked");
            return Task.FromResult<MediaFile>(null);
        }
    }
}
