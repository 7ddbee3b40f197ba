// Stand-in for the Plugin.Media package (not served by any registry here): a picked photo, read
// through a fresh stream on each GetStream.
using System;
using System.IO;

namespace Plugin.Media.Abstractions
{
    public class MediaFile : IDisposable
    {
        Func<Stream> streamGetter;

        public MediaFile(string path, Func<Stream> streamGetter)
        {
            Path = path;
            this.streamGetter = streamGetter;
        }

        public string Path { get; }

        public Stream GetStream()
        {
            if (streamGetter == null)
            {
                throw new ObjectDisposedException(nameof(MediaFile));
            }
            return streamGetter();
        }

        public void Dispose()
        {
            streamGetter = null;
        }
    }
}
