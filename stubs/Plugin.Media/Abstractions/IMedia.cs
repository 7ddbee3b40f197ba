// Stand-in for the Plugin.Media package (not served by any registry here): the photo picker.
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        Task<bool> Initialize();

        bool IsPickPhotoSupported { get; }

        Task<MediaFile> PickPhotoAsync();
    }
}
