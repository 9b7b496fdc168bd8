/*
 * One device's name, chip id and type, posted in a list by FinalizeRegistration.
 */
namespace TALLEVIO.Database.Models.DeviceNs
{
    public class DeviceRegistrationResult
    {
        public string Name { get; set; }
        public string ChipId { get; set; }
        public DeviceType DeviceType { get; set; }
        public bool Delete { get; set; }
    }
}
