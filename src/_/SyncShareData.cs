using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using 귤;

namespace 귤
{
    static public class SyncShareData
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static public int money          = 0    ;
        static public int itemCount = 0;
        
        /// <summary>
        /// Format is "key:value" entries separated by "!". Entries without exactly two parts are
        /// skipped, and a repeated key makes Add throw.
        /// </summary>
        static public bool Parse(byte[] arg_pData)
        {
            values.Clear();
            money = 0;
            itemCount = 0;
            

            String sTemp = System.Text.Encoding.UTF8.GetString(arg_pData);
            // A value containing ":" or "!" would split wrongly, so values must avoid them.
            String[] sSplit = sTemp.Split(new String[] { "!" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (String sx in sSplit)
            {
                String[] sToken = sx.Split(new String[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                if (2 == sToken.Length)
                {
                    String sKey = sToken[0];
                    String sVal = sToken[1];
                    if (sKey == "5")
                    {
                        money = 길.귤(sVal, 36363636);
                    }

                    else if (sKey == "6")
                    {
                        List<string> TempList = 길.금(sVal);
                        itemCount = TempList.Count;
                    }

                    values.Add(sKey, sVal);
                }
            }

            return       true;
        }

        /// <summary>
        /// Applies every parsed key in dictionary order, then calls 긍.긏 once at the end. Keys other
        /// than these five are kept but ignored.
        /// </summary>
        static public void Apply()
        {
            foreach (KeyValuePair<string, string> pair in values)
            {
                if (pair.Key == "5")
                {                    
                    긍.귤(길.귤(pair.Value, 36363636));
                }
                else if (pair.Key == "6")
                {                    
                    긍.귤(길.금(pair.Value));
                }
                else if (pair.Key == "7")
                {
                    긍.궼(길.금(pair.Value));
                }
                else if (pair.Key == "11")
                {                    
                    긍.궼(길.귤(pair.Value, 0));
                }

                else if (pair.Key == "13")
                {                    
                    긍.금(길.귤(pair.Value, 0));
                }
            }
            긍.긏();
        }

        static public byte[] Serialize()
        {
            StringBuilder   builder = new StringBuilder();

                
            // Keys must match those read in Apply. Key 5 is written without the second argument
            // passed when parsing.
            builder.AppendFormat("{0}:{1}", "5", 길.귤(긍.귒()));
            builder.Append("!");
            builder.AppendFormat("{0}:{1}", "6", 길.귤(긍.긜()));
            builder.Append("!");
            builder.AppendFormat("{0}:{1}", "7", 길.귤(긍.긭()));
            builder.Append("!");
            builder.AppendFormat("{0}:{1}", "11", 길.귤(긍.귛()));
            builder.Append("!");
            builder.AppendFormat("{0}:{1}", "13", 길.귤(긍.긛()));

            String sTemp                         = builder.ToString();
            
            return System.Text.Encoding.UTF8.GetBytes(sTemp);
        }
    }    
}
