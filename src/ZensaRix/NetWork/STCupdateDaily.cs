/*
 * Turns a server JSON reply into a result code plus a list of playerMission entries read from its
 * "daily" array. Parse fills the list and returns the code, and Daily hands out that same list
 * instance.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

namespace ZensaRix.NetWork
{
    public class STCupdateDaily : STCObject
    {
        private List<playerMission> daily = new List<playerMission>();

        public STCupdateDaily()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                // A missing "daily" key is not an error here: Daily stays empty and the OK code is
                // still returned.
                if (code == ErrorCode.OK && jo.ContainsKey("daily"))
                {
                    List<object> l = jo["daily"] as List<object>;
                    for (int i = 0, j = l.Count; i < j; i++)
                    {
                        // A three-element array gives three entries in array order; entries added
                        // before a failing element are kept.
                        daily.Add(playerMission.Parse(l[i] as JsonObject));
                    }
                }
            }
            catch (System.Collections.Generic.KeyNotFoundException e)
            {
                ZensaRix.Util.Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown, so the caller still gets the code
                // already read.
                ZensaRix.Util.Logger.LogWarning("STC Parse exception  " + e.ToString());
            }
            return code;
        }

        public List<playerMission> Daily
        {
            get { return daily; }
        }
    }
}
