/*
 * Wraps a RealtimeClient that 그() creates and hooks, so 그() must run before sending, creating or
 * joining. Sending packs a message as its type id, a view id and its struct's bytes for every
 * other participant, and receiving reverses this through messageTypes. A message whose view id
 * equals RtmView.EnRtmViewType.MAX goes to the handler from 귤(귵), and any other goes to 긷's
 * Dispatch. A successful connect rebuilds the peer list and finds the local peer in it.
 */
using System;
using System.Collections.Generic;
using Multiplayer;

namespace 귤
{
    /// <summary>
    /// The client over the real-time multiplayer service. A message travels as its type id, the view
    /// id and its struct's bytes; view id 255 is the session's own, any other goes to 긷.
    /// </summary>
    public class 귭 : 궽
    {
        /// <summary>
        /// Indexed by the type id from 귿.귤(). Slot 0 is null, so id 0 is dropped, and a new message
        /// struct needs its id's slot here or receivers drop it.
        /// </summary>
        static readonly Type[] messageTypes = { null, typeof(궻), typeof(긤), typeof(긑), typeof(긱), typeof(귟) };

        RealtimeClient service;
        귱 onConnected;
        귵 onMessage;
        귚 localPeer;
        List<귚> peers = new List<귚>();

        public void 그()
        {
            service = new RealtimeClient();
            service.Connected += OnConnected;
            service.MessageReceived += OnReceived;
        }

        public void 귤(귱 handler)
        {
            onConnected = handler;
        }

        public void 귤(귵 handler)
        {
            onMessage = handler;
        }

        public 귚 긔()
        {
            return localPeer;
        }

        public List<귚> 긖()
        {
            return peers;
        }

        public void 귤(uint matchId)
        {
            service.CreateRoom(matchId);
        }

        public void 궼(uint matchId)
        {
            service.JoinRoom(matchId);
        }

        public 귚 금(string sender)
        {
            return peers.Find(peer => peer.id == sender);
        }

        public void 귤(bool reliable, 귿 message, byte viewId)
        {
            byte[] body = CommonUtil.StructToBytes(message);
            // Two header bytes go before the body: a 긑 (id 3) for view 7 starts 3, 7, then the
            // struct's bytes.
            byte[] data = new byte[body.Length + 2];
            data[0] = message.귤();
            data[1] = viewId;
            body.CopyTo(data, 2);
            service.SendToAll(reliable, data);
        }

        void OnConnected(bool connected)
        {
            if (connected)
            {
                // This runs only on success, so a failed connect keeps the previous peers and
                // local peer but still reaches the handler.
                peers = service.Participants.ConvertAll(participant => new 귚(participant.Id, participant == service.Self));
                localPeer = peers.Find(peer => peer.금());
            }
            if (null != onConnected)
            {
                onConnected(connected);
            }
        }

        void OnReceived(bool reliable, string sender, byte[] data)
        {
            if (data[0] >= messageTypes.Length || null == messageTypes[data[0]])
            {
                return;
            }
            // Creates a default instance of the struct the first byte names, then fills it from
            // the bytes after the two header bytes.
            object message = Activator.CreateInstance(messageTypes[data[0]]);
            byte[] body = new byte[data.Length - 2];
            Array.Copy(data, 2, body, 0, body.Length);
            CommonUtil.BytesToStruct(body, ref message);

            if ((byte)RtmView.EnRtmViewType.MAX == data[1])
            {
                if (null != onMessage)
                {
                    onMessage(reliable, sender, (귿)message);
                }
            }
            else
            {
                긷.궼().Dispatch(reliable, sender, (귿)message, data[1]);
            }
        }
    }
}
