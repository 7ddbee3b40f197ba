// Stand-in for the Plugin.Media package (not served by any registry here): the device's photo
// picker. Picking is offered; a PickPhotoAsync call raises CrossMedia.PhotoAsked (the platform
// stand-in shows it) and, as this machine has no photo library, picks nothing (null), as a
// cancelled pick does.
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    internal class MediaImplementation : IMedia
    {
        public bool IsPickPhotoSupported
        {
            get { return true; }
        }

        public Task<bool> Initialize()
        {
            return Task.FromResult(true);
        }

        public Task<MediaFile> PickPhotoAsync()
        {
            CrossMedia.OnPhotoAsked();
            return Task.FromResult<MediaFile>(null);
        }
    }
}
