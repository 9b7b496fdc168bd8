// Stand-in for the home-cloud server: a small working server on loopback for the calls the app makes,
// with the accounts it was started with, the sessions it gave out, chip ids, devices and notifications.
// Arguments: the port and the accounts file (a line "email password" for each account).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using TALLEVIO.Database.Models.DeviceNs;
using TALLEVIO.Models.DeviceNs;
using TALLEVIO.Models.UserNs;

namespace Stubs
{
    public class HomeCloudServer : LoopbackServer
    {
        readonly Dictionary<string, string> accounts;
        readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        readonly Dictionary<string, string> chipIds = new Dictionary<string, string>();
        readonly Dictionary<string, List<Notification>> notifications = new Dictionary<string, List<Notification>>();
        public readonly List<(string Email, DeviceRegistrationResult Device)> Devices = new List<(string, DeviceRegistrationResult)>();

        public HomeCloudServer(int port, Dictionary<string, string> accounts) : base(port) => this.accounts = accounts;

        protected override string Answer(HttpListenerRequest request, string body)
        {
            string path = request.Url.AbsolutePath;
            if (path == "/") return "Home cloud MOBILE service";
            if (path == "/login")
            {
                var form = HttpUtility.ParseQueryString(body);
                string email = form["Email"], password = form["Password"];
                if (string.IsNullOrEmpty(password) || !accounts.TryGetValue(email ?? "", out var known) || known != password)
                    return "ERROR: wrong email or password";
                string token = string.Concat(Enumerable.Range(0, 4).Select(_ => Guid.NewGuid().ToString("N")));
                sessions[token] = email;
                Console.WriteLine("HomeCloud: " + email + " signed in");
                return token;
            }
            string user = request.Headers["Email"];
            if (!sessions.TryGetValue(request.Headers["Token"] ?? "", out var owner) || owner != user)
                return "ERROR: not signed in";
            if (!notifications.ContainsKey(user)) notifications[user] = new List<Notification>();
            switch (path)
            {
                case "/notification/GetAll":
                    return JsonConvert.SerializeObject(notifications[user]);
                case "/device/RegisterDevices":
                    var ids = Enumerable.Range(0, JsonConvert.DeserializeObject<RegisterDeviceModel>(body).Count)
                        .Select(_ => Guid.NewGuid().ToString("N").Substring(0, 16)).ToList();
                    ids.ForEach(id => chipIds[id] = user);
                    Console.WriteLine("HomeCloud: chip ids for " + user + ": " + string.Join(", ", ids));
                    return JsonConvert.SerializeObject(ids);
                case "/device/FinalizeRegistration":
                    var results = JsonConvert.DeserializeObject<List<DeviceRegistrationResult>>(body);
                    if (results.Any(r => !chipIds.TryGetValue(r.ChipId ?? "", out var given) || given != user))
                        return "ERROR: a chip id was not given to this user";
                    foreach (var result in results)
                    {
                        chipIds.Remove(result.ChipId);
                        Devices.Add((user, result));
                        Console.WriteLine("HomeCloud: device " + result.ChipId + " (" + result.DeviceType + ") registered to " + user);
                    }
                    if (results.Count > 0)
                        notifications[user].Add(new Notification { Message = results.Count + " new device(s) registered", Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm") });
                    return "OK: " + results.Count + " device(s) registered";
            }
            return "ERROR: unknown call " + path;
        }

        static void Main(string[] args)
        {
            var accounts = File.ReadAllLines(args[1]).Select(l => l.Split(' ')).Where(a => a.Length == 2).ToDictionary(a => a[0], a => a[1]);
            new HomeCloudServer(int.Parse(args[0]), accounts);
            Console.WriteLine("HomeCloud: on http://127.0.0.1:" + args[0] + " with " + accounts.Count + " account(s)");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
