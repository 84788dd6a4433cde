using UnityEngine;
using ZensaRix.Util;
using SimpleJson;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{

    public class STCarrangeGloryForm : STCObject
    {

        public STCarrangeGloryForm()
        {

        }



        /// <summary>
        /// Reads only the result code, so an OK reply leaves no other state here. A missing or
        /// non-numeric code is logged, not thrown.
        /// </summary>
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
