/*
 * Answers PingSync by starting an engine Ping and blocking the caller until the ping completes or
 * the time-out passes.
 */
using System.Diagnostics;

namespace Facebook
{
    /// <summary>
    /// IPing through the engine's Ping.
    /// </summary>
    public class UnityPing : IPing
    {
        public static IPing Spawn()
        {
            return new UnityPing();
        }

        public bool PingSync(string address, float timeOut)
        {
            var ping = new UnityEngine.Ping(address);
            var watch = Stopwatch.StartNew();
            while (!ping.isDone && watch.Elapsed.TotalSeconds < timeOut)
            {
                System.Threading.Thread.Sleep(10);
            }
            // time stays -1 unless a successful reply arrived, so a time-out gives false.
            return ping.time >= 0;
        }
    }
}
