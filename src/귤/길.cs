using System;
using System.Collections.Generic;
using System.Globalization;

namespace 귤
{
    /// <summary>
    /// Text of settings values. Reads give the fallback for empty or bad text; lists are joined with
    /// a separator that is neither ':' nor '!', which SyncShareData splits on.
    /// </summary>
    static public class 길
    {
        const char ListSeparator = ',';

        static public int 귤(string a, int b)
        {
            int value;
            return int.TryParse(a, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : b;
        }

        static public float 귤(string a, float b)
        {
            float value;
            return float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : b;
        }

        static public string 귤(string a, string b)
        {
            return String.IsNullOrEmpty(a) ? b : a;
        }

        static public List<string> 금(string a)
        {
            return new List<string>(a.Split(ListSeparator, StringSplitOptions.RemoveEmptyEntries));
        }

        static public string 귤(int a)
        {
            return a.ToString(CultureInfo.InvariantCulture);
        }

        static public string 귤(float a)
        {
            return a.ToString(CultureInfo.InvariantCulture);
        }

        static public string 귤(string a)
        {
            return a;
        }

        static public string 귤(List<string> a)
        {
            return String.Join(ListSeparator, a);
        }
    }
}
