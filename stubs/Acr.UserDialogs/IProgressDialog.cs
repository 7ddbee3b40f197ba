// Stand-in for the Acr.UserDialogs package (not served by any registry here): a loading or
// progress dialog; disposing it hides it.
using System;

namespace Acr.UserDialogs
{
    public interface IProgressDialog : IDisposable
    {
        void Show();

        void Hide();
    }
}
