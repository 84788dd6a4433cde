/*
 * Reads a server reply whose status sits in "code" and, only when that status is OK, turns its
 * optional "form" array into playerForm entries through playerForm.Parse and exposes them through
 * Form.
 */
using UnityEngine;
using ZensaRix.Util;
using SimpleJson;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{

    public class STCarrangeForm : STCObject
    {
        /// <summary>
        /// Starts empty and is never cleared, so each Parse call on the same instance appends to
        /// what earlier calls added.
        /// </summary>
        private List<playerForm> form = new List<playerForm>();
        public List<playerForm> Form { get { return form; } }

        public STCarrangeForm()
        {

        }



        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)System.Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("form"))
                    {
                        // A "form" value that is not a list gives null here, so Count throws and
                        // the general catch logs it; if playerForm.Parse throws partway, the
                        // entries already added stay.
                        List<object> list16 = jo["form"] as List<object>;
                        for (int index = 0, count = list16.Count; index < count; index++)
                        {
                            form.Add(playerForm.Parse(list16[index] as JsonObject));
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
