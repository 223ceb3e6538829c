/*
 * Runs NetworkSession as host against the client held in other, in a match whose id comes from the
 * static lastMatch, which only grows, so no two test instances share one. Messages that other
 * receives collect in inbox in arrival order, and the assertions index them directly. The tests
 * cover joining, each message kind in both directions, per-race reset, sender filtering, and
 * position sync between two RtmPlayerSync copies that share a view id.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using GameCore;
using UnityEngine;
using Xunit;
using 귤;

public class NetworkTests : SceneTest
{
    static uint lastMatch = 1000;
    readonly List<귿> inbox = new List<귿>();
    readonly 귭 other = new 귭();

    /// <summary>NetworkSession creates a match and the other player, a second client, joins it and sends its name.</summary>
    public NetworkTests()
    {
        NetworkSession.Initialize();
        other.그();
        // The Rival name set in this callback is what GetRemoteName is later expected to return.
        other.귤(new 귱(connected => other.귤(true, new 긱 { name = "Rival" }, 255)));
        other.귤(new 귵((reliable, sender, message) => inbox.Add(message)));
        uint match = ++lastMatch;
        NetworkSession.CreateMatch(match);
        other.궼(match);
    }

    [Fact]
    public void MatchConnectsBothPlayers()
    {
        궽 client = NetworkSession.GetClient();
        NetworkSession.Initialize();
        Assert.Same(client, NetworkSession.GetClient());
        Assert.True(NetworkSession.IsHost());
        Assert.Equal(other.긔().id, NetworkSession.GetRemotePeer().id);
        Assert.Equal(NetworkSession.GetLocalPeer().id, other.긖()[0].id);
        Assert.False(other.긖()[0].금());
        Assert.Equal("Rival", NetworkSession.GetRemoteName());
        Assert.Equal(GameSettings.GetPlayerName(), ((긱)inbox[0]).name);

        bool? joined = null;
        귭 stranger = new 귭();
        stranger.그();
        stranger.귤(new 귱(connected => joined = connected));
        // Match id 1 lies below every id lastMatch hands out, which are 1001 and up, so this join
        // is expected to report false.
        stranger.궼(1u);
        Assert.False(joined);
    }

    [Fact]
    public void MessagesReachTheOtherSide()
    {
        GameManager game = Make("game").AddComponent<GameManager>();
        // Three frames of 0.5 s give the 1.5 s that SendResult is expected to carry as float bits.
        Run(3, 0.5f);
        GameSettings.SetSelectedVehicle("moto4");
        inbox.Clear();
        NetworkSession.SendVehicle();
        NetworkSession.SendReady();
        NetworkSession.SendResult();
        NetworkSession.SendGameEvent(7);
        NetworkSession.SendValue(9);
        NetworkSession.SendState(new 귟());
        Assert.Equal("moto4", ((궻)inbox[0]).vehicle);
        Assert.Equal(new 긤 { command = 1, 궼 = 1 }, inbox[1]);
        Assert.Equal(1.5f, BitConverter.Int32BitsToSingle(((긤)inbox[2]).궼));
        Assert.Equal(new 긤 { command = 3, 궼 = 7 }, inbox[3]);
        Assert.Equal(new 긤 { command = 4, 궼 = 9 }, inbox[4]);
        Assert.IsType<귟>(inbox[5]);

        // Sent back, command 1 marks ready, 2 carries a time as float bits, 3 is checked through
        // the GameManager and 4 carries a value.
        other.귤(true, new 궻 { vehicle = "car9", 궼 = 1 }, 255);
        other.귤(true, new 긤 { command = 1, 궼 = 1 }, 255);
        other.귤(true, new 긤 { command = 2, 궼 = BitConverter.SingleToInt32Bits(61.37f) }, 255);
        other.귤(true, new 긤 { command = 3, 궼 = 5 }, 255);
        other.귤(true, new 긤 { command = 4, 궼 = 11 }, 255);
        other.귤(true, new 귟(), 255);
        Assert.Equal("car9", NetworkSession.GetRemoteVehicle());
        Assert.True(NetworkSession.IsRemoteVehicleReceived());
        Assert.True(NetworkSession.IsRemoteReady());
        Assert.Equal(61.37f, NetworkSession.GetRemoteTime());
        Assert.True(game.귌());
        Assert.Equal(11, NetworkSession.GetRemoteValue());
        Assert.NotNull(NetworkSession.GetRemoteState());

        // Reset is expected to clear the per-race values but keep the remote vehicle, the remote
        // name and the host role.
        NetworkSession.Reset();
        Assert.False(NetworkSession.IsRemoteVehicleReceived());
        Assert.False(NetworkSession.IsRemoteReady());
        Assert.Equal(0f, NetworkSession.GetRemoteTime());
        Assert.Equal(0, NetworkSession.GetRemoteValue());
        Assert.Null(NetworkSession.GetRemoteState());
        Assert.Equal("car9", NetworkSession.GetRemoteVehicle());
        Assert.Equal("Rival", NetworkSession.GetRemoteName());
        Assert.True(NetworkSession.IsHost());
    }

    [Fact]
    public void MessageFromUnknownSenderIsDropped()
    {
        other.귤(true, new 궻 { vehicle = "car9", 궼 = 1 }, 255);
        // OnMessage is private, so reflection feeds it a message from a sender other than the
        // match peer. The car9 set just before must survive.
        typeof(NetworkSession).GetMethod("OnMessage", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { true, "stranger", new 궻 { vehicle = "car3", 궼 = 1 } });
        Assert.Equal("car9", NetworkSession.GetRemoteVehicle());
    }

    [Fact]
    public void CarSyncReachesTheOtherPlayersCopy()
    {
        Make("game").AddComponent<GameManager>();
        GameObject owner = Make("owner");
        owner.AddComponent<RtmView>().SetViewId(1);
        Make("entity", owner).AddComponent<NetEntity>().isOwner = true;
        RoarCar car = owner.AddComponent<RoarCar>();
        car.lights = 1;
        car.handbrake = 1;
        car.gauge = 2f;
        VehicleControl control = owner.AddComponent<VehicleControl>();
        control.bar = Make("bar", owner).transform;
        control.bar.localEulerAngles = new Vector3(0f, 30f, 0f);
        RtmPlayerSync ownerSync = owner.AddComponent<RtmPlayerSync>();

        GameObject copy = Make("copy");
        RtmView copyView = copy.AddComponent<RtmView>();
        copyView.SetViewId(1);
        copy.AddComponent<NetEntity>();
        RtmPlayerSync copySync = copy.AddComponent<RtmPlayerSync>();
        int received = 0;
        copyView.AddSyncListener(new 긋((reliable, sender, message) => received++));

        // The owner moves 0.1 per 0.01 s frame for one second, and the test allows 15 to 21
        // deliveries.
        for (int i = 0; i < 100; i++)
        {
            owner.transform.localPosition = new Vector3(i * 0.1f, 0f, 0f);
            Run(1, 0.01f);
        }
        Assert.InRange(received, 15, 21);
        Run(10, 0.01f);
        int sent = received;
        // With the owner still, the fifty frames after the ten flushing frames are expected to
        // send nothing, and forceSync then forces exactly one send.
        Run(50, 0.01f);
        Assert.Equal(sent, received);
        ownerSync.forceSync = true;
        Run(6, 0.01f);
        Assert.Equal(sent + 1, received);

        Near(owner.transform.localPosition, copy.transform.localPosition);
        Assert.Equal(30f, copy.transform.localEulerAngles.y, 2);
        Assert.True(copySync.HasFlag(RtmPlayerSync.EnRtmPlayerSyncFlag.LIGHT | RtmPlayerSync.EnRtmPlayerSyncFlag.HANDBREAK));
        Assert.False(copySync.HasFlag(RtmPlayerSync.EnRtmPlayerSyncFlag.BOOSTER));
        Assert.Equal(10f, copySync.GetGaugeValue());
        // By now 166 frames of 0.01 s have run, about 1.66 s, so a race time over 0.5 is expected.
        Assert.True(copySync.GetRaceTime() > 0.5f);

        // A stray command message, and a dispatch after the component is destroyed, are both
        // expected to leave the copied LIGHT flag set.
        copyView.DispatchSync(false, "x", new 긤 { command = 1 });
        UnityEngine.Object.Destroy(copySync);
        copyView.DispatchSync(false, "x", new 긑());
        Assert.True(copySync.HasFlag(RtmPlayerSync.EnRtmPlayerSyncFlag.LIGHT));
    }
}
