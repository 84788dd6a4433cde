/*
 * Turns a reply that holds only a status into an ErrorCode: Parse stores the converted "code"
 * entry in the inherited code field and returns it, reading no other keys.
 */
using UnityEngine;
using ZensaRix.Util;
using SimpleJson;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{

    public class STCcombineEqpt : STCObject
    {

        public STCcombineEqpt()
        {

        }



        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // Parse never throws: when this line fails, the catches below log a warning and
                // Parse returns the value code held before the call.
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {

                }
            }
            catch (KeyNotFoundException e)
            {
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
