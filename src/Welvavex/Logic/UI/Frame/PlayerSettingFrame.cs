/*
 * Drives the settings screen. An asynchronous prefab load sets the root, OnActive hooks seven
 * button events and writes the sound and quality labels, and OnDeactive unhooks the same seven.
 * The label writes in OnActive call GetRoot() directly, so activation must come after
 * OnLoadFinished, or the Find calls throw on a null root. The sound and quality toggles flip
 * global state in SoundMgr, AudioMgr and PerfMgrFact and then rewrite the matching label. Logout
 * goes through a confirmation box whose OK callback closes frames and then calls the platform
 * logout.
 */
using ZensaRix.Plat;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using UnityEngine;
using Welvavex.Logic.Audio.Mgr;
using ZensaRix.MLan;
using Object = UnityEngine.Object;
using ZensaRix.NetWork;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
/// <summary>
/// Settings screen with sound and graphics quality toggles, disclaimer, data transfer, support page
/// and logout. Its handlers duplicate those in PlayerInfoFrame.
/// </summary>
public class PlayerSettingFrame : GUIFrameDefaultImpl{
	
	public PlayerSettingFrame( int id):base(id){
		
	}
	
	public override void OnInitOnce()
	{
		base.OnInitOnce();
	}

    public override void OnActive()
    {
        base.OnActive();

        // Each += here needs a matching -= in OnDeactive. Otherwise reactivation stacks handlers,
        // and one click runs a toggle twice, leaving the setting where it started.
        GUIEventMgr.funcs[(int)GUIFrameEventID.eGraphicsSetting] += OnGraphicsSetting;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eMusicSetting] += OnMusicSetting;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eShowDisclaimer] += OnShowDisclaimer;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eLogout] += OnLogout;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eTranlateData] += OnTranlateData;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eGMJP] += OnGMJP;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePlayerSettingFrame] += OnClosePlayerSettingFrame;

        int tID = 0;
        // Reads the saved preference, not SoundMgr.CLOSE_SOUND, so the label can disagree with the
        // live flag if the two ever differ.
        if (!LocalUserData.GetInstance().GetPlaySound())
        {
            tID = 101122;
        }
        else
        {
            tID = 101121;
        }

        // Both labels use a child named sound_on under different buttons, so each path has to name
        // the right button in the set_jp prefab.
        GetRoot().transform.Find("SoundBtn/sound_on").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(tID);

        GetRoot().transform.Find("QualBtn/sound_on").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(GetPerfLvString(PerfMgrFact.Inst().GetPerfLv()));
    }


    public override void OnDeactive()
    {

        // Handlers are unhooked before base.OnDeactive. This is the reverse of OnActive, where
        // base runs first.
        GUIEventMgr.funcs[(int)GUIFrameEventID.eGraphicsSetting] -= OnGraphicsSetting;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eMusicSetting] -= OnMusicSetting;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eShowDisclaimer] -= OnShowDisclaimer;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eLogout] -= OnLogout;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eTranlateData] -= OnTranlateData;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eGMJP] -= OnGMJP;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePlayerSettingFrame] -= OnClosePlayerSettingFrame;

        base.OnDeactive();
    }

    private void OnShowDisclaimer(GameObject go, Object obj, string command)
    {
        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eProtocolJPFrame);
    }

    /// <summary>
    /// Any level other than eBad and eGood returns 0, and callers pass that 0 straight to GetText.
    /// </summary>
    private int GetPerfLvString(EPerfLv lv)
    {
        int tID = 0;
        switch (lv)
        {
            case EPerfLv.eBad:
                tID = 101174;
                break;
            case EPerfLv.eGood:
                tID = 101173;
                break;
        }

        return tID;
    }

    private void OnGraphicsSetting(GameObject go, Object obj, string command)
    {

        int tID = 0;

        // Swaps between the two known levels. From any other level nothing is set, and the label
        // gets the text for id 0.
        switch (PerfMgrFact.Inst().GetPerfLv())
        {
            case EPerfLv.eBad:
                PerfMgrFact.Inst().SetPerfLv(EPerfLv.eGood);
                tID = GetPerfLvString(EPerfLv.eGood);
                break;
            case EPerfLv.eGood:
                PerfMgrFact.Inst().SetPerfLv(EPerfLv.eBad);
                tID = GetPerfLvString(EPerfLv.eBad);
                break;
        }

        GetRoot().transform.Find("QualBtn/sound_on").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(tID);
    }

    private void OnMusicSetting(GameObject go, Object obj, string command)
    {

        int tID = 0;
        // Each flag is negated on its own rather than copied from the other, so if they ever
        // differ they stay out of step after every toggle.
        SoundMgr.CLOSE_SOUND = !SoundMgr.CLOSE_SOUND;
        AudioMgr.CLOSE_AUDIO = !AudioMgr.CLOSE_AUDIO;

        LocalUserData.GetInstance().SavePlaySound(SoundMgr.CLOSE_SOUND ? 0 : 1);

        // After the flip, true means muted. Muting stops audio; unmuting starts bgm_home with the
        // same arguments PlayerInfoFrame uses.
        if (SoundMgr.CLOSE_SOUND)
        {
            tID = 101122;
            AudioMgr.GetInstance().Stop();
        }
        else
        {
            tID = 101121;
            AudioMgr.GetInstance().Play("bgm_home", 0.6f, true);
        }
        GetRoot().transform.Find("SoundBtn/sound_on").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(tID);
    }

    private void OnGetCode(GameObject go, Object obj, string command)
    {
        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eGetCodeFrame);
    }

    private void OnLogout(GameObject go, Object obj, string command)
    {
        // A confirmation box comes first. The logout itself happens only in OnOK, when the OK
        // button is pressed.
        MessageBox.Show(
                        MLangMgr.Inst().GetText(910702),
                        EMsgBoxType.eOkAndCancelBtn, OnOK,
                        null, string.Empty, string.Empty, false
                        );
    }

    /// <summary>
    /// Runs only as the OK callback of the box shown by OnLogout. No cancel callback is passed
    /// there.
    /// </summary>
    private void OnOK()
    {
        // Frames 225, 20 and 2 are closed before the platform logout runs.
        GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePlayerSettingFrame);
        GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePlayerInfoFrame);
        GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStageHomeFrame);
        // The platform logout is called last, after all three frames have been deactivated.
        PlatformFactory.GetInstance().Logout();
    }

    private void OnTranlateData(GameObject go, Object obj, string command)
    {
        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eLoginDataTranslateSetJPFrame);
    }

    private void OnGMJP(GameObject go, Object obj, string command)
    {
        UICommonUtil.OpenWebViewJS();
    }

    private void OnClosePlayerSettingFrame(GameObject go, Object obj, string command)
    {
        // Closes by frame id, the same call OnOK makes for this frame during logout.
        GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePlayerSettingFrame);
    }

    public override void OnLoadAsset()
    {
        base.OnLoadAsset();

        // OnLoadFinished is resolved by its name string, so renaming it breaks loading silently.
        IResFact.Inst().LoadAssetAsync(@"UI/Prefab/Layer_Background/set_jp.prefab", this, "OnLoadFinished", true);
    }

    private void OnLoadFinished(string name, AssetRef asset)
    {
        // No AddRef is made here, unlike PlayerInfoFrame.
        GameObject gui = InstantiateFrame(asset.Asset);
        // This is the only SetRoot call in this class, and every GetRoot() lookup here reads the
        // root it sets.
        SetRoot(gui);
    }

    public override void OnRelease()
    {
        base.OnRelease();
    }
}
}
