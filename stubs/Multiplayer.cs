// Stand-in for the real-time multiplayer service the game plays through, which can't be had here:
// an in-process service where players meet in a room by match id and send each other bytes.
using System;
using System.Collections.Generic;

namespace Multiplayer
{
    public class Participant
    {
        public readonly string Id;
        public Participant(string id) { Id = id; }
    }

    public class RealtimeClient
    {
        static readonly Dictionary<uint, List<RealtimeClient>> rooms = new Dictionary<uint, List<RealtimeClient>>();
        static readonly Queue<Action> deliveries = new Queue<Action>();
        static bool delivering;
        static int lastId;

        List<RealtimeClient> room;
        public readonly Participant Self = new Participant("p" + ++lastId);
        /// <summary>The room's participants, creator first; set when the room is connected.</summary>
        public List<Participant> Participants { get; private set; } = new List<Participant>();
        public event Action<bool> Connected;
        /// <summary>reliable, sender's id, data.</summary>
        public event Action<bool, string, byte[]> MessageReceived;

        public void CreateRoom(uint matchId)
        {
            room = new List<RealtimeClient> { this };
            rooms[matchId] = room;
        }

        /// <summary>The second player connects both; a room nobody created, or a full one, fails.</summary>
        public void JoinRoom(uint matchId)
        {
            if (!rooms.TryGetValue(matchId, out List<RealtimeClient> found) || found.Count != 1)
            {
                Post(() => Connected?.Invoke(false));
                return;
            }
            room = found;
            room.Add(this);
            List<Participant> participants = room.ConvertAll(member => member.Self);
            foreach (RealtimeClient member in room)
            {
                member.Participants = participants;
                Post(() => member.Connected?.Invoke(true));
            }
        }

        /// <summary>Every other participant gets the bytes, in the order they were sent.</summary>
        public void SendToAll(bool reliable, byte[] data)
        {
            if (null == room)
                return;
            foreach (RealtimeClient member in room)
            {
                if (member != this)
                    Post(() => member.MessageReceived?.Invoke(reliable, Self.Id, data));
            }
        }

        /// <summary>Callbacks run one after another, never inside another callback.</summary>
        static void Post(Action callback)
        {
            deliveries.Enqueue(callback);
            if (delivering)
                return;
            delivering = true;
            try
            {
                while (deliveries.Count > 0)
                    deliveries.Dequeue()();
            }
            finally
            {
                delivering = false;
            }
        }
    }
}
