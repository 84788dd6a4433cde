/*
 * Reads a server JSON reply into a status code and, when it is OK, a list of strings from the
 * "names" array. Exceptions are logged as warnings, and Parse returns the code.
 */
using UnityEngine;
using SimpleJson;
using ZensaRix.Util;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    public class STCgetNames : STCObject
    {
        private List<string> names = new List<string>();

        public STCgetNames()
            : base()
        {

        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try{
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("names"))
                    {
                        List<object> tmp_names = jo["names"] as List<object>;
                        for (int _i = 0; _i < tmp_names.Count; _i++)
                        {
                            // The direct cast takes strings as they are, and a null element stays
                            // null. A number or other non-string element throws
                            // InvalidCastException, which the general catch logs; this ends the
                            // loop, and the names added before it are kept.
                            names.Add((string)tmp_names[_i]);
                        }
                    }
                }

            }catch(KeyNotFoundException e){
				Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
			}catch(Exception e){
				Logger.LogWarning("STC Parse exception  " + e.ToString());
			}
            return code;
        }

        public List<string> Names
        {
            get { return names; }
        }

    }
}
