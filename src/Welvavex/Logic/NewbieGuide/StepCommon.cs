/*
 * Shared helpers for newbie-guide steps. The class holds fixed coordinates, frame-relative UI
 * paths and layer indices, plus legion-selection handlers that limit which card may be picked. Its
 * Wait predicates report when a frame or list has finished building by finding scene objects and
 * counting NewbiePlaceholder markers. They only read the scene, apart from one warning log, so a
 * step can poll them until they return true. The Exchg routines move one specific card to the
 * front of a grid.
 */
using Welvavex.Logic.UData;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.UI.Frame;
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using ZensaRix.Res;
using Welvavex.Logic.Role;
using ZensaRix.Time;
using System;
using ZensaRix.Db;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.BattleTeam;
namespace Welvavex.Logic.NewbieGuide
{
    public class StepCommon
    {
		/// <summary>
		/// X and Z coordinate pairs, kept as mutable statics like most fields in this class.
		/// </summary>
		public static float DIAMOND_BATTLE_X_CENTER = 46;
		public static float DIAMOND_BATTLE_Z_CENTER = 35;

		public static float DIAMOND_EMBATTLE_X_CENTER = 28;
        public static float DIAMOND_EMBATTLE_Z_CENTER = -15;


		public static float SPADE_X_CENTER_1 = 8;
		public static float SPADE_Z_CENTER_1 = 63;

		public static float RADIUS_X = 10;
		public static float RADIUS_Z = 10;
        /// <summary>
        /// Child paths relative to a frame's root rather than full scene paths. Several entries
        /// share one string, such as the four PromotionInfo/UpdateBtn buttons and the two
        /// AnchorR/closeBtn paths, so within one frame they name the same object.
        /// </summary>
        public static string OPERATECARD_CLOSE = "AnchorR/closeBtn";
		public static string REINFORCE_FIGHT_NEW = "Btn/Fight";
        public static string EMBATTLE_FIGHT = "BottomRight/Layer1/Fight";
        public static string HERO_UPDATE = "PromotionInfo/UpdateBtn";
        public static string HERO_ADDSTAR = "PromotionInfo/UpdateBtn";
        public static string HERO_ADDSOLDIER = "PromotionInfo/UpdateBtn";
        public static string HERO_EVOLVE = "PromotionInfo/UpdateBtn";
        public static string HERO_ADDSTAR_TAB = "Tab/BannerBtn4";
        public static string HERO_ADDSOLDIER_TAB = "Tab/BannerBtn2";
        public static string HERO_EVOLVE_TAB = "Tab/BannerBtn3";
        public static string REINFORCE_FIGHT = "left/Button";
        public static string CARD_LIST_SOUL_TAB = "Banner/BannerBtn2";
        public static string EQUIPSTRENGTHEN_STRENGTHEN = "Down/ControlBtn/Strengthen";
        public static string EQUIPCONTROL_STRENGTHEN = "Down/ControlBtn/FromAttr/Strengthen";
        public static string CARD_EQUIPMENT_SLOT1 = "Item/Item1";
        public static string CARD_EQUIP = "Item/BtnAutoEquip";
        public static string EDIT_BATTLE_FORM_CHANGEHERO1 = "Grid/Grid1";
        public static string EDIT_BATTLE_FORM_CHANGEHERO2 = "Grid/Grid2";
        public static string EDIT_BATTLE_FORM_CHANGEHERO3 = "Grid/Grid3";
        public static string EDIT_BATTLE_FORM_CLOSE = "AnchorR/closeBtn";
        public static string EDIT_BATTLE_FORM_QUICK = "QuickBtn";
        public static string GACHA_CLOSE = "Window/Btn_close";
        public static string GACHA_SELECT_FREE = "SubFrame1/SelectFrame/GachaCard1";
        public static string GACHA_SELECT_FAITH = "SubFrame1/SelectFrame/GachaCard3";
        public static string GACHA_SELECT_GEM = "SubFrame1/SelectFrame/GachaCard2";
        public static string GACHA_CARD1 = "SubFrame2/GachaCard1/GachaCard";
        /// <summary>
        /// These two are const, so their values are compiled into callers and can be used in switch
        /// cases, unlike the static paths around them.
        /// </summary>
        public const string GACHA_GOLD_ONE_BTN = "SubFrame1/SelectFrame/GachaCard1/CardBack/OneBtn";
        public const string GACHA_GEM_ONE_BTN = "SubFrame1/SelectFrame/GachaCard2/CardBack/OneBtn";
        public static string MAP_LEVEL_HARD = "Anchor_RT/Banner/BannerBtn2";
		public static string MAP_PLAY = "Button/Next_button";
		public static string PVP_LEVEL = "Button/Next_button";
		public static string SELECT_FRIEND = "BottomRight/Layer1/SelectFriend/root";
        public static string HOME_BTN_QUEST = "Anchor_RT/QuestBtn";
		public static string HOME_BTN_FORM = "Anchor_RB/Pop/PanelH/GrpH/FormationBtn";
		public static string HOME_BTN_ACTIVITY = "Anchor_RB/Pop/PanelV/GrpV/ActivitiesBtn";
		public static string HOME_BTN_DAILYQUEST = "Anchor_RT/DailyQuestBtn";
		public static string HOME_BTN_RING = "Anchor_RB/Pop/PanelH/GrpH/GuardBtn";
		public static string HOME_BTN_ARMY = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
		public static string HOME_BTN_CHECKIN= "Anchor_LT/checkInBtn";
        public static string BATTLE_SKILL1 = "Bottom/Layer1/GroupSelectSoldierBtn/Button1/root";
        public static string BATTLE_SKILL2 = "Bottom/Layer1/GroupSelectSoldierBtn/Button2/root";
        public static string BATTLE_SKILL3 = "Bottom/Layer1/GroupSelectSoldierBtn/Button3/root";
        public static string BATTLE_TEAMSKILL = "BottomLeft/Layer1/btnSkill";
        public static string MAP_BACK = "Anchor_LB/Flee";
        /// <summary>
        /// Indices listed in the same order as the HOME_* scene paths below, 0 for coin through 5
        /// for summon.
        /// </summary>
        public static int HOME_COIN_INDEX = 0;
        public static int HOME_DIAMOND_INDEX = 1;
        public static int HOME_FAITHTOWER_INDEX = 2;
        public static int HOME_NEWMAP_INDEX = 3;
        public static int HOME_SHOP_INDEX = 4;
        public static int HOME_SUMMON_INDEX = 5;
        /// <summary>
        /// Full paths starting at HomeRoot, unlike the frame-relative button paths above.
        /// </summary>
        public static string HOME_COIN = "HomeRoot/Levels_Group/home/coin";
        public static string HOME_DIAMOND = "HomeRoot/Levels_Group/home/Diamond";
        public static string HOME_FAITHTOWER = "HomeRoot/Levels_Group/home/FaithTower";
        public static string HOME_NEWMAP = "HomeRoot/Levels_Group/home/NewMap";
        public static string HOME_SHOP = "HomeRoot/Levels_Group/home/Shop";
        public static string HOME_SUMMON = "HomeRoot/Levels_Group/home/Summon";
        public static string S_LAYER_UI="UI";
        public static string S_LAYER_NEWBIE="Newbie";
        public static string S_LAYER_SELECTABLE="selectable";
        public static int LAYER_MAIN_CAMERA=1281;
        /// <summary>
        /// These initializers run when StepCommon is first used. LayerMask.NameToLayer returns -1
        /// for a layer name that is not defined in the project, so a missing layer shows up here as
        /// -1.
        /// </summary>
        public static int LAYER_UI_CAMERA=LayerMask.NameToLayer(S_LAYER_UI);
        public static int LAYER_NEWBIE=LayerMask.NameToLayer(S_LAYER_NEWBIE);
        public static int LAYER_SELECTABLE=LayerMask.NameToLayer(S_LAYER_SELECTABLE);
        public static string QUEST_CLOSE = "Btn_back";
        /// <summary>
        /// Event handler that marks every legion as not selectable. The cast throws
        /// InvalidCastException if the event carries data other than CanSelectedLegion.
        /// </summary>
        public static void OnGroupCanNotSelected(EventDataBase eData)
        {
            CanSelectedLegion data = (CanSelectedLegion)eData;
            data.canSelected = false;
        }

        /// <summary>
        /// Allows only the legion of card id 350 on player B. Card 350 on ePlayerA, or card 433 on
        /// ePlayerB, gets canSelected false.
        /// </summary>
        public static void OnGroupCanSelectedA(EventDataBase eData)
        {
            CanSelectedLegion data = (CanSelectedLegion)eData;
            if (data.card_id != 350 || data.playerSide != EPlayerSide.ePlayerB)
            {
                data.canSelected = false;
            }
            else
            {
                data.canSelected = true;
            }
        }
		/// <summary>
		/// Same rule as OnGroupCanSelectedA, but the one selectable legion is card id 433 on player
		/// B.
		/// </summary>
		public static void OnGroupCanSelectedB(EventDataBase eData)
		{
			CanSelectedLegion data = (CanSelectedLegion)eData;
			if (data.card_id != 433 || data.playerSide != EPlayerSide.ePlayerB)
			{
				data.canSelected = false;
			}
			else
			{
				data.canSelected = true;
			}
		}
        /// <summary>
        /// True once the PvE level-info frame clone exists under FrameNode. GameObject.Find matches
        /// only active objects, so a frame that exists but is hidden reads as not loaded.
        /// </summary>
        public static bool WaitPveInfoLoaded()
        {
            GameObject pvpInfo = GameObject.Find("UIRoot/Anchor/Panel/FrameNode/PvE_GameLevelInfo(Clone)");
            if (pvpInfo != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Waits for the gold gacha card's single-draw button, which sits at the same
        /// frame-relative path as GACHA_GOLD_ONE_BTN.
        /// </summary>
        public static bool WaitGoldGachaOneBtnLoaded()
        {
            GameObject pvpInfo = GameObject.Find("UIRoot/Anchor/Panel/FrameNode/GachaFrame(Clone)/SubFrame1/SelectFrame/GachaCard1/CardBack/OneBtn");
            if (pvpInfo != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Waits for the Army button on the home UI, the full-path form of HOME_BTN_ARMY.
        /// </summary>
        public static bool WaitHomeArmyLoaded()
        {
            GameObject pvpInfo = GameObject.Find("UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/ArmyBtn");
            if (pvpInfo != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Loaded means the CardList scroll view holds at least one NewbiePlaceholder per expected
        /// entry: sorted roles plus zero-soul entries plus callable entries. With 5 roles, 2 zero
        /// souls and 1 callable entry, at least 8 placeholders are needed. Fewer placeholders, or a
        /// missing frame, returns false.
        /// </summary>
        public static bool WaitCardListLoaded()
        {
            GameObject cardList = GameObject.Find("UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView");
            if (cardList != null)
            {
                GameObject Obj = GameObject.Find("UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView");

                // GetComponentsInChildren without includeInactive skips inactive children and also
                // checks the object itself.
                NewbiePlaceholder[] grids = Obj.GetComponentsInChildren<NewbiePlaceholder>();
                RoleListFrame roleListFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardListFrame) as RoleListFrame;
                if (null == roleListFrame)
                {
                    Logger.LogWarning("erorr! not found grid go in SortCardForNewbie()");
                    return false;
                }
                if (grids.Length >= (LocalUserData.GetInstance().sortedRoleList.Count + LocalUserData.GetInstance().zero_souls.Count + roleListFrame.canCallList.Count))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True once UICommonUtil.hasNotice is false, that is, when no announcement is pending.
        /// </summary>
        public static bool WaitAnnouncementFrameClose()
        {
            if (UICommonUtil.hasNotice)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Unlike WaitCardListLoaded, a single placeholder under the battle card grid is enough.
        /// </summary>
        public static bool WaitBattleCardListLoaded()
        {
            GameObject cardListGrid = GameObject.Find("UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle/ScrollView/Grid");
            if (cardListGrid != null)
            {
                GameObject Obj = GameObject.Find("UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle/ScrollView/Grid");
                NewbiePlaceholder[] grids = Obj.GetComponentsInChildren<NewbiePlaceholder>();
                if (grids.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same one-placeholder test, applied to the hero list grid of the equipment frame.
        /// </summary>
        public static bool WaitEquipListLoaded()
        {
            GameObject pvpInfo = GameObject.Find("UIRoot/Anchor/Panel/FrameNode/EquipControl3(Clone)/hero_list/HeroList/Grid");
            if (pvpInfo != null)
            {
                GameObject Obj = GameObject.Find("UIRoot/Anchor/Panel/FrameNode/EquipControl3(Clone)/hero_list/HeroList/Grid");
                NewbiePlaceholder[] grids = Obj.GetComponentsInChildren<NewbiePlaceholder>();
                if (grids.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }
		/// <summary>
		/// Same one-placeholder test for the quest list grid, reusing the object from the first
		/// Find.
		/// </summary>
		public static bool WaitQuestListLoaded()
		{
			GameObject pvpInfo = GameObject.Find("UIRoot/Anchor/Panel/FrameNode/QuestFrame(Clone)/ScrollView/Grid");
			if (pvpInfo != null)
			{
				NewbiePlaceholder[] grids = pvpInfo.GetComponentsInChildren<NewbiePlaceholder>();
				if (grids.Length > 0)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Same test for the daily quest grid.
		/// </summary>
		public static bool WaitDailyQuestListLoaded()
        {
			GameObject pvpInfo = GameObject.Find("UIRoot/Anchor/Panel/FrameNode/DailyQuestFrame(Clone)/ScrollView/Grid");
			if (pvpInfo != null)
            {
				NewbiePlaceholder[] grids = pvpInfo.GetComponentsInChildren<NewbiePlaceholder>();
				if(grids.Length > 0)
                {
					return true;
				}
            }
			return false;
		}
		/// <summary>
		/// Static predicate matching role data whose card info id is 203. ExchgCardForNewbie uses
		/// it, while ExchgBattleCardForNewbie declares a local predicate for 402 that hides this
		/// field.
		/// </summary>
		static Predicate<RoleData> cond = p => { return p.cardInfoData.id == 203; };
        /// <summary>
        /// Moves card 203 to the front of the card list grid. Its grid child index is its position
        /// in sortedRoleList plus canCallList.Count, which assumes the callable entries fill the
        /// first grid slots. For example, idx 3 with 2 callable entries gives child 5.
        /// </summary>
        public static void ExchgCardForNewbie()
        {
            int idx = LocalUserData.GetInstance().sortedRoleList.FindIndex(cond);
            if (idx == -1)
            {
                Logger.LogWarning("error! not found card_id=203 in SortCardForNewbie()");
                return;
            }
            RoleListFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardListFrame) as RoleListFrame;
            if (null == frame.gridGo)
            {
                Logger.LogWarning("erorr! not found grid go in SortCardForNewbie()");
                return;
            }

            Transform trans = frame.gridGo.transform.GetChild(idx + frame.canCallList.Count);
            if (null == trans)
            {
                Logger.LogWarning("error! not found card transform in SortCardForNewbie()");
                return;
            }
            // Swapping localPosition with child 0 draws the card in the first slot.
            // SetAsFirstSibling then makes it child 0 in the hierarchy as well, so the old first
            // child shifts to index 1 while standing at the card's old position.
            Transform trans0 = frame.gridGo.transform.GetChild(0);
            Vector3 pos0 = trans0.localPosition;
            trans0.localPosition = trans.localPosition;
            trans.localPosition = pos0;
            trans.SetAsFirstSibling();
        }
        /// <summary>
        /// Same front-move for card 402, but in the battle role list frame, using that frame's
        /// gridGo and canCallList offset.
        /// </summary>
        public static void ExchgBattleCardForNewbie()
        {
			Predicate<RoleData> cond = p => { return p.cardInfoData.id == 402; };
            int idx = LocalUserData.GetInstance().sortedRoleList.FindIndex(cond);
            if (idx == -1)
            {
				Logger.LogWarning("error! not found card_id=402 in SortCardForNewbie()");
                return;
            }
            RoleListForBattle frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eRoleListForBattle) as RoleListForBattle;
            if (null == frame.gridGo)
            {
                Logger.LogWarning("erorr! not found grid go in SortCardForNewbie()");
                return;
            }

            Transform trans = frame.gridGo.transform.GetChild(idx + frame.canCallList.Count);
            if (null == trans)
            {
                Logger.LogWarning("error! not found card transform in SortCardForNewbie()");
                return;
            }
            Transform trans0 = frame.gridGo.transform.GetChild(0);
            Vector3 pos0 = trans0.localPosition;
            trans0.localPosition = trans.localPosition;
            trans.localPosition = pos0;
            trans.SetAsFirstSibling();
        }
        /// <summary>
        /// Moves the callable entry for card 402 to the front of the card list grid. Its child
        /// index is its position in canCallList with no offset, unlike the sorted-role routines.
        /// </summary>
        public static void ExchgSoulDataForNewbie()
        {
            RoleListFrame cardListFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardListFrame) as RoleListFrame;
            if (null == cardListFrame.gridGo)
            {
                Logger.LogWarning("erorr! not found grid go in SortCardForNewbie()");
                return;
            }
            int idx = 0;
            foreach (CardSoulUserData p in cardListFrame.canCallList)
            {
                if (p.cardSoulData.cardInfoData.id == 402)
                {
                    break;
                }
                ++idx;
            }
            // idx 0 means the entry is already first, or canCallList is empty, so nothing moves.
            if (idx == 0)
            {
                return;
            }
            Transform trans = cardListFrame.gridGo.transform.GetChild(idx);
            if (null == trans)
            {
                Logger.LogWarning("error! not found card transform in SortCardForNewbie()");
                return;
            }
            Transform trans0 = cardListFrame.gridGo.transform.GetChild(0);
            Vector3 pos0 = trans0.localPosition;
            trans0.localPosition = trans.localPosition;
            trans.localPosition = pos0;
            trans.SetAsFirstSibling();
        }
    }
}
