/*
 * Reads a server reply's result code and, on OK, converts each element of its "eqptChip" array
 * into a cellMap appended to EqptChip.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

namespace ZensaRix.NetWork
{
    public class STCupdateEqptChip : STCObject
    {
        private List<cellMap> eqptChip = new List<cellMap>();

        public STCupdateEqptChip()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK && jo.ContainsKey("eqptChip"))
                {
                    // The as-cast gives null when "eqptChip" is not an array, and the Count read
                    // then throws. The general catch logs this, and the code already read is still
                    // returned.
                    List<object> l = jo["eqptChip"] as List<object>;
                    for (int i = 0, j = l.Count; i < j; i++)
                    {
                        // Entries added before a failing element stay in the list.
                        eqptChip.Add(cellMap.Parse(l[i] as JsonObject));
                    }
                }
            }
            catch (System.Collections.Generic.KeyNotFoundException e)
            {
                ZensaRix.Util.Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (Exception e)
            {
                ZensaRix.Util.Logger.LogWarning("STC Parse exception  " + e.ToString());
            }
            return code;
        }

        public List<cellMap> EqptChip
        {
            get { return eqptChip; }
        }
    }
}
