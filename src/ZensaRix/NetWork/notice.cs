/*
 * Holds a notice's title, content, their two Url strings and an integer new flag, and maps them to
 * and from a JsonObject.
 */
using System;


using ZensaRix.Util;

using SimpleJson;

namespace ZensaRix.NetWork {
	public class notice {
		public string title;
		public string titleUrl;
		public string content;
		public string contentUrl;
		public int newFlag;

		public notice() {
		}

		public JsonObject toJsonObject() {
			JsonObject jo = new JsonObject();
			jo.Add("title", title);
			jo.Add("titleUrl", titleUrl);
			jo.Add("content", content);
			jo.Add("contentUrl", contentUrl);
			jo.Add("newFlag", newFlag);

			return jo;
		}

		public static notice Parse(JsonObject jo) {
			notice v = new notice();
			
			try {
				v.title = jo["title"] as string;
				v.titleUrl = jo["titleUrl"] as string;
				v.content = jo["content"] as string;
				v.contentUrl = jo["contentUrl"] as string;
				// newFlag is read last, so a bad newFlag value still leaves the four strings
				// already filled in.
				v.newFlag = Convert.ToInt32(jo["newFlag"]);
			}
			catch ( Exception ex ) {
				Logger.LogWarning("TOC Parse exception  "+ex.ToString());
			}

			return v;
		}
	}
}
