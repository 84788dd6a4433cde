/*
 * Parses the reply to entering a PVE stage into two lists, form records and item records, filled
 * only when the status code is ErrorCode.OK. Each array is optional and read on its own, forms
 * first and then items. The Forms and Items properties hand out the lists themselves, so callers
 * share the instances that Parse filled.
 */
using ZensaRix.Util;
using SimpleJson;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    /// <summary>
    /// 进入PVE(类别： pve，作用域： response，响应推送： playerPveMapForms，playerItemInfo)
    /// </summary>
    public class STCpveStart : STCObject
    {
        /// <summary>
        /// Both lists start empty, so a reply without forms or items still gives non-null,
        /// zero-length lists.
        /// </summary>
        private List<formInfo> forms = new List<formInfo>();
        private List<itemInfo> items = new List<itemInfo>();

        public STCpveStart()
		{
		}

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("forms"))
                    {
                        var jaForms = jo["forms"] as List<object>;
                        var countForms = jaForms.Count;
                        for (var i = 0; i < countForms; i++)
                        {
                            // An exception here, from a bad element or a non-array forms value,
                            // jumps to the catch before items is read, so Items stays empty even
                            // if the reply had items.
                            forms.Add(formInfo.Parse(jaForms[i] as JsonObject));
                        }
                    }
                    if (jo.ContainsKey("items"))
                    {
                        var jaItems = jo["items"] as List<object>;
                        var countItems = jaItems.Count;
                        for (var i = 0; i < countItems; i++)
                        {
                            items.Add(itemInfo.Parse(jaItems[i] as JsonObject));
                        }
                    }
                }
            }
            catch (KeyNotFoundException e)
            {
                Logger.LogWarning("STC Parse KeyNotFoundException  " + e.ToString());
            }
            catch (Exception e)
            {
                Logger.LogWarning("STC Parse exception  " + e.ToString());
            }

            return code;
        }

        public List<formInfo> Forms { get { return forms; } }
        public List<itemInfo> Items { get { return items; } }
	}
}
