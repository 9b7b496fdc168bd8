/*
 * Gives the base addresses of the home-cloud server and the device, each from an environment
 * variable or a fixed default.
 */
using System;

namespace DradaRa.SiteManagement
{
    public static class Address
    {
        public static string server = Environment.GetEnvironmentVariable("DRADARA_SERVER") ?? "https://mobile.homecloud.example";
        public static string device = Environment.GetEnvironmentVariable("DRADARA_DEVICE") ?? "http://192.168.4.1";
    }
}
