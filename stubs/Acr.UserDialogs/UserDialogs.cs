// Stand-in for the Acr.UserDialogs package (not served by any registry here): the shared dialog
// service. As with the real package, the platform provides it: the platform stand-in sets
// Instance to one that shows the dialogs on its screen.
namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        public static IUserDialogs Instance { get; set; }
    }
}
