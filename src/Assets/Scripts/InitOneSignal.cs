/*
 * Starts the OneSignal SDK when this component starts. It passes the app identifiers and turns on
 * automatic prompting and in-app launch URLs before EndInit.
 */
using System.Collections.Generic;
using UnityEngine;

public class InitOneSignal : MonoBehaviour
{
    private void Start()
    {
        OneSignal.UnityBuilder initOneSignal = OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER");
        Dictionary<string, bool> settings = new Dictionary<string, bool>();
        settings.Add("kOSSettingsAutoPrompt", true);
        settings.Add("kOSSettingsInAppLaunchURL", true);
        initOneSignal.Settings(settings).EndInit();
    }
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }
}
