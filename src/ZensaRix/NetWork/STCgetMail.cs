/*
 * Reads a server JSON reply into a status code and, when it is OK, a list of playerMail entries,
 * one per element of the "mails" array in order. Exceptions are logged as warnings, and Parse
 * returns the code regardless.
 */
using UnityEngine;
using SimpleJson;
using ZensaRix.Util;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    public class STCgetMail : STCObject
    {
        private List<playerMail> mails = new List<playerMail>();

        public STCgetMail()
            : base()
        {

        }

        public override ErrorCode Parse(JsonObject jo)
        {
            try{
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("mails"))
                    {
                        // An empty "mails" array gives zero iterations and leaves the list empty,
                        // the same result as when the key is absent. A value that is not an array
                        // makes this cast null, so the loop throws and the general catch logs it.
                        List<object> tmp_mails = jo["mails"] as List<object>;
                        for (int _i = 0; _i < tmp_mails.Count; _i++)
                        {
                            mails.Add(playerMail.Parse(tmp_mails[_i] as JsonObject));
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

        public List<playerMail> Mails
        {
            get { return mails; }
        }

    }
}
