using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using 귤;
using GameCore;

namespace 귤
{
    static public class SyncShareData
    {
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static public int money = 0;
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
                    if (sKey == GameSettings.KeyMoney)
                    {
                        money = 길.귤(sVal, 36363636);
                    }

                    else if (sKey == GameSettings.KeyOwnedVehicles)
                    {
                        itemCount = 길.금(sVal).Count;
                    }

                    values.Add(sKey, sVal);
                }
            }

            return true;
        }

        /// <summary>
        /// Applies every parsed key in dictionary order, then calls GameSettings.Save once at the end. Keys other
        /// than these five are kept but ignored.
        /// </summary>
        static public void Apply()
        {
            foreach (KeyValuePair<string, string> pair in values)
            {
                if (pair.Key == GameSettings.KeyMoney)
                {                    
                    GameSettings.SetMoney(길.귤(pair.Value, 36363636));
                }
                else if (pair.Key == GameSettings.KeyOwnedVehicles)
                {                    
                    GameSettings.SetOwnedVehicles(길.금(pair.Value));
                }
                else if (pair.Key == GameSettings.KeyOwnedItems)
                {
                    GameSettings.SetOwnedItems(길.금(pair.Value));
                }
                else if (pair.Key == GameSettings.KeyRating)
                {                    
                    GameSettings.SetRating(길.귤(pair.Value, 0));
                }

                else if (pair.Key == GameSettings.KeyRaceCount)
                {                    
                    GameSettings.SetRaceCount(길.귤(pair.Value, 0));
                }
            }
            GameSettings.Save();
        }

        static public byte[] Serialize()
        {
            StringBuilder builder = new StringBuilder();

                
            // Keys must match those read in Apply. The money is written without the fallback
            // passed when parsing.
            builder.AppendFormat("{0}:{1}", GameSettings.KeyMoney, 길.귤(GameSettings.GetMoney()));
            builder.Append("!");
            builder.AppendFormat("{0}:{1}", GameSettings.KeyOwnedVehicles, 길.귤(GameSettings.GetOwnedVehicles()));
            builder.Append("!");
            builder.AppendFormat("{0}:{1}", GameSettings.KeyOwnedItems, 길.귤(GameSettings.GetOwnedItems()));
            builder.Append("!");
            builder.AppendFormat("{0}:{1}", GameSettings.KeyRating, 길.귤(GameSettings.GetRating()));
            builder.Append("!");
            builder.AppendFormat("{0}:{1}", GameSettings.KeyRaceCount, 길.귤(GameSettings.GetRaceCount()));

            return System.Text.Encoding.UTF8.GetBytes(builder.ToString());
        }
    }    
}
