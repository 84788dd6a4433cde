/*
 * Reads a server reply that holds only a status: Parse converts the "code" entry to an ErrorCode,
 * stores it in the inherited code field and returns it.
 */
using UnityEngine;
using ZensaRix.Util;
using SimpleJson;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{

    public class STCapply4Friend : STCObject
    {

        public STCapply4Friend()
        {

        }



        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {

                }
            }
            catch (KeyNotFoundException e)
            {
                // Both catches only log a warning, so when "code" is missing or cannot be
                // converted the assignment is skipped and Parse returns whatever code already
                // held.
                Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (System.Exception e)
            {
                Logger.LogWarning("STC Parse exception  " + e.ToString());
            }

            return code;
        }



    }

}
