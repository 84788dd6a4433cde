/*
 * Reads a server JSON reply into a status code and a list of activityInfo entries built by
 * activityInfo.Parse. The list is filled only when the code is OK and the "activitys" key exists;
 * otherwise it stays empty. Exceptions are logged as warnings, and the last assigned code is
 * returned.
 */
using UnityEngine;
using SimpleJson;
using ZensaRix.Util;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    public class STCgetActivityList : STCObject
    {
        private List<activityInfo> activitys = new List<activityInfo>();

        public STCgetActivityList()
            : base()
        {

        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try{
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("activitys"))
                    {
                        // If "activitys" is not a JSON array, the as-cast gives null and the Count
                        // access throws, which the general catch then logs.
                        List<object> tmp_activitys = jo["activitys"] as List<object>;
                        for (int _i = 0; _i < tmp_activitys.Count; _i++)
                        {
                            activitys.Add(activityInfo.Parse(tmp_activitys[_i] as JsonObject));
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

        public List<activityInfo> Activitys
        {
            get { return activitys; }
        }

    }
}
