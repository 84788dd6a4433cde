/*
 * Reads a server reply's result code and, on OK, the "formForces" array, with each element parsed
 * by cellMap.Parse into FormForces.
 */
using System;
using System.Collections.Generic;
using SimpleJson;

namespace ZensaRix.NetWork
{
    public class STCupdateFormForces : STCObject
    {
        private List<cellMap> formForces = new List<cellMap>();

        public STCupdateFormForces()
        {
        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // If "code" is missing or not convertible, the throw is caught and the code field
                // is not assigned here, yet Parse still returns it.
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK && jo.ContainsKey("formForces"))
                {
                    List<object> l = jo["formForces"] as List<object>;
                    // The count is read once before looping, so an array of four elements gives
                    // four Parse calls and four list entries.
                    for (int i = 0, j = l.Count; i < j; i++)
                    {
                        formForces.Add(cellMap.Parse(l[i] as JsonObject));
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

        public List<cellMap> FormForces
        {
            get { return formForces; }
        }
    }
}
