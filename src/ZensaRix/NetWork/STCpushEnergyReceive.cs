/*
 * Reads a push saying friends have given this player energy. Parse takes the status code and, on
 * ErrorCode.OK, fills a list of friend records and two counters, each read only if its key is
 * present. Absent keys leave the list empty and the counters at 0, and exceptions are logged
 * instead of propagating.
 */
using ZensaRix.Util;
using SimpleJson;
using System;
using System.Collections.Generic;

namespace ZensaRix.NetWork
{
    /// <summary>
    /// 好友赠送了友情精力点给我(类别： friend，作用域： notify，响应推送： playerFriend)
    /// </summary>
    public class STCpushEnergyReceive : STCObject
    {
        /// <summary>
        /// Entries are only appended, never cleared, so a second Parse call on the same instance
        /// adds to the earlier ones.
        /// </summary>
        private List<playerFriend> receiveEnergy = new List<playerFriend>();
        private int send_count;
        private int receive_count;

        public STCpushEnergyReceive()
		{
		}

        public override ErrorCode Parse(JsonObject jo)
        {
            try
            {
                code = (ErrorCode)Convert.ToInt32(jo["code"]);
                if (code == ErrorCode.OK)
                {
                    if (jo.ContainsKey("receiveEnergy"))
                    {
                        // If receiveEnergy is not a JSON array, the cast gives null and Count
                        // throws. The general catch logs it, and both counters stay unread because
                        // they come later.
                        var jaReceiveEnergy = jo["receiveEnergy"] as List<object>;
                        var countReceiveEnergy = jaReceiveEnergy.Count;
                        for (var i = 0; i < countReceiveEnergy; i++)
                        {
                            receiveEnergy.Add(playerFriend.Parse(jaReceiveEnergy[i] as JsonObject));
                        }
                    }
                    if (jo.ContainsKey("send_count"))
                    {
                        send_count = Convert.ToInt32(jo["send_count"]);
                    }
                    if (jo.ContainsKey("receive_count"))
                    {
                        receive_count = Convert.ToInt32(jo["receive_count"]);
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

        public List<playerFriend> ReceiveEnergy { get { return receiveEnergy; } }
        public int Send_count { get { return send_count; } }
        public int Receive_count { get { return receive_count; } }
	}
}
