/*
 * Reads a server reply whose "code" becomes the returned ErrorCode and, only when it is OK, fills
 * two lists: "vip_gift" numbers, converted with Convert.ToInt32, go into Vip_gift, and "gifts"
 * objects, parsed by itemInfo.Parse, go into Gifts. Either key may be absent, which leaves its
 * list empty.
 */
using UnityEngine;
using ZensaRix.Util;
using SimpleJson;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{

    public class STCbuyVipGift : STCObject
    {
        /// <summary>
        /// Never cleared, so a second Parse on the same instance appends: two calls that each read
        /// [1, 2] leave [1, 2, 1, 2].
        /// </summary>
        private List<int> vip_gift = new List<int>();
        public List<int> Vip_gift { get { return vip_gift; } }

        private List<itemInfo> gifts = new List<itemInfo>();
        public List<itemInfo> Gifts { get { return gifts; } }

        public STCbuyVipGift()
        {

        }



        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("vip_gift"))
                    {
                        List<object> list14 = jo["vip_gift"] as List<object>;
                        for (int index = 0, count = list14.Count; index < count; index++)
                        {
                            vip_gift.Add(System.Convert.ToInt32(list14[index]));
                        }
                    }
                    // The two keys are read in turn; if the vip_gift loop throws partway, the
                    // gifts block is skipped and the general catch logs the failure.
                    if (jo.ContainsKey("gifts"))
                    {
                        List<object> list14 = jo["gifts"] as List<object>;
                        for (int index = 0, count = list14.Count; index < count; index++)
                        {
                            gifts.Add(itemInfo.Parse(list14[index] as JsonObject));
                        }
                    }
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
