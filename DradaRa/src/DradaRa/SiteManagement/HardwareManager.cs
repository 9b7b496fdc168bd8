/*
 * Configures a device directly over HTTP at Address.device by posting form fields, and reads the
 * device's main page. SetWifiAndChipId and SetWifi differ only in the extra chip id field. Both
 * block on the call and count it as a success when the reply text holds both "SSID" and
 * "password". No exceptions are caught, so network failures reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace DradaRa.SiteManagement
{
    public class HardwareManager
    {
        /// <summary>
        /// The chip id is sent under the form key hchwid. The success check is case-sensitive, so a
        /// reply with "ssid" but no "SSID" returns false.
        /// </summary>
        public static bool SetWifiAndChipId(string ssid,string password,string chipId)
        {
            var httpClient = new HttpClient();
            var formPost = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>( "ssid", ssid ),
                new KeyValuePair<string, string>( "password", password ),
                new KeyValuePair<string, string>( "hchwid", chipId )
            });
            string res = httpClient.PostAsync(Address.device, formPost).Result.Content.ReadAsStringAsync().Result;
            if(res.Contains("SSID") && res.Contains("password"))
            {
                return true;
            }
            return false;
        }
        public static bool SetWifi(string ssid, string password)
        {
            var httpClient = new HttpClient();
            var formPost = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>( "ssid", ssid ),
                new KeyValuePair<string, string>( "password", password )
            });
            string res = httpClient.PostAsync(Address.device, formPost).Result.Content.ReadAsStringAsync().Result;
            if (res.Contains("SSID") && res.Contains("password"))
            {
                return true;
            }
            return false;
        }
        public static string GetMainPage()
        {
            HttpClient client = new HttpClient();
            // The 2000 ms timeout bounds the wait. When it runs out, reading Result throws an
            // AggregateException wrapping a TaskCanceledException; it does not return an empty
            // string.
            client.Timeout = TimeSpan.FromMilliseconds(2000);
            return client.GetAsync(Address.device).Result.Content.ReadAsStringAsync().Result;

        }
    }
}
