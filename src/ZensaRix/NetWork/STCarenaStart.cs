/*
 * Holds the result of a reply that holds only a status: Parse reads "code", casts it to ErrorCode
 * through Convert.ToInt32, keeps it in code and returns it.
 */
using UnityEngine;
using ZensaRix.Util;
using SimpleJson;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{

    public class STCarenaStart : STCObject
    {

        public STCarenaStart()
        {

        }



        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                // If this line throws, code is not assigned; a catch below logs the failure and
                // Parse returns the earlier value of code.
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
