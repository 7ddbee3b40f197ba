/*
 * Reply holding only a message string.
 */
namespace Syvidor.Model
{
    public class SMSResponse
    {
        public string message { get; set; }
    }
}
