// Stand-in for the Unity engine's Application, NetworkReachability and Debug: only the members that
// this project calls.

using System;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        private static string _persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");

        /// <summary>
        /// The game's data folder, where the localization terms file lies.
        /// </summary>
        public static string dataPath = AppContext.BaseDirectory;

        public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable()
            ? NetworkReachability.ReachableViaLocalAreaNetwork
            : NetworkReachability.NotReachable;

        /// <summary>
        /// The folder is created when read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set
            {
                _persistentDataPath = value;
            }
        }
    }

    public static class Debug
    {
        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }
    }
}
