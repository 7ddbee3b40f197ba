// Stand-in for the Acr.UserDialogs package (not served by any registry here): the loading dialog
// of RecordingUserDialogs, which records when it is shown and hidden. Alerts and toasts return
// one without a title, whose Dispose does nothing.
namespace Acr.UserDialogs
{
    internal class RecordedProgressDialog : IProgressDialog
    {
        readonly RecordingUserDialogs owner;
        readonly string title;
        bool showing;

        internal RecordedProgressDialog(RecordingUserDialogs owner, string title)
        {
            this.owner = owner;
            this.title = title;
        }

        public void Show()
        {
            if (!showing)
            {
                showing = true;
                owner.Record("Loading shown: " + title);
            }
        }

        public void Hide()
        {
            if (showing)
            {
                showing = false;
                owner.Record("Loading hidden: " + title);
            }
        }

        public void Dispose()
        {
            Hide();
        }
    }
}
