/*
 * Shows an activity panel made of an optional date description, an optional jump button and an
 * optional background picture. SetData copies four values from the quest's local config and keeps
 * the activity data. OnActive subscribes to the operate-action event and calls Refresh, which
 * redraws each part and resets the scroll view. OnDeactive unsubscribes and zeroes the four
 * values. The prefab loads asynchronously, so Refresh does nothing until OnLoadFinished has set
 * the root.
 */
using UnityEngine;
using Welvavex.Logic.UData;
using ZensaRix.UI;
using Welvavex.Logic.Util;

/// <summary>
/// 展示图片的活动展示界面
/// </summary>
public class ActivityShowPicFrame : GUIFrameDefaultImpl, IWelfareFrame
{
    /// <summary>
    /// 是否显示描述
    /// </summary>
    public int isShowDes = 0;

    /// <summary>
    /// 0 不显示前往按钮 >0 活动跳转配置id
    /// </summary>
    public int isShowGotoBtn = 0;

    /// <summary>
    /// 前往按钮的文字配置表id
    /// </summary>
    public int btnLangID = 0;

    /// <summary>
    /// 背景图 文件名
    /// </summary>
    public string backgroundIconName = string.Empty;

    /// <summary>
    /// Paths are relative to the frame root and are read with FindChild on every refresh.
    /// </summary>
    readonly string textPath = "text/ContentPanel/Text/text";
    readonly string gotoBtnPath = "awardinfo/GoBtn";
    readonly string backgroundIconPath = "awardinfo/background/icon";
    readonly string prefabPath = @"UI/Prefab/Layer_Background/ActivityReward/ActivityShowPic.prefab";

    readonly string textRoot = "text";
    readonly string picRoot = "awardinfo";
    readonly string scrollViewPath = "text/ContentPanel";

    WelfAcvitityData data;

    public ActivityShowPicFrame(int id)
        : base(id)
    {

    }


    public void SetFrameText(ActivityQuestData done, WelfAcvitityData data)
    {
        
    }

    public void SetData(ActivityQuestData done, WelfAcvitityData data)
    {
        // des serves as both the show flag and the text id: 0 hides the text, any other value is
        // the id of the formatted description.
        this.isShowDes = done.localData.des;
        this.isShowGotoBtn = done.localData.goto_ui;
        this.btnLangID = done.localData.tips;
        this.backgroundIconName = done.localData.pic;

        this.data = data;
    }

    public void SetListShow(bool show)
    {
    }

    public override void OnRelease()
    {
        base.OnRelease();
    }

    public override void OnActive()
    {
        base.OnActive();
        // Added on every activation; OnDeactive removes it, so the two must stay paired or clicks
        // fire more than once.
        GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateAction] += OnClickAction;
        Refresh();
    }

    protected virtual void OnClickAction(GameObject go, object obj, string command)
    {
        // The incoming command is ignored; the configured jump id is passed as the command in its
        // place.
        if (isShowGotoBtn != 0)
        {
            WelfareUIUtil.Inst().OnClickAction(go, obj, isShowGotoBtn.ToString());
        }
    }

    public void Refresh()
    {
        // The root is null until OnLoadFinished runs, so an early activation shows nothing.
        if (GetRoot() == null)
        {
            return;
        }
        GetRoot().transform.FindChild(textRoot).gameObject.SetActive(true);
        GetRoot().transform.FindChild(picRoot).gameObject.SetActive(true);
        UpdateText();
        UpdateGotoBtn();
        UpdateBackgroundIcon();
        // After the text changes, the scrollbars are recalculated for the new content size and the
        // view is reset to its start.
        GetRoot().transform.FindChild(scrollViewPath).GetComponent<UIScrollView>().UpdateScrollbars();
        GetRoot().transform.FindChild(scrollViewPath).GetComponent<UIScrollView>().ResetPosition();
    }

    void UpdateBackgroundIcon()
    {
        Transform iconRoot = GetRoot().transform.FindChild(backgroundIconPath);
        if (iconRoot != null)
        {
            // "0" counts as no picture, just like empty: a pic value of "0" clears the texture
            // rather than loading a file named "0".
            if (!string.IsNullOrEmpty(backgroundIconName)
                && backgroundIconName != "0")
            {
                iconRoot.GetComponent<UITextureWrap>().textureFileName = backgroundIconName;
            }
            else
            {
                // Both the texture and the material are cleared so a picture from an earlier
                // activity is not left showing.
                iconRoot.GetComponent<UITexture>().mainTexture = null;
                iconRoot.GetComponent<UITexture>().material = null;
            }
        }
    }

    void UpdateGotoBtn()
    {
        Transform gotoBtn = GetRoot().transform.FindChild(gotoBtnPath);
        if (gotoBtn != null)
        {
            gotoBtn.gameObject.SetActive(isShowGotoBtn == 0 ? false : true);
            if (isShowGotoBtn != 0)
            {
                // A language id of 0 falls back to the literal "Goto".
                gotoBtn.GetComponentInChildren<UILabel>().text = btnLangID == 0 ? "Goto" : ZensaRix.MLan.MLangMgr.Inst().GetTextById(btnLangID);
            }
        }
    }

    void UpdateText()
    {
        Transform desText = GetRoot().transform.FindChild(textPath);
        if (desText != null)
        {
            desText.gameObject.SetActive(isShowDes == 0 ? false : true);
            if (isShowDes != 0)
            {
                // Each date must split on '/' into at least five parts, and data must already be
                // set by SetData; "a/b/c/d/e" yields five arguments.
                string[] begin = data.activityData.dateBegin .Split('/');
                string[] end = data.activityData.dateEnd.Split('/');
                // The ten parts fill the text's placeholders in order: the five begin parts, then
                // the five end parts.
                desText.GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetTextById(isShowDes, begin[0], begin[1], begin[2], begin[3], begin[4],
                    end[0], end[1], end[2], end[3], end[4]);
            }
            else
            {
                desText.GetComponent<UILabel>().text = string.Empty;
            }
        }
    }

    public override void OnDeactive()
    {
        GUIEventMgr.funcs[(int)GUIFrameEventID.eOperateAction] -= OnClickAction;
        // Resetting means a later activation without a new SetData shows no text, no button and no
        // picture.
        isShowDes = 0;
        isShowGotoBtn = 0;
        btnLangID = 0;
        backgroundIconName = string.Empty;
        base.OnDeactive();
    }

    public override void OnLoadAsset()
    {
        base.OnLoadAsset();
        // The callback is found by the name "OnLoadFinished", so renaming that method breaks
        // loading.
        ZensaRix.Res.IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished");
    }

    protected virtual void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
    {
        GameObject frameObj = InstantiateFrame(asset.Asset);
        SetRoot(frameObj);
    }
}
