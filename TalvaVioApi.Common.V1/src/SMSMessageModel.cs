/*
 * A text message body paired with the phone number it targets.
 */
namespace TalvaVioApi.Common.V1
{
    public class SMSMessageModel
    {
        public string phone { get; set; }
        public string message { get; set; }
    }
}
