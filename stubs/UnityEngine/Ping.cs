// Stand-in for the Unity engine's Ping, handing on to System.Net.NetworkInformation.Ping.

using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Ping
    {
        private readonly Task<PingReply> _reply;

        public Ping(string address)
        {
            _reply = new System.Net.NetworkInformation.Ping().SendPingAsync(address);
        }

        public bool isDone
        {
            get
            {
                return _reply.IsCompleted;
            }
        }

        /// <summary>
        /// The round trip in milliseconds, or -1 while no answer has come.
        /// </summary>
        public int time
        {
            get
            {
                return _reply.IsCompletedSuccessfully && _reply.Result.Status == IPStatus.Success
                    ? (int)_reply.Result.RoundtripTime
                    : -1;
            }
        }
    }
}
