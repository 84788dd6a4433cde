/*
 * Reads a server reply's result code and, on OK, the "updates" array, turning each element into a
 * cellMap appended to Updates.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

namespace ZensaRix.NetWork
{
    public class STCupdateMaterials : STCObject
    {
        private List<cellMap> updates = new List<cellMap>();

        public STCupdateMaterials()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                // Parse only appends and never clears the list, so a second call on the same
                // instance adds to the entries from the first.
                if (code == ErrorCode.OK && jo.ContainsKey("updates"))
                {
                    List<object> l = jo["updates"] as List<object>;
                    for (int i = 0, j = l.Count; i < j; i++)
                    {
                        // An element that is not a JSON object reaches cellMap.Parse as null.
                        updates.Add(cellMap.Parse(l[i] as JsonObject));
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

        public List<cellMap> Updates
        {
            get { return updates; }
        }
    }
}
