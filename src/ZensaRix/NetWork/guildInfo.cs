/*
 * Carries a guild summary as integers and strings and maps it one key per field to and from a
 * JsonObject. Parse is the inverse of toJsonObject and returns an object even when a read fails.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class guildInfo {
		public int guildID;
		public string name;
		public int icon;
		public int level;
		public int cnt;
		public int minLevel;
		public string topName;
		public int maxCnt;
		public string slogan;

		public guildInfo() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("guildID", guildID);
			jo.Add("name", name);
			jo.Add("icon", icon);
			jo.Add("level", level);
			jo.Add("cnt", cnt);
			jo.Add("minLevel", minLevel);
			jo.Add("topName", topName);
			jo.Add("maxCnt", maxCnt);
			jo.Add("slogan", slogan);

			return jo;
		}

		public static guildInfo Parse(JsonObject jo) {
			guildInfo v = new guildInfo();
			
			try {
				v.guildID = Convert.ToInt32(jo["guildID"]);
				// The as cast yields null rather than throwing when the value is not a string, so
				// a number sent as the name arrives as null and the parse goes on.
				v.name = jo["name"] as string;
				v.icon = Convert.ToInt32(jo["icon"]);
				v.level = Convert.ToInt32(jo["level"]);
				v.cnt = Convert.ToInt32(jo["cnt"]);
				v.minLevel = Convert.ToInt32(jo["minLevel"]);
				v.topName = jo["topName"] as string;
				v.maxCnt = Convert.ToInt32(jo["maxCnt"]);
				v.slogan = jo["slogan"] as string;
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
