/*
 * Checks FBPing.IsReachable with the network flag off and on, and that UnityPing gets an answer
 * from loopback within two seconds.
 */
using Facebook;
using UnityEngine;
using Xunit;

public class FBPingTests
{
    [Fact]
    public void IsNotReachableWithoutNetwork()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.False(FBPing.IsReachable);
    }

    [Fact]
    public void IsNotReachableWhenTheHostDoesNotResolve()
    {
        // With the flag on, the result rests on the ping itself, and LastError must name a
        // SocketException.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.False(FBPing.IsReachable);
        Assert.Contains("SocketException", FBPing.LastError);
    }

    [Fact]
    public void PingAnswersForLoopback()
    {
        Assert.True(UnityPing.Spawn().PingSync("127.0.0.1", 2f));
    }
}
