/*
 * Parses a reply that carries only a status code: the "code" entry, converted to ErrorCode, is
 * saved in the inherited code field and returned, and nothing else is read even on OK.
 */
using UnityEngine;
using ZensaRix.Util;
using SimpleJson;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{

    public class STCbindAccount : STCObject
    {

        public STCbindAccount()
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
                // Failures are swallowed after a warning log, so callers see only the returned
                // code, never an exception.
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
