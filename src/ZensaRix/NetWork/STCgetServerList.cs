/*
 * Parses a server list reply: on an OK status code, serverStatus.Parse turns each element of the
 * optional "servers" array into an entry appended to the list exposed as Servers. Failures are
 * logged as errors rather than warnings.
 */
using System;
using System.Collections.Generic;

using SimpleJson;
using Logger = ZensaRix.Util.Logger;



namespace ZensaRix.NetWork{
    public class STCgetServerList: STCObject {
        List<serverStatus> servers=new List<serverStatus>();
    
        public STCgetServerList()
		{

		}
        public override ErrorCode Parse(JsonObject jo)
        {
			try {
				code=(ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("servers"))
                    {
                        List<object> arr = jo["servers"] as List<object>;
                        // The foreach casts each element to JsonObject explicitly, so a non-object
                        // element throws InvalidCastException, and servers parsed before it stay
                        // in the list.
                        foreach (JsonObject svr in arr)
                        {
                            servers.Add(serverStatus.Parse(svr));
                        }
                    }
                }
                
			} catch (KeyNotFoundException e) {
                Logger.LogError("STC Parse KeyNotFoundException  " + e.ToString());
			}
			catch (Exception e) {
                Logger.LogError("STC Parse exception  "+e.ToString());
            }

            return code;
        }
        public List<serverStatus> Servers { 
            get { return servers; }
        }
    }
}
