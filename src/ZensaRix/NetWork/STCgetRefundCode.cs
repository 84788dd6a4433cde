/*
 * Parses a refund-code reply: it reads the status code first, and only an OK reply has its
 * optional "refundCode" and "notice" strings copied into fields. Callers read those fields through
 * the RefundCode and Notice properties.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Logger = ZensaRix.Util.Logger;



namespace ZensaRix.NetWork{
    public class STCgetRefundCode: STCObject {
      
        private string refundCode;

        private string notice;

        public STCgetRefundCode()
		{

		}
        public override ErrorCode Parse(JsonObject jo)
        {
			try {
				code=(ErrorCode)Convert.ToInt32(jo["code"]);
                
                if(code == ErrorCode.OK)
                {

                    // Each key is optional: a missing key leaves the field null, or at its earlier
                    // value, and a non-string value becomes null through the as cast.
                    if (jo.ContainsKey("refundCode"))
                    {
                        refundCode = jo["refundCode"] as string; 
                    }
                    
                    if (jo.ContainsKey("notice"))
                    {
                        notice = jo["notice"] as string; 
                    }
                }
                
			} catch (KeyNotFoundException e) {
                Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
			}
			catch (Exception e) {
                Logger.LogWarning("STC Parse exception  "+e.ToString());
            }

          
            return code;
        }
        public string RefundCode
        {
            get { return refundCode;}
        }
        
        public string Notice
        {
            get { return notice;}
        }
    }
}
