// Stand-in for the Plugin.Media package (not served by any registry here): the shared photo
// picker.
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        static readonly IMedia current = new MediaImplementation();

        public static IMedia Current
        {
            get { return current; }
        }
    }
}
