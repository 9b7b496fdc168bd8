/*
 * Session token and email shared by all managers; Login fills both.
 */
namespace DradaRa.SiteManagement
{
    public static class Token
    {
        public static string token;
        public static string email;
    }
}
