/*
 * JSON body for RegisterDevices: device count plus the caller's email and token.
 */
namespace TALLEVIO.Models.DeviceNs
{
    public class RegisterDeviceModel
    {
        public int Count { get; set; }
        public string Email { get; set; }
        public string Token { get; set; }
    }
}
