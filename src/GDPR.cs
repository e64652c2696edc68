/*
 * Reports consent as granted unconditionally; showing the popup only logs a message.
 */
using System;
using UnityEngine;

public static class GDPR {
    public static Boolean Consents() {
        return true;
    }

    public static void ShowConsentPopup() {
        Device.Log("Showing consent popup...");
    }
}
