/*
 * Runs a welfare tab for buying a foundation package and shows how many players have joined it.
 * OnActive asks the server for the participant count, and RefreshPerson writes it into the note
 * label. SetFrameText stores the quest data in curDone and sets the tip and pay-button visibility.
 * A click checks the VIP and level requirements, confirms the cost, then sends the purchase.
 * OnClickAction reads curDone without a null check, so SetFrameText must run before any click.
 */
using System;
using System.Linq;
using ZensaRix.Event;
using UnityEngine;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UI;
using ZensaRix.NetWork;
using SimpleJson;
using Welvavex.Logic.Util;


public class OpenServerFoundationFrame : WelfareAwardBase
{
    /// <summary>
    /// Quest data from the latest SetFrameText call, read by RefreshPerson and OnClickAction; it is
    /// null until that call.
    /// </summary>
    private ActivityQuestData curDone;

    public OpenServerFoundationFrame(int id)
        : base(id)
    {

    }

    protected override TabType curtabType
    {
        get
        {
            return TabType.OpenServerFoundation;
        }
    }

    public override void OnActive()
    {
        base.OnActive();
        // The count arrives asynchronously; if curDone is still null when the reply lands,
        // RefreshPerson only logs a warning.
        RefreshPersonCount();
    }

    public override void SetFrameText(Welvavex.Logic.UData.ActivityQuestData done, WelfAcvitityData data)
    {
        base.SetFrameText(done, data);
        this.curDone = done;

        // The tip is written only when PurChaseInfo is non-null; its placeholders are the user's
        // VIP and the required VIP, so VIP 2 against 5 yields arguments "2" and "5".
        if (LocalUserData.GetInstance().PurChaseInfo != null)
            GetRoot().transform.FindChild("awardinfo/note_down/text").GetComponent<UILabel>().text =
               MLangMgr.Inst().GetTextById(done.localData.tips,
               new string[] { LocalUserData.GetInstance().userListData.vip.ToString(), 
                    done.localData.vip.ToString()});
        // The pay button stays hidden once isAlreadyBuyFoun is set, which the purchase callback
        // does.
        GetRoot().transform.FindChild("awardinfo/note_down/pay_btn").gameObject.SetActive(!WelfareAwardData.Inst().isAlreadyBuyFoun);

    }

    private void RefreshPerson(int num)
    {
         if (curDone == null)
        {
            ZensaRix.Util.Logger.LogWarning("Error: curdone is null");
            return;
        }

        GetRoot().transform.FindChild("awardinfo/note/note_txt").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(curDone.localData.explan, new string[] { num.ToString() });
    }

    /// <summary>
    /// The checks run in order (VIP, then level, then activity data), and the first failure
    /// returns, so a user short on both VIP and level sees only the VIP message.
    /// </summary>
    protected override void OnClickAction(GameObject go, object obj, string command)
    {
        //判断是否VIP充值到要求
        if (LocalUserData.GetInstance().userListData.vip < curDone.localData.vip)
        {
            MessageBox.Show(MLangMgr.Inst().GetTextById(72005, new string[] { curDone.localData.vip.ToString() }),
                EMsgBoxType.eOkBtn, null);
            return;
        }


        //判断是否等级足够
        if (LocalUserData.GetInstance().userListData.level < curDone.localData.open_level)
        {
            MessageBox.Show(MLangMgr.Inst().GetTextById(72004, new string[] { curDone.localData.open_level.ToString() }),
                  EMsgBoxType.eOkBtn, null);
            return;
        }

        if (!WelfareAwardData.Inst().dataDic.ContainsKey(curDone.localData.act_type))
        {
            ZensaRix.Util.Logger.LogWarning("Error:dataDic not contains key;command=" + curDone.localData.act_type);
            return;
        }
        WelfAcvitityData welfAcvitityData = WelfareAwardData.Inst().dataDic[curDone.localData.act_type];
        // Only the first joinCost entry is offered in the confirmation text, e.g. num 500 plus
        // that item's localized name; a null or empty cost list aborts the purchase.
        if (welfAcvitityData == null||welfAcvitityData.activityData.joinCost==null || welfAcvitityData.activityData.joinCost.Count <=0)
        {
            ZensaRix.Util.Logger.LogWarning("Error:done is null");
            return;
        }
        string msg = MLangMgr.Inst().GetTextById(70284, new string[] { welfAcvitityData.activityData.joinCost[0].num.ToString(), MLangMgr.Inst().GetText(welfAcvitityData.activityData.joinCost[0].id) });
        MessageBox.Show(msg, EMsgBoxType.eOkAndCancelBtn, delegate()
       {
           // Input stays blocked until the reply, and both reply branches release it.
           UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
           CTSbuyOpenServerFoundation cts = new CTSbuyOpenServerFoundation();
           SocketClient.ShareInstance().SendMsg(cts, delegate(JsonObject jd)
           {
               UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
               STCbuyOpenServerFoundation msg1 = new STCbuyOpenServerFoundation();
               msg1.Parse(jd);
               if (msg1.code == ErrorCode.OK)
               {
                   // Setting the shared flag keeps the button hidden on later SetFrameText calls
                   // too.
                   WelfareAwardData.Inst().isAlreadyBuyFoun = true;
                   GetRoot().transform.FindChild("awardinfo/note_down/pay_btn").gameObject.SetActive(false);
                   // The purchase reply carries the updated participant count, so no separate
                   // refresh request is needed.
                   RefreshPerson(msg1.ActiveNum);
               }
               else
               {
                   // Error codes go out as a "nethint" event instead of being shown here.
                   EventSystem.Instance().DispatchEvent("nethint", msg1.code);
               }

           });

       });
    }



    protected void RefreshPersonCount()
    {
        CTSrefreshFoundationActiveNum cts = new CTSrefreshFoundationActiveNum();
        UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
        SocketClient.ShareInstance().SendMsg(cts, delegate(JsonObject jd)
        {
            // The block is released before parsing so that the error branch also unblocks the
            // screen.
            UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);

            STCrefreshFoundationActiveNum msg1 = new STCrefreshFoundationActiveNum();
            msg1.Parse(jd);
            if (msg1.code == ErrorCode.OK)
            {

                RefreshPerson(msg1.ActiveNum);
            }
            else
            {
                EventSystem.Instance().DispatchEvent("nethint", msg1.code);
            }

        });
    }
}
