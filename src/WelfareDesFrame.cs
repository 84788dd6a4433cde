/*
 * Shows one welfare activity's description text, with the award section hidden, inside the
 * activity-reward prefab. SetData stores the quest and activity pair and renders it at once.
 * OnActive renders the stored pair again, so the text is rebuilt on every activation. The prefab
 * is loaded synchronously in OnLoadAsset and becomes the root, and rendering silently does nothing
 * until that root exists. The Android back key is handed to the reward container frame.
 */
using System;
using ZensaRix.MLan;
using ZensaRix.UI;
using ZensaRix.Res;
using Welvavex.Logic.UData;
using UnityEngine;
using ZensaRix.Db;
using ZensaRix.NetWork;
using ZensaRix.Event;
using Welvavex.Logic.Util;

public class WelfareDesFrame : GUIFrameDefaultImpl ,IWelfareFrame
{
    ActivityQuestData done;
    WelfAcvitityData data;
    public WelfareDesFrame(int id)
        : base(id)
    {
    }

    public void SetFrameText(ActivityQuestData done, WelfAcvitityData data)
    {
        if (GetRoot() == null)
            return;
        GetRoot().transform.FindChild("awardinfo").gameObject.SetActive(false);
        GetRoot().transform.FindChild("text").gameObject.SetActive(true);
        // Both dates must split on '/' into at least five parts. Indexes 0-4 of the begin date and
        // then of the end date fill ten placeholders in the text. A date with fewer segments
        // throws IndexOutOfRangeException.
        string[] start = data.activityData.dateBegin.Split('/');
        string[] end = data.activityData.dateEnd.Split('/');
        GetRoot().transform.FindChild("text/ContentPanel/Text/text").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(done.localData.des, new string[] 
            {start[0],start[1],start[2],start[3],start[4],
            end[0],end[1],end[2],end[3],end[4]});
		// The scrollbars are refreshed and the position is then reset, so text of a new length is
		// measured and shown from its top.
		GetRoot().transform.FindChild("text/ContentPanel").GetComponent <UIScrollView>().UpdateScrollbars();
        GetRoot().transform.FindChild("text/ContentPanel").GetComponent<UIScrollView>().ResetPosition();

    }

    public override void OnActive()
    {
        // SetData must have supplied done and data before activation once a root exists, because
        // the text lookup dereferences both.
        SetFrameText(done, data);
    }

    public void SetListShow(bool show)
    {
        //do nothing
    }

    public void SetData(ActivityQuestData _done, WelfAcvitityData _data)
    {
        done = _done;
        data = _data;
        SetFrameText(done, data);
    }

    #region GUISystem
    public override void OnLoadAsset()
    {
        base.OnLoadAsset();
        OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(
                    "UI/Prefab/Layer_Background/ActivityReward/ActivityRewardInfo.prefab", true));
    }

    public void OnLoadFinished(string name, AssetRef ass)
    {
        GameObject obj = UnityEngine.Object.Instantiate(ass.Asset, Vector2.zero, Quaternion.identity) as GameObject;
        SetRoot(obj);
    }

    /// <summary>
    /// Androidback键处理
    /// </summary>
    public override void CloseByAndroidBackBtn()
    {
        Welvavex.Logic.UI.Frame.ActitRewdConl myframe = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eActivReward) as Welvavex.Logic.UI.Frame.ActitRewdConl;
        myframe.CloseByAndroidBackBtn();
    }
    #endregion GUISystem
}
