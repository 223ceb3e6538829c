/*
 * Declares what 귭 implements: setup, the connect and message handlers, peer lookup, sending, and
 * creating or joining a match by id.
 */
using System.Collections.Generic;

namespace 귤
{
    /// <summary>
    /// The multiplayer client NetworkSession holds.
    /// </summary>
    public interface 궽
    {
        void 그();
        void 귤(귱 handler);
        void 귤(귵 handler);
        귚 긔();
        List<귚> 긖();
        void 귤(bool reliable, 귿 message, byte viewId);
        void 귤(uint matchId);
        void 궼(uint matchId);
        귚 금(string sender);
    }
}
