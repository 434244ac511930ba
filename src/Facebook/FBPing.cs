/*
 * Checks whether a fixed host can be reached. IsReachable first asks Reachability and Unity's
 * internet reachability, then resolves the host name through DNS and pings the first address with
 * a two-second timeout. The resolved address and the ping object live in static fields shared by
 * every caller; the lazily created Instance exists only to call GetHostEntry. A failed lookup
 * returns false and stores the exception text in LastError.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;


namespace Facebook
{
    /*!
   Class to wrap down FB ping algorithm.
    */
    public class FBPing
    {
        private const string _SERVER_HOST_NAME = "integrated-plugin-canvas-rsrc.fbsbx.com";
        private const float _TIME_OUT = 2.0f;

        private static FBPing _instance = null;
        public static FBPing Instance
        {
            get
            {
                return _instance ?? (_instance = new FBPing());
            }
        }

        private static string _serverIpAddress = null;
        private static IPing _ping = null;
        private static IPing Ping
        {
            get
            {
                if (_ping == null)
                {
                    // Spawned on first access and reused for every later ping.
                    _ping = UnityPing.Spawn();
                }
                return _ping;
            }
        }

        /*!
         Capture exception on host lookup
        */
        public static string LastError
        {
            get;
            private set;
        }

        /*!
         Returns whether FB is reachable or not
        */
        public static bool IsReachable
        {
            get
            {
                if (!Reachability.IsServerReachable)
                {
                    return false;
                }

                // Only the carrier data and local network states go on to lookup and ping;
                // NotReachable logs a warning when logging allows, and any other value falls
                // through to false.
                switch (Application.internetReachability)
                {
                    case NetworkReachability.ReachableViaCarrierDataNetwork:
                    case NetworkReachability.ReachableViaLocalAreaNetwork:
                        // The DNS lookup runs again on every read, so _serverIpAddress holds the
                        // latest successful result before the ping uses it.
                        if (Instance.GetHostEntry())
                        {
                            return Ping.PingSync(_serverIpAddress, _TIME_OUT);
                        }
                        break;
                    case NetworkReachability.NotReachable:
                        if (Log.Validate(Log.Type.Server, Log.Verbosity.Warning))
                        {
                            Debug.LogWarning("Reachability : Server Not Reachable");
                        }
                        break;
                }
                return false;
            }
        }

        private bool GetHostEntry()
        {
            try
            {
                // Only the first returned address is used; an empty AddressList throws
                // IndexOutOfRangeException, which the general handler below catches.
                _serverIpAddress = Dns.GetHostEntry(_SERVER_HOST_NAME).AddressList[0].ToString();
                return true;
            }
            catch (SocketException lSocketException)
            {
                if (Log.Validate(Log.Type.Server, Log.Verbosity.Error))
                {
                    Debug.LogWarning("Reachability : Exception: " + lSocketException);
                }
                // LastError is set only on failure and never cleared on success, so it can still
                // hold text from an earlier failed lookup.
                LastError = lSocketException.ToString();
            }
            catch (Exception lException)
            {
                if (Log.Validate(Log.Type.Server, Log.Verbosity.Error))
                {
                    Debug.LogWarning("Reachability : Exception: " + lException);
                }
                LastError = lException.ToString();
            }
            return false;
        }
    }
}
