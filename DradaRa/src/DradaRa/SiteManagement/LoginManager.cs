/*
 * Signs a user in against the server and checks whether the server answers. A successful Login
 * stores the session token and email in Token, which the other managers send with each request, so
 * Login has to succeed before they are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace DradaRa.SiteManagement
{
    public static class LoginManager
    {
        /// <summary>
        /// Posts Email and Password as a form. The reply counts as a session id only if it has no
        /// "ERROR" and is exactly 128 characters long. Otherwise "" is returned and Token keeps its
        /// earlier values.
        /// </summary>
        public static string Login(string userEmail, string password)
        {
            HttpClient client = new HttpClient();
            var formPost = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>( "Email", userEmail ),
                new KeyValuePair<string, string>( "Password", password )
            });
            string url = Address.server + "/login";
            string sessionId = client.PostAsync(url, formPost).Result.Content.ReadAsStringAsync().Result;
            if (!sessionId.Contains("ERROR") && sessionId.Length == 128)
            {
                Token.token = sessionId;
                Token.email = userEmail;
                return sessionId;
            }
            else
            {
                return "";
            }
        }
        public static bool CheckServer()
        {
            // Any exception, including the 2000 ms timeout expiring, ends in false.
            try
            {
                HttpClient client = new HttpClient();
                client.Timeout = TimeSpan.FromMilliseconds(2000);
                string url = Address.server;
                string response = client.GetAsync(url).Result.Content.ReadAsStringAsync().Result;
                if (response != null)
                {
                    // The check ignores letter case, so a page containing "Mobile API" passes.
                    if (response.ToUpper().Contains("MOBILE"))
                        return true;
                    return false;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
