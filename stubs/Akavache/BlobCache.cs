// Stand-in for the Akavache package (not served by any registry here): the shared caches. The
// UserAccount cache keeps its objects in akavache-<ApplicationName>-useraccount.json in the app's
// data folder; ApplicationName is "Fendelor" until the app sets it.
using Plugin.Settings;
using System.Threading.Tasks;

namespace Akavache
{
    public static class BlobCache
    {
        static readonly JsonFileBlobCache userAccount = new JsonFileBlobCache("useraccount");

        public static string ApplicationName { get; set; } = "Fendelor";

        public static IBlobCache UserAccount
        {
            get { return userAccount; }
        }

        public static void EnsureInitialized()
        {
            DataFolder.PathOf(userAccount.FileName);
        }

        /// <summary>Completes once no cache operation is running; every change is already on disk.</summary>
        public static Task Shutdown()
        {
            userAccount.WaitIdle();
            return Task.CompletedTask;
        }
    }
}
