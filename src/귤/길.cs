/*
 * Converts settings values to and from text in the invariant culture, so a value written under one
 * locale reads back the same under another. Reads that fail to parse return the caller's fallback.
 */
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
        /// <summary>
        /// Invariant floats use '.', so a comma never falls inside a written number; a string item
        /// that holds a comma comes back as two items.
        /// </summary>
        const char ListSeparator = ',';

        static public int 귤(string text, int fallback)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        static public float 귤(string text, float fallback)
        {
            float value;
            return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        static public string 귤(string text, string fallback)
        {
            return String.IsNullOrEmpty(text) ? fallback : text;
        }

        static public List<string> 금(string text)
        {
            // Empty items are dropped, so "a,,b" gives two items and "" gives an empty list.
            return new List<string>(text.Split(ListSeparator, StringSplitOptions.RemoveEmptyEntries));
        }

        static public string 귤(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        static public string 귤(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        static public string 귤(string value)
        {
            return value;
        }

        static public string 귤(List<string> values)
        {
            return String.Join(ListSeparator, values);
        }
    }
}
