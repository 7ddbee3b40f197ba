// Stand-in for the Acr.UserDialogs package (not served by any registry here): the shared dialog
// service. The platform stand-in replaces Instance with one that draws on its screen.
namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new RecordingUserDialogs();
    }
}
