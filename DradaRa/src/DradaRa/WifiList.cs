/*
 * Shared list of network names, null until some code assigns it.
 */
using System.Collections.Generic;

namespace DradaRa
{
    public static class WifiList
    {
        public static List<string> wifilist;
    }
}
