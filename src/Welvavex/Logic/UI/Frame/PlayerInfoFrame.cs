/*
 * Shows the local player's profile panel and handles its buttons: sound, graphics quality, rename,
 * signature, portrait, settings, GM and invitation code. OnLoadAsset loads the prefab
 * asynchronously, and OnLoadUIFinished makes the instance the frame root. OnActive attaches
 * handlers to GUIEventMgr slots and two numbered events, then fills the panel through OnShow;
 * OnDeactive detaches the same set. A signature edit goes through OnOK, which checks length, then
 * through SignatureSync, whose server reply either commits the text to LocalUserData or restores
 * the label. The signature field is the label shared by these steps.
 */
using System;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using UnityEngine;
using Welvavex.Logic.Audio.Mgr;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using Object = UnityEngine.Object;
using SimpleJson;
using ZensaRix.Plat;
using ZensaRix.Event;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
public class PlayerInfoFrame : GUIFrameDefaultImpl
{
    /// <summary>
    /// Label holding the editable signature. OnShow and RefreshNameAndIcon assign it; OnOK and the
    /// SignatureSync reply read it. It is null until one of them has run, and OnOK then does
    /// nothing.
    /// </summary>
    private UILabel signature;

    public PlayerInfoFrame( int id) : base(id)
	{

	}

    public override bool IsCustomOpenCloseAnimation()
    {
        return true;
    }

    public override bool IsNeedShowBg()
    {
        return true;
    }

    public override void OnLoadAsset()
    {
        base.OnLoadAsset();

        // The callback is named by string, so renaming OnLoadUIFinished means changing this
        // argument too.
        IResFact.Inst().LoadAssetAsync(@"UI/Prefab/Layer_Background/PlayerInfo.prefab", this, "OnLoadUIFinished", true);
    }

    private void OnLoadUIFinished(string name, AssetRef asset)
    {
        GameObject gui = InstantiateFrame(asset.Asset);
        // Takes a reference on the loaded asset alongside the instance built from it.
        asset.AddRef();
        SetRoot(gui);
    }


    public override void OnActive()
    {
        base.OnActive();

        // Each += here is paired with a -= in OnDeactive. Delegates are multicast, so an add
        // without its removal would stay attached after closing, and activating again would stack
        // a duplicate call.
        GUIEventMgr.funcs[(int)GUIFrameEventID.ePlayerInfo_OK] += OnOK;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenOrCloseMusic] += OnOpenOrCloseMusic;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eGraphicQuality] += OnGraphicQuality;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eGM] += OnGM;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += OnCloseFrame;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeName] += OnChangeName;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeSignature] += OnChangeSignature;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eChangePortrait] += OnChangePotrait;
        GUIEventMgr.funcs[(int)GUIFrameEventID.ePlayerSettingJP] += OnPlayerSettingJP;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eGetCode] += OnGetCode;

        // Both numbered events are unregistered in OnDeactive with the same ids and methods. 669
        // reloads name, icon and signature; 684 routes to OnOK.
        IEventFactory.GetInstance().RegisterEvent(669, RefreshNameAndIcon);

        IEventFactory.GetInstance().RegisterEvent(684, OnTextOnSubmit);


        // Runs after the handlers are attached. OnShow dereferences GetRoot() without a check, so
        // the root must already be set by the asset callback.
        OnShow();
    }

    public override void OnDeactive()
    {
        base.OnDeactive();

        GUIEventMgr.funcs[(int)GUIFrameEventID.ePlayerInfo_OK]   -= OnOK;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eOpenOrCloseMusic]  -= OnOpenOrCloseMusic;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eGraphicQuality]  -= OnGraphicQuality;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eGM]  -= OnGM;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close]   -= OnCloseFrame;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeName] -= OnChangeName;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeSignature] -= OnChangeSignature;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eChangePortrait] -= OnChangePotrait;
        GUIEventMgr.funcs[(int)GUIFrameEventID.ePlayerSettingJP] -= OnPlayerSettingJP;
        GUIEventMgr.funcs[(int)GUIFrameEventID.eGetCode] -= OnGetCode;

        IEventFactory.GetInstance().UnregisterEvent(669, RefreshNameAndIcon);

        IEventFactory.GetInstance().UnregisterEvent(684, OnTextOnSubmit);
    }

    private void OnGetCode(GameObject go, Object obj, string command)
    {
        // The reply callback releases this block before branching, so both success and failure
        // unblock the screen.
        UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);

        CTSgetSelfInvitationCode st = new CTSgetSelfInvitationCode();
        SocketClient.ShareInstance().SendMsg(st, delegate(JsonObject jd)
        {
            STCgetSelfInvitationCode ret = new STCgetSelfInvitationCode();
            ret.Parse(jd);
            UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);

            if (ret.code == ErrorCode.OK)
            {
                // The frame is filled before ForwardFrame so it opens with this reply's values.
                // The hard cast throws if the registered frame is not a GetCodeFrame.
                GetCodeFrame getCodeFrame = (GetCodeFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetCodeFrame);
                getCodeFrame.code = ret.InvitationCode;
                getCodeFrame.SelfUsed = ret.SelfUsed;
                getCodeFrame.InvitationNum = ret.InvitationNum;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGetCodeFrame, false);
            }
            else
            {
                // Failure codes go out as a "nethint" event instead of opening the frame.
                EventSystem.Instance().DispatchEvent("nethint", ret.code);
            }
        });
    }

    public void RefreshNameAndIcon(EventDataBase eventCB)
    {
        // Returns early because every Find below goes through the root; the event can arrive
        // before the prefab is loaded.
        if (null == GetRoot())
        {
            ZensaRix.Util.Logger.LogWarning("Error: getroot is null");
            return;
        }
        var playerImgName = UtilForFrame.GetPlayerHeadIcon();
        var playerImg = GetRoot().transform.Find("Window_Up/Player_Info/PlayerIcon/Texture").GetComponent("UITextureWrap") as UITextureWrap;
        playerImg.textureFileName = playerImgName;

        var playerNameLabel = GetRoot().transform.Find("Window_Up/Player_Info/PlayerName/Name").GetComponent<UILabel>();
        playerNameLabel.text = LocalUserData.GetInstance().userListData.user_name;

        // Reassigning the shared field means the next OnOK compares against this label.
        signature = GetRoot().transform.Find("Window_Up/Player_Info/PlayerNote/Label").GetComponent("UILabel") as UILabel;
        signature.text = LocalUserData.GetInstance().userListData.self_status;
    }

    private void OnShow()
    {
        var userInfo =LocalUserData.GetInstance().userListData;

        GameObject root = GetRoot();

        string strRootPath = "Window_Up/Player_Info/";
        UILabel label = null;


        label = root.transform.Find(strRootPath+"PlayerName/Name").GetComponent(typeof(UILabel)) as UILabel;
        label.text = userInfo.user_name;

        // The id comes from LocalUserData.userid, not from userListData.
        label = root.transform.Find(strRootPath+"PlayerId/Number").GetComponent("UILabel") as UILabel;
        label.text = LocalUserData.GetInstance().userid;

        label = root.transform.Find(strRootPath + "PlayerLevel/Number").GetComponent("UILabel") as UILabel;
        label.text = userInfo.level.ToString();

        label = root.transform.Find(strRootPath + "PlayerExp/Number1").GetComponent("UILabel") as UILabel;
        // Shows current exp over the maximum computed for the next level: at level 5 with 120 exp
        // this reads "120 / " plus getCurrentExpMax(6).
        label.text = userInfo.exp.ToString() + " / " + Formula_cs.getCurrentExpMax(LocalUserData.GetInstance().userListData.level + 1);

        label = root.transform.Find(strRootPath+"PlayerGuild/GuildName").GetComponent("UILabel") as UILabel;
        label.text = userInfo.guide_id.ToString();

        signature = root.transform.Find(strRootPath + "PlayerNote/Label").GetComponent("UILabel") as UILabel;
        signature.text =userInfo.self_status;

        // The input component is optional; the placeholder text and submit handler are set only
        // when it exists.
        UIInput input = root.transform.Find(strRootPath + "PlayerNote").GetComponent("UIInput") as UIInput;


        if (input != null)
        {
            input.defaultText = userInfo.self_status;
            EventDelegate.Add(input.onSubmit, OnInputSubmit);
        }

        var playerImgName = UtilForFrame.GetPlayerHeadIcon();
        var playerImg = root.transform.Find(strRootPath + "PlayerIcon/Texture").GetComponent("UITextureWrap") as UITextureWrap;
        playerImg.textureFileName = playerImgName;

        // KeyBtn is optional and is shown only while IsExChangeGiftOpen() is true.
        Transform keyTrans = GetRoot().transform.FindChild("KeyBtn");
        if (null != keyTrans)
        {
            keyTrans.gameObject.SetActive(LocalUserData.GetInstance().IsExChangeGiftOpen());
        }

        // The same two text ids are used by OnOpenOrCloseMusic: CLOSE_SOUND true picks 101122,
        // false picks 101121, so the initial label matches what a toggle would set.
        int tID = 0;
        if (SoundMgr.CLOSE_SOUND)
        {
            tID = 101122;
        }
        else
        {
            tID = 101121;
        }

        GetRoot().transform.Find("SoundBtn/sound_on").gameObject.GetComponent<UILabel>().text=MLangMgr.Inst().GetText(tID);

        // Uses GetPerfLvString, so the initial label matches the text OnGraphicQuality sets.
        GetRoot().transform.Find("QualBtn/sound_on").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(GetPerfLvString(PerfMgrFact.Inst().GetPerfLv()));


        ShowInvitation();
    }

    private void ShowInvitation()
    {
        // A value of 0 hides the button, and 1 shows it only when the feature check passes. Any
        // other value leaves the button's active state as it was in the prefab.
        int invitation = LocalUserData.GetInstance().currGameConfig.invitation;
        if (invitation == 0)
        {
            //关掉UI
            GetRoot().transform.Find("requestBtn").gameObject.SetActive(false);
        }
        else if (invitation == 1)
        {
            if (UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroGrowStar, false) == false)
            {
                //关掉UI
                GetRoot().transform.Find("requestBtn").gameObject.SetActive(false);
            }
            else
            {
                //显示UI
                GetRoot().transform.Find("requestBtn").gameObject.SetActive(true);
            }
        }
    }

    private void OnTextOnSubmit(EventDataBase data)
    {
        // The numbered-event path reuses OnOK; OnOK never reads its arguments, so nulls are fine.
        OnOK(null, null, string.Empty);
    }

    private void OnOK(GameObject go, Object obj, string command)
    {
        var userInfo = LocalUserData.GetInstance().userListData;

        if (null == signature) return;

        // Compares stored status with the label, so an unchanged signature sends no request.
        bool txtChanged = !userInfo.self_status.Equals(signature.text);

        if (!txtChanged) return;


        // A 34-character signature is rejected with a tip and nothing is sent; 33 characters pass.
        if (signature.text.Length > 33)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(910791),
                            EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
            return;
        }

        SignatureSync(signature.text);
    }

    private void OnInputSubmit()
    {
        // Copies the submitted value into defaultText and then adds OnInputSubmit to onSubmit
        // again.
        UIInput input = GetRoot().transform.Find("Window_Up/Player_Info/PlayerNote").GetComponent("UIInput") as UIInput;
        if (input != null)
        {
            input.defaultText = input.value;
            EventDelegate.Add(input.onSubmit, OnInputSubmit);
        }
    }

    private void OnCloseFrame(GameObject go, Object obj, string command)
    {
        // Closes this frame by its own id through the manager; CloseByAndroidBackBtn also ends up
        // here.
        GUIFrameMgrFactory.GetInstance().Deactive(GetID());
    }

    private void OnPlayerSettingJP(GameObject go, Object obj, string command)
    {
        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePlayerSettingFrame);
    }

    private void OnOpenOrCloseMusic(GameObject go, Object obj, string command)
    {
        int tID = 0;
        // Both flags are flipped independently, so they stay equal only if they were equal before.
        SoundMgr.CLOSE_SOUND = !SoundMgr.CLOSE_SOUND;
        AudioMgr.CLOSE_AUDIO =!AudioMgr.CLOSE_AUDIO;

        // Saves 0 when sound is now closed and 1 when it is open.
        LocalUserData.GetInstance().SavePlaySound(SoundMgr.CLOSE_SOUND ? 0 : 1);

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

    /// <summary>
    /// Maps eBad to 101174 and eGood to 101173; any other level returns 0.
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

    private void OnGraphicQuality(GameObject go, Object obj, string command)
    {
        int tID = 0;

        // Toggles between the two known levels. For any other level, nothing is changed, and the
        // label is set to the text for id 0.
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

    private void OnChangeName(GameObject go, Object obj, string command)
    {
        // isUpdateName is set on the existing frame before activation. If GetFrame gives null or
        // another type, the flag is skipped and the frame still opens.
        CreatePlayerFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCreatePlayerFrame) as CreatePlayerFrame;
        if (null != frame)
        {
            frame.isUpdateName = true;
        }

        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eCreatePlayerFrame);
    }

    private void OnChangeSignature(GameObject go, Object obj, string command)
    {
        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eChangeSignatureFrame);
    }

    private void OnChangePotrait(GameObject go, Object obj, string command)
    {
        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eChangePotrait);
    }

    private void OnGM(GameObject go, Object obj, string command)
    {
        GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGMFrame, false);
    }

    private void SignatureSync(string sig)
    {

        // Screen block for the request. It is released when the reply arrives, in either branch.
        UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);

        //set param
        CTSupdateStatus st = new CTSupdateStatus();
        // The request carries the text passed in, while the reply handler below reads the label
        // again.
        st.Self_status = sig;

        SocketClient.ShareInstance().SendMsg(st,
                                             delegate(JsonObject jd)
                                             {
                                                 STCupdateStatus ret = new STCupdateStatus();
                                                 ret.Parse(jd);

                                                 // On OK, LocalUserData takes signature.text as it is
                                                 // when the reply arrives. On failure, the label is
                                                 // reset from LocalUserData, so label and stored
                                                 // status agree in both branches.
                                                 if (ret.code == ErrorCode.OK)
                                                 {
                                                     UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                                                     MessageBox.Show(MLangMgr.Inst().GetText(101175),
                                                                     EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);

                                                     if (null != signature)
                                                     {
                                                         LocalUserData.GetInstance().userListData.self_status = signature.text;
                                                     }
                                                 }
                                                 else
                                                 {
                                                     UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                                                     EventSystem.Instance().DispatchEvent("nethint", ret.code);

                                                     if (null != signature)
                                                     {
                                                         signature.text = LocalUserData.GetInstance().userListData.self_status;
                                                     }
                                                 }
                                             }
                                            );

    }

    public override void CloseByAndroidBackBtn()
    {
        // The Android back button behaves exactly like the close button.
        OnCloseFrame(null, null, string.Empty);
    }
}
}
