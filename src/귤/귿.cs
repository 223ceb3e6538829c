using System.Runtime.InteropServices;

namespace 귤
{
    /// <summary>
    /// Every network message. 귤() is its type id, which travels before its bytes so that the
    /// receiver knows which struct to read them back into.
    /// </summary>
    public interface 귿
    {
        byte 귤();
    }

    public delegate void 귱(bool connected);
    public delegate void 귵(bool reliable, string sender, 귿 message);
    public delegate void 긋(bool reliable, string sender, 귿 message);

    /// <summary>The player's vehicle.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct 궻 : 귿
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string vehicle;
        public int 궼;

        public byte 귤() { return 1; }
    }

    /// <summary>A command: its code, and its value in 궼.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct 긤 : 귿
    {
        public int command;
        public int 궼;

        public byte 귤() { return 2; }
    }

    /// <summary>A car's state: race time, position, rotation, gauge and flags.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct 긑 : 귿
    {
        public float raceTime;
        public float 궼;
        public float 금;
        public float 긜;
        public float 긭;
        public float 귲;
        public float 긥;
        public float 귒;
        public int flags;

        public byte 귤() { return 3; }
    }

    /// <summary>The player's name.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct 긱 : 귿
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string name;

        public byte 귤() { return 4; }
    }

    /// <summary>The race state.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct 귟 : 귿
    {
        public byte 귤() { return 5; }
    }
}
