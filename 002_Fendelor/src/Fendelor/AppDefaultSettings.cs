namespace Fendelor
{
    /// <summary>
    /// The values of App.Settings: TimeDiffrence is the offset in minutes added to UTC for the
    /// times shown.
    /// </summary>
    public class AppDefaultSettings
    {
        public double TimeDiffrence { get; set; }
    }
}
