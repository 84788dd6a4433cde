/*
 * Reads the numeric "code" field of a server reply into the inherited code and returns it; an OK
 * reply has no further fields to read here.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Logger = ZensaRix.Util.Logger;



namespace ZensaRix.NetWork{
    public class STCgetPvpResource: STCObject {

        public STCgetPvpResource()
		{

		}
        public override ErrorCode Parse(JsonObject jo)
        {
			try {
				// A missing "code" key or a non-numeric value throws, and the catches below log
				// it, so code is not assigned.
				code=(ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                  
                }
                
			} catch (KeyNotFoundException e) {
                Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
			}
			catch (Exception e) {
                Logger.LogWarning("STC Parse exception  "+e.ToString());
            }

          
            return code;
        }
    }
}
