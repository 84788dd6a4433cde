/*
 * Parses a reply that holds only a status, setting the inherited code field from the JSON "code"
 * entry and returning that same value; an OK reply has no other fields to read.
 */
using UnityEngine;
using ZensaRix.Util;
using SimpleJson;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{

    public class STCapplyGuild : STCObject
    {

        public STCapplyGuild()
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
                // Exceptions never leave Parse: a missing key or a bad value is logged here or
                // below, and code stays unchanged.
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
