/*
 * Turns a server JSON reply into a status code and, on success, a list of integer card IDs. Parse
 * reads "code" first and fills the list only when that code is OK. It logs any failure instead of
 * rethrowing it. CardIDs then exposes the result.
 */
using UnityEngine;
using SimpleJson;
using ZensaRix.Util;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    public class STCgachaGotCardList : STCObject
    {
        private List<int> cardIDs = new List<int>();

        public STCgachaGotCardList()
            : base()
        {

        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try{
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("cardIDs"))
                    {
                        List<object> tmp_cardIDs = jo["cardIDs"] as List<object>;
                        foreach (object obj in tmp_cardIDs)
                        {
                            // Convert.ToInt32 accepts both numeric and numeric-string elements, so
                            // 7 and "7" each add 7. Items are appended to what the list already
                            // holds.
                            cardIDs.Add(Convert.ToInt32(obj));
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

        public List<int> CardIDs
        {
            get { return cardIDs; }
        }

    }
}
