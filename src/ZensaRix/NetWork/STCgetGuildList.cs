/*
 * Reads a server JSON reply into a status code and, when it is OK, a list of guildInfo entries
 * from the "guilds" array. The list is created empty at construction and never reassigned, so an
 * absent or empty "guilds" gives an empty list, never null.
 */
using UnityEngine;
using SimpleJson;
using ZensaRix.Util;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    public class STCgetGuildList : STCObject
    {
        private List<guildInfo> guilds = new List<guildInfo>();

        public STCgetGuildList()
            : base()
        {

        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try{
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("guilds"))
                    {
                        List<object> tmp_guilds = jo["guilds"] as List<object>;
                        for (int _i = 0; _i < tmp_guilds.Count; _i++)
                        {
                            guilds.Add(guildInfo.Parse(tmp_guilds[_i] as JsonObject));
                        }
                    }
                }

            }catch(KeyNotFoundException e){
				// KeyNotFoundException is caught ahead of the general handler only to log a
				// distinct message. Both paths return the code without rethrowing.
				Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
			}catch(Exception e){
				Logger.LogWarning("STC Parse exception  " + e.ToString());
			}
            return code;
        }

        public List<guildInfo> Guilds
        {
            get { return guilds; }
        }

    }
}
