using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// The game's side of the outside services: ads and Facebook events.
/// </summary>
public static class XRHandler {
    public static void ShowBanner() {
        if (GDPR.Consents()) {
            Ads.ShowBanner();
        }
        else {
            GDPR.ShowConsentPopup();
        }
    }

    public static void LogFBEvent(string eventName, float? valueToSum, Dictionary<string, object> parameters) {
        FB.LogAppEvent(eventName, valueToSum, parameters);
    }
}
