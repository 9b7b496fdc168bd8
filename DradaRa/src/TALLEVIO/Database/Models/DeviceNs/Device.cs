/*
 * One device's name, connection flag and type, as listed.
 */
using System;

namespace TALLEVIO.Database.Models.DeviceNs
{
    public class Device
    {
        public string Name { get; set; }
        public bool Connected { get; set; }
        public DeviceType Type { get; set; }
    }
}
