// Stand-in for TALLEVIO devices in setup mode, at the device address: the first device still waiting
// answers. Its page says whether it is registered, its type and the Wi-Fi networks it sees; a POST of
// ssid, password (and hchwid, the new chip id) is stored in it, and it leaves setup mode.
// Arguments: the port, then a device each as Type:registered(yes|no):Ssid1,Ssid2
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;

namespace Stubs
{
    public class WaitingDevice
    {
        public string Type;
        public bool Registered;
        public List<string> Sees;
        public string Ssid, Password, ChipId;
    }

    public class DeviceServer : LoopbackServer
    {
        public readonly List<WaitingDevice> Devices = new List<WaitingDevice>();

        public DeviceServer(int port) : base(port) { }

        protected override string Answer(HttpListenerRequest request, string body)
        {
            var device = Devices.FirstOrDefault(d => d.Ssid == null);
            if (device == null) return "";
            if (request.HttpMethod == "POST")
            {
                var form = HttpUtility.ParseQueryString(body);
                device.Password = form["password"];
                device.ChipId = form["hchwid"] ?? device.ChipId;
                device.Ssid = form["ssid"];
                Console.WriteLine("Device: " + device.Type + " joins " + device.Ssid + (device.ChipId == null ? "" : " as " + device.ChipId));
                return "<html><body>Saved. SSID: " + device.Ssid + ", password: " + device.Password + "</body></html>";
            }
            string options = string.Concat(device.Sees.Select(ssid => "<option value=\"" + ssid + "\">" + ssid + "</option>"));
            return "<html><body><p>Registered: " + (device.Registered ? "yes" : "no") + "</p>"
                + "<a href=\"/info?devicetype=" + device.Type + "\">" + device.Type + "</a>"
                + "<form method=\"post\"><select name=\"ssid\">" + options + "</select>"
                + "<input name=\"password\"><input name=\"hchwid\"></form></body></html>";
        }

        static void Main(string[] args)
        {
            var server = new DeviceServer(int.Parse(args[0]));
            foreach (var spec in args.Skip(1).Select(a => a.Split(':')))
                server.Devices.Add(new WaitingDevice { Type = spec[0], Registered = spec[1] == "yes", Sees = spec[2].Split(',').ToList() });
            Console.WriteLine("Device: on http://127.0.0.1:" + args[0] + " with " + server.Devices.Count + " device(s) in setup mode");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
