/*
 * Starts the OneSignal push SDK when this component starts, registers a static handler for opened
 * notifications, then tags the device.
 */
using OneSignalPush;
using UnityEngine;

public class OneNotification : MonoBehaviour
{
    static  OneSignal.NotificationOpened sk;
    // Start is called before the first frame update
    void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER").
          HandleNotificationOpened(HandleNotificationOpened).
          EndInit();
        // Sent after EndInit, once the SDK has been initialized.
        OneSignal.SendTag("TesterKey", "Christmas");

    }

    static private void HandleNotificationOpened(OSNotificationOpenedResult result)
    {

    }
}
