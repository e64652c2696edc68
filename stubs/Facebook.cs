// Stand-in for the Facebook SDK (Facebook.Unity): initialisation and app events, which print
// one line each instead of reaching the network.
using System;
using System.Collections.Generic;

namespace Facebook.Unity {
    public static class FB {
        public static bool IsInitialized { get; private set; }

        public static void Init() {
            IsInitialized = true;
        }

        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) {
            Console.WriteLine("FB.LogAppEvent " + logEvent);
        }
    }

    public static class AppEventName {
        public const string ActivatedApp = "fb_mobile_activate_app";
    }
}
