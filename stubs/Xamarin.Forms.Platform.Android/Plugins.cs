// Stands in for the Android parts of the plug-ins: Acr.UserDialogs' toasts, alerts and progress
// dialogs (UserDialogs.Instance is set to ScreenUserDialogs, which shows them on the text screen),
// Xamarin.Essentials' dialer (PhoneDialer.Opened is shown as "-- dialer: NUMBER") and
// Plugin.Media's photo picker (CrossMedia.PhotoAsked is shown as "-- photo picker: ...").
// TextDevice's constructor calls Init after it made itself TextDevice.Current, so from then on a
// device is there to show them.
using System;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;

namespace Xamarin.Forms.Platform.Android
{
    static class Plugins
    {
        static bool initialized;

        public static void Init()
        {
            if (initialized)
            {
                return;
            }
            initialized = true;
            UserDialogs.Instance = new ScreenUserDialogs();
            Xamarin.Essentials.PhoneDialer.Opened += number => TextDevice.Current.Notice("-- dialer: " + number);
            Plugin.Media.CrossMedia.PhotoAsked += () => TextDevice.Current.Notice("-- photo picker: a photo (no photo library on this machine: nothing picked)");
        }
    }

    /// <summary>Acr.UserDialogs on the text screen: a toast is a line on the next screen, a loading
    /// dialog a line on every screen while it shows, an alert a dialog that "answer OK" closes.</summary>
    public class ScreenUserDialogs : IUserDialogs
    {
        IProgressDialog shared;

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            return Open(message, title, okText, null);
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            var done = new TaskCompletionSource<bool>();
            Open(message, title, okText, done);
            return done.Task;
        }

        public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
        {
            TextDevice.Current.Notice("-- toast: " + title);
            return new Closer(null);
        }

        public IProgressDialog Loading(string title = null, Action onCancel = null, string cancelText = null, bool show = true, MaskType? maskType = null)
        {
            var dialog = new ScreenProgressDialog(title);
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
            shared = Loading(title, null, null, true, maskType);
        }

        public void HideLoading()
        {
            shared?.Hide();
            shared = null;
        }

        static IDisposable Open(string message, string title, string okText, TaskCompletionSource<bool> done)
        {
            var device = TextDevice.Current;
            var ok = okText ?? "OK";
            object handle = device.OpenDialog(TextDevice.AlertText(title, message, new[] { ok }), new[] { ok },
                answer =>
                {
                    if (!string.Equals(answer, ok, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                    done?.TrySetResult(true);
                    return true;
                },
                () => done?.TrySetResult(true));
            return new Closer(() => device.CloseDialog(handle));
        }

        class Closer : IDisposable
        {
            Action close;

            public Closer(Action close)
            {
                this.close = close;
            }

            public void Dispose()
            {
                Interlocked.Exchange(ref close, null)?.Invoke();
            }
        }

        class ScreenProgressDialog : IProgressDialog
        {
            readonly string title;

            public ScreenProgressDialog(string title)
            {
                this.title = title;
            }

            public void Show()
            {
                TextDevice.Current.SetLoading(this, title ?? "");
            }

            public void Hide()
            {
                TextDevice.Current.SetLoading(this, null);
            }

            public void Dispose()
            {
                Hide();
            }
        }
    }
}
