/*
 * One notification from /notification/GetAll; Time stays as text, unparsed.
 */
namespace TALLEVIO.Models.UserNs
{
    public class Notification
    {
        public string Message { get; set; }
        public string Time { get; set; }
    }
}
