/*
 * Keeps one network client and the state of a two-player session in static fields. Initialize
 * creates the client once and hands it OnConnected and OnMessage. On connection, the local and
 * remote peers are recorded and the player's name is sent. The Send methods wrap local data in
 * messages that carry numeric command codes. OnMessage routes each incoming message by its type
 * code to a handler that fills the remote fields, and game code reads those fields back through
 * the getters. Reset clears the per-race remote fields between races.
 */
using System;
using UnityEngine;
using 귤;

namespace GameCore
{
public static class NetworkSession
{
	private static 궽 client;
	private static 귚 localPeer;
	private static 귚 remotePeer;
	private static string remoteVehicle;
	private static string remoteName;
	private static bool localReady = false;
	private static bool remoteReady = false;
	private static bool remoteVehicleReceived = false;
	private static float remoteTime = 0f;
	private static int remoteValue = 0;
	private static bool isHost = false;
	private static 귟? remoteState = null;
	private static NetworkSession.MatchMode matchMode = NetworkSession.MatchMode.Create;
	private static uint matchId = 0u;
	
	public static void Initialize()
	{
		// A second call returns early, so the callbacks are registered only once.
		if(null != client)
		{
			return;
		}
		client = new 귭();
		if(null != client)
		{
			client.그();
			client.귤(new 귱(OnConnected));
			client.귤(new 귵(OnMessage));
		}
	}
	
	private static void OnConnected(bool connected)
	{
		if(connected)
		{
			SetLocalPeer(client.긔());
			// With fewer than two peers, the host flag and remote peer keep their previous values,
			// but the name is still sent.
			if(client.긖().Count >= 2)
			{
				SetIsHost(client.긖()[0].금());
				// The remote peer is the first of the first two entries whose 금() is false. If
				// both return true, no remote peer is set.
				if(false == client.긖()[0].금())
				{
					SetRemotePeer(client.긖()[0]);
				}
				else if(false == client.긖()[1].금())
				{
					SetRemotePeer(client.긖()[1]);
				}
			}
			긱 message = new 긱();
			message.name = GameSettings.GetPlayerName();
			client.귤(true, message, (byte)RtmView.EnRtmViewType.MAX);
		}
	}
	
	public static 궽 GetClient()
	{
		return client;
	}
	
	private static void SetLocalPeer(귚 value)
	{
		localPeer = value;
	}
	
	public static 귚 GetLocalPeer()
	{
		return localPeer;
	}
	
	private static void SetRemotePeer(귚 value)
	{
		remotePeer = value;
	}
	
	public static 귚 GetRemotePeer()
	{
		return remotePeer;
	}
	
	private static void SetRemoteVehicle(string value)
	{
		remoteVehicle = value;
	}
	
	public static string GetRemoteVehicle()
	{
		return remoteVehicle;
	}
	
	private static void SetRemoteName(string value)
	{
		remoteName = value;
	}
	
	public static string GetRemoteName()
	{
		return remoteName;
	}
	
	private static void SetLocalReady(bool value)
	{
		localReady = value;
	}
	
	public static bool IsLocalReady()
	{
		return localReady;
	}
	
	private static void SetRemoteReady(bool value)
	{
		remoteReady = value;
	}
	
	public static bool IsRemoteReady()
	{
		return remoteReady;
	}
	
	private static void SetRemoteVehicleReceived(bool value)
	{
		remoteVehicleReceived = value;
	}
	
	public static bool IsRemoteVehicleReceived()
	{
		return remoteVehicleReceived;
	}
	
	private static void SetRemoteTime(float value)
	{
		remoteTime = value;
	}
	
	public static float GetRemoteTime()
	{
		return remoteTime;
	}
	
	private static void SetRemoteValue(int value)
	{
		remoteValue = value;
	}
	
	public static int GetRemoteValue()
	{
		return remoteValue;
	}
	
	private static void SetIsHost(bool value)
	{
		isHost = value;
	}
	
	public static bool IsHost()
	{
		return isHost;
	}
	
	private static void SetRemoteState(귟? value)
	{
		remoteState = value;
	}
	
	public static 귟? GetRemoteState()
	{
		return remoteState;
	}
	
	public static void SetMatchMode(NetworkSession.MatchMode value)
	{
		matchMode = value;
	}
	
	public static NetworkSession.MatchMode GetMatchMode()
	{
		return matchMode;
	}
	
	public static void SetMatchId(uint value)
	{
		matchId = value;
	}
	
	public static uint GetMatchId()
	{
		return matchId;
	}
	
	public static void SendReady()
	{
		if(null != GetClient())
		{
			SetLocalReady(true);
			긤 message = new 긤();
			message.command = 1;
			message.궼 = 1;
			GetClient().귤(true, message, (byte)RtmView.EnRtmViewType.MAX);
		}
	}

	public static void SendResult()
	{
		if(null != GetClient())
		{
			// The float time is reinterpreted bit for bit as an int so it fits the integer field.
			// For example, 1.5f becomes 1069547520. HandleCommandMessage reverses this with
			// BitConverter.ToSingle.
			float time = GameManager.귤().긎();
			byte[] bytes = BitConverter.GetBytes(time);
			int val = BitConverter.ToInt32(bytes, 0);
			긤 message = new 긤();
			message.command = 2;
			message.궼 = val;
			GetClient().귤(true, message, (byte)RtmView.EnRtmViewType.MAX);
			SetRemoteReady( GameManager.귤().귌() );
		}
	}
	
	public static void SendVehicle()
	{
		if(null != GetClient())
		{
			궻 message = new 궻();
			message.vehicle = GameSettings.GetSelectedVehicle();
			message.궼 = 1;
			GetClient().귤(true, message, (byte)RtmView.EnRtmViewType.MAX);
		}
	}
	
	/// <summary>
	/// Unlike SendReady, SendResult and SendVehicle, this method and the two below call the client
	/// without a null check, so Initialize must have run first.
	/// </summary>
	public static void SendState(귟 state)
	{
		GetClient().귤(true, state, (byte)RtmView.EnRtmViewType.MAX);
	}
	
	public static void SendGameEvent(int value)
	{
		긤 message = new 긤();
		message.command = 3;
		message.궼 = value;
		GetClient().귤(true, message, (byte)RtmView.EnRtmViewType.MAX);
	}

	public static void SendValue(int value)
	{
		긤 message = new 긤();
		message.command = 4;
		message.궼 = value;
		GetClient().귤(true, message, (byte)RtmView.EnRtmViewType.MAX);
	}
	
	/// <summary>
	/// Leaves the peers, the remote name and vehicle, the host flag, the match mode and the match
	/// id untouched.
	/// </summary>
	public static void Reset()
	{
		SetRemoteVehicleReceived(false);
		SetLocalReady(false);
		SetRemoteReady(false);
		SetRemoteTime(0f);
		SetRemoteValue(0);
		SetRemoteState(null);
	}
	
	public static void CreateMatch(uint id)
	{
		if(null != GetClient())
		{
			// The mode is recorded before the client request, so GetMatchMode reflects the attempt
			// even if the request fails.
			SetMatchMode(NetworkSession.MatchMode.Create);
			GetClient().귤(id);
		}
	}
	
	public static void JoinMatch(uint id)
	{
		if(null != GetClient())
		{
			SetMatchMode(NetworkSession.MatchMode.Join);
			GetClient().궼(id);
		}
	}
	
	private static void OnMessage(bool reliable, string sender, 귿 message)
	{
		if(null == message)
		{
			return;
		}
		// The type codes are 1 for vehicle, 2 for command, 4 for name and 5 for state. Any other
		// code is ignored.
		switch(message.귤())
		{
			case 1:
				HandleVehicleMessage(sender, (궻)message);
            	break;
        	case 2:
            	HandleCommandMessage(sender, (긤)message);
            	break;
        	case 4:
            	HandleNameMessage(sender, (긱)message);
            	break;
        	case 5:
            	SetRemoteState((귟)message);
            	break;
        	default:
            	break;
		}
	}
	
	private static void HandleVehicleMessage(string sender, 궻 message)
	{
		// Messages whose sender 금(sender) cannot resolve are dropped. The name handler below does
		// no such check.
		귚 peer = GetClient().금(sender);
		if(null == peer)
		{
			return;
		}
		SetRemoteVehicleReceived(1 == message.궼);
		SetRemoteVehicle(message.vehicle);
	}
	
	private static void HandleCommandMessage(string sender, 긤 message)
	{
		귚 peer = GetClient().금(sender);
		if(null == peer)
		{
			return;
		}
		// Command codes match the Send methods: 1 is ready, 2 is the race time as float bits, 3 is
		// a game event passed to GameManager, and 4 is a plain value.
		if(1 == message.command)
		{
			SetRemoteReady(1 == message.궼);
		}
		else if(2 == message.command)
		{
			int val = message.궼;
			byte[] bytes = BitConverter.GetBytes(val);
			SetRemoteTime(BitConverter.ToSingle(bytes, 0));
		}
		else if(3 == message.command)
		{
			if(null != GameManager.귤())
			{
				GameManager.귤().금(message.궼);
			}
		}
		else if(4 == message.command)
		{
			SetRemoteValue(message.궼);
		}
	}
	
	private static void HandleNameMessage(string sender, 긱 message)
	{
		SetRemoteName(message.name);
	}
	
	public enum MatchMode
	{
		Create = 0,
		Join = 1
	}
}
}
