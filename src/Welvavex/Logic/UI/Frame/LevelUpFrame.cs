/*
 * Shows a hero role's attributes and level-up panel for the role at the current Page, and handles
 * the level-up confirm button. RefreshUI builds the displayed stats on a copy of the card data,
 * combined with equipment and passive-skill records, and shows either the max-level state or the
 * remaining exp cost and the exp pool. A confirm click passes through feature, table, level-cap
 * and exp checks in order. When exp is short it opens an item-use or exp-source frame. Otherwise
 * it applies the upgrade locally, refreshes the UI and sends the upgrade message to the server.
 * Global GUI events are subscribed in OnActive and removed in OnDeactive, so handlers run only
 * while the frame is active.
 */
using UnityEngine;
using Welvavex.Logic.UData;
using System;
using SimpleJson;
using ZensaRix.NetWork;
using ZensaRix.MLan;
using ZensaRix.UI;
namespace Welvavex.Logic.UI.Frame
{
public class LevelUpFrame : RoleAttribBaseFrame
{
	/// <summary>
	/// Turns off the inherited freshSoldierPlus flag for this frame.
	/// </summary>
	public LevelUpFrame(int id)
		: base(id)
    {
        freshSoldierPlus = false;
    }

	private static Action<JsonObject> ann;
	
	/// <summary>
	/// Static, so it is shared by every LevelUpFrame. OnEventRefreshUICB re-renders only while it
	/// is zero, and both activation and deactivation reset it to zero.
	/// </summary>
	private static int click_count = 0;

	public override void OnActive ()
    {
        base.OnActive();
	
		// The confirm handler and both refresh events are attached here and detached in OnDeactive
		// with the same method targets. This pairing keeps an inactive frame from reacting.
		ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eLevelUpConfirm] += new ZensaRix.UI.GUIEventMgr.EventFunction(OnClickOk_levelUp);

        ZensaRix.UI.GUIEventMgr.EventLvUpRefreshUI += OnEventRefreshUICB;

        ZensaRix.UI.GUIEventMgr.EventLvUpRefreshExpPool += ReFreshExpPool;

        click_count = 0;
	}

    public override void OnDeactive()
    {
        base.OnDeactive();
		
		// A freshly built delegate still removes the one added in OnActive, because delegates
		// compare equal by target and method.
		ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eLevelUpConfirm] -= new ZensaRix.UI.GUIEventMgr.EventFunction(OnClickOk_levelUp);

        ZensaRix.UI.GUIEventMgr.EventLvUpRefreshUI -= OnEventRefreshUICB;

        ZensaRix.UI.GUIEventMgr.EventLvUpRefreshExpPool -= ReFreshExpPool;

        click_count = 0;
	}

    public override void OnLoadAsset()
	{
		base.OnLoadAsset();
		
		// The prefab is loaded synchronously and passed straight to OnLoadFinished, so the root
		// exists by the time OnLoadAsset returns.
		OnLoadFinished(string.Empty,ZensaRix.Res.IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/NewLevelUp.prefab", true));
	}
    protected override void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
    {
        base.OnLoadFinished(name, asset);
    }

    public override void ChangePage()
    {
		
    }
    
    /// <summary>
    /// Returns early until the prefab root exists. Every label below is located by a fixed path
    /// under root.
    /// </summary>
    public override void RefreshUI()
    {
        if (root == null)
        {
            return;
        }
        ShowSoul();
		
		UILabel _Label;

        RoleData roleData = GetRoleListRoleData(Page);
        
        // The lock marker on the upgrade button stays visible while the hero level-up feature is
        // still locked.
        root.transform.FindChild("PromotionInfo/UpdateBtn/unlock").gameObject.SetActive(!(Welvavex.Logic.UData.Formula_cs.IsFeatureUnlock(EHomeFeature.eHeroLevelUp)));

        root.transform.FindChild("Property/Description/level_Num").gameObject.GetComponent<UILabel>().text = roleData.cardListData.level.ToString();

        root.transform.Find("Property/Icon_JP").gameObject.SetActive(true);
		
		//set icon
		UITextureWrap icon=root.transform.FindChild("Property/Icon_JP/Icon").GetComponent(typeof(UITextureWrap)) as UITextureWrap;
		icon.isAsyncLoad=false;
		// The icon name gets an "_L" suffix before lookup, so icon_name "abc" is resolved as
		// "abc_L". Async loading is switched off just before this assignment.
		icon.textureFileName=UtilForFrame.GetSoldierHeadIconByIconName(roleData.roleHeroInfo.icon_name+"_L");
		
		CardAttrAttachPicMono obj_attach=root.transform.Find("Property/Icon_JP").GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono;
		obj_attach.SetInfo(roleData.cardListData.level,roleData.cardListData.star, roleData.cardListData.quality, roleData.cardListData.member_num, roleData.cardListData.grade);
		
		EquipUnderHandler hand = (EquipUnderHandler)root.transform.Find("Property/Icon_JP").GetComponent(typeof(EquipUnderHandler));
		// The career handler is optional on the icon node and is skipped when absent.
		if (null!=hand)
		{
			hand.SetState(roleData.roleHeroInfo.soldiers_career);
		}

        _Label = root.transform.FindChild("Property/Description/jodName").gameObject.GetComponent<UILabel>();
        _Label.text = MLangMgr.Inst().GetText(Formula_cs.GetCareerName(roleData.roleHeroInfo.soldiers_career));

        root.transform.FindChild("Property/Force/value").gameObject.GetComponent<UILabel>().text = Formula_cs.GetPlayerRoleDataForce(roleData).ToString();
        _Label = root.transform.FindChild("Property/Description/label_Description").gameObject.GetComponent<UILabel>();
        _Label.text = MLangMgr.Inst().GetText(roleData.roleHeroInfo.role_describe);
        GetRoot().transform.FindChild("Property/Description/Description1").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(roleData.roleHeroInfo.hero_des);
        // craid is a copy of the card data, so the role's own cardListData is not touched by the
        // stat combination below.
        ZensaRix.Db.card_list.card_list_data craid = new ZensaRix.Db.card_list.card_list_data();
        Formula_cs.ValueCopy(roleData.cardListData, craid);

        ZensaRix.Db.card_list.card_list_data cridata = new ZensaRix.Db.card_list.card_list_data();
        Formula_cs.GetRoleDataEquipData(roleData, ref cridata);

        // personadd starts from the copied base stats and is combined with the equipment,
        // passive-skill and suit records through ProCardListProperty. The labels below read from
        // personadd rather than from the raw card data.
        ZensaRix.Db.card_list.card_list_data personadd = new ZensaRix.Db.card_list.card_list_data();
        Formula_cs.ValueCopy(craid, personadd);

        ZensaRix.Db.card_list.card_list_data suitPro = new ZensaRix.Db.card_list.card_list_data();

        Formula_cs.GetRoleDataEquipData(ref cridata, craid.card_id);
        ZensaRix.Db.card_list.card_list_data passivePro = new ZensaRix.Db.card_list.card_list_data();
        Formula_cs.GetPassiveSkillPro(roleData, ref passivePro);
        Formula_cs.ProCardListProperty(personadd, cridata);
        Formula_cs.ProCardListProperty(personadd, passivePro);
        Formula_cs.ProCardListProperty(personadd, suitPro);

        _Label = root.transform.FindChild("Property/HP/value").gameObject.GetComponent<UILabel>();
        _Label.text = personadd.hp.ToString();

        _Label = root.transform.FindChild("Property/Atk/value").gameObject.GetComponent<UILabel>();
		// common_atk_type 1 shows the physical attack value and its caption, 2 shows the magic
		// attack ones, and any other value hides both.
		if (roleData.roleHeroInfo.common_atk_type == 1)
		{
			_Label.gameObject.SetActive(true);
			_Label.text = personadd.ph_atk.ToString();

			_Label = root.transform.FindChild("Property/Atk/general_atk").gameObject.GetComponent<UILabel>();
			_Label.gameObject.SetActive(true);
		}
		else
		{
			_Label.gameObject.SetActive(false);

			_Label = root.transform.FindChild("Property/Atk/general_atk").gameObject.GetComponent<UILabel>();
			_Label.gameObject.SetActive(false);
		}

        _Label = root.transform.FindChild("Property/MAtk/value").gameObject.GetComponent<UILabel>();
		if (roleData.roleHeroInfo.common_atk_type == 2)
		{
			_Label.gameObject.SetActive(true);
			_Label.text = personadd.mg_atk.ToString();

			_Label = root.transform.FindChild("Property/MAtk/general_matk").gameObject.GetComponent<UILabel>();
			_Label.gameObject.SetActive(true);
		}
		else
		{
			_Label.gameObject.SetActive(false);

			_Label = root.transform.FindChild("Property/MAtk/general_matk").gameObject.GetComponent<UILabel>();
			_Label.gameObject.SetActive(false);
		}

        _Label = root.transform.FindChild("Property/Def/value").gameObject.GetComponent<UILabel>();
        _Label.text = personadd.ph_def.ToString();

        _Label = root.transform.FindChild("Property/MDef/value").gameObject.GetComponent<UILabel>();
        _Label.text = personadd.mg_def.ToString();

        _Label = root.transform.FindChild("Property/Hit/value").gameObject.GetComponent<UILabel>();
        // Rates are stored in hundredths. Hit is shown offset from 100, so hit_rate 250 displays
        // 102.5, and crit 1500 below displays 15.
        _Label.text = (100 + (float)personadd.hit_rate / 100).ToString();

        _Label = root.transform.FindChild("Property/Crit/value").gameObject.GetComponent<UILabel>();
        _Label.text = ((float)personadd.crit / 100).ToString();

        _Label = root.transform.FindChild("Property/Dodge/value").gameObject.GetComponent<UILabel>();
        _Label.text = ((float)personadd.dodge / 100).ToString();

        _Label = root.transform.FindChild("Property/UnCrit/value").gameObject.GetComponent<UILabel>();
        _Label.text = ((float)personadd.anti_crit / 100).ToString();

        // A level at or beyond the row count of role_level_info counts as max level. The cost and
        // pool labels are blanked and the button background is reset to opaque white.
        if (roleData.cardListData.level >= ZensaRix.Db.role_level_info.GetDataCount())
        {
            _Label = root.transform.Find("PromotionInfo/UpdateExpend/gold_num").GetComponent("UILabel") as UILabel;
            _Label.text = "";
            _Label = root.transform.Find("PromotionInfo/ExpPool/gold_num").GetComponent("UILabel") as UILabel;
            _Label.text = "";

            UISprite _sprite = root.transform.FindChild("PromotionInfo/UpdateBtn/Background").gameObject.GetComponent<UISprite>();
            Color color = new Color();
            color.a = 1;
            color.r = 1; color.g = 1; color.b = 1;
            _sprite.color = color;
        }
        else
        {
            // Looked up by the current level; its lvup_exp is the exp this level needs.
            ZensaRix.Db.role_level_info.role_level_info_data lld = ZensaRix.Db.role_level_info.GetDataById(roleData.cardListData.level);
            ZensaRix.Db.role_info.role_info_data rid = roleData.roleHeroInfo;
            if (roleData == null || rid == null || lld == null)
            {
                return;
            }


            _Label = GetRoot().transform.Find("PromotionInfo/UpdateExpend/gold_num").GetComponent("UILabel") as UILabel;
            // The remaining cost is clamped at zero. With lvup_exp 500 and hero_exp 320 it shows
            // 180, and with hero_exp 600 it shows 0.
            int heir = lld.lvup_exp - roleData.cardListData.hero_exp;
            _Label.text = (0 > heir ? 0 : heir).ToString();
            _Label = root.transform.Find("PromotionInfo/ExpPool/gold_num").GetComponent("UILabel") as UILabel;
            // A negative pool is displayed as 0.
            if (LocalUserData.GetInstance().userListData.hero_exp >= 0)
            {
                _Label.text = LocalUserData.GetInstance().userListData.hero_exp.ToString();
            }
            else
            {
                _Label.text = "0";
            }
        }
    }

    /// <summary>
    /// Handles EventLvUpRefreshExpPool by updating only the pool label. It does nothing while the
    /// root or that label is missing.
    /// </summary>
    private void ReFreshExpPool()
    {
        if (null == root || null == root.transform.Find("PromotionInfo/ExpPool/gold_num"))
        {
            return;
        }

        UILabel _Label;

        _Label = root.transform.Find("PromotionInfo/ExpPool/gold_num").GetComponent("UILabel") as UILabel;
        if (LocalUserData.GetInstance().userListData.hero_exp >= 0)
        {
            _Label.text = LocalUserData.GetInstance().userListData.hero_exp.ToString();
        }
        else
        {
            _Label.text = "0";
        }
    }

	/// <summary>
	/// Passes the current role and the button's RemindRoot to the remind system, which decides the
	/// eRoleLevelUp badge.
	/// </summary>
	public void InitLevelUpRemind()
	{
        RemindShowFactory.GetPromptShow()
            .UpdateRemind(ERemindType.eRoleLevelUp,
            new RoleRemindParam(GetRoleListRoleData(Page)),
            root.transform.FindChild("PromotionInfo/UpdateBtn/RemindRoot").gameObject,
            false);
	}
	
    /// <summary>
    /// Checks run in this order: feature unlock, level table row, max level, level caps, then exp.
    /// The first failing check shows its message or frame and stops.
    /// </summary>
    private void OnClickOk_levelUp(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
    {
        if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroLevelUp))
        {
            return;
        }

        RoleData roleData = GetRoleListRoleData(Page);

        // Two caps apply: the hero grade's level limit and the player's own account level.
        int player_level_limit = roleData.cardGradeInfo.hero_level_limit;
        int player_level = LocalUserData.GetInstance().userListData.level;

        int curExp = 0;
        // Without a table row for the current level the click is ignored silently.
        var lld = ZensaRix.Db.role_level_info.GetDataById(roleData.cardListData.level);
        if (lld != null)
			curExp = lld.lvup_exp;
        else
			return;

        if (roleData.cardListData.level >= ZensaRix.Db.role_level_info.GetDataCount())
        {
            ErrorMessageBox.GetInstance().MsgBox(ELogicErrorCode.eCardLevelMax, null);
            return;
        }

        // Once the player reaches the grade cap, the hero cannot pass the player. With limit 30
        // and player 35, a hero at 35 is blocked with text 910798. Below the cap the grade limit
        // rules instead: with player 25, a hero at 30 gets 100828, while a hero at 28 passes.
        if (player_level >= player_level_limit && roleData.cardListData.level >= player_level)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(910798), EMsgBoxType.eTips);
            return;
        }
        else if (player_level < player_level_limit && roleData.cardListData.level >= player_level_limit)
        {
            MessageBox.Show(MLangMgr.Inst().GetText(100828), EMsgBoxType.eTips);
            return;
        }
        else if (curExp - roleData.cardListData.hero_exp > LocalUserData.GetInstance().userListData.hero_exp)
        {
        //直接查询材料使用
        System.Collections.Generic.List<ZensaRix.Db.item_info.item_info_data> familyFromItemList =
            Welvavex.Logic.UData.Formula_cs.GetItemListByDetailType(11);
        // This branch runs when the needed exp (lvup_exp minus hero_exp) exceeds the pool. Items
        // of detail type 11 are scanned from the end of the list, and the first one held with a
        // nonzero count opens the batch-use modal.
        for (int i = familyFromItemList.Count - 1; i >= 0; i--)
        {
            if (LocalUserData.GetInstance().mPlayerPackageData.proppackage.ContainsKey(familyFromItemList[i].id))
            {
                PropData propD =LocalUserData.GetInstance().mPlayerPackageData.proppackage[familyFromItemList[i].id];
                if (propD.cellMapNet.num != 0)
                {
                    // pdata and the item count are set on the batch-use frame before it is shown
                    // modally.
                    BatchUsePropFram pFrame =
                        (BatchUsePropFram) ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eBatchUsePropFrame);
                    pFrame.pdata = propD;
                    pFrame.SetCurItemNum(propD.cellMapNet.num);
                    ZensaRix.UI.GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eBatchUsePropFrame, null);
                    return;
                }
            }
        }
        // Reached only when no matching item is held; the exp-source frame is opened instead.
        ZensaRix.UI.GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGetExpWayFrame, false);
        return;
        }

        {
            // Id and level are read before ProcessLevelUp_Card, which takes roleData by ref, so
            // the message carries the level the upgrade started from.
            int _id = roleData.cardListData.id;
            int _level = roleData.cardListData.level;
            int _step = 1;
            ZensaRix.Db.card_list.card_list_data newCard = null;
            ELogicErrorCode code = Welvavex.Logic.UData.Formula_cs.ProcessLevelUp_Card(ref roleData, out newCard, _step);
            if (code != ELogicErrorCode.eSucceed)
            {
                // A gold shortage opens the gold purchase flow, and any other error code is shown
                // in a message box.
                if (code == ELogicErrorCode.eNotEnoughGold)
                {
                    UICommonUtil.OnBuyGold(null, null, string.Empty);
                }
                else
                    ErrorMessageBox.GetInstance().MsgBox(code, null);
                return;
            }

            // Local data and the UI are updated before the server replies. The reply handler only
            // lifts the screen block and, on a non-OK code, dispatches "nethint" with that code.
            SetDataSrc(newCard);
            updataUIbySucceed(null);
            CTSupgrade netMsg = new CTSupgrade();
            netMsg.Id = _id;
            netMsg.Level = _level;
            netMsg.Step = _step;

            // Blocks input until the reply arrives. The same eDelayCard state is released first
            // thing in the callback.
            UIUtil.BlockScreenForWaiting(true, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);

			ZensaRix.NetWork.SocketClient.ShareInstance().SendMsg(netMsg, (jd) =>
           {
               UIUtil.BlockScreenForWaiting(false, Welvavex.Logic.Util.EEvent_WaitingBlockState.eDelayCard);

               ZensaRix.NetWork.STCupgrade nm = new ZensaRix.NetWork.STCupgrade();

               nm.Parse(jd);

               if (nm.code != ZensaRix.NetWork.ErrorCode.OK)
               {
                   ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", nm.code);
               }
           });
        }

    }
	/// <summary>
	/// FlyPropertyChange runs before the tab-frame check, so it runs even when no tab frame exists.
	/// The level-up effect needs the tab frame's "effect" child and is requested through an event.
	/// </summary>
	public  void  updataUIbySucceed(ZensaRix.Event.EventBase eb)
	{
		TabFrameBaseImpl tfb = GetTabBaseFrame();
		
		FlyPropertyChange();
		
		//剧情中不做此操作
		if (tfb == null)
			return;
		
		Transform effect_tran = tfb.GetRoot().transform.Find("effect");
				
		if(effect_tran!=null)
		{
			//play effect
			Welvavex.Logic.Util.Event_TowerOrRoleLevelupOrEvolve evt=new Welvavex.Logic.Util.Event_TowerOrRoleLevelupOrEvolve();
			evt.effect_name="UI/Effect/Fx_CardEquipment_effect_levelUp.prefab";
			evt.root_transform=effect_tran;
			ZensaRix.Event.IEventFactory.GetInstance().SendEvent(evt);
		}
		
	}
    //是否显示将魂
    private void ShowSoul()
    {
        // PromotionInfo is hidden for tower and tower-preview card frames. Nothing in this frame
        // shows it again.
        TabCardEquipAttr card_attr = (TabCardEquipAttr)ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip);
        if (card_attr.FrameType == CardInfoType.eTower || card_attr.FrameType == CardInfoType.eTowerPreview)
        {
            GetRoot().transform.Find("PromotionInfo").gameObject.SetActive(false);
        }
    }    

    /// <summary>
    /// Handles EventLvUpRefreshUI; it refreshes only while click_count is zero.
    /// </summary>
    override public void OnEventRefreshUICB()
    {
        if (click_count == 0)
            ReFresh();
    }

    public override bool IsCustomOpenCloseAnimation()
    {
        return false;
    }

    /// <summary>
    /// The back button closes this frame and also closes the eCardAttrWithEquip frame.
    /// </summary>
    public override void CloseByAndroidBackBtn()
    {
        base.CloseByAndroidBackBtn();

        TabCardEquipAttr _Frame = (TabCardEquipAttr)(GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip));
        _Frame.CloseByAndroidBackBtn();
    }
}
}
