using UnityEngine;

public static class Reachability
{
    /// <summary>
    /// False when the device has no network.
    /// </summary>
    public static bool IsServerReachable
    {
        get
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }
}
