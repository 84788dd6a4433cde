/*
 * Reads the status of a server reply: Parse takes "code", converts it to an ErrorCode, stores it
 * in code and returns it.
 */
using UnityEngine;
using ZensaRix.Util;
using SimpleJson;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{

    public class STCbossInspire : STCObject
    {

        public STCbossInspire()
        {

        }



        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // A value Convert.ToInt32 cannot handle throws here; the general catch logs it,
                // and code keeps the value it had before the call.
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
