/*
 * Talks to the site server for the signed-in account. It fetches notifications, asks the server to
 * register a number of devices and posts back the finished registration, all as blocking HTTP
 * calls. Each request sends the token and email that LoginManager.Login stored in Token, so these
 * calls depend on a successful login first. Registration runs in two steps: RegisterDevices, then
 * FinalizeRegistration. GetDeviceStates builds its list in memory and makes no request.
 */
using Newtonsoft.Json;
using TALLEVIO.Models.DeviceNs;
using TALLEVIO.Models.UserNs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Http;
using TALLEVIO.Database.Models.DeviceNs;
using System.Net.Http.Headers;

namespace DradaRa.SiteManagement
{
    public class DeviceManager
    {
        /// <summary>
        /// Blocks on a GET to /notification/GetAll and deserializes the body as a JSON array of
        /// Notification. Any exception inside the try, such as a failed request or malformed JSON,
        /// is swallowed.
        /// </summary>
        public static List<Notification> GetNotifications()
        {
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Add("Token", Token.token);
            client.DefaultRequestHeaders.Add("Email", Token.email);
            // This list is what the caller gets back when the try block throws, so a failure looks
            // like "no notifications".
            List<Notification> result = new List<Notification>();
            try
            {
                result= JsonConvert.DeserializeObject<List<Notification>>(client.GetAsync(Address.server + "/notification/GetAll").Result.Content.ReadAsStringAsync().Result);
            }catch(Exception) { }
            return result;
        }
        /// <summary>
        /// Returns fourteen Device entries written in code: cameras, 5 V lights and switches.
        /// Nothing is fetched, so each Connected value is just the literal below.
        /// </summary>
        public static List<Device> GetDeviceStates()
        {
            List<Device> devices = new List<Device>();
            devices.Add(new Device()
            {
                Connected = false,
                Name = "Device in the kitchen",
                Type = DeviceType.JALTANEX_CAMERA
            });
            devices.Add(new Device()
            {
                Connected = true,
                Name = "Device in the kitchen 2",
                Type = DeviceType.JALTANEX_CAMERA
            });
            devices.Add(new Device()
            {
                Connected = false,
                Name = "Device in the kitchen 3",
                Type = DeviceType.JALTANEX_CAMERA
            });
            devices.Add(new Device()
            {
                Connected = false,
                Name = "Device in the kitchen 4",
                Type = DeviceType.JALTANEX_LIGHT_5V
            });
            devices.Add(new Device()
            {
                Connected = true,
                Name = "Device in the kitchen 5",
                Type = DeviceType.JALTANEX_LIGHT_5V
            });
            devices.Add(new Device()
            {
                Connected = false,
                Name = "Device in the kitchen 6",
                Type = DeviceType.JALTANEX_LIGHT_5V
            });
            devices.Add(new Device()
            {
                Connected = false,
                Name = "Garage",
                Type = DeviceType.JALTANEX_LIGHT_5V
            });
            devices.Add(new Device()
            {
                Connected = true,
                Name = "Garage 2",
                Type = DeviceType.JALTANEX_LIGHT_5V
            });
            devices.Add(new Device()
            {
                Connected = false,
                Name = "Living room 1",
                Type = DeviceType.JALTANEX_LIGHT_5V
            });
            devices.Add(new Device()
            {
                Connected = false,
                Name = "Living room 2",
                Type = DeviceType.JALTANEX_LIGHT_5V
            });
            devices.Add(new Device()
            {
                Connected = true,
                Name = "Bed room 1",
                Type = DeviceType.JALTANEX_SWITCH
            });
            devices.Add(new Device()
            {
                Connected = false,
                Name = "Bed room 2",
                Type = DeviceType.JALTANEX_SWITCH
            });
            devices.Add(new Device()
            {
                Connected = true,
                Name = "Bed room 3",
                Type = DeviceType.JALTANEX_SWITCH
            });
            devices.Add(new Device()
            {
                Connected = false,
                Name = "Bed room 4",
                Type = DeviceType.JALTANEX_SWITCH
            });
            return devices;
        }
        /// <summary>
        /// Sends the token and email twice, as headers and inside the JSON body next to Count. For
        /// example, count 3 gives a body with "Count":3 plus the email and token. The reply is read
        /// as a JSON array of strings.
        /// </summary>
        public static List<string> RegisterDevices(int count)
        {
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Add("Token", Token.token);
            client.DefaultRequestHeaders.Add("Email", Token.email);
            StringContent content = new StringContent(JsonConvert.SerializeObject(new RegisterDeviceModel
            {
                Token = Token.token,
                Email = Token.email,
                Count = count
            }), Encoding.UTF8, "application/json");
            // The POST sits outside the try, so a request that fails to reach the server throws to
            // the caller instead of giving an empty list.
            HttpResponseMessage result = client.PostAsync(Address.server + "/device/RegisterDevices", content).Result;
            // Only reading and deserializing the reply are guarded; a body that isn't a JSON
            // string array yields an empty list.
            try
            {
                 return JsonConvert.DeserializeObject<List<string>>(result.Content.ReadAsStringAsync().Result);
            }
            catch(Exception)
            {
                return new List<string>();
            }
        }
        /// <summary>
        /// Posts the whole list as JSON and judges the outcome only by the reply text. Any reply
        /// containing "ERROR" gives false; anything else, even an empty body, gives true. Request
        /// failures are not caught.
        /// </summary>
        public static bool FinalizeRegistration(List<DeviceRegistrationResult> data)
        {
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Add("Token", Token.token);
            client.DefaultRequestHeaders.Add("Email", Token.email);
            // No encoding or media type is given here, so StringContent uses its default
            // text/plain with UTF-8, unlike the application/json body in RegisterDevices.
            StringContent content = new StringContent(JsonConvert.SerializeObject(data));
            string result = client.PostAsync(Address.server + "/device/FinalizeRegistration", content).Result.Content.ReadAsStringAsync().Result;
            if(result.Contains("ERROR"))
            {
                return false;
            }
            return true;
        }
    }
}
