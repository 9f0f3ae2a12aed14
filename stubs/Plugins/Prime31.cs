// Stand-ins for the Prime31-style native bindings: Urban Airship (push registration: its events, which
// nothing raises here), the device's mail composer (keeps what it was asked to show), StoreKit (billing:
// types only, nothing is ever paid) and MoPub (ads: type only).
using System;
using UnityEngine;

public static class UrbanAirshipBinding
{
    public static Action registerNotificationsSuccess;
    public static Action<string> registerNotificationsFailure;
    public static Action<string> registerDeviceTokenSuccess;
    public static Action<string> registerDeviceTokenFailure;
}

public static class EmailComposerBinding
{
    /// <summary>The subject and body of the mail last shown, or null.</summary>
    public static string subject, body;

    public static void presentMailComposer(string subject, string body)
    {
        EmailComposerBinding.subject = subject;
        EmailComposerBinding.body = body;
    }
}

public class StoreKitProduct
{
}

public class StoreKitDownload
{
}

public class StoreKitTransaction
{
}

public class MoPubManager : MonoBehaviour
{
}
