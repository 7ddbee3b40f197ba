namespace Fendelor.ViewModels
{
    /// <summary>
    /// Sender of the calendar "refresh" message that reloads the pipeline list.
    /// </summary>
    public class SfCalendarViewModel
    {
    }
}
