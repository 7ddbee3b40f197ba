// Stand-in for the Acr.UserDialogs package (not served by any registry here): the dialogs the app
// asks for. The platform stand-in sets UserDialogs.Instance to an implementation that shows them
// on its screen.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Alert(string message, string title = null, string okText = null);

        Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null);

        IDisposable Toast(string title, TimeSpan? dismissTimer = null);

        IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);

        IProgressDialog Progress(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null);

        IProgressDialog Progress(ProgressDialogConfig config);

        void ShowLoading(string title = null, MaskType? maskType = null);

        void HideLoading();
    }
}
