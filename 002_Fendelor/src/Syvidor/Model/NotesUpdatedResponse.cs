namespace Syvidor.Model
{
    /// <summary>
    /// The addNotedataUpdate reply.
    /// </summary>
    public class NotesUpdatedResponse
    {
        public string message { get; set; }
    }
}
