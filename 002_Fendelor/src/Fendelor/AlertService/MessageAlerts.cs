namespace Fendelor.AlertService
{
    /// <summary>
    /// Holder of the alerts a page shows.
    /// </summary>
    public class MessageAlerts
    {
    }
}
