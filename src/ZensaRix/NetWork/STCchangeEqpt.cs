/*
 * Returns the status of a server reply and nothing else: Parse converts the "code" entry to
 * ErrorCode, keeps it in code and returns it.
 */
using UnityEngine;
using ZensaRix.Util;
using SimpleJson;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{

    public class STCchangeEqpt : STCObject
    {

        public STCchangeEqpt()
        {

        }



        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // If "code" is absent, the KeyNotFoundException catch logs a warning; any other
                // failure goes to the general catch, and in both cases code is returned unchanged.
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
