using System.Collections.Generic;

namespace 귤
{
    /// <summary>
    /// The multiplayer client NetworkSession holds.
    /// </summary>
    public interface 궽
    {
        void 그();
        void 귤(귱 a);
        void 귤(귵 a);
        귚 긔();
        List<귚> 긖();
        void 귤(bool a, 귿 b, byte c);
        void 귤(uint a);
        void 궼(uint a);
        귚 금(string a);
    }
}
