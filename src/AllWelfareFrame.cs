/*
 * Handles the all-welfare tab: it shows how many players have joined and lets the player claim
 * quest rewards. On activation it asks the server for the joined count. The reply is written with
 * the tips text of the quest last passed to SetFrameText. A claim click parses the quest id from
 * the command, checks VIP and level, and looks up the activity setting. If there is no cost it
 * claims at once; otherwise it first asks the player to confirm the cost. GetGift sends the claim,
 * and on success shows the rewards, updates the quest data, redraws the button and refreshes the
 * home frame.
 */
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using UnityEngine;

public class AllWelfareFrame : WelfareAwardBase
{
    public AllWelfareFrame(int id)
        : base(id)
    {
    }

    /// <summary>
    /// 界面开启时刷新下界面人数
    /// </summary>
    public override void OnActive()
    {
        base.OnActive();
        // The count arrives later through the reply, which needs curDone from SetFrameText to
        // format the label.
        RefreshPersonCount();
    }

    protected override TabType curtabType
    {
        get { return TabType.AllWelfare; }
    }

    public override void SetFrameText(ActivityQuestData done, WelfAcvitityData data)
    {
        base.SetFrameText(done, data);
        // The pay button stays visible only while the foundation has not been bought.
        GetRoot().transform.FindChild("awardinfo/note_down/pay_btn").gameObject.SetActive(
            !WelfareAwardData.Inst().isAlreadyBuyFoun);
        // Remembered so RefreshPerson can take the label text id from this quest.
        curDone = done;
    }

    private ActivityQuestData curDone;

    void RefreshPerson(int num)
    {
        // If the count reply arrives before SetFrameText has run, only a warning is logged and the
        // label keeps its old text.
        if (curDone == null)
        {
            Logger.LogWarning("Error: curdone is null");
            return;
        }
        // The quest's tips id is used as a format text, with the joined count as its one argument.
        GetRoot().transform.FindChild("awardinfo/note_down/text").GetComponent<UILabel>().text =
            MLangMgr.Inst().GetTextById(curDone.localData.tips, num.ToString());
    }

    protected override void OnClickWelfareAward(GameObject go, Object obj, string command)
    {
        int questID = -1;

        // The command must be the quest id; any non-numeric command stops here.
        if (!int.TryParse(command, out questID))
        {
            Logger.LogWarning("Error:command convert to int error;command=" + command);
            return;
        }

        ActivityQuestData quest = WelfareAwardData.Inst().ActivityQuestsDic[questID];
        // VIP is checked before level; each failure shows the required value and stops.
        if (LocalUserData.GetInstance().userListData.vip < quest.localData.vip)
        {
            MessageBox.Show(MLangMgr.Inst().GetTextById(72005, quest.localData.vip.ToString()), EMsgBoxType.eOkBtn);
            return;
        }
        if (LocalUserData.GetInstance().userListData.level < quest.localData.open_level)
        {
            MessageBox.Show(MLangMgr.Inst().GetTextById(72004, quest.localData.open_level.ToString()), EMsgBoxType.eOkBtn);
            return;
        }
        activityDone acdone = WelfareAwardData.Inst().
            GetActivitySeting(quest.localData.act_type, questID);

        if (acdone == null)
        {
            Logger.LogWarning("Error:acdone is null");
            return;
        }
        // The claim is free when the cost list is null or empty, or its first entry has num 0 or
        // id 0; only the first entry counts, so a cost of {id 0, num 5} claims directly.
        if (acdone.cost == null || 0 >= acdone.cost.Count || acdone.cost[0].num == 0 || acdone.cost[0].id == 0)
        {
            GetGift(go, obj, command, quest, acdone);
        }
        else
        {
            // The confirm text shows the amount and the item name; the claim is sent only from the
            // OK callback.
            string content = MLangMgr.Inst().GetTextById(70284, acdone.cost[0].num.ToString(),
                    MLangMgr.Inst().GetText(acdone.cost[0].id));

            MessageBox.Show(content, EMsgBoxType.eOkAndCancelBtn, () =>
            {
                GetGift(go, obj, command, quest, acdone);

            });
        }

    }
    protected override void OnClickAction(GameObject go, object obj, string command)
    {
        // The jump button ignores its command and switches the reward container to the
        // OpenServerFoundation tab.
        ActitRewdConl frame = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().
            GetFrame((int)ZensaRix.UI.GUIFrameID.eActivReward) as ActitRewdConl;
        if (frame == null || null == frame.GetRoot())
        {
            Logger.LogWarning("Error:ActitRewdConl is null");
            return;
        }
        frame.GotoTab(((int)TabType.OpenServerFoundation).ToString());
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    void GetGift(GameObject go, Object obj, string command,
        ActivityQuestData quest, activityDone acdone)
    {
        // Input is blocked until the reply arrives; the callback unblocks first on both the
        // success and the error path.
        UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
        CTSgetWelfareGift msg = new CTSgetWelfareGift();

        msg.QuestID = quest.localData.id;

        SocketClient.ShareInstance().SendMsg(msg, new System.Action<SimpleJson.JsonObject>((jd) =>
        {
            UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
            STCgetWelfareGift stc = new STCgetWelfareGift();
            stc.Parse(jd);
            if (stc.code == ErrorCode.OK)
            {
                UICommonUtil.ForwardGetGiftFrame(stc.Rewards);

                // Disabling the clicked button's collider stops a second claim while the redraw
                // happens.
                go.GetComponent<BoxCollider>().enabled = false;

                // Quest data is updated first, so the setting read on the next line already
                // reflects the claim when the button's parent is redrawn.
                WelfareAwardData.Inst().UpdateActivityQuest(stc.UpdateMissions);
                //更新界面
                ShowAwardBtn(quest, WelfareAwardData.Inst().GetActivitySeting(quest.localData.act_type, quest.localData.id), go.transform.parent.gameObject);

                //刷新首页小红点
                HomeFrame homeFrame = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame(
                    (int)ZensaRix.UI.GUIFrameID.eStageHomeFrame) as HomeFrame;

                // The home frame's red dots are refreshed only when that frame exists and has a
                // root.
                if (homeFrame != null && null != homeFrame.GetRoot())
                {
                    homeFrame.OnEventRefreshOprationUICB();
                }
            }
            else
            {
                // Any error code is handed to the "nethint" event for display.
                ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", stc.code);
            }
        }));
    }

    protected void RefreshPersonCount()
    {
        CTSrefreshServerWelfareActiveNum msg = new CTSrefreshServerWelfareActiveNum();

        UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
        SocketClient.ShareInstance().SendMsg(msg, new System.Action<SimpleJson.JsonObject>((jd) =>
        {
            UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
            STCrefreshServerWelfareActiveNum stc = new STCrefreshServerWelfareActiveNum();
            stc.Parse(jd);
            if (stc.code == ErrorCode.OK)
            {
                RefreshPerson(stc.ActivityNum);
            }
            else
            {
                ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", stc.code);
            }

        }));


    }

}
