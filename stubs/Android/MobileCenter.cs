// Stand-in for the analytics SDK (Microsoft.Azure.Mobile: MobileCenter, Analytics, Crashes): it starts
// nothing and sends nothing.
using System;

namespace Microsoft.Azure.Mobile
{
    public static class MobileCenter
    {
        public static void Start(string appSecret, params Type[] services) { }
    }
}

namespace Microsoft.Azure.Mobile.Analytics
{
    public class Analytics { }
}

namespace Microsoft.Azure.Mobile.Crashes
{
    public class Crashes { }
}
