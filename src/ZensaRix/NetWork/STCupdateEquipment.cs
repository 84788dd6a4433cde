/*
 * Reads a server reply's result code and, on OK, the "eqpt" array, each element becoming an
 * equipment object in Eqpt in array order.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

namespace ZensaRix.NetWork
{
    public class STCupdateEquipment : STCObject
    {
        private List<equipment> eqpt = new List<equipment>();

        public STCupdateEquipment()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                // Without an "eqpt" key, the list stays empty and the code is returned as read.
                if (code == ErrorCode.OK && jo.ContainsKey("eqpt"))
                {
                    List<object> l = jo["eqpt"] as List<object>;
                    for (int i = 0, j = l.Count; i < j; i++)
                    {
                        eqpt.Add(equipment.Parse(l[i] as JsonObject));
                    }
                }
            }
            catch (System.Collections.Generic.KeyNotFoundException e)
            {
                // Exceptions are logged rather than rethrown, so a failure after the code was read
                // still returns that code.
                ZensaRix.Util.Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (Exception e)
            {
                ZensaRix.Util.Logger.LogWarning("STC Parse exception  " + e.ToString());
            }
            return code;
        }

        public List<equipment> Eqpt
        {
            get { return eqpt; }
        }
    }
}
