// Stand-in for the Acr.UserDialogs package (not served by any registry here): the settings of a
// progress dialog, with the fluent setters the app uses.
namespace Acr.UserDialogs
{
    public class ProgressDialogConfig
    {
        public string Title { get; set; }

        public bool IsDeterministic { get; set; }

        public MaskType MaskType { get; set; } = MaskType.Black;

        public bool AutoShow { get; set; } = true;

        public ProgressDialogConfig SetTitle(string title)
        {
            Title = title;
            return this;
        }

        public ProgressDialogConfig SetMaskType(MaskType maskType)
        {
            MaskType = maskType;
            return this;
        }
    }
}
