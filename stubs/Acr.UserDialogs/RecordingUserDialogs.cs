// Stand-in for the Acr.UserDialogs package (not served by any registry here): the default
// IUserDialogs when no platform has set its own. Every dialog is added to Messages and written
// to the console; alerts are answered at once, as no one is there to press OK.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public class RecordingUserDialogs : IUserDialogs
    {
        IProgressDialog loading;

        public List<string> Messages { get; } = new List<string>();

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            Record("Alert: " + (string.IsNullOrEmpty(title) ? message : title + ": " + message));
            return new RecordedProgressDialog(this, null);
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            Alert(message, title, okText);
            return Task.CompletedTask;
        }

        public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
        {
            Record("Toast: " + title);
            return new RecordedProgressDialog(this, null);
        }

        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            var dialog = new RecordedProgressDialog(this, title);
            if (show)
            {
                dialog.Show();
            }
            return dialog;
        }

        public IProgressDialog Progress(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            return Loading(title, onCancel, cancelText, show, maskType);
        }

        public IProgressDialog Progress(ProgressDialogConfig config)
        {
            return Loading(config.Title, null, null, config.AutoShow, config.MaskType);
        }

        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            HideLoading();
            loading = Loading(title, null, null, true, maskType);
        }

        public void HideLoading()
        {
            loading?.Hide();
            loading = null;
        }

        internal void Record(string message)
        {
            lock (Messages)
            {
                Messages.Add(message);
            }
            Console.WriteLine("[UserDialogs] " + message);
        }
    }
}
