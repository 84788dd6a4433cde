/*
 * Builds NGUI icon widgets for cards, items, equipment, runes, blueprints and currencies, and
 * wires each one to a press-and-hold detail popup. It also drives several shared UI flows:
 * purchase prompts, quest rows, tutorial hands and colliders, feature-unlock messages, gift lists
 * and web views. Most builders follow one path: load a prefab synchronously through IResFact, add
 * a reference, instantiate it under a root, reset its local pose and fill children found by fixed
 * names. When the root carries a BtnPressMonoHandler, the builder then attaches a press parameter
 * whose press-down opens the detail frame through GetItemLocalPosition and whose press-up closes
 * it. Frames are reached through GUIFrameMgrFactory by id, and several static fields (LOSE_HOME,
 * army_or_form, PREVENT_ONCLICK, hasNotice, HAND_SCALE_X/Y and skillHeroQueue) are shared by every
 * caller.
 */
using System;
using ZensaRix.Db;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.MonoHandler;
using Welvavex.Logic.Util;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Stage;
using ZensaRix.MLan;
using ZensaRix.Time;
using ZensaRix.Event;
using ZensaRix.Util;
using SimpleJson;
using ZensaRix.NetWork;
using System.IO;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZensaRix.Platform.JP;
using ZensaRix.Platform;

//require:DownloadManager.cs
namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Static helpers shared by many frames: icon builders, item popups, purchase prompts, quest
	/// rows, tutorial hands and unlock messages. A few static fields hold state shared across all
	/// callers.
	/// </summary>
	public class UICommonUtil
	{
        /// <summary>
        /// Keys for GetGUIColor. The text_ values are label tints and the pic_ values are image
        /// tints; each one maps to fixed RGB channels there, and a value with no branch comes back
        /// as an all-zero Color.
        /// </summary>
        public enum EGUICOLOR
        {
            text_white,
            text_green,//灰绿
            text_blue,
            text_purple,
            pic_white,
            pic_green,
            pic_blue,
            pic_purple,
            text_black,
        }

        /// <summary>
        /// Values kept in the static LOSE_HOME field. eNone is the resting value that the field
        /// starts with.
        /// </summary>
        public enum ELose2Home
        {
            eNone,
            eLose2HeroUpdate,
            eLose2HeroEvolve,
            eLose2HeroGrowStar,
            eLose2HeroAddSoldier,
            eLose2HeroReforce,
            eHomeShowArena,
            eHomeShowDott,
            eHomeShowRob,
            eHomeShowTreaRob,
            eHomeShowActivity,
            eHomeShowRecover,
            eHomeShowBattleInfo,
            eHomeChangeFormArmy,
            eHomeBag,
            eHomeChangeStrong,
            eHeroCall,
            eHome2CardList//从编辑卡组界面跳转到武将列表
        }
        /// <summary>
        /// Static and shared by every caller for the lifetime of the app domain, and it starts at
        /// eNone. No method in this class writes it, so whoever sets it has to reset it back to
        /// eNone once the value has been acted on.
        /// </summary>
        public static ELose2Home LOSE_HOME = ELose2Home.eNone;

        /// <summary>
        /// GetIconNameBySize uses this to choose between the Small_ and Square prefab prefixes.
        /// DrawSmallWidgetByID also uses it to choose between the daily-quest and quest item icons.
        /// PeopCard turns it into a load flag.
        /// </summary>
        public enum EIconSizeType
        {
            small,
            big,
        }
		//动画抉择界面选择图片路径
		public const string MatAndDrawing_Item                  = "UI/Prefab/Icon/ItemMaterialCard.prefab";
		/// <summary>
		/// The square item prefab shared by MakePeopCard, MakeItemSquare, MakeItemSquareCard, both
		/// MakeMaterialSquare overloads and both quest icon makers. They all rely on the same child
		/// names: Icon, Label, around and under.
		/// </summary>
		public const string PROP_ITEM				            = "UI/Prefab/Icon/SquareItem.prefab";
		/// <summary>
		/// Loaded only by MakeEquipFragSquare. Besides the shared Icon sprite, the prefab must hold
		/// around, under, suit and Label children, plus one child for each skill_icon name that
		/// non-fragment pieces switch on.
		/// </summary>
		public const string FRAG_ITEM				            = "UI/Prefab/Icon/SquareEquipmentFrag.prefab";
        /// <summary>
        /// Loaded by MakeEquipCardSquare. Equipment that DrawGiftByType does not classify as a
        /// fragment or piece also lands on this prefab, and so does equipment missing from the
        /// equipment table.
        /// </summary>
        public const string EQUIP_CARD                          = "UI/Prefab/Icon/SquareEquipment.prefab";
		/// <summary>
		/// Loaded by MakeSoulCard only when it creates a new instance. When createNewOne is false,
		/// the caller's root must already have the head, Label, suit and suit_num children this
		/// prefab provides.
		/// </summary>
		public const string SOUL_CARD				            = "UI/Prefab/Icon/SquareSoul.prefab";
		/// <summary>
		/// Loaded by MakeRuneSquareCard. Only a newly created rune card gets its Label count
		/// filled; a root refilled in place keeps whatever count it had.
		/// </summary>
		public const string RUNE_CARD				            = "UI/Prefab/Icon/SquareSuit.prefab";
		/// <summary>
		/// Loaded by the table-data MakeSoldierCard overload. That overload treats every child it
		/// touches (Label, Icon, under, square) as optional.
		/// </summary>
		public const string SOLDIER_CARD			            = "UI/Prefab/Icon/SquareSoldier.prefab";
		/// <summary>
		/// Loaded by all three MakeHeroCard overloads. GetIconNameBySize gives this same path when
		/// it is called with the card suffix in big size.
		/// </summary>
		public const string HERO_CARD				            = "UI/Prefab/Icon/SquareCard.prefab";
        public const string TOWER_CARD                          = "UI/Prefab/Icon/SquareTower.prefab";//灯塔守护
		/// <summary>
		/// Also reused by MakeBox and MakeItemResource, which replace its Icon sprite name, so the
		/// gold prefab's atlas has to contain those sprites as well.
		/// </summary>
		public const string GOLD 					            = "UI/Prefab/Icon/SquareGold.prefab";
		public const string DIAMOND 				            = "UI/Prefab/Icon/SquareDiamond.prefab";
		public const string ENERGY 					            = "UI/Prefab/Icon/SquarePower.prefab";
		public const string EXP 					            = "UI/Prefab/Icon/SquareExp.prefab";
		public const string Endurance 				            = "UI/Prefab/Icon/SquareEndurance.prefab";
        public const string ARENAICON				            = "UI/Prefab/Icon/SquareArenaMoney.prefab";
        public const string GLORYICON                           = "UI/Prefab/Icon/SquareHonourMoney.prefab";
        public const string ENEMYSQUARECARD                     = "UI/Prefab/Icon/SquareEnemyCard.prefab";
        /// <summary>
        /// Loaded by PeopCard. The size argument only changes the load flag passed along with this
        /// path.
        /// </summary>
        public const string QUICKFIGHT                          = "UI/Prefab/Icon/Small_QuickFight.prefab";
		/// <summary>
		/// Unity names spawned instances after their prefab with "(Clone)" appended; these names
		/// match that form for lookups.
		/// </summary>
		public const string HERO_CARD_CLONE			            = "SquareCard_New(Clone)";
		public const string GOLD_CLONE 				            = "SquareGold(Clone)";
		public const string DIAMOND_CLONE			            = "SquareDiamond(Clone)";
		public const string ENERGY_CLONE			            = "SquarePower(Clone)";
        /// <summary>
        /// Loaded by MakeSquareEnemyIcon only when no existing instance is passed in for refilling.
        /// </summary>
        public const string SQUAREENEMY                         = "UI/Prefab/Icon/SquareEnemy.prefab";

		public const string INTEGRAL				            = "";


        #region  主界面GameObject路径，供教学使用

        /// <summary>
        /// The same relative path as GUI_ARMY_BTN, and the tail of the absolute HOME_ARMY path.
        /// </summary>
        public const string HOME_HERO_BTN                       = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";

        //3D建筑
        public const string HOME_ARENA                          = "Home_LD/Home_Land/Home_Arena";
        /// <summary>
        /// Like the other Home_LD entries, this is a scene path below the home land root rather
        /// than a UI path, so it resolves only while the 3D home scene is loaded and active.
        /// </summary>
        public const string HOME_GUILD                          = "Home_LD/Home_Land/Home_Guild";
        public const string HOME_RESOURCE                       = "Home_LD/Home_Land/Home_Resource";
        public const string HOME_EXPLORE                        = "Home_LD/Home_Land/Home_Explore";
        public const string HOME_SHOP                           = "Home_LD/Home_Land/Home_Shop";
        public const string HOME_GACHA                          = "Home_LD/Home_Land/Home_Gacha";
        public const string HOME_VOLCANO                        = "Home_LD/Home_Land/Home_Volcano";
        public const string HOME_TOWER                          = "Home_LD/Home_Land/Home_Tower";

        //3D建筑文字
        public const string HOME_ARENA_TEXT                          = "Home_LD_Programing/BuildingText/Arena/Effect_layer001";
        public const string HOME_GUILD_TEXT                          = "Home_LD_Programing/BuildingText/Guild/Effect_layer001";
        public const string HOME_RESOURCE_TEXT                       = "Home_LD_Programing/BuildingText/Resource/Effect_layer001";
        public const string HOME_EXPLORE_TEXT                        = "Home_LD_Programing/BuildingText/Explore/Effect_layer001";
        public const string HOME_SHOP_TEXT                           = "Home_LD_Programing/BuildingText/Shop/Effect_layer001";
        public const string HOME_GACHA_TEXT                          = "Home_LD_Programing/BuildingText/Gacha/Effect_layer001";
        public const string HOME_VOLCANO_TEXT                        = "Home_LD_Programing/BuildingText/WorldBoss/Effect_layer001";
        public const string HOME_TOWER_TEXT                          = "Home_LD_Programing/BuildingText/Tower/Effect_layer001";

        //3D建筑状态下的path
        public const string SHOP                                = "Home_Land/Home_Shop/Building/Normal";
        public const string TOWER                               = "Home_Land/Home_Tower/Building/Normal";
        public const string GOLD_MINE                           = "Home_Land/Home_Resource/Building/Normal";

        /// <summary>
        /// Scene paths like this one suit GuideHandPos(string, ...), which finds its target with
        /// GameObject.Find. That lookup only sees active objects, so the island part must be
        /// visible when the hand is shown.
        /// </summary>
        public const string CALL_HERO_POS                       = "Home_LD/SC_Parts_Island_home/SC_island_Summon/SC_Island_Summon/polySurface2";
        /// <summary>
        /// Points at a building collider node under Home_LD_Programing, not at the building model
        /// itself.
        /// </summary>
        public const string ARENA_POS                           = "Home_LD_Programing/BuildingCollider/Arena";

        //新开放功能的十字路标位置
        public const string NEW_MAP_POS                         = "Home_LD_Programing/BuildingCollider/NewMap";

        #endregion

        #region HUD界面
        /// <summary>
        /// These are single child names, not paths, so they are resolved relative to whatever node
        /// the caller searches from.
        /// </summary>
        public const string HOME_ARROW                          = "Arrow";
        public const string HOME_HIGHLIGHT                      = "HighLight";
        public const string HOME_GRAY                           = "Gray";
        public const string HOME_NORMAL                         = "Normal";
        public const string HOME_BUILDING                       = "Building";
        #endregion

        #region GUI界面 GameObject

        /// <summary>
        /// Relative to the home frame's root, like the other GUI_ paths. They leave out the
        /// UIRoot/…/StageHomeUInew(Clone) prefix that HOME_ARMY and its neighbours carry.
        /// </summary>
        public const string GUI_POSH1                       = "Anchor_RB/Pop/PanelH/GrpH/PosH1";
        public const string GUI_POSH2                       = "Anchor_RB/Pop/PanelH/GrpH/PosH2";
        public const string GUI_POSH3                       = "Anchor_RB/Pop/PanelH/GrpH/PosH3";
        public const string GUI_POSH4                       = "Anchor_RB/Pop/PanelH/GrpH/PosH4";
        public const string GUI_POSH5                       = "Anchor_RB/Pop/PanelH/GrpH/PosH5";
        public const string GUI_POSH6                       = "Anchor_RB/Pop/PanelH/GrpH/PosH6";
        public const string GUI_FORM_BTN                    = "Anchor_RB/Pop/PanelH/GrpH/FormationBtn";
        public const string GUI_ARMY_BTN                    = "Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
        public const string GUI_BAG_BTN                     = "Anchor_RB/Pop/PanelH/GrpH/BagBtn";
        public const string GUI_GUARD_BTN                   = "Anchor_RB/Pop/PanelH/GrpH/GuardBtn";
        public const string GUI_FRIEND_BTN                  = "Anchor_RB/Pop/PanelH/GrpH/FriendBtn";
        public const string GUI_MAIL_BTN                    = "Anchor_RB/Pop/PanelH/GrpH/MailBtn";

        #endregion

        #region  主界面的path

        //4个UI按钮
        public const string HOME_ARMY = "UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/ArmyBtn";
        /// <summary>
        /// These absolute scene paths include "(Clone)" because the frames are spawned from
        /// prefabs. Renaming a prefab or one of these children breaks the lookups.
        /// </summary>
        public const string HOME_FORMATION = "UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/FormationBtn";
        /// <summary>
        /// The same GuardBtn that GUI_GUARD_BTN names, written as an absolute path from UIRoot.
        /// </summary>
        public const string HOME_RING = "UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelH/GrpH/GuardBtn";
        public const string HOME_DAILYQUEST = "UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelV/GrpV/DailyQuestBtn";
        public const string HOME_ACTIVITY = "UIRoot/Anchor/Panel/FrameNode/StageHomeUInew(Clone)/Anchor_RB/Pop/PanelV/GrpV/ActivitiesBtn";

        #endregion

        #region  掠夺界面的path
        /// <summary>
        /// An absolute path, so it resolves only after the rob-treasure frame has been spawned from
        /// its prefab and is active.
        /// </summary>
        public const string ROB_TREASURE = "UIRoot/Anchor/Panel/FrameNode/RobTreasureFrame(Clone)";
        /// <summary>
        /// The list root under the rob-treasure frame. It depends on that frame's Grid/Root
        /// hierarchy keeping its names.
        /// </summary>
        public const string ROB_TREASURE_LIST = "UIRoot/Anchor/Panel/FrameNode/RobTreasureFrame(Clone)/Grid/Root";
        #endregion

        public const string ACTIVITY_INFO = "UIRoot/Anchor/Panel/FrameNode/ActivityInfo(Clone)/okBtn";
        public const string CALL_HERO_MESSAGE_BOX = "UIRoot/Anchor/Panel/FrameNode/Determine(Clone)";
        public const string PVE_INFO_ROOT = "UIRoot/Anchor/Panel/FrameNode/PvE_GameLevelInfo(Clone)";
        /// <summary>
        /// Goes down into the first gacha card's back face. Any change to the gacha frame's
        /// subframe layout breaks this lookup.
        /// </summary>
        public const string GOLD_GACHA_ONE_BTN = "UIRoot/Anchor/Panel/FrameNode/GachaFrame(Clone)/SubFrame1/SelectFrame/GachaCard1/CardBack/OneBtn";
		//gui paths
		public const string TIPS = "UI/Prefab/Layer_Background/ScreenTips.prefab";
        /// <summary>
        /// Loaded by ShowNewFeatureHalo, which scales the instance by HAND_SCALE_X and
        /// HAND_SCALE_Y.
        /// </summary>
        public const string GUIDE_HALO = "UI/Prefab/Icon/Indicator003.prefab";//新功能提示光环

        /// <summary>
        /// The guide hand effect prefab. GUIDE_HAND_RIGHT is a second variant of it.
        /// </summary>
        public const string GUIDE_HAND = "Effect/FX_UI_guide.prefab";
        public const string GUIDE_HAND_RIGHT = "Effect/FX_UI_guide002.prefab";

        /// <summary>
        /// A shared depth constant. It is not read by any method in this class.
        /// </summary>
        public const float pos_z = -2000f;
        //岛屿的模型路径
        public const string ELITE_LEVEL = "SkyLayer4(isle)/map1/map01/island_small1";
        //四个岛屿
        public const string COMMON_LEVEL_2 = "SkyLayer4(isle)/map1/map01/island_small2";
        /// <summary>
        /// Unlike its neighbours, this points to a tree node inside the island rather than to the
        /// island object itself.
        /// </summary>
        public const string COMMON_LEVEL_3 = "SkyLayer4(isle)/map1/map01/island_clubs_color3/root/tree_01";
        public const string COMMON_LEVEL_4 = "SkyLayer4(isle)/map1/map01/island_small4";
        public const string COMMON_LEVEL_5 = "SkyLayer4(isle)/map1/map01/island_small5";
        public const string COMMON_LEVEL_6 = "SkyLayer4(isle)/map1/map01/island_small6";
        public const string COMMON_LEVEL_7 = "SkyLayer4(isle)/map1/map01/island_clubs_color7";//黄金矿山
        /// <summary>
        /// Under map5, while the COMMON_LEVEL entries are under map1.
        /// </summary>
        public const string PVP_MAP_GOLD_MINE= "SkyLayer4(isle)/map5/map01/island_clubs_color1130";//黄金矿洞

        /// <summary>
        /// The grid holding quest rows in the quest frame. MakeQuest fills one row of such a list.
        /// </summary>
        public const string QUEST_LIST = "UIRoot/Anchor/Panel/FrameNode/QuestFrame(Clone)/ScrollView/Grid";
        public const string DAILY_QUEST_LIST = "UIRoot/Anchor/Panel/FrameNode/DailyQuestFrame(Clone)/ScrollView/Grid";
        /// <summary>
        /// Relative, with no UIRoot prefix, so it has to be searched from a parent that holds the
        /// ReinforceScroll instance.
        /// </summary>
        public const string REINFORCE = "ReinforceScroll(Clone)/Anchor/Offset";
        public const string CARD_LIST = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)/ScrollView";
        /// <summary>
        /// This path expects a node literally named CardList(Clone)Battle, so the spawned list
        /// frame has to carry that exact name.
        /// </summary>
        public const string BATTLE_CARD_LIST = "UIRoot/Anchor/Panel/FrameNode/CardList(Clone)Battle/ScrollView/Grid";
        public const string HOME_BTN_QUEST = "Anchor_RB/Pop/PanelV/GrpV/QuestBtn";
        public const string ACTIVITY_LIST = "ActivityListScroll(Clone)/Anchor/Offset";
        public const string REINFORCE_LIST = "ReinforceRootScroll(Clone)/Anchor/Offset";
        /// <summary>
        /// The formation edit grid. It resolves only while EditBattleForm is open.
        /// </summary>
        public const string FORM_LIST = "UIRoot/Anchor/Panel/FrameNode/EditBattleForm(Clone)/Grid";
        public const string EQUIP_LIST = "UIRoot/Anchor/Panel/FrameNode/EquipControl3(Clone)/hero_list/HeroList/Grid";




		/// <summary>
		/// {0} is filled with the quality name from UtilForFrame.GetQualityStr.
		/// </summary>
		public static string prefab_EquipFrag ="UI/Prefab/Icon/EquipFragment_{0}.prefab";
		/// <summary>
		/// The format used by MakeEquipCard; {0} is filled with UtilForFrame.GetQualityStr of the
		/// equipment's quality, in the same way as prefab_EquipFrag.
		/// </summary>
		public static string prefab_EquipItem ="UI/Prefab/Icon/EquipItem_{0}.prefab";

		/// <summary>
		/// Loaded by MakeCard for the large player card.
		/// </summary>
		const string prefab_WhiteCardPath					  = "UI/Prefab/Icon/White_Prefab.prefab";
		/// <summary>
		/// Loaded by MakeCardSoul for the soul progress card.
		/// </summary>
		const string prefab_SoulCardPath					  = "UI/Prefab/Icon/Soul_Prefab.prefab";
        //小部件prefab
        public static float HAND_SCALE_X = 1f;
        /// <summary>
        /// Shared scale for teaching objects and the new-feature halo. It is static and writable,
        /// so a change applies to every later instance.
        /// </summary>
        public static float HAND_SCALE_Y = 1f;
        //三维镜头视角移动带来的小伙伴头顶动画，动画结束后变暗效果的队列
        private static Queue skillHeroQueue = new Queue();

		//-----------------------------------------
		//
		// widget create function
		//
		//------------------------------------------
		const string SURFIX_CARD						= "Card.prefab";
		/// <summary>
		/// These suffixes are appended to PATH_PREFIX and a size prefix by GetIconNameBySize, as
		/// SURFIX_CARD is above.
		/// </summary>
		const string SURFIX_DIAMOND						= "Diamond.prefab";
		const string SURFIX_EQUIPMENT					= "Equipment.prefab";
		const string SURFIX_EXP							= "Exp.prefab";
		const string SURFIX_GOLD						= "Gold.prefab";
		const string SURFIX_POWER						= "Power.prefab";
		const string SURFIX_SOLDIER						= "Soldier.prefab";
		const string SURFIX_SOUL						= "Soul.prefab";
		const string SURFIX_SUIT						= "Suit.prefab";

		/// <summary>
		/// The folder shared by every size-dependent icon path.
		/// </summary>
		const string PATH_PREFIX						= "UI/Prefab/Icon/";
		/// <summary>
		/// Prefix for small icons, for example Small_Gold.prefab.
		/// </summary>
		const string SMALL_PREFIX						= "Small_";
		/// <summary>
		/// Prefix for big icons, for example SquareGold.prefab, which is also the GOLD constant.
		/// </summary>
		const string SQUARE_PREFIX						= "Square";

        //index of formaction
        public static int army_or_form = 0;
        /// <summary>
        /// A static flag shared across callers. This class neither reads nor writes it.
        /// </summary>
        public static bool PREVENT_ONCLICK = false;
        /// <summary>
        /// A static flag shared across callers. This class neither reads nor writes it.
        /// </summary>
        public static bool hasNotice = false;

        ///////////////////通用Tips对应方法///////////////
        public static void ResetSelected()
        {
            // Requires the role list frame to exist; its result is cast and used directly.
            RoleListFrame frame = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardListFrame);
            frame.ClearSelected();
            // The selected count is reset to zero straight after the selection is cleared, so the
            // frame's count and its selection stay in agreement.
            frame.ResetNumSelected(0);
            // The last of three calls made on the same frame instance fetched above.
            frame.DisenableShowAlone();
        }
        public static void OnHome2PlayerInfo(GameObject go, UnityEngine.Object obj, string command)
        {
            // All three arguments are ignored. The signature matches the button callbacks used
            // elsewhere, such as OnBuyGold, so it can be attached in the same way.
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePlayerInfoFrame);
        }
        /// <summary>
        /// MessageBox点击金币不足的情况下跳出
        /// </summary>
        public static void OnNotEnoughGold()
        {
            // Passing nulls works because OnBuyGold ignores its arguments and reads only the local
            // user's GoodData.
            OnBuyGold(null, null, null);
        }
        public static void OnBuyGold(GameObject go, UnityEngine.Object obj, string command)
        {
            // Reads the cached purchase counters held in local user data. Nothing here refreshes
            // them from the server before the decision is made.
            GoodData good = LocalUserData.GetInstance().good;

            // Runs when every purchase in the current allowance is used up.
            if (good.gold_current_times >= good.gold_sum_times)
            {
                // When UpgradeVIP reports true, only a cannot-purchase tip is shown. Otherwise a
                // VIP prompt appears whose OK goes to PayFrame.ClickOK, with title, content and
                // price text chosen for the current purchase count.
                if (VIPData.GetInstance().UpgradeVIP())
                {
                    // Uses the tips box style, with no callback attached.
                    MessageBox.Show(MLangMgr.Inst().GetText((int)ELangType.eTips_CannotPurchase), EMsgBoxType.eTips);
                }
                else
                {
                    string title = string.Empty;
                    string content = string.Empty;
                    string coin = string.Empty;
                    // GetVipFrameText fills title, content and coin through ref, choosing them by
                    // the gold text id and the used purchase count. The three empty strings only
                    // give it variables to write into.
                    VIPData.GetInstance().GetVipFrameText((int)ELangType.eTips_BuyGold, good.gold_current_times, ref title, ref content, ref coin);
                    // OK goes to PayFrame.ClickOK, Cancel has no callback, and coin and content
                    // are passed after the callbacks.
                    MessageBox.Show(title, EMsgBoxType.eOkAndCancelBtn, PayFrame.ClickOK, null, coin, content);
                }
            }
            else
            {
                // The confirm frame is filled in the forward callback from fresh user data.
                // Remaining purchases are the total minus those used: 10 allowed with 3 used shows
                // 7 of 10.
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eConfirmPurchaseFrame, false, delegate
                {
                    ConfirmPurchaseFrame frame = (ConfirmPurchaseFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eConfirmPurchaseFrame);
                    GoodData data = LocalUserData.GetInstance().good;
                    // The arguments are the good type, the gold price, the gold quantity, the
                    // purchases left and the total allowed, all read when the frame opens.
                    frame.UpdateUI(EHomeGoodType.eBuyGold, data.gold_price,
                        data.gold_quantity, data.gold_sum_times - data.gold_current_times, data.gold_sum_times);
                });
            }
        }
        /// <summary>
        /// Unlike OnBuyGold, this takes no arguments and does no allowance or VIP check, so only
        /// the price sentinel below can stop the purchase.
        /// </summary>
        public static void OnBuyGoldByMode()
        {
            // A price of 999999 is treated as not for sale. This path opens the confirm frame
            // without looking at the purchase counts.
            if (LocalUserData.GetInstance().good.gold_price == 999999)
            {
                // Uses an OK-button box, where OnBuyGold's exhausted path uses the tips style.
                MessageBox.Show(MLangMgr.Inst().GetText((int)ELangType.eTips_CannotPurchase), EMsgBoxType.eOkBtn);
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eConfirmPurchaseFrame, false, delegate
                {
                    ConfirmPurchaseFrame frame = (ConfirmPurchaseFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eConfirmPurchaseFrame);
                    GoodData data = LocalUserData.GetInstance().good;
                    // Because the counts are not checked on this path, the remaining figure can
                    // reach zero: with 10 allowed and 10 used, the frame is told 0 of 10.
                    frame.UpdateUI(EHomeGoodType.eBuyGold, data.gold_price,
                        data.gold_quantity, data.gold_sum_times - data.gold_current_times, data.gold_sum_times);
                });
            }
        }

        /// <summary>
        /// Ignores its three arguments in the same way as OnBuyGold, so it can be wired directly as
        /// a button callback.
        /// </summary>
        public static void OnBuyPower(GameObject go, UnityEngine.Object obj, string command)
        {
            // Follows the same flow as OnBuyGold, using the energy counters, energy price and
            // buy-power texts.
            GoodData good = LocalUserData.GetInstance().good;
            // Equal counts already block the purchase: with 5 used of 5, the VIP branch is taken.
            if (good.energy_current_times >= good.energy_sum_times)
            {
                if (VIPData.GetInstance().UpgradeVIP())
                {
                    MessageBox.Show(MLangMgr.Inst().GetText((int)ELangType.eTips_CannotPurchase), EMsgBoxType.eTips);
                }
                else
                {
                    string title = string.Empty;
                    string content = string.Empty;
                    string coin = string.Empty;
                    // Only the text id and the used count differ from the gold flow; the box is
                    // built the same way.
                    VIPData.GetInstance().GetVipFrameText((int)ELangType.eTips_BuyPower, good.energy_current_times, ref title, ref content, ref coin);
                    MessageBox.Show(title, EMsgBoxType.eOkAndCancelBtn, PayFrame.ClickOK, null, coin, content);
                }
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eConfirmPurchaseFrame, false, delegate
                {
                    ConfirmPurchaseFrame frame = (ConfirmPurchaseFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eConfirmPurchaseFrame);
                    GoodData data = LocalUserData.GetInstance().good;
                    // Remaining is energy_sum_times minus energy_current_times, so 6 allowed with
                    // 4 used shows 2 of 6.
                    frame.UpdateUI(EHomeGoodType.eBuyPower, data.energy_price,
                        data.energy_quantity, data.energy_sum_times - data.energy_current_times, data.energy_sum_times);
                });
            }
        }
        //////////////////////////////////////////
        //////////通用获得方法///////////
        //////////////////////////////////////////

        /// <summary>
        /// 不显示方形卡牌上的数量文本
        /// </summary>
        /// <param name="go"></param>
        public static void DisenableSquareCardNum(GameObject go)
        {
            // Each child is looked up twice, once to test it and once to use it. A child that is
            // present must carry a UILabel.
            if (go.transform.Find("x") != null)
            {
                // Only the label component is disabled. The child object stays active, so any
                // other components on it still render.
                go.transform.Find("x").gameObject.GetComponent<UILabel>().enabled = false;
            }
            if (go.transform.Find("Label") != null)
            {
                go.transform.Find("Label").gameObject.GetComponent<UILabel>().enabled = false;
            }      
        }
        /// <summary>
        /// Maps an id type and id to a display name through MLangMgr. The card, item, equipment and
        /// material cases read the matching table, and the currency cases use fixed ids.
        /// </summary>
        public static string GetGiftName(EIDType id_type, int id)
        {
            // Unknown types, missing rows and unhandled cases leave res_id at 0 and return the
            // text for 0. Currency types map to fixed text ids instead of table rows.
            int res_id = 0;
            switch (id_type)
            {
                case EIDType.eIDTypeCard:
                    // The Formula_cs lookup returns null for an unknown card, and the null check
                    // below then leaves res_id at 0.
                    all_cards_info.all_cards_info_data data = Formula_cs.GetAllCardsInfoById(id);
                    if (data != null)
                    {
                        res_id = data.name;
                    }
                    break;
                case EIDType.eIDTypeItem:
                    item_info.item_info_data d2 = Formula_cs.GetItemInfoByID(id);
                    if (d2 != null)
                    {
                        res_id = d2.name;
                    }
                    break;
                case EIDType.eIDTypeRune:
                    // Unlike the other table cases, the rune row is used without a null check, so
                    // the id must exist in rune_info.
                    rune_info.rune_info_data d4 = rune_info.GetDataById(id);
                    res_id = d4.name;
                    break;
                case EIDType.eResIDTypeGold:
                    res_id = 9001;
                    break;
                case EIDType.eResIDTypeGem:
                    res_id = 9002;
                    break;
                case EIDType.eResIDTypePower:
                    res_id = 9003;
                    break;
                case EIDType.eResIDTypeExp:
                    res_id = 100011;
                    break;
                case EIDType.eResIDPeopCard:
                    res_id = 7000;
                    break;
                    
                case EIDType.eResIDGloryCion:
                    res_id = 9007;
                    break;
                case EIDType.eResIDArenaCion:
                    res_id = 9006;
                    break;

                // Equipment names come from equipment_info, not from the item table, so an
                // equipment id passed with eIDTypeItem would look in the wrong table.
                case EIDType.eIDTypeEquipment:
                    equipment_info.equipment_info_data ed = equipment_info.GetDataById(id);
                    if (ed != null)
                    {
                        res_id = ed.name;
                    }
                    break;

                case EIDType.eResIDEndurance:
                    res_id = 9009;
                    break;
                case EIDType.eMaterial:
                    // Materials take their names from the blueprint table.
                    equipment_blueprint_info.equipment_blueprint_info_data ed1 = equipment_blueprint_info.GetDataById(id);
                    if (ed1 != null)
                    {
                        res_id = ed1.name;
                    }
                    break;
                default:
                    break;
            }
            return MLangMgr.Inst().GetText(res_id);
        }
        /// <summary>
        /// Fills name, icon and atlas for one id through ref. The id's item type, worked out from
        /// the id alone, chooses both the table and the atlas name.
        /// </summary>
        public static void GetGiftNameAndIcon(int id, ref string name,ref string icon,ref string atlas)
        {
            // icon is cleared up front but atlas is not, so when no branch matches, atlas keeps
            // the caller's value. Card icons get the "_L" suffix and the "card" atlas.
            int res_id = 0;
            icon = string.Empty;
            // The item type comes from the id itself, so callers pass no type.
            EItemType type = Formula_cs.GetItemType(id);
            switch (type)
            {
                case EItemType.eCard:
                case EItemType.eSoulCard:
                case EItemType.eSoldierCard:
                    // All three card kinds read the same card row; the portrait comes from the
                    // role row of that card's hero_id.
                    all_cards_info.all_cards_info_data data = Formula_cs.GetAllCardsInfoById(id);
                    if (data != null)
                    {
                        res_id = data.name;
                        // rd is used without a null check, so the card's hero_id must exist in
                        // role_info.
                        role_info.role_info_data rd = role_info.GetDataById(data.hero_id);
                        icon = rd.icon_name + "_L";
                        atlas = "card";
                    }
                    break;
                // Runes, roles, buildings, resources and guard-tower items use the "comment"
                // atlas. Equipment, props and blueprints use "eqment".
                case EItemType.eRune:
                    rune_info.rune_info_data d4 = rune_info.GetDataById(id);
                    if (d4 != null)
                    {
                        res_id = d4.name;                     
                        icon = d4.icon;
                        atlas = "comment";
                    }
                    break;
                case EItemType.eEquip:
                    equipment_info.equipment_info_data ed = equipment_info.GetDataById(id);
                    if (ed != null)
                    {
                        res_id = ed.name;
                        // Equipment uses its skill_icon field as the picture; blueprints use a
                        // field of the same name further down.
                        icon = ed.skill_icon;
                        atlas = "eqment";
                    }
                    break;
                case EItemType.eProp:
                    item_info.item_info_data ed1 = item_info.GetDataById(id);
                    if (ed1 != null)
                    {
                        res_id = ed1.name;
                        icon = ed1.icon;
                        atlas = "eqment";
                    }
                    break;
                case EItemType.eRole:
                case EItemType.eBuild:
                    // Roles and buildings share role_info and take role_name rather than a name
                    // field.
                    role_info.role_info_data rd1 = role_info.GetDataById(id);
                    if (rd1 != null)
                    {
                        res_id = rd1.role_name;
                        icon = rd1.icon_name;
                        atlas = "comment";
                    }
                    break;
                case EItemType.eResource:
                    resource_info.resource_info_data rsd1 = resource_info.GetDataById(id);
                    if (rsd1 != null)
                    {
                        res_id = rsd1.name;
                        icon = rsd1.icon;
                        atlas = "comment";
                    }
                    break;
                case EItemType.eGuardTower:
                    guard_tower_item_info.guard_tower_item_info_data gtd1 = guard_tower_item_info.GetDataById(id);
                    if (gtd1 != null)
                    {
                        res_id = gtd1.name;
                        icon = gtd1.icon;
                        atlas = "comment";
                    }
                    break;
                // Plans and blueprint items share one table and one icon rule.
                case EItemType.eBulePrintPlan:
                case EItemType.eBulePrintItem:
                    equipment_blueprint_info.equipment_blueprint_info_data ed2 = equipment_blueprint_info.GetDataById(id);
                    if (ed2 != null)
                    {
                        res_id = ed2.name;
                        icon = ed2.skill_icon;
                        atlas = "eqment";
                    }
                    break;
                default:
                    break;
            }
            // name is always overwritten, so on an unmatched type it becomes whatever text id 0
            // resolves to.
            name = MLangMgr.Inst().GetText(res_id);            
        }
        /// <summary>
        /// Looks up the description text for a card, a rune or one of three currencies. Every other
        /// type gets text id 0.
        /// </summary>
        public static string GetGiftDes(EIDType id_type, int id)
        {
            // Only cards, runes and three currencies have descriptions; other types get the text
            // for 0. A rune's description is taken from its name field.
            int des_id = 0;
            if (id_type == EIDType.eIDTypeCard)
            {
               all_cards_info.all_cards_info_data data = Formula_cs.GetAllCardsInfoById(id);
               // The card row is used without a null check, so the id must be a valid card.
               des_id = data.description;                 
            }
            else if (id_type == EIDType.eIDTypeRune)
            {
                rune_info.rune_info_data d4 = rune_info.GetDataById(id);
                des_id = d4.name;
            }
            else if (id_type == EIDType.eResIDTypeGold)
            {
                // Gold and gems use fixed text ids.
                des_id = 101115;
            }
            else if (id_type == EIDType.eResIDTypeGem)
            {
                des_id = 101116;
            }
            else if (id_type == EIDType.eResIDTypePower)
            {
                // Power takes its id from the ELangType enum rather than from a literal.
                des_id = (int)ELangType.eTips_Power;
            }
            return MLangMgr.Inst().GetText(des_id);

        }
        /// <summary>
        /// Builds one reward icon under root and returns it. num becomes the count label for every
        /// kind except hero cards, which ignore it.
        /// </summary>
        public static GameObject DrawGiftByType(EIDType id_type, int id,int num, GameObject root)
        {
            // Cards branch on card_type: 1 hero, 2 soul, 3 soldier. Any other card_type falls
            // through and returns null without an assert.
            if (id_type == EIDType.eIDTypeCard)
            {
                // Reads through the FromDB lookup, unlike the other card lookups here, and uses
                // the row without a null check.
                all_cards_info.all_cards_info_data d1 = Formula_cs.GetAllCardsInfoByIdFromDB(id);
                int card_type = d1.card_type;
                switch (card_type)
                {
                    case 1:
                        // Hero cards take no count; this overload also attaches the hero-card
                        // popup when root has a press handler.
                        return MakeHeroCard(d1, root);
                    case 2:
                        return MakeSoulCard(d1, num, root);
                    case 3:
                        // The false is isEnemy, so the soldier keeps its own army icon, and
                        // createNewOne keeps its default of true.
                        return MakeSoldierCard(d1, num, root, false);
                    default:
                        break;
                }
            }
            else if (id_type == EIDType.eIDTypeEquipment)
            {
                itemInfo iit = new itemInfo();
                iit.item_id = id;
                // The count travels inside itemInfo, so the square can print it as "x" plus the
                // number.
                iit.num = num;
                equipment_info.equipment_info_data ede = equipment_info.GetDataById(id);
                // The table row is only used to decide fragment or not here; the builders read it
                // again themselves.
                if (null != ede)
                {
                    // Fragments and pieces use the fragment square. Everything else, including an
                    // id missing from the equipment table, uses the equipment square.
                    if (ede.type == (int)EEquipmentType.eEquipFrag || ede.type == (int)EEquipmentType.eTreaFrag)
                    {
                        return MakeEquipFragSquare(iit, root);
                    }
                }
                return MakeEquipCardSquare(iit, root);
            }
            else if (id_type == EIDType.eIDTypeItem)
            {
                // Items use the default big size and attach ShowItemInfo when root has a press
                // handler.
                return MakeItemSquareCard(id, num, root);
            }
            else if (id_type == EIDType.eIDTypeRune)
            {
               return MakeRuneSquareCard(id, num, root);
            }
            else if (id_type == EIDType.eResIDTypeGold)
            {
               // Each currency maker attaches its own resource popup to root through
               // AddDesToObject.
               return MakeGold(num, root);
            }
            else if (id_type == EIDType.eResIDTypeGem)
            {
               return MakeGem(num, root);
            }
            else if (id_type == EIDType.eResIDTypePower)
            {
               return MakeEnergy(num, root);
            }
            else if (id_type == EIDType.eResIDTypeExp)
            {
                return MakeExp(num, root);
            }
            else if (id_type == EIDType.eResIDArenaCion)
            {
                return MakeArenaCoin(num, root);
            }
            else if (id_type == EIDType.eResIDGloryCion)
            {
                return MakeGloryCoin(num, root);
            }
            else if (id_type == EIDType.eResIDPeopCard)
            {
                // isItem true makes MakePeopCard read the item table instead of the equipment
                // table.
                return MakePeopCard(id, root, num, true);
            }
            else if (id_type == EIDType.eResIDEndurance)
            {
                // Endurance shares the currency pattern: a count label plus a resource popup.
                return MakeEndurance(num, root);
            }else if (id_type == EIDType.eIntegral)
            {
                return MakeIntegral(num, root);
            }else if (id_type == EIDType.eDrawings || id_type == EIDType.eMaterial)
            {
                // Drawings and materials both go through MakeItemSquare, which picks the blueprint
                // or item table from the id's own item type.
                itemInfo iit = new itemInfo();
                iit.item_id = id;
                iit.num = num;
                equipment_blueprint_info.equipment_blueprint_info_data ede = equipment_blueprint_info.GetDataById(id);
                return MakeItemSquare(iit, root);
            }
            else
            {
                // Unhandled id types assert and return null.
                Logger.Assert(false, "error! invaild para =" + id_type);
            }

            // Reached by card rows whose card_type is outside 1 to 3, and after the assert for
            // unhandled id types.
            return null;
        }
        //显示物品详情的模板
        public static void ShowItemInfoWinHeroCard(PressParaBase para)
        {
            // This body is identical to ShowItemInfo and to the soul, soldier and gold variants;
            // only the callers that attach it differ.
            EquipControlMiniFrame frame = (EquipControlMiniFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eItemDetailFrame);
            // para is stored on the frame before ShowModal, so the frame already has it when it
            // opens.
            frame.para = para;
            // Positioning runs in the ShowModal callback and is skipped when the frame or its root
            // is missing.
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eItemDetailFrame, delegate
            {
                if (frame != null && frame.GetRoot() != null)
                    frame.GetRoot().transform.localPosition = GetItemLocalPosition(frame, para);
            });
        }
        //显示物品详情的模板
        public static void ShowItemInfoWinHeroSoulCard(PressParaBase para)
        {
            // MakeSoulCard and MakeEquipCardSquare attach this one as their press-down handler.
            EquipControlMiniFrame frame = (EquipControlMiniFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eItemDetailFrame);
            frame.para = para;
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eItemDetailFrame, delegate
            {
                if (frame != null && frame.GetRoot() != null)
                    frame.GetRoot().transform.localPosition = GetItemLocalPosition(frame, para);
            });
        }
        //显示物品详情的模板
        public static void ShowItemInfoFragSoulCard(PressParaBase para)
        {
            // Uses the small popup frame and keeps its prefab position, with no repositioning.
            PopUpWinFrame frame = (PopUpWinFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpWinFrame);
            // ShowItemInfoWinRuneCard has the same body and the same frame, so fragments and runes
            // share this popup.
            frame.para = para;
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpWinFrame);
        }
        //显示物品详情的模板
        public static void ShowItemInfoWinSoldierCard(PressParaBase para)
        {
            // MakeSquareEnemyIcon and the soldier card builder attach this one.
            EquipControlMiniFrame frame = (EquipControlMiniFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eItemDetailFrame);
            frame.para = para;
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eItemDetailFrame, delegate
            {
                if (frame != null && frame.GetRoot() != null)
                    frame.GetRoot().transform.localPosition = GetItemLocalPosition(frame, para);
            });
        }
        //显示物品详情的模板
        public static void ShowItemInfoWinRuneCard(PressParaBase para)
        {
            // The rune popup uses PopUpWinFrame, like equipment fragments.
            PopUpWinFrame frame = (PopUpWinFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpWinFrame);
            frame.para = para;
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpWinFrame);
        }
        //显示物品详情的模板
        public static void ShowItemInfoWinGoldCard(PressParaBase para)
        {
            // Reached through AddDesToObject for every currency icon.
            EquipControlMiniFrame frame = (EquipControlMiniFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eItemDetailFrame);
            frame.para = para;
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eItemDetailFrame, delegate
            {
                if (frame != null && frame.GetRoot() != null)
                    frame.GetRoot().transform.localPosition = GetItemLocalPosition(frame, para);
            });
        }

        //获得显示物品详情板的位置
        public static Vector3 GetItemLocalPosition(GUIFrame frame, PressParaBase para)
        {
            // Returns zero, and moves nothing, when the frame, its root or the pressed widget's
            // transform is missing.
            if (frame != null && null != frame.GetRoot() && null != para.trans)
            {
                // The popup root must carry a UIPanel. Its width, height and clip region drive
                // every offset below.
                UIPanel panel = frame.GetRoot().GetComponent <UIPanel>();
                // transRoot is moved several times while corners are measured, so the order of the
                // following assignments matters.
                Transform transRoot = frame.GetRoot().transform;
                // The topmost frame's camera supplies the world rectangle the popup has to stay
                // inside. The popup root is moved step by step below and its world corners are
                // read back, so the root is left at the returned position as a side effect.
                Camera camUI = GUIFrameMgrFactory.GetInstance().GetFrame(GUIFrameMgrFactory.GetInstance().GetTopFrame()).GetCamera().GetComponent<Camera>();
                // Start from the pressed widget's centre, converted from the scroll view's local
                // space into world space.
                transRoot.position = para.trans.position;//当前scrollview的local转到世界坐标
                // Lift the popup so it sits on top of the widget: half the widget height, plus
                // half the panel height, minus the panel's clip offset. For a widget 100 high, a
                // panel 200 high and clip y 0, the root moves up 150, so the panel's bottom edge
                // meets the widget's top edge.
                transRoot.localPosition = new Vector3(transRoot.localPosition.x, transRoot.localPosition.y + para.sizeWidget.height / 2 + panel.height / 2
                - (panel.finalClipRegion.y)
                , transRoot.localPosition.z);

                //1 自定义区域，表示相对坐标(scrollview下面)的区域，
                Rect customArea = NGUIToolsEx.GetViewWorldRange(camUI, Vector2.zero);
                // areaMin and areaMax are the bounds that ConstrainRect keeps both popup corners
                // inside.
                Vector2 areaMin = new Vector2(customArea.xMin, customArea.yMin), areaMax = new Vector2(customArea.xMax, customArea.yMax);

                //裁剪面板的世界坐标，坐标以左上角为原点，左上点：（-64,+36） 右下：（+64，-36）（这里的值是自定义的，以此为依据）
                transRoot.localPosition = new Vector3(transRoot.localPosition.x - (panel.width / 2), transRoot.localPosition.y - panel.height / 2,
                    transRoot.localPosition.z);
                // This is the popup's bottom-left corner in world space. It is taken after
                // shifting left and down by half the panel size.
                Vector2 retPos = transRoot.position;

                //中间二个参数，表示面板支的中心锚电的位置不变，就是绕着这个点进行相应变化，计算偏移
               
                transRoot.localPosition = new Vector3(transRoot.localPosition.x + panel.width, transRoot.localPosition.y+panel.height+panel.finalClipRegion.y,
                    transRoot.localPosition.z);
                // This is the top-right corner: the full width, plus the height and clip offset,
                // added to the bottom-left corner. ConstrainRect then returns the shift that pulls
                // both corners inside the camera rectangle. A zero on an axis means the popup does
                // not overflow on that axis.
                Vector2 currPos = new Vector2(transRoot.position.x, transRoot.position.y);

                //delta如果有值则说明剪裁后，x,y 方向与原来的面板坐标的差异（已经在自定义的区域中了）
                Vector2 delta = NGUIMath.ConstrainRect(retPos, currPos, areaMin, areaMax);//计算偏移（删除少部分）

                // This exactly undoes the two corner moves, which puts the root back at the centre
                // computed above the widget.
                transRoot.localPosition = new Vector3(transRoot.localPosition.x - panel.width / 2, transRoot.localPosition.y - panel.height / 2 - (panel.finalClipRegion.y),
                    transRoot.localPosition.z);

                // Any vertical overflow flips the popup below the widget, moving it down by the
                // panel height plus the widget height. With the numbers above, the centre goes
                // from 150 above the widget centre to 150 below it, so the panel's top edge meets
                // the widget's bottom edge.
                if (!MathUtil.FloatEqual(0, delta.y))//显示最大值
                {
                    transRoot.localPosition = new Vector3(transRoot.localPosition.x, transRoot.localPosition.y - panel.height - para.sizeWidget.height, transRoot.localPosition.z);
                }
                // Horizontal overflow is corrected by sliding the root in world space by the
                // computed shift. The vertical placement chosen above is kept.
                if (!MathUtil.FloatEqual(0, delta.x))//显示最大值
                {               
                    // The shift is applied in world space, because delta was computed from
                    // world-space corners.
                    transRoot.position = new Vector3(transRoot.position.x + delta.x, transRoot.position.y, transRoot.position.z);
                }
                // The ShowModal callbacks assign this value to the same root again, which leaves
                // it where it already is.
                return transRoot.localPosition;
            }
            // The ShowModal callbacks then put the popup at its parent's origin.
            return Vector3.zero;
        }

        //显示物品详情的模板
        public static void ShowItemInfo(PressParaBase para)
        {
            // The generic detail entry, attached by item, people-card and material squares.
            EquipControlMiniFrame frame = (EquipControlMiniFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eItemDetailFrame);
            frame.para = para;

            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eItemDetailFrame, delegate
            {
                if (frame != null && frame.GetRoot() != null)
                    frame.GetRoot().transform.localPosition = GetItemLocalPosition(frame, para);
            });
        }
        //关闭物品详情的模板
        public static void CloseItemInfoWin(PressParaBase para = null)
        {
            // Takes the press parameter so it can be attached as a press-up handler; it closes the
            // popup whatever is passed.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eItemDetailFrame);
        }
        //关闭物品详情的模板
        public static void CloseItemInfoWinText(PressParaBase para = null)
        {
            // Same effect as CloseItemInfoWin. AddDesToObject attaches this one as the press-up
            // handler for currency icons.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eItemDetailFrame);
        }
        //通用
        public static GameObject MakeGold(int num, GameObject root)
        {
            // Every maker loads its prefab synchronously and adds a reference before
            // instantiating.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GOLD, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            // Setting parent and then resetting localPosition and localScale places the icon at
            // root's origin with root's scale.
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            // A count of 0 shows an empty label rather than "0". The other currency makers below
            // follow the same rule.
            itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = num == 0 ? string.Empty : num.ToString();    
            // The press popup is attached to root through AddDesToObject.
            AddDesToObject(root, (int)EIDType.eResIDTypeGold);   
            return itemGo;
        }
        /// <summary>
        /// Builds a chest-style icon from the gold square. It takes a count but attaches no popup.
        /// </summary>
        public static GameObject MakeBox(int num, GameObject root)
        {
            // Reuses the gold prefab, swaps its icon and bottom sprites, and attaches no press
            // popup.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GOLD, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = num == 0 ? string.Empty : num.ToString(); 
            // box_big is looked up in the gold prefab's atlas, so that atlas must hold it.
            itemGo.transform.Find("Icon").gameObject.GetComponent<UISprite>().spriteName = "box_big";
            itemGo.transform.Find("under").gameObject.GetComponent<UISprite>().spriteName = "ui_icon_equip_bottom_white";
            return itemGo;
        }
        public static GameObject MakeItemResource(resource_info.resource_info_data data, GameObject root)
        {
            // Reuses the gold prefab with the resource's icon. The extension is stripped from the
            // icon path to get the sprite name, and no count or popup is set.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GOLD, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            // GetFileNameWithoutExtension turns an icon path such as icons/coin.png into coin,
            // which is the form the sprite name needs.
            itemGo.transform.Find("Icon").GetComponent<UISprite>().spriteName = Path.GetFileNameWithoutExtension(data.icon);

            // The label is cleared because the gold prefab may carry default text.
            itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = string.Empty;

            return itemGo;
        }
        /// <summary>
        /// The diamond prefab is used with the gem resource id for its popup.
        /// </summary>
        public static GameObject MakeGem(int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(DIAMOND, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = num == 0 ? string.Empty : num.ToString(); 
            AddDesToObject(root, (int)EIDType.eResIDTypeGem);
            return itemGo;
        }

        public static GameObject MakeEnergy(int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(ENERGY, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = num == 0 ? string.Empty : num.ToString(); 
            // The enum value is used directly as the resource_info id by AddDesToObject.
            AddDesToObject(root, (int)EIDType.eResIDTypePower);
            return itemGo;
        }
        public static GameObject MakeEndurance(int num, GameObject root)
        {
            // Endurance has its own prefab but follows the same count and popup rules.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(Endurance, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = num == 0 ? string.Empty : num.ToString(); 
            AddDesToObject(root, (int)EIDType.eResIDEndurance);
            return itemGo;
        }
        public static GameObject MakeIntegral(int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(INTEGRAL, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = num == 0 ? string.Empty : num.ToString(); 
            AddDesToObject(root, (int)EIDType.eIntegral);
            return itemGo;
        }       
        /// <summary>
        /// The experience icon follows the shared currency pattern.
        /// </summary>
        public static GameObject MakeExp(int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(EXP, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = num == 0 ? string.Empty : num.ToString(); 
            AddDesToObject(root, (int)EIDType.eResIDTypeExp);
            return itemGo;
        }

        /// <summary>
        /// Arena coins use the ARENAICON prefab and the arena resource id.
        /// </summary>
        public static GameObject MakeArenaCoin(int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(ARENAICON, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = num == 0 ? string.Empty : num.ToString();
            AddDesToObject(root, (int)EIDType.eResIDArenaCion);
            return itemGo;
        }

        /// <summary>
        /// Glory coins use the GLORYICON prefab and the glory resource id.
        /// </summary>
        public static GameObject MakeGloryCoin(int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GLORYICON, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = num == 0 ? string.Empty : num.ToString();
            AddDesToObject(root, (int)EIDType.eResIDGloryCion);
            return itemGo;
        }
        //华丽的4个分割线------------------------------------------
		//武将卡牌
        public static GameObject MakeHeroCard(RoleData rd, GameObject root)
        {
            // Built from a player's RoleData: level, star, quality, member count and grade come
            // from the owned card list, while suit and number come from card info.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(HERO_CARD, true);
            assetRef.AddRef();
            GameObject card = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            card.transform.parent = root.transform;
            // This overload draws at z -7 with scale 1.4; the table-data overload uses scale 1.
            card.transform.localPosition = new Vector3(0, 0, -7);
            card.transform.localScale = new Vector3(1.4f, 1.4f, 1);
            // ConvertSuits4id maps the suit id to a sprite name, and ConvertCardNumber formats the
            // card number beside it.
            card.transform.Find("suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(rd.cardInfoData.suits);
            card.transform.Find("suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(rd.cardInfoData.number);
            (card.transform.FindChild("Icon").GetComponent(typeof(UISprite)) as UISprite).spriteName = (rd.roleHeroInfo.icon_name + "_L");
            // Level is the owned card's level, not the table default.
            card.transform.Find("LV_num").gameObject.GetComponent<UILabel>().text = rd.cardListData.level.ToString();
            (card.gameObject.GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono).SetInfo(rd.cardListData.level, rd.cardListData.star, rd.cardListData.quality, rd.cardListData.member_num, rd.cardListData.grade);
            //星星显示
            int starsNum = rd.cardListData.star;
            // Hides stars from star5 downwards until starsNum remain: 3 stars hides star5 and
            // star4. A count of 0 hides all five, and 5 or more hides none.
            for (int loop = 5 - starsNum,i = 0; i <loop; i++)
            {
                // Every hidden index must exist as a child: for 3 stars, star5 and star4 must both
                // be present.
                card.transform.Find("star" + (5 -i).ToString()).gameObject.SetActive(false);
            }
            // This overload attaches no press popup, even when root has a handler.
            return card;
        }
        /// <summary>
        /// Draws a hero card from static table data and, when root has a press handler, attaches
        /// the hero detail popup.
        /// </summary>
        public static GameObject MakeHeroCard(all_cards_info.all_cards_info_data data, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(HERO_CARD, true);
            assetRef.AddRef();
            GameObject card = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            card.transform.parent = root.transform;
            card.transform.localPosition = new Vector3(0, 0, -7);
            card.transform.localScale = new Vector3(1, 1, 1);
            card.transform.Find("suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(data.suits);
            // data.num is the card number shown beside the suit.
            card.transform.Find("suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(data.num);
            (card.transform.FindChild("Icon").GetComponent(typeof(UISprite)) as UISprite).spriteName = (Formula_cs.GetRoleInfo(data.hero_id).icon_name + "_L");
            // Shows the table level for this card row.
            card.transform.Find("LV_num").gameObject.GetComponent<UILabel>().text = data.level.ToString();
            (card.gameObject.GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono).SetInfo(data.level, data.star, data.quality, 0, data.grade);
            //星星显示
            int starsNum = data.star;
            // Same hiding rule as the RoleData overload.
            for (int loop = 5 - starsNum, i = 0; i < loop; i++)
            {
                card.transform.Find("star" + (5 - i).ToString()).gameObject.SetActive(false);
            }
            // The handler is read from root, not from the new card, so root is what the player
            // presses.
            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
            if (btnPressHandler != null)
            {
                PressParaHeroCard para = new PressParaHeroCard();
                para._data = data;
                btnPressHandler.SetPara(para);
                para.showitemid = data.card_id;
                // Press-down opens the detail frame and press-up closes it, so details show only
                // while the press is held.
                btnPressHandler.AttachDelePressDown(ShowItemInfoWinHeroCard);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
            }
            return card;
        }

        #region 无双塔守护武将
        /// <summary>
        /// Builds a tower-guard card from a role row. Only the icon is filled, and the popup reuses
        /// the hero-card detail frame with a PressParaTower.
        /// </summary>
        public static GameObject MakeTower(role_info.role_info_data rd, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(TOWER_CARD, true);
            assetRef.AddRef();
            GameObject card = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            card.transform.parent = root.transform;
            card.transform.parent = root.transform;
            // Reset after parenting so the card sits at root's origin at unit scale.
            card.transform.localScale = Vector3.one;
            card.transform.localPosition = Vector3.zero;

            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();

            (card.transform.FindChild("Icon").GetComponent(typeof(UISprite)) as UISprite).spriteName = (rd.icon_name + "_L");
            if (btnPressHandler != null)
            {
                PressParaTower para = new PressParaTower();
                para._data = rd;
                btnPressHandler.SetPara(para);
                btnPressHandler.AttachDelePressDown(ShowItemInfoWinHeroCard);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
            }


            return card;
        }
        #endregion
        /// <summary>
        /// Used for PVE formation members, bosses included, and by MakeDottEnemey.
        /// </summary>
        public static GameObject MakeHeroCard(pve_form_info.pve_form_info_data data, GameObject root, GameObject card = null)
        {
            // A passed-in card is reused and only re-parented and refilled. Otherwise a new one is
            // loaded.
            if (null == card)
            {
                AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(HERO_CARD, true);
                assetRef.AddRef();
                card = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            }
            card.transform.parent = root.transform;
            card.transform.localPosition = Vector3.zero;
            card.transform.localScale = Vector3.one;

            // roleData is used without a null check, so hero_id must exist in the role table.
            role_info.role_info_data roleData = Formula_cs.GetRoleInfo(data.hero_id);

            // The attribute component is optional here, while the other hero card builders call it
            // directly.
            CardAttrAttachPicMono cardAttrCom = card.GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono;
            if (null != cardAttrCom)
            {
                cardAttrCom.SetInfo(data.level, data.star, data.quality, 0, data.grade);
            }
            // Bosses show no suit or card number, so those children keep what the prefab has.
            if (roleData.role_type != (int)EUnitType.boss)
            {
                //suit&&suit_num
                SetCompValue("suit", CardUtils.ConvertSuits4id(data.suits),card,"UISprite");
                SetCompValue("suit_num", Formula_cs.ConvertCardNumber(data.num), card, "UILabel");
            }
            (card.transform.FindChild("Icon").GetComponent(typeof(UISprite)) as UISprite).spriteName =
                (roleData.icon_name + "_L");
            //level
            card.transform.Find("LV_num").gameObject.GetComponent<UILabel>().text = data.level.ToString();

            // Star display is delegated to UtilForFrame.ShowCardStart instead of the inline hiding
            // loop.
            UtilForFrame.ShowCardStart(card, data.star);
            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
            if (btnPressHandler != null)
            {
                //add para for handler
                all_cards_info.all_cards_info_data cardInfo = null;
                // Bosses are not read from the card table; their card info is built from the role
                // data. Other units read their own card row.
                if (roleData.role_type == (int)EUnitType.boss)
                {
                    // Bosses get a fresh row built from role text ids, so the table row is not
                    // touched for them.
                    cardInfo = new all_cards_info.all_cards_info_data();
                    cardInfo.card_id = data.card_id;
                    cardInfo.hero_id = data.hero_id;
                    cardInfo.name = roleData.role_name;
                    cardInfo.description = roleData.role_describe;
                }
                else
                {
                    // For other units, this is the object that GetAllCardsInfoById returns, and
                    // the four fields below are written onto that object.
                    cardInfo = Formula_cs.GetAllCardsInfoById(data.card_id);
                }
                // The popup shows the form's level, quality and grade, but always one star.
                cardInfo.level = data.level;
                cardInfo.star = 1;
                cardInfo.quality = data.quality;
                cardInfo.grade = data.grade;
                PressParaHeroCard para = new PressParaHeroCard();
                para._data = cardInfo;
                btnPressHandler.SetPara(para);
                para.showitemid = cardInfo.card_id;
                btnPressHandler.AttachDelePressDown(ShowItemInfoWinHeroCard);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
            }
            return card;
        }
		//武将灵魂
		public static GameObject MakeSoulCard(all_cards_info.all_cards_info_data data, int num,GameObject root, bool createNewOne = true)
		{
			// go ends up either as root itself or as a new child of root.
			GameObject go = null;
			// With createNewOne false, root itself is filled as the soul card, so root must
			// already have the soul card's children.
			go = root;
			if (createNewOne)
			{
				AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(SOUL_CARD, true);
				assetRef.AddRef();
				go = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
				go.transform.parent = root.transform;
				go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = new Vector3(1, 1, 1);
			}

            //head
            if (null != (go.transform.FindChild("head").GetComponent(typeof(UISprite)) as UISprite))
            {
                (go.transform.FindChild("head").GetComponent(typeof(UISprite)) as UISprite).spriteName = (
                    Formula_cs.GetRoleInfo(data.hero_id).icon_name + "_L");
            }
            //num
            if (null != go.transform.Find("Label"))
            {
                // A count of 0 clears the label; otherwise it reads "x" plus the number.
                if (num != 0)
                {
                    // For example, 3 shows "x3".
                    go.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "x" + num.ToString();
                }
                else
                {
                    go.transform.Find("Label").gameObject.GetComponent<UILabel>().text = string.Empty;
                }
            }
            //suit
            if (null != go.transform.Find("suit"))
            {
                // Each child here is optional, so a root without suit or suit_num simply skips
                // them.
                go.transform.Find("suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(data.suits);
            }
            //suit_num
            if (null != go.transform.Find("suit_num"))
            {
                go.transform.Find("suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(data.num);
            }

            // The handler is read from root even when createNewOne is false, in which case root is
            // also the card.
            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
            if (btnPressHandler != null)
            {
                PressParaHeroSoulCard para = new PressParaHeroSoulCard();
                para._data = data;
                // item_num carries the count to the popup.
                para.item_num = num;
                btnPressHandler.SetPara(para);
                para.showitemid = data.card_id;
                btnPressHandler.AttachDelePressDown(ShowItemInfoWinHeroSoulCard);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
            }
			return go;
		}
        //通用小伙伴图片
        public static GameObject PeopCard(int id, GameObject root,  EIconSizeType size)
        {
            // A small size passes true as the load flag and a big size passes false; nothing else
            // here depends on size.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(QUICKFIGHT, size == EIconSizeType.small);
            assetRef.AddRef();
            // No layer or popup is set; the card is placed at z -7 under root.
            GameObject peopCard = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            peopCard.transform.parent = root.transform;
            peopCard.transform.localPosition = new Vector3(0, 0, -7);
            peopCard.transform.localScale = new Vector3(1, 1, 1);

            // idata is used without a null check, so id must be an item row.
            item_info.item_info_data idata = item_info.GetDataById(id);
            (peopCard.transform.FindChild("Icon").GetComponent<UISprite>()).spriteName = idata.icon;
            
            // No count label or press popup is set.
            return peopCard;
        }
		//小伙伴卡牌
		public static GameObject MakePeopCard(int id, GameObject root, int num = 0, bool isItem = false)
		{
            // Builds a square for a people card, from either the item table or the equipment
            // table, with an optional count and an item popup.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(PROP_ITEM, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            item_info.item_info_data idata = null;
            equipment_info.equipment_info_data edata = null;
            // isItem picks the item table. Otherwise the id is read from the equipment table, and
            // the icon comes from its whole equipment.
            if (isItem)
            {
                idata = item_info.GetDataById(id);
            }
            else
            {
                edata = equipment_info.GetDataById(id);
            }
            // If neither row is found, the method asserts and returns the bare instance.
            if (null == idata && null == edata)
            {
                Logger.Assert(false, "error! inavild para = " + id);
                return itemGo;
            }
            // Quality comes from whichever row was found, cast to EQuality for the frame sprite.
            itemGo.transform.FindChild("around").GetComponent<BgUISpriteHelper>().SetQuality((EQuality) (isItem ? idata.quality : edata.quality));
            itemGo.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = isItem
                ? Path.GetFileNameWithoutExtension(idata.icon)
                : Path.GetFileNameWithoutExtension(Formula_cs.GetEquipInfoById(edata.whole).skill_icon);
            //数量显示
            if (num > 0)
            {
                // A count of 0 or less leaves the prefab's label text as it is.
                itemGo.transform.FindChild("Label").GetComponent<UILabel>().text = num.ToString();
            }


            //add para for handler
            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
            // struct_item carries the id and count to the popup.
            itemInfo struct_item = new itemInfo();
            struct_item.item_id = id;
            struct_item.num = num;
            // Equipment-table entries never get a popup, because only idata is tested.
            if (btnPressHandler != null && idata != null)
            {
                PressItem para = new PressItem();
                para._data = idata;
                para.item = struct_item;
                // The popup title is the item's description text.
                para.sTitle = MLangMgr.Inst().GetText(idata.des);
                para.showitemid = idata.id;
                btnPressHandler.SetPara(para);
                btnPressHandler.AttachDelePressDown(ShowItemInfo);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
            }

			return itemGo;
		}

		//方形武器碎片
        public static GameObject MakeEquipFragSquare(itemInfo item, GameObject root)
		{
			// Reads this fragment's own row first; its whole field leads to the complete item
			// below.
			equipment_info.equipment_info_data egd = equipment_info.GetDataById(item.item_id);
			// The whole equipment is read through egd.whole, so both this row and the whole row
			// must exist.
			equipment_info.equipment_info_data whole_data = equipment_info.GetDataById(egd.whole);
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(FRAG_ITEM, true);
			assetRef.AddRef();
			GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			itemGo.transform.parent = root.transform;
			itemGo.transform.localPosition = new Vector3(0, 0, -0);
			itemGo.transform.localScale = new Vector3(1, 1, 1);
			// around and under both use the fragment's own quality, not the whole item's.
			itemGo.transform.Find("around").gameObject.GetComponent<EquipUnderHandler>().SetState(egd.quality);
			itemGo.transform.Find("under").gameObject.GetComponent<EquipUnderHandler>().SetState(egd.quality);
			// GetEquipType maps the slot position to a part sprite; an unknown position gives an
			// empty name.
			itemGo.transform.Find("suit").gameObject.GetComponent<UISprite>().spriteName = GetEquipType(egd.pos);
            UnityEngine.Transform iconTran = itemGo.transform.FindChild("Icon");
            // Fragments show the whole equipment's icon on the shared Icon sprite. Other types
            // hide Icon and turn on a child named by this entry's skill_icon, which then shows the
            // whole equipment's icon.
            if (egd.type == (int)EEquipmentType.eEquipFrag)
            {
                (iconTran.GetComponent(typeof(UISprite)) as UISprite).spriteName = Path.GetFileNameWithoutExtension(whole_data.skill_icon);
            }
            else
            {
                iconTran.gameObject.SetActive(false);
                // A child named exactly by skill_icon must exist in the prefab for this branch.
                itemGo.transform.FindChild(egd.skill_icon).gameObject.SetActive(true);
                //显示图片
                (itemGo.transform.FindChild(egd.skill_icon).GetComponent(typeof(UISprite)) as UISprite).spriteName = whole_data.skill_icon;
            }
			// The count always shows, "x0" included.
			itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text =
			    "x" + item.num.ToString();
            //add para for handler 

            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
            if (btnPressHandler != null)
            {
                PressParaEquipFrag para = new PressParaEquipFrag();
                para._data = egd;
                para.item = item;
                btnPressHandler.SetPara(para);
                // Fragments open the small popup frame, which keeps its prefab position.
                btnPressHandler.AttachDelePressDown(ShowItemInfoFragSoulCard);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
            }
			return itemGo;
		}

		//方形武器卡片
        public static GameObject MakeEquipCardSquare(itemInfo item, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(EQUIP_CARD, true);
            assetRef.AddRef();
			GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			itemGo.transform.parent = root.transform;
			itemGo.transform.localPosition = new Vector3(0, 0, 0);
			itemGo.transform.localScale = new Vector3(1, 1, 1);

            // Looked up after instantiating, so even a missing row leaves an object under root.
            equipment_info.equipment_info_data egd = equipment_info.GetDataById(item.item_id);
            // A missing row leaves a bare prefab instance under root, with no quality, label or
            // press popup.
            if (egd == null)
            {
                Logger.LogWarning("Error: data is null");
                return itemGo;
            }

			itemGo.transform.Find("around").gameObject.GetComponent<EquipUnderHandler>().SetState(egd.quality);
			itemGo.transform.Find("under").gameObject.GetComponent<EquipUnderHandler>().SetState(egd.quality);
			// The part sprite follows the equipment's slot position.
			itemGo.transform.Find("suit").gameObject.GetComponent<UISprite>().spriteName = GetEquipType(egd.pos);
			// As in the fragment square, the count is written with an x prefix every time.
			itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text =
			    "x" + item.num.ToString();
            (itemGo.transform.FindChild("Icon").GetComponent(typeof(UISprite)) as UISprite).spriteName = Path.GetFileNameWithoutExtension(egd.skill_icon);
            //add para for handler 

            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
            if (btnPressHandler != null)
            {
                PressParaEquip para = new PressParaEquip();
                para._data = egd;
                para.item = item;
                btnPressHandler.SetPara(para);
                para.showitemid = egd.id;
                // Equipment squares use the same detail frame and positioning as the hero cards.
                btnPressHandler.AttachDelePressDown(ShowItemInfoWinHeroSoulCard);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
            }
			return itemGo;
		}

		//武器碎片
		public static GameObject MakeEquipFragCard(int itemId,int num, GameObject root)
		{
			// edata is used without a null check, so itemId must exist in the equipment table.
			equipment_info.equipment_info_data edata = Formula_cs.GetEquipInfoById(itemId);

			// The prefab path is prefab_EquipFrag with the quality name filled in.
			string prefabName = string.Format(prefab_EquipFrag,UtilForFrame.GetQualityStr((EQuality)edata.quality));
			AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(prefabName,true);
			// Returns null when the prefab cannot be loaded.
			if(assetRef == null)
			{
				Logger.Assert(false,"Load EquipFrag Null!  MackEquipFragCard");
				return null;
			}
			// Instantiated without position arguments, then placed at z -7 under root.
			GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset) as GameObject;
			itemGo.transform.parent = root.transform;
			itemGo.transform.localPosition = new Vector3( 0,0,-7);
			itemGo.transform.localScale = new Vector3(1,1,1);

			FragCardMono fragCardMono = itemGo.GetComponent( typeof(FragCardMono) ) as FragCardMono;
			FragData data = new FragData(new cellMap{id = itemId,num = num},2);
			data.InitPropInfoById(itemId);
			fragCardMono.mData = data;
			// FreshCard runs after mData has been assigned, so the redraw reads this fragment's
			// data.
			fragCardMono.FreshCard();
			return itemGo;
		}

		//武器卡牌
        public static GameObject MakeEquipCard(int itemId, GameObject root)
        {
			equipment_info.equipment_info_data edata = Formula_cs.GetEquipInfoById(itemId);
			// The list row is derived from the info row, so both lookups must resolve.
			equipment_list.equipment_list_data elistdata   = Formula_cs.GetEquipListByEquipInfo(edata);
			// The prefab variant is chosen by quality name, filled into prefab_EquipItem.
			string prefabName = string.Format(prefab_EquipItem,UtilForFrame.GetQualityStr((EQuality)edata.quality));

			AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(prefabName,true);
			if(assetRef == null)
			{
				Logger.Assert(false,"Load Euqipcard Null!  MakeEquipmentCard!");
				return null;
			}
			GameObject equipGo = UnityEngine.Object.Instantiate(assetRef.Asset) as GameObject;
			// Returns null, after releasing the asset reference, when instantiation yields
			// nothing.
			if(null == equipGo)
			{
				Logger.Assert(false,"Instantiate equipGo Null!  MakeEquipmentCard!");
				assetRef.Release();
				return null;
			}
			equipGo.transform.parent = root.transform;
			equipGo.transform.localPosition = new Vector3( 0,0,-7);
			equipGo.transform.localScale = new Vector3(1,1,1);

			EquipCardMono equipCardMono = equipGo.GetComponent( typeof(EquipCardMono) ) as EquipCardMono;
			EquipData data = new EquipData(elistdata,2);
			// Fresh runs on the data before it is handed to the card, and FreshCard then draws it.
			data.Fresh();
			equipCardMono.mData = data;
			equipCardMono.FreshCard();

			return equipGo;
        }

		//方形道具卡牌
        public static GameObject MakeItemSquare(itemInfo item, GameObject root)
		{
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(PROP_ITEM, true);
			assetRef.AddRef();
			GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			itemGo.transform.parent = root.transform;
			itemGo.transform.localPosition = new Vector3(0, 0, 0);
			itemGo.transform.localScale = new Vector3(1, 1, 1);
            // The item type, worked out from the id alone, chooses the table below.
            EItemType type = Formula_cs.GetItemType(item.item_id);
            // Blueprint ids read the blueprint table and get no press popup. All other ids read
            // the item table and get the item popup.
            if (type == EItemType.eBulePrintItem || type == EItemType.eBulePrintPlan)
            {
                equipment_blueprint_info.equipment_blueprint_info_data mat = equipment_blueprint_info.GetDataById(item.item_id);
                itemGo.transform.Find("Icon").GetComponent<UISprite>().spriteName = Path.GetFileNameWithoutExtension(mat.skill_icon);
                // Blueprint quality drives the frame sprite through BgUISpriteHelper.
                itemGo.transform.Find("around").GetComponent<BgUISpriteHelper>().SetQuality((EQuality)mat.quality);
            }
            else
            {
                item_info.item_info_data idata = item_info.GetDataById(item.item_id);
                itemGo.transform.Find("Icon").GetComponent<UISprite>().spriteName = Path.GetFileNameWithoutExtension(idata.icon);
                // Item quality drives the frame sprite in the same way.
                itemGo.transform.Find("around").GetComponent<BgUISpriteHelper>().SetQuality((EQuality)idata.quality);

                //add para for handler 
                BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
                if (btnPressHandler != null)
                {
                    PressItem para = new PressItem();
                    para._data = idata;
                    para.item = item;
                    para.sTitle = MLangMgr.Inst().GetText(idata.des);
                    para.showitemid = idata.id;
                    btnPressHandler.SetPara(para);
                    // The generic ShowItemInfo popup is used for plain items.
                    btnPressHandler.AttachDelePressDown(ShowItemInfo);
                    btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
                }
            }
          
            // The count always shows, 0 included.
            itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = item.num.ToString();
            
			return itemGo;
		}

        /// <summary>
        /// Builds the larger material card: portrait, frames, count, name and description, all from
        /// one blueprint row, with no popup.
        /// </summary>
        public static GameObject MakeMaterialItemCard(itemInfo item, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(MatAndDrawing_Item, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            EItemType type = Formula_cs.GetItemType(item.item_id);

            // Reads only the blueprint table, so the id must be a blueprint id.
            equipment_blueprint_info.equipment_blueprint_info_data mat = equipment_blueprint_info.GetDataById(item.item_id);
            itemGo.transform.FindChild("Card/Portrait").GetComponent<UISprite>().spriteName = Path.GetFileNameWithoutExtension(mat.skill_icon);
            itemGo.transform.FindChild("Card/under").GetComponent<BgUISpriteHelper>().SetQuality((EQuality)mat.quality);
            // under and square both take the blueprint quality.
            itemGo.transform.FindChild("Card/square").GetComponent<BgUISpriteHelper>().SetQuality((EQuality)mat.quality);

            itemGo.transform.FindChild("text/num").gameObject.GetComponent<UILabel>().text = item.num.ToString();
            // Name and description are text ids resolved through MLangMgr.
            itemGo.transform.FindChild("text/equip_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText( mat.name );
            itemGo.transform.FindChild("text/explain").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText( mat.description );

            return itemGo;
        }
		
		//----------
		//
		// misc
		// 
		//----------

        #region 获取卡牌辅助小标签
        public static string GetEquipType(int type)
        {
            // Each part maps to a fixed sprite name in the suit slot; for example eWeapon gives
            // weapon_icon.
            if (type == (int)EequipType.eWeapon)
                return "weapon_icon";
            else if (type == (int)EequipType.eArmor)
                return "armor_icon";
            else if (type == (int)EequipType.eJewelry)
                return "jewellery_icon";
            else if (type == (int)EequipType.eShoe)
                return "shoes_icon";
            else if (type == (int)EequipType.eRelic)
                return "relics_icon";
            else if (type == (int)EequipType.eAccessary)
                return "accessory_icon";
            // An unknown equipment part gives an empty sprite name.
            return string.Empty;
        }
        //需要识别0表示没有这个空位
        public static string GetUnixTimeStamp(int time_stamp)
        {
            // Takes a span in seconds and returns one truncated unit followed by a text suffix.
            // 7200 gives "2" plus text 70012, and 100000 gives "1" plus text 70013. Below 60,
            // including zero and negatives, only text 70010 is returned. From four weeks on, only
            // text 70015 is returned.
            int res_time = 0;
            if (time_stamp < 60)//少于60秒
            {
                return MLangMgr.Inst().GetText(70010);
            }
            else if (time_stamp < 3600)//少于60分
            {
                // Integer division truncates, so 119 seconds gives 1 in minutes.
                res_time = time_stamp/60;
                return res_time.ToString() + MLangMgr.Inst().GetText(70011);
            }
            else if (time_stamp < 60 * 60 * 24)//少于24小时
            {
                // 7199 seconds gives 1 hour, because the remainder is dropped.
                res_time = time_stamp /3600;
                return res_time.ToString() + MLangMgr.Inst().GetText(70012);
            }
            else if (time_stamp < 60 * 60 * 24 * 7)   //少于7天
            {
                // 172800 seconds gives 2 days.
                res_time = time_stamp / (3600 * 24);
                return res_time.ToString() + MLangMgr.Inst().GetText(70013);
            }
            else if (time_stamp < 60 * 60 * 24 * 7 * 4)//少于4周
            {
                // 1209600 seconds gives 2 weeks.
                res_time = time_stamp / (3600 * 7 * 24);
                return res_time.ToString() + MLangMgr.Inst().GetText(70014);
            }
            else
            {
                // Everything from four weeks up shares this one text.
                return MLangMgr.Inst().GetText(70015);
            }
        }
        #endregion

        public static Color GetGUIColor(EGUICOLOR e)
        {
            // Channel values are hex bytes divided by 255, so 0xe6 gives about 0.902. A value not
            // listed returns new Color(), with all channels zero.
            Color clr;
            clr = new Color();
            if (e == EGUICOLOR.text_white)
            {
                clr.r = 0xe6 / 255.0f;
                clr.g = 0xe6 / 255.0f;
                clr.b = 0xe6 / 255.0f;
                clr.a = 1;
            }
            else if (e == EGUICOLOR.text_green)
            {
                // text_green works out to about (0.063, 0.345, 0.004).
                clr.r = 0x10 / 255.0f;
                clr.g = 0x58 / 255.0f;
                clr.b = 0x01 / 255.0f;
                clr.a = 0xff;
            }
            else if (e == EGUICOLOR.text_blue)
            {
                // text_blue works out to about (0.298, 0.596, 0.882).
                clr.r = 0x4c / 255.0f;
                clr.g = 0x98 / 255.0f;
                clr.b = 0xe1 / 255.0f;
                clr.a = 1;
            }
            else if (e == EGUICOLOR.text_purple)
            {
                // text_purple works out to about (0.604, 0.192, 0.886).
                clr.r = 0x9a / 255.0f;
                clr.g = 0x31 / 255.0f;
                clr.b = 0xe2 / 255.0f;
                clr.a = 1;
            }
            else if (e == EGUICOLOR.pic_white)
            {
                // pic_white is opaque full white.
                clr.r = 1f;
                clr.g = 1f;
                clr.b = 1f;
                clr.a = 1;
            }
            else if (e == EGUICOLOR.pic_green)
            {
                // pic_green is pure opaque green.
                clr.r = 0x00 / 255.0f;
                clr.g = 0xff / 255.0f;
                clr.b = 0x00 / 255.0f;
                clr.a = 1;
            }
            else if (e == EGUICOLOR.pic_blue)
            {
                // pic_blue works out to about (0, 0.588, 1).
                clr.r = 0x00 / 255.0f;
                clr.g = 0x96 / 255.0f;
                clr.b = 0xff / 255.0f;
                clr.a = 1;
            }
            else if (e == EGUICOLOR.pic_purple)
            {
                // pic_purple works out to about (1, 0.196, 1).
                clr.r = 0xff / 255.0f;
                clr.g = 0x32 / 255.0f;
                clr.b = 0xff / 255.0f;
                clr.a = 1;
            }
            else if (e == EGUICOLOR.text_black)
            {
                // text_black is opaque black.
                clr.r = 0x00 / 255.0f;
                clr.g = 0x00 / 255.0f;
                clr.b = 0x00 / 255.0f;
                clr.a = 1;
            }
           
            return clr;
        }
		//-----------------------------------------
		//
		// misc function
		//
		//------------------------------------------
        public static GameObject MakeCard(RoleData rd, GameObject go, bool show_force = true)
        {
            // Builds the large white card for a player's role: name, career frame, suit, portrait,
            // attributes, an optional force value, stars and a hidden select mask.
            AssetRef assetRef;
            ESuit suit = (ESuit)rd.cardInfoData.suits;
            string whiteCardPath = string.Empty;
            int quality = rd.cardListData.quality;
            whiteCardPath = prefab_WhiteCardPath;
            
            assetRef = IResFact.Inst().LoadAssetImmediately(whiteCardPath, true);
            assetRef.AddRef();
            // Placed at z -7 under go at unit scale.
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = go.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, -7);
            itemGo.transform.localScale = Vector3.one;

            // The card's layer is matched to go's so that the cameras rendering go also render the
            // card.
            GameObjectExtension.SetLayerRecursively(itemGo, go.layer);

            string grade = rd.cardListData.grade > 0 ? rd.cardListData.grade.ToString() : string.Empty;
            string gradeSurfix = " + ";
            if (rd.cardListData.grade <= 0)
                gradeSurfix = string.Empty;

            //title
            UILabel nameLabel = itemGo.transform.FindChild("title/army_name").gameObject.GetComponent<UILabel>();
            nameLabel.text = MLangMgr.Inst().GetText(rd.roleHeroInfo.role_name);
            // The name colour follows the owned card's quality.
            nameLabel.color = Formula_cs.GetRoleNameColor(rd.cardListData.quality);
            EquipUnderHandler unixHandler = (itemGo.GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler);
            if (null != unixHandler)
            {
                // The hero's soldier career chooses the frame state, when the prefab carries
                // EquipUnderHandler.
                unixHandler.SetState(rd.roleHeroInfo.soldiers_career);
            }
            //suit&suit_num
            itemGo.transform.FindChild("suitnum/suit_icon_Up").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(((int)suit));
            // The suit cast to ESuit and back to int gives the same id that CardUtils maps to a
            // sprite.
            itemGo.transform.FindChild("suitnum/level_Num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(rd.cardInfoData.number);
            //icon
            UITextureWrap icon = itemGo.transform.FindChild("Card/Portrait").gameObject.GetComponent<UITextureWrap>();
            // The portrait is loaded without the async path.
            icon.isAsyncLoad = false;
            // The portrait path is the fixed folder plus icon_name and the _L suffix.
            icon.textureFileName = ("UI/Textures/Potrait/" + (rd.roleHeroInfo.icon_name + "_L"));

            (itemGo.transform.Find("Card").GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono).SetInfo(rd.cardListData.level, rd.cardListData.star, rd.cardListData.quality, rd.cardListData.member_num, rd.cardListData.grade);

            //ui fight text
            if (show_force)
                itemGo.transform.FindChild("title/fight_text").gameObject.GetComponent<UILabel>().text = Formula_cs.GetPlayerRoleDataForce(rd, true, true, false).ToString();
            else
                itemGo.transform.FindChild("title/fight_text").gameObject.GetComponent<UILabel>().text = string.Empty;

            // Level is the owned card's level.
            itemGo.transform.FindChild("title/level_Num").gameObject.GetComponent<UILabel>().text = rd.cardListData.level.ToString();

            // Status always starts blank.
            itemGo.transform.FindChild("title/status").gameObject.GetComponent<UILabel>().text = string.Empty;

            //stars
            int starsNum = rd.cardListData.star;
            string starStr = string.Empty;
            UnityEngine.Transform starTran = null;
            // Same star hiding as MakeHeroCard, but under "Card/", and stars the prefab lacks are
            // skipped.
            for (int i = 0; i < (5 - starsNum); i++)
            {
                starStr = (5 - i).ToString();
                starTran = itemGo.transform.FindChild("Card/star" + starStr);
                if (null != starTran)
                {
                    starTran.gameObject.SetActive(false);
                }
            }

            //fresh select mask
            GameObject selectMask = itemGo.transform.FindChild("SelectMask").gameObject;
            // Hidden so that a new card starts unselected.
            selectMask.SetActive(false);

            return itemGo;
        }

        //生成怪物敌方头像框 格子
        public static GameObject MakeSquareEnemyIcon(pve_form_info.pve_form_info_data formData, GameObject root,bool enemy = false,GameObject itemGo = null )
        {
            // Looks up the role first, so an unknown hero creates nothing.
            role_info.role_info_data rData = Formula_cs.GetRoleInfo(formData.hero_id);
            // An unknown hero returns null before anything is created.
            if (null == rData)
            {
                return null;
            }
            if (null == itemGo)
            {
                // A fresh instance is loaded only when the caller did not pass one to refill.
                AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(SQUAREENEMY, true);
                assetRef.AddRef();
                itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            }
            itemGo.transform.parent = root.transform;
            itemGo.transform.localScale = Vector3.one;
            // The icon is placed at root's origin. Enemy icons then take the suit-based sprite
            // with "_L", and others take the role icon without the suffix.
            itemGo.transform.localPosition = Vector3.zero;
            //图标显示
            (itemGo.gameObject.GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono).SetInfo(formData.level, formData.star, formData.quality, 0, formData.grade);
            (itemGo.transform.FindChild("Icon").gameObject.GetComponent("UISprite") as UISprite).spriteName = enemy? (UtilForFrame.GetEnemySoldierIconBySuit(formData.suits) + "_L"): (rData.icon_name);
            // Stars are drawn by the shared helper, as in the PVE MakeHeroCard overload.
            UtilForFrame.ShowCardStart(itemGo, formData.star);
            //add para for handler
            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
            if (btnPressHandler != null)
            {
                // The card row is used without a null check, and the four fields below are written
                // onto it.
                all_cards_info.all_cards_info_data cardInfo = Formula_cs.GetAllCardsInfoById(formData.card_id);
                cardInfo.level = formData.level;
                cardInfo.star = 1;
                cardInfo.quality = formData.quality;
                cardInfo.grade = formData.grade;
                PressParaHeroCard para = new PressParaHeroCard();
                para._data = cardInfo;
                btnPressHandler.SetPara(para);
                para.showitemid = cardInfo.card_id;
                // Enemy icons open the same detail frame as soldier cards.
                btnPressHandler.AttachDelePressDown(ShowItemInfoWinSoldierCard);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
            }
            return itemGo;
        }
        //生成小兵敌方头像框 格子
        public static GameObject MakeSoldierSquareIcon(pve_form_info.pve_form_info_data formData, GameObject root, bool enemy = false,GameObject itemGo = null)
        {
            return itemGo;
            
        }


		public static GameObject MakeSoldierCard(SoldierCardData data, GameObject root)
		{
			// Loads the soldier card prefab by literal path rather than through a constant.
			AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/Soldier_Card.prefab", true);
			assetRef.AddRef();
			GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			// Only the parent is set. Assigning transform.parent keeps the world pose, so this
			// card's position and scale are not reset to root's. The rune and item cards below do
			// the same.
			itemGo.transform.parent = root.transform; 

			// army_name
			itemGo.transform.FindChild("army_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(
			    Formula_cs.GetRoleInfo(data.id).role_name);
			// fight_text shows the soldier count on this card.
			itemGo.transform.FindChild("fight_text").gameObject.GetComponent<UILabel>().text = data.num.ToString();
			// icon
            Logger.LogMsg("Soldier ID : " + data.id.ToString());
            (itemGo.transform.FindChild("Portrait").gameObject.GetComponent("UITextureWrap") as UITextureWrap).textureFileName = UtilForFrame.GetSoldierHeadIconByIconName(Formula_cs.GetRoleInfo(data.id).icon_name);
			
			return itemGo;
		}
        /// <summary>
        /// Builds or refills a soldier square: count, icon, attribute frames and the soldier popup.
        /// </summary>
        public static GameObject MakeSoldierCard(all_cards_info.all_cards_info_data data,int num, GameObject root, bool isEnemy = false, bool createNewOne = true)
        {
            GameObject go = null;
            // With createNewOne false, root itself is filled as the soldier card.
            go = root;
            if (createNewOne)
            {
                AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(SOLDIER_CARD, true);
                assetRef.AddRef();
                go = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.parent = root.transform;
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = new Vector3(1, 1, 1);
            }
            //num
            if (null != go.transform.FindChild("Label"))
            {
                // The count always shows, "x0" included.
                go.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "x" + num.ToString();
            }
            //icon
            if (null != go.transform.FindChild("Icon"))
            {
                (go.transform.FindChild("Icon").gameObject.GetComponent("UISprite") as UISprite).spriteName = isEnemy?UtilForFrame.GetEnemySoldierIconBySuit(data.suits) : (Formula_cs.GetRoleInfo(data.army_id).icon_name);
            }
            // Read early, but used only once the attribute components are set.
            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
            // The attribute component is set on the "under" child when that child exists, and on
            // the card itself when a "square" child exists. Both can apply.
            if (null != go.transform.FindChild("under"))
            {
                CardAttrAttachPicMono cardAttrCom = (go.transform.FindChild("under").GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono);
                if (null != cardAttrCom)
                {
                    cardAttrCom.SetInfo(data.level, data.star, data.quality, data.army_num, data.grade);
                }
            }
            if (null != go.transform.FindChild("square"))
            {
                //quality
                CardAttrAttachPicMono cardAttrCom = go.GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono;
                if (null != cardAttrCom)
                {
                    cardAttrCom.SetInfo(data.level, data.star, data.quality, data.army_num, data.grade);
                }
            }


            if (btnPressHandler != null)
            {
                PressParaSoldierCard para = new PressParaSoldierCard();
                para._data = data;
                // item_num carries the count to the soldier popup.
                para.item_num = num;
                btnPressHandler.SetPara(para);
                para.showitemid = data.card_id;
                btnPressHandler.AttachDelePressDown(ShowItemInfoWinSoldierCard);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
            }
            return go;
        }

		public static GameObject MakeRuneCard (int runeId,int runeNum, GameObject root){
			// Loads the rune card by literal path; like the soldier card, only its parent is set.
			AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/Rune_Card.prefab", true);
			assetRef.AddRef();
			GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			itemGo.transform.parent = root.transform; 

			string path = "UI/Textures/ItemIcon/Rune_";
			rune_info.rune_info_data data = Formula_cs.GetRuneInfo(runeId);
			string subpath = UtilForFrame.GetSuitsResName((ESuit)data.suits);// Rune tex is named with suit seriously
			// The texture path is the folder, Rune_, the suit resource name and .png.
			path += subpath + ".png";
			// rune_icon
			itemGo.transform.FindChild("Portrait").gameObject.GetComponent<UITextureWrap>().textureFileName = path;
            // fragment num
			itemGo.transform.FindChild("fight_text").gameObject.GetComponent<UILabel>().text = runeNum.ToString();
			// rune name
			itemGo.transform.FindChild("name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.name);

			return itemGo;
		}
		public static GameObject MakeItemCard (int id,int num, GameObject root)
		{
            AssetRef assetRef;
            // item_data is used without a null check, so id must be an item row.
            item_info.item_info_data item_data = Formula_cs.GetItemInfoByID(id);

            // The prefab is chosen from quality alone.
            string prefabName = string.Empty;
            // Quality 1 to 4 selects the white, green, blue or purple gacha prefab.
            if (item_data.quality == 1)
            {
                prefabName = "UI/Prefab/Icon/item_gacha_white.prefab";
            }
            else if (item_data.quality == 2)
            {
                prefabName = "UI/Prefab/Icon/item_gacha_green.prefab";
            }
            else if (item_data.quality == 3)
            {
                prefabName = "UI/Prefab/Icon/item_gacha_blue.prefab";
            }
            else if (item_data.quality == 4)
            {
                prefabName = "UI/Prefab/Icon/item_gacha_purple.prefab";
            }

            assetRef = IResFact.Inst().LoadAssetImmediately(prefabName, true);
			assetRef.AddRef();
			GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			itemGo.transform.parent = root.transform; 

			item_info.item_info_data data = Formula_cs.GetItemInfoByID(id);
			// The title shows the item's name text.
			itemGo.transform.FindChild("title/equip_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.name);

            (itemGo.transform.FindChild("Card/Portrait").gameObject.GetComponent<UISprite>()).spriteName = Path.GetFileNameWithoutExtension(data.icon);
            

			// The count is shown as a plain number with no prefix.
			itemGo.transform.FindChild("title/Number/num").gameObject.GetComponent<UILabel>().text = num.ToString();

			return itemGo;
		}
        #region 方形item卡牌
        /// <summary>
        /// 日常任务Item
        /// </summary>
		public static GameObject MakeDailyQuestItemSquareCard(int id, GameObject root)
        {
            // Builds a daily-quest reward icon from the item table.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(PROP_ITEM, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            // Scaled to a quarter and pushed to z 15 for daily quest rows, with no count and no
            // popup.
            itemGo.transform.localPosition = new Vector3(0, 0, 15);
            itemGo.transform.localScale = new Vector3(0.25f, 0.25f, 1);
			// idata is used without a null check.
			item_info.item_info_data idata = item_info.GetDataById(id);
			(itemGo.transform.FindChild("Icon").GetComponent(typeof(UISprite)) as UISprite).spriteName = Path.GetFileNameWithoutExtension(idata.icon);
            itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = string.Empty;

            return itemGo;
        }
		/// <summary>
		/// 任务Item
		/// </summary>
		public static GameObject MakeQuestItemSquareCard(int id, GameObject root)
		{
			AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(PROP_ITEM, true);
			assetRef.AddRef();
			GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
			itemGo.transform.parent = root.transform;
			itemGo.transform.localPosition = new Vector3(0, 0, 0);
			// Scaled to 0.7 for quest rows, with no count and no popup.
			itemGo.transform.localScale = new Vector3(0.7f, 0.7f, 1);
			item_info.item_info_data idata = item_info.GetDataById(id);
			(itemGo.transform.FindChild("Icon").GetComponent(typeof(UISprite)) as UISprite).spriteName = Path.GetFileNameWithoutExtension(idata.icon);
			itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = string.Empty;

			return itemGo;
		}
        /// <summary>
        /// world itemInfo item object
        /// </summary>
        public static GameObject MakeItemSquareCard(int id, int num, GameObject root, EIconSizeType size = EIconSizeType.big)
        {
            // Builds a full item square: icon, count, quality frames, an optional name and the
            // item popup.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(PROP_ITEM, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
			item_info.item_info_data idata = item_info.GetDataById(id);
			(itemGo.transform.FindChild("Icon").GetComponent(typeof(UISprite)) as UISprite).spriteName = Path.GetFileNameWithoutExtension(idata.icon);
            // Zero clears the label; any other value, negative included, prints as given.
            if (num != 0)
            {
                itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = num.ToString(); 
            }
            else
            {
                itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = string.Empty;
            }
            // around and under both follow the item's quality.
            itemGo.transform.Find("around").gameObject.GetComponent<BgUISpriteHelper>().SetQuality((EQuality)idata.quality);
            itemGo.transform.Find("under").gameObject.GetComponent<BgUISpriteHelper>().SetQuality((EQuality)idata.quality);
            // The name child is optional; prefabs without it skip the name.
            Transform tran = itemGo.transform.FindChild("name");
            if (null != tran)
            {
                tran.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(idata.name);
            }

            //add para for handler
            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
            itemInfo struct_item = new itemInfo();
            struct_item.item_id = id;
            struct_item.num = num;
            if (btnPressHandler != null)
            {
                PressItem para = new PressItem();
                para._data = idata;
                para.item = struct_item;
                para.sTitle = MLangMgr.Inst().GetText(idata.des);
                para.showitemid = idata.id;
                btnPressHandler.SetPara(para);
                btnPressHandler.AttachDelePressDown(ShowItemInfo);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
            }

			return itemGo;
		}

        public static GameObject MakeMaterialSquare(itemInfo items, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(PROP_ITEM, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = Vector3.zero;
            itemGo.transform.localScale = Vector3.one;

            equipment_blueprint_info.equipment_blueprint_info_data meta = equipment_blueprint_info.GetDataById(items.item_id);

            // Uses the UII_SquareItem component's stored references instead of path lookups, so
            // the prefab must carry that component with icon, icon_item, label, around and under
            // assigned.
            UII_SquareItem item = itemGo.GetComponent<UII_SquareItem>();
            item.icon.spriteName = Path.GetFileNameWithoutExtension(meta.skill_icon);
            // The extra item marker shows only for blueprint plans.
            item.icon_item.gameObject.SetActive( EItemType.eBulePrintPlan == Formula_cs.GetItemType(items.item_id) );
            // A count of 0 shows no text.
            item.label.text = (items.num != 0 ) ? items.num.ToString() : string.Empty;

            item.around.SetQuality((EQuality)meta.quality);
            item.under.SetQuality((EQuality)meta.quality);

            //add para for handler
            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
            itemInfo struct_item = new itemInfo();
            struct_item.item_id = items.item_id;
            // type is copied as well; the other builders set only id and num.
            struct_item.type = items.type;
            struct_item.num = items.num;
            if (btnPressHandler != null)
            {
                PressMaterialItem para = new PressMaterialItem();
                para._data = meta;
                para.item = struct_item;
                // The popup title is the blueprint's description text.
                para.sTitle = MLangMgr.Inst().GetText(meta.description);
                para.showitemid = meta.id;
                btnPressHandler.SetPara(para);
                btnPressHandler.AttachDelePressDown(ShowItemInfo);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
            }

            return itemGo;
        }

        /// <summary>
        /// The same visuals through path lookups, but no press popup is attached.
        /// </summary>
        public static GameObject MakeMaterialSquare(int id, int num, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(PROP_ITEM, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            equipment_blueprint_info.equipment_blueprint_info_data data = equipment_blueprint_info.GetDataById(id);
            (itemGo.transform.FindChild("Icon").GetComponent(typeof(UISprite)) as UISprite).spriteName = Path.GetFileNameWithoutExtension(data.skill_icon);
            if (num != 0)
            {
                itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = num.ToString();
            }
            else
            {
                itemGo.transform.Find("Label").gameObject.GetComponent<UILabel>().text = string.Empty;
            }
            Transform tran = itemGo.transform.FindChild("name");
            if (null != tran)
            {
                tran.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.name);
            }

            itemGo.transform.Find("around").gameObject.GetComponent<BgUISpriteHelper>().SetQuality((EQuality)data.quality);
            itemGo.transform.Find("under").gameObject.GetComponent<BgUISpriteHelper>().SetQuality((EQuality)data.quality);

            // The Icon_Item child must exist, because it is toggled directly.
            itemGo.transform.FindChild("Icon_Item").gameObject.SetActive(EItemType.eBulePrintPlan == Formula_cs.GetItemType(id));

            return itemGo;
        }
		/// <summary>
		/// rune itemInfo item object
		/// </summary>
        public static GameObject MakeRuneSquareCard(int runeId, int num, GameObject root, bool createNewOne = true)
        {
            GameObject go = null;
            // With createNewOne false, root is filled in place and its count label is left
            // untouched.
            go = root;
            if (createNewOne)
            {
                AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(RUNE_CARD, true);
                assetRef.AddRef();
                go = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.parent = root.transform;
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = new Vector3(1, 1, 1);
                // Always "x" plus the number, "x0" included.
                go.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "x" + num.ToString();
            }

            // Rune art follows the rune's suit. The sprite is "Rune_" plus the suit resource name,
            // and the texture path is that same name under the item icon folder with ".png".
            string path = "UI/Textures/ItemIcon/Rune_";
            rune_info.rune_info_data data = Formula_cs.GetRuneInfo(runeId);
            string subpath = UtilForFrame.GetSuitsResName((ESuit)data.suits);// Rune tex is named with suit seriously
            path += subpath + ".png";
            // rune_icon
            if (null != go.transform.FindChild("Icon"))
            {
                // Square prefabs have an Icon sprite and get the sprite name.
                go.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = ("Rune_" + subpath);
            }
            if (null != go.transform.FindChild("head"))
            {
                // Prefabs with a head texture get the full texture path instead.
                go.transform.FindChild("head").gameObject.GetComponent<UITextureWrap>().textureFileName = path;
            }

            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
            if (btnPressHandler != null)
            {
                PressParaRune para = new PressParaRune();
                para._data = data;
                para.item_id = runeId;
                // The popup receives both the rune id and the count.
                para.item_num = num;
                btnPressHandler.SetPara(para);
                btnPressHandler.AttachDelePressDown(ShowItemInfoWinRuneCard);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWin);
            }
            return go;
        }
        #endregion
		/// <summary>
		/// small card for display soul.
		/// </summary>
		public static GameObject MakeCardSoul(RoleData rd, GameObject go, bool bl = false)
        {
            AssetRef assetRef;
            string path = string.Empty;
            path = prefab_SoulCardPath;
            assetRef = IResFact.Inst().LoadAssetImmediately(path, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = go.transform;
            // The prefab must carry a BtnMonoHandler; its event id is set to eNone.
            BtnMonoHandler btnHandler = itemGo.GetComponent("BtnMonoHandler") as BtnMonoHandler;
            btnHandler.eventID = GUIFrameEventID.eNone;

            //set name
            itemGo.transform.FindChild("title/army_name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(rd.roleHeroInfo.role_name);
            //set suit，等级
            int suit = rd.cardInfoData.suits;
            itemGo.transform.FindChild("suitnum/suit_icon_Up").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(suit);
            itemGo.transform.FindChild("suitnum/level_Num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(rd.cardInfoData.number);

            // The portrait comes from the texture folder, loaded by name.
            itemGo.transform.FindChild("Card/Portrait").gameObject.GetComponent<UITextureWrap>().textureFileName = ("UI/Textures/Potrait/" + (rd.roleHeroInfo.icon_name + "_L"));

            // has_card 1 shows the select mask with its text and the plain soul count. Other
            // values show has / needed with a progress bar, so 3 of 10 fills 0.3.
            if (rd.cardListData.has_card == 1)
            {
                itemGo.transform.FindChild("SelectMask").gameObject.SetActive(true);

                itemGo.transform.FindChild("SelectMask/select_text").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextByAlias("card_has_card");
                int soulnum = rd.cardListData.soul_num;
                itemGo.transform.FindChild("title/soul_num").gameObject.GetComponent<UILabel>().text = soulnum.ToString();
            }
            else
            {
                //设置灵魂数量         
                int has_num = rd.cardListData.soul_num;
                int all_num = Formula_cs.SoulNeedForCall(rd.cardListData.card_id);
                UILabel soulNum = itemGo.transform.FindChild("title/soul_num").gameObject.GetComponent<UILabel>();
                // For example, 3 owned of 10 needed reads "3 / 10".
                soulNum.text = has_num.ToString() + " / " + all_num.ToString();
                //设置灵魂进度条
                UISlider slider = itemGo.transform.FindChild("progress_bar").gameObject.GetComponent<UISlider>();
                slider.value = has_num / (float)all_num;
                // bl keeps the bar but shows only has_num, without the needed total.
                if (bl)
                {
                    soulNum.text = has_num.ToString();
                }
            }
            itemGo.transform.FindChild("ButtonMinus").gameObject.SetActive(false);
            itemGo.transform.FindChild("ButtonPlus").gameObject.SetActive(false);
            // The plus and minus buttons and the select count are switched off, so the card is
            // display-only.
            itemGo.transform.FindChild("title/select_num").gameObject.GetComponent<UILabel>().enabled = false;


            GameObject under = itemGo.transform.FindChild("card_under").gameObject;
            // The card_under child is hidden on every soul card built here.
            under.SetActive(false);


            return itemGo;
        }
		/// <summary>
		/// 任务主界面任务，一个
		/// </summary>
		public static void MakeQuest(MissionData data, GameObject root)
        {
            // root must carry UIButtonScale; its tweenTarget is repointed below.
            UIButtonScale bs = root.transform.GetComponent<UIButtonScale>();
			root.transform.Find("GameObject/name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.data.task_name);
			root.transform.Find("GameObject/content").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.data.task_obj);
			root.transform.Find("GameObject/depict").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.data.task_desc);
            // The icon texture is the NPC folder plus the row's icon name.
            SetCompValue("GameObject/Icon", "UI/Textures/NPC/" + data.data.icon, root, "UITextureWrap");

			bool done = data.done;
			// need_count 1 measures progress against obj_num; any other value measures against
			// obj_length. The label clamps progress to 0..target. The bar only gets a floor of
			// 0.001, so it never reads fully empty.
			if (data.data.need_count == 1)
			{
				// For example, done 12 of obj_num 10 shows 10/10, and done -1 shows 0/10.
				root.transform.Find("GameObject/progress").gameObject.GetComponent<UILabel>().text = Mathf.Min(Mathf.Max(0, data.mission.done),data.data.obj_num).ToString() + "/" + data.data.obj_num.ToString();
                root.transform.Find("GameObject/Progress Bar").gameObject.GetComponent<UISlider>().value = Mathf.Max(0.001f, data.mission.done / (float)data.data.obj_num);
			}
			else
			{
				root.transform.Find("GameObject/progress").gameObject.GetComponent<UILabel>().text = Mathf.Min(Mathf.Max(0, data.mission.done), data.data.obj_length).ToString() + "/" + data.data.obj_length.ToString();
                // obj_length 20 with 5 done gives 0.25; 0 done gives the 0.001 floor.
                root.transform.Find("GameObject/Progress Bar").gameObject.GetComponent<UISlider>().value = Mathf.Max(0.001f, data.mission.done / (float)data.data.obj_length);
			}
			// The press-scale tween follows whichever button is left visible. When GoTo is shown,
			// the tween target is left as it was.
			if (done)
			{
				root.transform.Find("GameObject/GoTo").gameObject.SetActive(false);
				root.transform.Find("GameObject/lockbutton").gameObject.SetActive(false);
				root.transform.Find("GameObject/getgift").gameObject.SetActive(true);
                bs.tweenTarget = root.transform.Find("GameObject/getgift");
			}
			else {
				bool goto_ = false;
                // Formula_cs decides whether the mission has a GoTo destination.
                goto_ = Formula_cs.ShowMissionGoTo(data.data);
				if (goto_)
				{
					root.transform.Find("GameObject/lockbutton").gameObject.SetActive(false);
					root.transform.Find("GameObject/GoTo").gameObject.SetActive(true);
					// GoTo carries the mission id as its event message.
					root.transform.Find("GameObject/GoTo").gameObject.GetComponent<BtnMonoHandler>().EventMsg = data.mission.id.ToString();
				}
				else
				{
					root.transform.Find("GameObject/GoTo").gameObject.SetActive(false);
					root.transform.Find("GameObject/lockbutton").gameObject.SetActive(true);
                    bs.tweenTarget = root.transform.Find("GameObject/lockbutton");
				}
				root.transform.Find("GameObject/getgift").gameObject.SetActive(false);
			}
            // Only the first reward slot is drawn on a quest row.
            int id = data.data.id1;
            // Reward id 0 means there is no first reward: the x and count labels are blanked and
            // no icon is drawn.
            if (id != 0)
            {
                // Small size gives each kind its small prefab, or the daily-quest icon for items.
                DrawSmallWidgetByID(id, root.transform.Find("GameObject/giftRoot1").gameObject, EIconSizeType.small);
                root.transform.Find("GameObject/num1").gameObject.GetComponent<UILabel>().text = data.data.num1.ToString();
            }
            else
            {
                root.transform.Find("GameObject/x1").gameObject.GetComponent<UILabel>().text = string.Empty;
                root.transform.Find("GameObject/num1").gameObject.GetComponent<UILabel>().text = string.Empty;
            }
        }
		/// <summary>
		/// 日常任务主界面任务，一个
		/// </summary>
		public static void MakeDailyQuest(DailyMissionData data, GameObject root)
        {
            UIButtonScale bs = root.transform.GetComponent<UIButtonScale>();
            root.transform.Find("GameObject/name").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(data.data.task_name);
            // The objective text is filled with obj_num as its only argument.
            root.transform.Find("GameObject/content").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(data.data.task_obj,new string[] { data.data.obj_num.ToString() });
			// The finished check comes from Formula_cs, not from the progress numbers shown here.
			bool done =Formula_cs.DailyMissionDone(data);
            if (done)
            {
                root.transform.Find("GameObject/GoTo").gameObject.SetActive(false);
                root.transform.Find("GameObject/lockbutton").gameObject.SetActive(false);
                // A finished daily quest always reads full, whatever the recorded progress is.
                root.transform.Find("GameObject/progress").gameObject.GetComponent<UILabel>().text = data.data.obj_num.ToString() + "/" + data.data.obj_num.ToString();
                    
                root.transform.Find("GameObject/getgift").gameObject.SetActive(true);
                bs.tweenTarget = root.transform.Find("GameObject/getgift");
            }
            else
            {
                // goto_ui 0 means there is no destination, so the locked button shows instead of
                // GoTo. Otherwise GoTo carries goto_ui as its event message.
                if (data.data.goto_ui != 0)
                {
                    GameObject bt = root.transform.Find("GameObject/GoTo").gameObject;
                    bt.SetActive(true);
                    root.transform.Find("GameObject/lockbutton").gameObject.SetActive(false);
                    // The button's event message is the destination id as text.
                    bt.GetComponent<BtnMonoHandler>().EventMsg = data.data.goto_ui.ToString();
                }
                else
                {
                    root.transform.Find("GameObject/GoTo").gameObject.SetActive(false);
                    root.transform.Find("GameObject/lockbutton").gameObject.SetActive(true);
                    bs.tweenTarget = root.transform.Find("GameObject/lockbutton");
                }

                // min runs before max, so 15 done of 10 gives 10/10 and -3 gives 0/10.
                root.transform.Find("GameObject/progress").gameObject.GetComponent<UILabel>().text = Mathf.Max(0, Mathf.Min(data.mission.done,data.data.obj_num)).ToString() + "/" + data.data.obj_num.ToString();
                
                root.transform.Find("GameObject/getgift").gameObject.SetActive(false);
                UISlider slider = root.transform.Find("GameObject/Progress Bar").GetComponent<UISlider>();
                // The bar uses the raw done count, so it can pass 1 where the label stops at the
                // target.
                UpDateSprite(slider, data.data.obj_num, data.mission.done);

            }

			//item1
			int id = data.data.id1;
			// Reward id 0 in a slot blanks that slot's labels and draws no icon. Slots 1 and 2 are
			// handled the same way.
			if(id != 0)
			{
                DrawSmallWidgetByID(id, root.transform.Find("GameObject/root1").gameObject,EIconSizeType.small);
                root.transform.Find("GameObject/num1").gameObject.GetComponent<UILabel>().text = data.data.num1.ToString();
			}
			else
            {
                root.transform.Find("GameObject/x1").gameObject.GetComponent<UILabel>().text = string.Empty;
                root.transform.Find("GameObject/num1").gameObject.GetComponent<UILabel>().text = string.Empty;
			}
            //item2
            id = data.data.id2;
            if (id != 0)
            {
                // The second slot uses root2, num2 and x2.
                DrawSmallWidgetByID(id, root.transform.Find("GameObject/root2").gameObject,EIconSizeType.small);
                root.transform.Find("GameObject/num2").gameObject.GetComponent<UILabel>().text = data.data.num2.ToString();
            }
            else
            {
                root.transform.Find("GameObject/x2").gameObject.GetComponent<UILabel>().text = string.Empty;
                root.transform.Find("GameObject/num2").gameObject.GetComponent<UILabel>().text = string.Empty;
            }

            //任务Id为30（扫荡任务），则改变数值
            if (data.data.id == 30)
            {
                // This runs after the reward slots are filled, so it replaces the configured num1
                // with the current progress.
                root.transform.Find("GameObject/num1").gameObject.GetComponent<UILabel>().text = data.mission.done.ToString();
            }
            // For obj_type 31 and 58 with no progress yet, the bar is hidden and the progress text
            // becomes text 70236, filled with the buy data's MonthHasDay or WeekHasDay. These
            // checks run last, so they overwrite the generic progress text set above.
            if (data.data.obj_type == 31 && data.mission.done == 0)
            {
                root.transform.Find("GameObject/Progress Bar").gameObject.SetActive(false);
                // The only argument is the month count from the user's buy data.
                root.transform.Find("GameObject/progress").gameObject.GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetTextById(70236, new string[] { Welvavex.Logic.UData.UserBuyData.GetInstance().MonthHasDay.ToString() });

            }
            if (data.data.obj_type == 58 && data.mission.done == 0)
            {
                root.transform.Find("GameObject/Progress Bar").gameObject.SetActive(false);
                // The weekly case uses WeekHasDay with the same text id.
                root.transform.Find("GameObject/progress").gameObject.GetComponent<UILabel>().text = ZensaRix.MLan.MLangMgr.Inst().GetTextById(70236, new string[] { Welvavex.Logic.UData.UserBuyData.GetInstance().WeekHasDay.ToString() });
            }
        }

        private static void UpDateSprite(UISlider slider,int MaxValue,int currValue)
        {
            // A ratio of exactly zero becomes 0.001 so the bar never reads empty. Otherwise the
            // plain ratio is used: 3 of 10 gives 0.3. No upper clamp is applied here.
            float value = System.Convert.ToSingle(currValue) / System.Convert.ToSingle(MaxValue);
            value = value == 0 ? 0.001f : value;
            slider.value = value;
        }

        private static string GetIconNameBySize(string name,EIconSizeType size)
        {
            string res = string.Empty;
            // The card suffix in small size gives "UI/Prefab/Icon/Small_Card.prefab". In big size
            // it gives "UI/Prefab/Icon/SquareCard.prefab", the same path as HERO_CARD.
            if (size == EIconSizeType.small)
            {
                // Small size with the gold suffix gives UI/Prefab/Icon/Small_Gold.prefab.
                res = PATH_PREFIX + SMALL_PREFIX + name;
            }
            else
            {
                res = PATH_PREFIX + SQUARE_PREFIX + name;
            }
            return res;
        }

        //make small tex card for icon image
        public static void DrawSmallTex(int id, UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            // The type checks are independent but the types are distinct, so at most one branch
            // runs. Card types other than 1 to 3, and id types not listed, leave the texture
            // unchanged.
            EIDType t = Formula_cs.GetIdType(id);
            if (t == EIDType.eIDTypeCard)
            {
                // The card row is used without a null check.
                all_cards_info.all_cards_info_data d1 = Formula_cs.GetAllCardsInfoById(id);
                int card_type = d1.card_type;
                if (card_type == 1)
                {
                    MakeSmallTexCard(d1, tex, size);
                }
                if (card_type == 2)
                {
                    MakeSmallTexSoul(d1, tex, size);
                }
                if (card_type == 3)
                {
                    MakeSmallTexSoldier(d1, tex, size);
                }
            }
            if (t == EIDType.eIDTypeEquipment)
            {
                itemInfo item = new itemInfo();
                // Only item_id is set; the count keeps its default.
                item.item_id = id;

                MakeSmallTexEquipment(item, tex, size);
            }
            if (t == EIDType.eIDTypeRune)
            {
                // Rune textures follow the suit name.
                MakeSmallTexSuit(id, tex, size);

            }
            if (t == EIDType.eResIDTypeGold)
            {
                // The currency branches set fixed portrait textures.
                MakeSmallTexGold(tex, size);
            }
            if (t == EIDType.eResIDTypeGem)
            {
                MakeSmallTexGem(tex, size);
            }
            if (t == EIDType.eResIDTypePower)
            {
                MakeSmallTexPower(tex, size);
            }
            if (t == EIDType.eResIDTypeExp)
            {
                MakeSmallTexExp(tex, size);
            }
        }

        //make small tex card for widget
        public static GameObject DrawSmallWidgetByID(int id, GameObject root,EIconSizeType size = EIconSizeType.small)
        {
            // The id type comes from the id alone, so callers pass only the id.
            EIDType type = Formula_cs.GetIdType(id);
            if (type == EIDType.eIDTypeCard)
            {
                all_cards_info.all_cards_info_data cardData = Formula_cs.GetAllCardsInfoById(id);
                int card_type = cardData.card_type;
                if (card_type == 1)
                {
                    return MakeSmallWidgetCard(cardData, root,size);
                }
                else if (card_type == 2)
                {
                    return MakeSmallWidgetSoul(cardData, root, size);
                }
                else if (card_type == 3)
                {
                    return MakeSmallWidgetSoldier(cardData, root, size);
                }
            }
            else if (type == EIDType.eResIDPeopCard)
            {
                // People cards go to PeopCard, which uses the QUICKFIGHT prefab.
                return  PeopCard(id, root,size);
            }
            else if (type == EIDType.eIDTypeEquipment)
            {
                // Only item_id is set for equipment.
                return MakeSmallWidgetEquipment(new itemInfo { item_id = id }, root, size);
            }
            else if (type == EIDType.eIDTypeRune)
            {
                return MakeSmallWidgetSuit(id, root, size);
            }
            else if (type == EIDType.eResIDTypeGold)
            {
                return MakeSmallWidgetGold(root, size);
            }
            else if (type == EIDType.eResIDTypeGem)
            {
                return MakeSmallWidgetDiamond(root, size);
            }
            else if (type == EIDType.eResIDTypePower)
            {
                return MakeSmallWidgetPower(root, size);
            }
            else if (type == EIDType.eResIDTypeExp)
            {
                return MakeSmallWidgetExp(root, size);
            }
            else if (type == EIDType.eIDTypeItem)
            {
                // Items do not use the size prefab scheme. Small uses the daily-quest icon (scale
                // 0.25, z 15) and big uses the quest icon (scale 0.7).
                if (size == EIconSizeType.small)
                {
                    return MakeDailyQuestItemSquareCard(id, root);
                }
                else
                {
                    return MakeQuestItemSquareCard(id, root);
                }
            }
            // Unhandled id types and card types return null.
            return null;
        }
        //star num for quest
        public static void ShowStar(GameObject starGo, int stars_count)
        {
            // There are always three stars: a count above 3 shows all of them, and 0 or less shows
            // none.
            for (int i = 1; i <= 3; i++)
            {
                // star1 to star3 must all exist under starGo.
                GameObject child_star = starGo.transform.FindChild("star" + i).gameObject;
                if (i <= stars_count)
                {
                    child_star.SetActive(true);
                }
                else
                {
                    child_star.SetActive(false);
                }
            }
        }

        public static void MakeSmallTexCard(all_cards_info.all_cards_info_data data, UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            // The portrait path does not depend on size.
            tex.textureFileName = "UI/Textures/Potrait/" + Formula_cs.GetRoleInfo(data.hero_id).icon_name + "_L";
        }

        public static GameObject MakeSmallWidgetCard(all_cards_info.all_cards_info_data data, GameObject root,EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize(SURFIX_CARD, size), true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            //suit
            itemGo.transform.Find("suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(data.suits);
            //suit_num
            itemGo.transform.Find("suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(data.num);
            //icon
            (itemGo.transform.FindChild("Icon").GetComponent(typeof(UISprite)) as UISprite).spriteName = (Formula_cs.GetRoleInfo(data.hero_id).icon_name + "_L");
            // No count or popup is set.
            return itemGo;
        }

        public static GameObject MakeSmallWidgetDiamond(GameObject root,EIconSizeType size = EIconSizeType.small)
        {
            // Only the prefab is placed; no count or popup is set.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize(SURFIX_DIAMOND, size), true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            return itemGo;
        }

        public static void MakeSmallTexEquipment(itemInfo item, UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            equipment_info.equipment_info_data egd = equipment_info.GetDataById(item.item_id);
            // Equipment does not use the texture. It turns on the sibling Gift_icon_Equip sprite
            // and hides Gift_icon instead.
            tex.transform.parent.FindChild("Gift_icon_Equip").gameObject.SetActive(true);
            tex.transform.parent.FindChild("Gift_icon").gameObject.SetActive(false);
            // The sprite name is skill_icon as stored, without stripping an extension, unlike
            // MakeSmallWidgetEquipment.
            tex.transform.parent.FindChild("Gift_icon_Equip").GetComponent<UISprite>().spriteName = egd.skill_icon;
        }
        public static GameObject MakeSmallWidgetEquipment(itemInfo item, GameObject root, EIconSizeType size = EIconSizeType.small)
        {
			AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize(SURFIX_EQUIPMENT, size), true);
			assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            // The equipment row is used without a null check.
            equipment_info.equipment_info_data egd = equipment_info.GetDataById(item.item_id);
            (itemGo.transform.FindChild("Icon").GetComponent(typeof(UISprite)) as UISprite).spriteName = Path.GetFileNameWithoutExtension(egd.skill_icon);
            return itemGo;
        }
        public static GameObject MakeSmallWidgetExp(GameObject root,EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize(SURFIX_EXP, size), true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            return itemGo;
        }

		public static void MakeSmallTexGold(UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
		{
			// A fixed texture path; size does not change it.
			tex.textureFileName = "UI/Textures/Potrait/gold"; 

		}

		public static void MakeSmallTexGem(UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
		{
			// A fixed gem texture.
			tex.textureFileName = "UI/Textures/Potrait/gem"; 
		}
		public static void MakeSmallTexExp(UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
		{
			// A fixed experience texture.
			tex.textureFileName = "UI/Textures/Potrait/exp"; 
		}
		public static void MakeSmallTexPower(UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
		{
			// A fixed power texture.
			tex.textureFileName = "UI/Textures/Potrait/power";
		}

        public static GameObject MakeSmallWidgetGold(GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            // Only the gold prefab is placed.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize(SURFIX_GOLD, size), true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            return itemGo;
        }

        public static GameObject MakeSmallWidgetPower(GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            // Only the power prefab is placed.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize(SURFIX_POWER, size), true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            return itemGo;
        }

        public static void MakeSmallTexSoldier(all_cards_info.all_cards_info_data data, UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            // Soldier icons use the army's role, not hero_id.
            tex.textureFileName = UtilForFrame.GetSoldierHeadIconByIconName(Formula_cs.GetRoleInfo(data.army_id).icon_name);
        }

        public static GameObject MakeSmallWidgetSoldier(all_cards_info.all_cards_info_data data, GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize(SURFIX_SOLDIER, size), true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            (itemGo.transform.FindChild("Icon").gameObject.GetComponent("UISprite") as UISprite).spriteName = Formula_cs.GetRoleInfo(data.army_id).icon_name;
            return itemGo;
        }

        public static void MakeSmallTexSoul(all_cards_info.all_cards_info_data data, UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            // Souls use the hero's large head icon.
            tex.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(Formula_cs.GetRoleInfo(data.hero_id).icon_name, UtilForFrame.EHeadIconSize.eLarge);
        }

        public static GameObject MakeSmallWidgetSoul(all_cards_info.all_cards_info_data data, GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize(SURFIX_SOUL, size), true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);

            (itemGo.transform.FindChild("head").GetComponent(typeof(UISprite)) as UISprite).spriteName = (Formula_cs.GetRoleInfo(data.hero_id).icon_name+"_L");
            // Soul widgets show the card number and suit as well.
            itemGo.transform.Find("suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(data.num);
            itemGo.transform.Find("suit").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(data.suits);

            return itemGo;
        }

        public static void MakeSmallTexSuit(int id, UITextureWrap tex, EIconSizeType size = EIconSizeType.small)
        {
            string path = "UI/Textures/ItemIcon/Rune_";
            rune_info.rune_info_data data = Formula_cs.GetRuneInfo(id);
            string subpath = UtilForFrame.GetSuitsResName((ESuit)data.suits);
            path += subpath + ".png";
            // The path is Rune_ plus the suit name plus .png under the item icon folder.
            tex.textureFileName = path;
        }

        // Rune tex is still named with suit in capital seriously
        public static GameObject MakeSmallWidgetSuit(int id, GameObject root, EIconSizeType size = EIconSizeType.small)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(GetIconNameBySize(SURFIX_SUIT, size), true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
            rune_info.rune_info_data data = Formula_cs.GetRuneInfo(id);
            // The widget sprite name is Rune_ plus the suit name, with no extension.
            string subpath = UtilForFrame.GetSuitsResName((ESuit)data.suits);

            (itemGo.transform.FindChild("Icon").GetComponent(typeof(UISprite)) as UISprite).spriteName = ("Rune_" + subpath);
            return itemGo;
        }

        //强引导
        //右边引导手，如果目标gameObject变了，topleft会错误
        public static GameObject ShowHand(string name, Transform _tran,bool right = true)
        {
            // The hands frame is activated before it is fetched and checked.
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eHandsFrame);
            HandsFrame handsFrame = (HandsFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eHandsFrame);
            if (handsFrame == null)
            {
                Logger.LogMsg("handsframe == null");
                return null;
            }
            // A null target only logs; the hand frame stays active with whatever target it already
            // had.
            if (null != _tran)
            {
                // The hand follows the target transform's object.
                handsFrame.targetGo = _tran.gameObject;
            }
            else
            {
                Logger.LogWarning("error! ShowHand failed! _tran==null");
            }

            // Returns the frame's root, not the target.
            return handsFrame.GetRoot();
        }

        //强引导
        public static GameObject ShowHand(Vector3 worldPosInUI)
        {
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eHandsFrame);
            // No null check here, unlike the overload above.
            HandsFrame handsFrame = (HandsFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eHandsFrame);
            // Clearing targetGo makes the frame use the fixed position instead of following an
            // object.
            handsFrame.targetGo = null;
            // The position is in UI world space.
            handsFrame.targetPos = worldPosInUI;

            return handsFrame.GetRoot();
        }

        //强引导
        public static Vector3 Change3DPosUIPos(Camera _camera, Vector3 v)
        {
            Vector3 temp = Vector3.zero;
            temp = v;
            // Projects the point through the given camera into screen space and drops the depth.
            // The default UI camera then maps the screen point back into its world space.
            temp = _camera.WorldToScreenPoint(v);
            temp = new Vector3(temp.x, temp.y, 0);
            temp = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera().ScreenToWorldPoint(temp);
            // The returned point lies in the default UI camera's world space.
            return temp;
        }

        //强引导
        //右边引导手(world位置转UI位置)
        public static GameObject GuideHandPos(string _name, Transform _tran_3D, Camera _camera, Transform _tran_ui)
        {
            //右边引导手(world位置转UI位置)
            if (GameObject.Find(_name) == null)
            {
                // Returns null without showing a hand when the named object, the camera or the
                // default UI camera is missing.
                return null;
            }
            if (null == _camera)
            {
                return null;
            }
            // The object is found a second time; the first Find only tested that it exists.
            Vector3 g = GameObject.Find(_name).transform.position;
            g = _camera.WorldToScreenPoint(g);
            g = new Vector3(g.x, g.y, 0);
            if (null == GUIFrameMgrFactory.GetInstance().GetDefaultUICamera())
            {
                return null;
            }
            g = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera().ScreenToWorldPoint(g);
            return ShowHand(g);
        }

        //强引导
        //右边引导手(world位置转UI位置)
        //参考 GuideHandPos
        public static GameObject GuideHandPos(GameObject go, Camera _camera)
        {
            //右边引导手(world位置转UI位置)

            Vector3 g = go.transform.position;
            // This overload has no null checks, so go, _camera and the default UI camera must all
            // exist.
            g = _camera.WorldToScreenPoint(g);
            g = new Vector3(g.x, g.y, 0);
            g = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera().ScreenToWorldPoint(g);
            return ShowHand(g);
        }

        //强教学, eg: ManageList(2, "Anchor/Panel/FrameNode/RoleItemList/Role_List/Grid", 60f, 60f, -1f);  
        public static GameObject ManageList(int _index, string name, float w, float h, float z, string sRoot = "")
        {
            // _index is 1-based: ManageList(2, ...) targets the second NewbiePlaceholder found
            // under name. Every other placeholder's collider is disabled, so only the target
            // accepts input.
            NewbiePlaceholder[] plns = GameObject.Find(name).GetComponentsInChildren<NewbiePlaceholder>();
            GameObject g = null, walkable = null;
            // Walks every placeholder in discovery order.
            for(int i = 0; i < plns.Length; i++)
            {
                if (i + 1 == _index)
                {
                    walkable = plns[i].gameObject;
                    if (null != walkable && null != walkable.GetComponent<BoxCollider>())
                    {
                        walkable.GetComponent<BoxCollider>().enabled = true;
                    }
                    // A non-empty sRoot moves the target to that child. The hand, drag lock and
                    // collider then apply to the child, while the placeholder's own collider stays
                    // enabled from above.
                    if (!sRoot.Equals(string.Empty))
                    {
                        walkable = plns[i].gameObject.transform.Find(sRoot).gameObject;
                    }
                    // ShowHand activates the hands frame and points it at walkable.
                    UICommonUtil.ShowHand(string.Empty, walkable.transform);
                    // Disabling UIDragCamera stops the target from dragging the view while the
                    // hand points at it.
                    UIDragCamera scv = walkable.GetComponent<UIDragCamera>();
                    if (null != scv) scv.enabled = false;//滚动条
                    if (null != walkable.GetComponent<BoxCollider>())
                    {
                        walkable.GetComponent<BoxCollider>().enabled = true;
                    }
                    if (null != walkable.GetComponent<BtnMonoHandler>())
                    {
                        walkable.GetComponent<BtnMonoHandler>().enabled = true;
                    }
                }
                else if (null != plns[i].gameObject.GetComponent<BoxCollider>())
                {
                    // Placeholders after the target are disabled too, because the loop runs to the
                    // end.
                    plns[i].gameObject.GetComponent<BoxCollider>().enabled = false;
                }
            }
            return g;
        }

        public static void EnableManageList(string name, bool b)
        {
            // Unlike ManageList, no target is spared: every placeholder's collider is set to b.
            NewbiePlaceholder[] plns = GameObject.Find(name).GetComponentsInChildren<NewbiePlaceholder>();
            for (int i = 0; i < plns.Length; i++)
            {
                // Each placeholder must carry a BoxCollider.
                plns[i].gameObject.GetComponent<BoxCollider>().enabled = b;
            }
        }
        //设置：控制整体子物件 和内部子物件杂和加载顺序的处理
        public static void EnableManageListCollider(string name, bool b)
        {
            // Toggles every BoxCollider below name, not only those on placeholders.
            BoxCollider[] cs = GameObject.Find(name).GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < cs.Length; i++)
            {
                // Each found collider toggles itself.
                cs[i].GetComponent<BoxCollider>().enabled = b;
            }
        }

        public static string GetMoneyIconName(EMoneyType type)
        {
            string iconName = string.Empty;
            switch (type)
            {
                case EMoneyType.eGold:
                    iconName = "gold";
                    break;
                case EMoneyType.eDiamond:
                    iconName = "gem";
                    break;
                case EMoneyType.eExp:
                    iconName = "exp";
                    break;
                // Energy maps to power, which matches the MakeSmallTexPower texture.
                case EMoneyType.eEnergy:
                    iconName = "power";
                    break;
                default:
                    break;
            }
            return iconName;
        }
        public static string GetMoneyIconName(int id)
        {
            // The id type is derived from the id alone.
            EIDType type = Formula_cs.GetIdType(id);
            // Defaults to "gem" for any id that is not gold. The EMoneyType overload returns an
            // empty string instead.
            string iconName = "gem";
            switch (type)
            {
                case EIDType.eResIDTypeGold:
                    iconName = "gold";
                    break;
                case EIDType.eResIDTypeGem:
                    iconName = "gem";
                    break;
                default:
                    break;
            }
            return iconName;
        }

        public static void ShowPvpStageProductInfo(StageListData stageListData, UISlider curCapSlider, UILabel capacity, UISprite iconGold, UISprite iconDiamond,UILabel unit,bool whetherShow = true)
        {
            EMoneyType type = EMoneyType.eNone;
            int curCapacity = 0;
            // Read as a float, so the division below is not integer division.
            float maxCapacity = stageListData.stageInfoData.output_capacity;
            // curCapacity comes back as an out value.
            Formula_cs.GetPvpStageOutcome(stageListData, out curCapacity, out type);
            if (null != curCapSlider)    //更新进度条
            {
                // The fill is clamped to 0..1: 50 of 200 gives 0.25, and 250 of 200 gives 1.
                float curSliderValue = curCapacity / maxCapacity;
                if (curSliderValue > 1)
                {
                    curSliderValue = 1.0f;
                }
                if (curSliderValue < 0)
                {
                    curSliderValue = 0f;
                }
                curCapSlider.value = curSliderValue;
            }
            if (whetherShow && null != capacity)   //更新容量
            {
                // maxCapacity is a float, so it prints with default float formatting, for example
                // "50/200".
                capacity.text = string.Format("{0}/{1}", curCapacity, maxCapacity);
            }
            if (null != unit)//每小时产出
            {
                // The text takes the output period and then the output amount as its two
                // arguments.
                unit.text = MLangMgr.Inst().GetTextById(910734, new string[] { stageListData.stageInfoData.output_period.ToString(), stageListData.stageInfoData.output_num.ToString() });
            }
            if (null != iconGold)//金币ICON
            {
                // output_type 1 shows the gold icon and 2 shows the diamond icon; other values
                // hide both.
                iconGold.enabled = (1 == stageListData.stageInfoData.output_type);
            }
            if (null != iconDiamond)//钻石ICON
            {
                iconDiamond.enabled = (2 == stageListData.stageInfoData.output_type);
            }
        }


        public static void GoToGacha(GachaFrame.EWhereToGo whereToGo)
        {
            // The gacha frame is fetched before it is forwarded.
            GachaFrame frame = (GachaFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGachaFrame);
            // Set before forwarding so the frame has it when it opens.
            frame.whereToGo = whereToGo;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGachaFrame);
        }

        /// <summary>
        /// 跳转到指定的PVE关卡，超出最新进度时跳到最新的地图和关卡
        /// </summary>
        public static void GoToMapLevel(int stageId, int mapid, EStageDifficulty mapDiff = EStageDifficulty.eNormal)
        {
            // The difficulty is set before the latest map and stage are read from the same
            // factory.
            IGameMapFactory.GetInstance().SetCurMapDifficulty(mapDiff);
            // The latest map and stage are read after the difficulty has been set.
            int last_map_id = IGameMapFactory.GetInstance().GetLatestMap();
            int last_stage_id = IGameMapFactory.GetInstance().GetLatestPveStage().stageInfoData.id;
            Logger.LogMsg("Last Map Id : " + last_map_id.ToString() + "Last Stage Id : " + last_stage_id.ToString());
            // Requests beyond current progress are pulled back to the latest one: asking for stage
            // 120 when the latest is 105 opens 105. Map and stage are clamped independently of
            // each other.
            if (mapid > last_map_id)
            {
                mapid = last_map_id;
            }
            if (stageId > last_stage_id)
            {
                stageId = last_stage_id;
            }
			// Opens the map with the clamped stage and map at the requested difficulty.
			StageHome.GetInstance().ShowHome2Map_SelectedOneStage(stageId,mapid,mapDiff);

        }
		/// <summary>
		/// 传入正确的 map_id跳转到指定地图
		/// </summary>
		public static void GoToMap(int mapid = 0, EStageDifficulty mapDiff = EStageDifficulty.eNormal)
		{
			// mapid is passed through as given, and the source is always eTask.
			StageHome.GetInstance().ShowHome2Map(mapid, mapDiff, EFrom.eTask);
			
		}

        public static void GoToAdvanceHero()
        {
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCardListFrame);
            RoleListFrame frame = (RoleListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardListFrame);
            // The tab is set after forwarding, on the frame instance that was just opened.
            frame.showTabAloneIdx = RoleListFrame.ETabIDx.eMax;
            // Tab 1 is selected on the frame that was just opened.
            frame.ResetTab(1);
        }

        /// <summary>
        /// 开启一些按钮上的特效
        /// </summary>
        /// <param name="tran"></param>
        /// <param name="btn_name"></param>
        /// <param name="is_show"></param>
        public static void ShowOrHideUIBtn(Transform tran, string btn_name, bool is_show)
        {
            // btn_name must name a child of tran.
            GameObject btn_go = tran.Find(btn_name).gameObject;
            btn_go.SetActive(is_show);
        }

        #region 解锁新功能 

        /// <summary>
        /// 根据活动类型，判断解锁哪个新功能
        /// </summary>
        /// <param name="et"></param>
        /// <returns></returns>
        public static EHomeFeature GetFeatureByActivityType(EActivityType et)
        {
            // Each activity type maps to one home feature.
            EHomeFeature feature;
            switch (et)
            {
                case EActivityType.eOneWorldOneBoss:
                    feature = EHomeFeature.eWorldBoss;
                    break;

                case EActivityType.eGoldBattle:
                    feature = EHomeFeature.eGoldInstance;
                    break;

                case EActivityType.eRuneBattle:
                    feature = EHomeFeature.eRuneInstance;
                    break;

                case EActivityType.eArrivalBattle:
                    feature = EHomeFeature.eArrivalInstance;
                    break;

                case EActivityType.eSoulCardBattle:
                    feature = EHomeFeature.eSoulInstance;
                    break;

                case EActivityType.eDott:
                    feature = EHomeFeature.eDefendTower;
                    break;

                case EActivityType.eRobTreasure:
                    feature = EHomeFeature.eGoForRes;
                    break;

                // Activity types without a matching feature give eNone.
                default:
                    feature = EHomeFeature.eNone;
                    break;
            }
            return feature;
        }

        /// <summary>
        /// 弹出解锁新功能的消息提示
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string ShowFeatureUnlockMsg(feature_unlock_info.feature_unlock_info_data data)
        {
            string tranStr = string.Empty;
            // With no data, nothing is shown and an empty string is returned.
            if(null == data)
            {
                return tranStr;
            }
            // Every decision below reads only these four fields.
            int unlockType = data.unlock_type;
            int unlockLvl = data.unlock_level;
            int msg = data.msg;
            int vipLvl = data.vip_type;

            if (vipLvl == 0)//需要显示来源
            {
                if (unlockType == 1)//通关战线解锁
                {
                    // The alias text takes the unlock level as its only argument.
                    tranStr = MLangMgr.Inst().GetTextByAlias("feature_unlock_msg", new string[] { unlockLvl.ToString() });
                    MessageBox.Show(tranStr, EMsgBoxType.eTips);
                }
                else//关卡解锁
                {
                    // Here unlock_level is read as a PVE story id, and that story's map_id and
                    // pos_id fill the message.
                    int mapid = Formula_cs.GetPVEStoryById(unlockLvl).map_id;
                    // The story row is looked up twice, once for each field.
                    int stageId = Formula_cs.GetPVEStoryById(unlockLvl).pos_id;
                    tranStr = MLangMgr.Inst().GetTextById(msg, new string[] { mapid.ToString(), stageId.ToString() });
                    MessageBox.Show(tranStr, EMsgBoxType.eTips);
                }
            }
            else
            {
                //获得文本
                int userLvl = LocalUserData.GetInstance().userListData.level;
                // With a VIP requirement, the message is filled with the player's current level
                // and VIP level, not the required ones.
                int vipLvl1 = LocalUserData.GetInstance().userListData.vip;
                tranStr = MLangMgr.Inst().GetTextById(msg, new string[] { userLvl.ToString(), vipLvl1.ToString() });
                MessageBox.Show(tranStr, EMsgBoxType.eTips);
            }
            // Returns the text that was shown, or an empty string when data was null.
            return tranStr;
        }

        /// <summary>
        /// 判断新功能是否解锁，未解锁时可弹出提示
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public static bool UnlockNewFeature(EHomeFeature feature,bool show_msg = true)
        {
            bool unlock = false;
            // IsFeatureUnlock returns the table row and reports whether the feature is unlocked
            // through the out parameter.
            feature_unlock_info.feature_unlock_info_data data = Formula_cs.IsFeatureUnlock(feature, out unlock);

            // A feature missing from the table counts as locked, with or without show_msg.
            if(null == data)//没有找到配置表数据
            {
                Logger.LogWarning("error! can not find id=" + (int)feature + "in table feature_unlock_info");
                return false;
            }
            if (!unlock)//没有解锁
            {
                //弹出提示
                if (show_msg)
                {
                    // The returned text is discarded; only the message box matters here.
                    ShowFeatureUnlockMsg(data);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 提供获取该功能是否解锁的文本信息方法
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public static string GetUnlockNewFeature(EHomeFeature feature)
        {
            // Shows the unlock message box whenever the table has data, whether or not the feature
            // is already unlocked, and returns its text.
            bool unlock = false;
            feature_unlock_info.feature_unlock_info_data data =Formula_cs.IsFeatureUnlock(feature, out unlock);
            //找到对应的数据
            return ShowFeatureUnlockMsg(data);
        }
        #endregion
        public static void UpdateQuestBtn(GameObject root)
        {
            // All three widgets are looked up before the mission check, so these paths must exist
            // under root.
            UILabel percent = root.transform.Find("Anchor_RT/QuestBtn/Gift/percent").gameObject.GetComponent<UILabel>();
            UISlider progress = root.transform.Find("Anchor_RT/QuestBtn/Gift/Progress Bar").gameObject.GetComponent<UISlider>();
            UITextureWrap icon = root.transform.Find("Anchor_RT/QuestBtn/Gift/Gift_icon").gameObject.GetComponent<UITextureWrap>();

            // With no missions the three widgets are left as they were, not hidden.
            if (LocalUserData.GetInstance().missions.Count <= 0)
            {
                return;
            }

            // i tracks the position of info during the foreach.
            int i = -1;
            // The search starts from the first mission's sort_id, so only obj_type 2 missions
            // whose sort_id is no higher than that one can be chosen. Among those, the lowest
            // sort_id wins. On a tie the later mission wins, because the test is >=.
            int target_sort_id = (LocalUserData.GetInstance().missions[0].data.sort_id);
            int index = -1;
            bool find = false;

            foreach (MissionData info in LocalUserData.GetInstance().missions)
            {
                i++;
                // With sort ids 5, 3, 7, 3 where the last three are obj_type 2, the target starts
                // at 5, index 1 sets it to 3, the 7 is skipped, and index 3 wins the tie.
                if (info.data.obj_type == 2 && target_sort_id >= info.data.sort_id)
                {
                    target_sort_id = info.data.sort_id;
                    index = i;
                    find = true;
                } 
            }

            if (find)
            {
                MissionData data = LocalUserData.GetInstance().missions[index];
                // The label caps progress at the target, so 12 done of 10 reads "10/10".
                percent.text = Mathf.Min(data.data.obj_length,data.mission.done).ToString() + "/" + data.data.obj_length.ToString();
                // The bar is kept between 0.01 and 1: 3 of 10 gives 0.3, 12 of 10 gives 1, and 0
                // gives 0.01.
                progress.value = Mathf.Max(Mathf.Min(1,data.mission.done / (float)data.data.obj_length),0.01f);
                int id = data.data.id1;
                // The icon is the chosen mission's first reward, drawn as a small texture.
                DrawSmallTex(id, icon, EIconSizeType.small);
                
            }
            else
            {
                // When no mission qualifies, the percent label, bar and icon are hidden.
                if (null != percent)
                {
                    percent.gameObject.SetActive(false);
                }
                if (null != progress)
                {
                    progress.gameObject.SetActive(false);
                }
                if (null != icon)
                {
                    icon.gameObject.SetActive(false);
                }

            }
        }

        /// <summary>
        /// Puts an avatar on the "Skill_User" layer over a dark background for the given time, then
        /// moves it back to "Walkable". Overlapping calls share the static skillHeroQueue.
        /// </summary>
        public static void PlaySkillEffect(GameObject avatar,int time)
        {
            Transform skillCameraUser = null;
            GameObject go = null;
            UII_MainCamera_Battle handler = null;
            // Needs the stage's main camera root, its skill-user camera child and the battle
            // camera handler. If any of them is missing, the method logs and returns before
            // changing anything.
            if (null == (go = StageMgr.Inst().GetCurStage().GetMainCameraRootGo())
                 || null == (skillCameraUser = go.transform.FindChild("worldroot/rotationroot/positionroot/Skill_User_Camera"))
                 || null == (handler = go.GetComponent <UII_MainCamera_Battle>()))
            {
                Logger.LogWarning("PlaySkillEffect MainCamera SkillUserCamera is null!");
                return;
            }
            if (!skillCameraUser.gameObject.activeSelf)
            {
                // The skill-user camera is switched on when needed; this method never switches it
                // off.
                skillCameraUser.gameObject.SetActive(true);
            }

            // Each timer dequeues the oldest queued avatar. That is this call's avatar only when
            // every earlier effect has already finished.
            skillHeroQueue.Enqueue(avatar);
            
            GameObject darkBg = handler.darkBg;
            // Each call turns the dark background on; only the last timer turns it off.
            darkBg.SetActive(true);
            GameObjectExtension.SetLayerRecursively(avatar, LayerMask.NameToLayer("Skill_User"));
            int id = 0;
            // id is filled by Create through out and then used to start this timer.
            TimerFactory.GetInstance().Create(time, delegate
            {
                GameObject g = skillHeroQueue.Dequeue() as GameObject;
                if (null != g)
                {
                    GameObjectExtension.SetLayerRecursively(g, LayerMask.NameToLayer("Walkable"));
                }
                // The background stays dark until the last queued avatar has been restored, so
                // overlapping effects share one dark period.
                if (0 >= skillHeroQueue.Count)
                {
                    darkBg.SetActive(false);
                }

            }, out id, false, true, true);
            TimerFactory.GetInstance().Start(id);
        }

        /// <summary>
        /// 完成解锁Btn的服务器通知
        /// </summary>
        /// <param name="feature"></param>
        public static void NoticeServerFirstClickNewFeature(EHomeFeature feature)
        {
            // eNone has no first-click slot, and nothing is sent for it.
            if (feature == EHomeFeature.eNone)
            {
                return;
            }
            // Slots are indexed by the enum value minus one, so a feature with value 1 uses slot
            // 0. The flag is set locally before the server answers and is not cleared if the
            // request fails.
            LocalUserData.GetInstance().first_click_btn[(int)(feature-1)] = 1;

            //现存新解锁功能点击CBO过于混乱，先用阻塞方式
            UIUtil.BlockScreenForWaiting(true,EEvent_WaitingBlockState.eDelayCard);
            // Input stays blocked until the reply arrives. The block is lifted before the result
            // code is checked, so error replies unblock the screen too.
            CTSfeatureOpen cto = new CTSfeatureOpen();
            // The feature's enum value is sent as the id.
            cto.Id = (int)feature;
            SocketClient.ShareInstance().SendMsg(cto, delegate(SimpleJson.JsonObject jd)
            {
                STCfeatureOpen stcfo = new STCfeatureOpen();
                // The reply JSON is parsed into a typed result before anything reads it.
                stcfo.Parse(jd);
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);                

                if (stcfo.code == ErrorCode.OK)
                {
                    // Only a successful reply replaces the local first-click state with the
                    // server's list.
                    LocalUserData.GetInstance().UpdateFirstClickFeature(stcfo.Features);
                }
            });
        }

        public static void CreateGo(string sType,Transform root)
        {
            // The object is created later, in the bundle callback, under the teaching frame's
            // addroot.
            DownloadManager.Instance.LoadBundle(sType, "Teaching", OnLoadOverBundle);

        }
        private static void OnLoadOverBundle(string str, object obj)
        {
            
            // obj is the loaded bundle asset, instantiated at the origin.
            GameObject go = UnityEngine.Object.Instantiate(obj as UnityEngine.Object, Vector3.zero, Quaternion.identity) as GameObject;
            TeachMoveFrame f = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTeachMoveFrame) as TeachMoveFrame;

            // The teaching frame must have an addroot child.
            Transform t = f.GetRoot().transform.Find("addroot");
            go.transform.parent = t;
            go.transform.localPosition = new Vector3(0, 0, 0);
            // Scaled by the shared HAND_SCALE values, like the new-feature halo.
            go.transform.localScale = new Vector3(HAND_SCALE_X, HAND_SCALE_Y, 1);
            // The layer follows addroot so the same camera renders the object.
            GameObjectExtension.SetLayerRecursively(go, t.gameObject.layer);
            // The frame's current index decides which field keeps the new instance: 7
            // go_click_target, 9 go_teaching_move2 (which also gets its texture set), 10
            // go_teaching_move3, 3 go_sneak_attack. Other indexes only parent it.
            int pageIndex = f.index;

            if (7 == pageIndex)
            {
                f.go_click_target = go;
            }
            if (9 == pageIndex)
            {
                f.go_teaching_move2 = go;
                UITextureWrap tex = f.go_teaching_move2.transform.Find("FX_Teaching_move_attack002/GameObject/Texture").GetComponent<UITextureWrap>();
                if (null == tex) return;
                // On index 9, a missing Texture component returns before the title and session
                // text are set.
                tex.textureFileName = "CH_00_L";
            }
            if (10 == pageIndex)
            {
                f.go_teaching_move3 = go;
            }
            if (3 == pageIndex)
            {
                f.go_sneak_attack = go;
            }
            // title_id and content_id are read at index minus one, so index must be at least 1.
            f.title.text = MLangMgr.Inst().GetText(f.title_id[f.index - 1]);
            // The session id is the content id for the same page.
            f.SetSessionID(f.content_id[f.index - 1]);
         
        }

        /// <summary>
        /// 显示新功能出现的光环
        /// </summary>
        public static GameObject ShowNewFeatureHalo(Transform root)
        {
            string haloName = GUIDE_HALO;
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(haloName, true);
            assetRef.AddRef();
            GameObject haloObj = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            haloObj.transform.parent = root;
            // Placed at z -10 relative to root.
            haloObj.transform.localPosition = new Vector3(0, 0, -10);
            haloObj.transform.localScale = new Vector3(HAND_SCALE_X, HAND_SCALE_Y, 1);

            return haloObj;
        }

        /// <summary>
        /// 显示小助手
        /// </summary>
        public static void ShowAssistant(int langTextId,bool show_mode = false, bool high_mode = false)
        {
            // 0 and -1 are treated as no text, and nothing is shown.
            if (0 == langTextId || -1 == langTextId) return;
            AssistantPopUpFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eAssistantPopUpFrame) as AssistantPopUpFrame;
            // The text id becomes the assistant's session id.
            frame.SetSessionID(langTextId);
            if (high_mode)
            {
                frame.SetHighRes();
            }
            // show_mode opens the assistant modally and closes it on click. Otherwise it opens
            // non-modal and is brought to the front.
            if (show_mode)
            {
                frame.mClickToDeactive = true;
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eAssistantPopUpFrame);
            }
            else
            {
                frame.mClickToDeactive = false;
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eAssistantPopUpFrame);
                // Brought to the front so the non-modal assistant is not hidden by other frames.
                GUIFrameMgrFactory.GetInstance().BringToFront((int)GUIFrameID.eAssistantPopUpFrame, true);
            }
        }

        public static void ShowAssistant(ref List<int> text_list, bool show_mode = false)
        {
            // A null or empty list shows nothing. Only the first id of the list is shown.
            if (null == text_list || 0 == text_list.Count) return;
            AssistantPopUpFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eAssistantPopUpFrame) as AssistantPopUpFrame;
            // Any ids after the first are ignored.
            frame.SetSessionID(text_list[0]);
            if (show_mode)
            {
                frame.mClickToDeactive = true;
                GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eAssistantPopUpFrame);
            }
            else
            {
                frame.mClickToDeactive = false;
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eAssistantPopUpFrame);
                GUIFrameMgrFactory.GetInstance().BringToFront((int)GUIFrameID.eAssistantPopUpFrame, true);
            }
        }

        /// <summary>
        /// 关闭小助手
        /// </summary>
        public static void CloseAssistant()
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eAssistantPopUpFrame, true);
        }

        public static GameObject MakeDottStageIcon(DottEnemyData eData,GameObject root)
        {
            switch(eData.GetEnemyType())
            {
                // Each Dott enemy type has its own builder.
                case EDottEnemyType.eEnemy: return MakeDottEnemey(eData, root);
                case EDottEnemyType.eBox: return MakeDottBox(eData, root);
                case EDottEnemyType.eProvision: return MakeDottPro(eData, root);
                // An unknown enemy type asserts and returns null.
                default: Logger.Assert(false, " type not found!+" + eData.GetEnemyType().ToString());
                    break;

            }
            return null;
        }

        public static GameObject MakeDottEnemey(DottEnemyData data, GameObject root)
        {
            // data must wrap a tve_stage_info row; two Formula_cs lookups lead to the form that is
            // shown.
            pve_form_info.pve_form_info_data pveFormData = Formula_cs.GetPveFormInfoByTveForm(Formula_cs.GetTveFormShowIconByTveStage((tve_stage_info.tve_stage_info_data)data.GetData()));
            GameObject itemGo = null;
            // A form without a hero yields null.
            if (pveFormData.hero_id != 0)
            {
                itemGo = MakeHeroCard(pveFormData, root, null);
                itemGo.transform.localScale = Vector3.one;
            }
            return itemGo;
        }
        public static GameObject MakeDottBox(DottEnemyData data, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareChest.prefab", true);
            // Instantiated without position arguments.
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset) as GameObject;
            // Without a root, the instance stays unparented.
            if (null != root)
            {
                itemGo.transform.parent = root.transform;
                itemGo.transform.localPosition = Vector3.zero;
                itemGo.transform.localScale = Vector3.one;
            }
            return itemGo;

        }

        public static GameObject MakeDottPro(DottEnemyData data, GameObject root)
        {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareGrocer.prefab", true);
            // The provisions icon follows the same root rule as the chest.
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset) as GameObject;
            if (null != root)
            {
                itemGo.transform.parent = root.transform;
                itemGo.transform.localPosition = Vector3.zero;
                itemGo.transform.localScale = Vector3.one;
            }
            return itemGo;
        }

		public static void SetLabelText(UILabel label,string str)
		{
			// A null label is skipped silently.
			if(null == label){
				return;
			}
			label.text = str;
		}
		/// <summary>
		/// 这个函数有大坑，尽量不要用
		/// </summary>
		public static void EnableBtn(GameObject btnGo,bool enable)
		{
			if(null == btnGo)
			{
				Logger.Assert(false ," UICommonUtil EnableBtn btnGo is Null! ");
				return;
			}

			// The collider is toggled, and the "lock" child is shown while the button is disabled.
			BoxCollider bc = (btnGo.GetComponent(typeof(BoxCollider)) as BoxCollider);
			// A missing collider is skipped.
			if(null != bc) bc.enabled = enable;

			// btnGo needs a lock child.
			GameObject lockbutton = btnGo.transform.Find("lock").gameObject;
			if(null != lockbutton) lockbutton.SetActive(!enable);
		}

		public static void SetTexWrap(UITextureWrap texWrap,string texName)
		{
			if(null == texWrap){
				return;
			}
			texWrap.textureFileName = texName;
		}
        public static void SetSpriteName(UISprite sp,string spName)
        {
            if (null == sp)
            {
                return;
            }
            sp.spriteName = spName;
        }

		public static void ForwardGetGiftFrame(quest_activity_info.quest_activity_info_data itemKVP)
		{
			List<int> idList = new List<int>();
			List<int> numList = new List<int>();
			// Slots with id 0 or less are skipped. Ids and counts are added together, so both
			// lists stay index-aligned.
			if (itemKVP.id1 > 0)
			{
				idList.Add(itemKVP.id1);
				numList.Add(itemKVP.num1);
			}
			if (itemKVP.id2 > 0)
			{
				idList.Add(itemKVP.id2);
				numList.Add(itemKVP.num2);
			}
			if (itemKVP.id3 > 0)
			{
				idList.Add(itemKVP.id3);
				numList.Add(itemKVP.num3);
			}
			if (itemKVP.id4 > 0)
			{
				idList.Add(itemKVP.id4);
				numList.Add(itemKVP.num4);
			}
			ForwardGetGiftFrame(idList, numList);
		}
        /// <summary>
        /// Mail attachments follow the same slot rule.
        /// </summary>
        public static void ForwardGetGiftFrame(playerMail itemKVP)
        {
            List<int> idList = new List<int>();
            List<int> numList = new List<int>();
            if (itemKVP.id1 > 0)
            {
                idList.Add(itemKVP.id1);
                numList.Add(itemKVP.num1);
            }
            if (itemKVP.id2 > 0)
            {
                idList.Add(itemKVP.id2);
                numList.Add(itemKVP.num2);
            }
            if (itemKVP.id3 > 0)
            {
                idList.Add(itemKVP.id3);
                numList.Add(itemKVP.num3);
            }
            if (itemKVP.id4 > 0)
            {
                idList.Add(itemKVP.id4);
                numList.Add(itemKVP.num4);
            }
            ForwardGetGiftFrame(idList, numList);
        }
		/// <summary>
		/// Mission rewards are read from the mission's data row.
		/// </summary>
		public static void ForwardGetGiftFrame(MissionData itemKVP)
		{
			List<int> idList = new List<int>();
			List<int> numList = new List<int>();
			if (itemKVP.data.id1 > 0)
			{
				idList.Add(itemKVP.data.id1);
				numList.Add(itemKVP.data.num1);
			}
			if (itemKVP.data.id2 > 0)
			{
				idList.Add(itemKVP.data.id2);
				numList.Add(itemKVP.data.num2);
			}
			if (itemKVP.data.id3 > 0)
			{
				idList.Add(itemKVP.data.id3);
				numList.Add(itemKVP.data.num3);
			}
			if (itemKVP.data.id4 > 0)
			{
				idList.Add(itemKVP.data.id4);
				numList.Add(itemKVP.data.num4);
			}
			ForwardGetGiftFrame(idList, numList);
		}
		/// <summary>
		/// Daily mission rewards use the same four slots.
		/// </summary>
		public static void ForwardGetGiftFrame(DailyMissionData itemKVP)
		{
			List<int> idList = new List<int>();
			List<int> numList = new List<int>();
			if (itemKVP.data.id1 > 0)
			{
				idList.Add(itemKVP.data.id1);
				numList.Add(itemKVP.data.num1);
			}
			if (itemKVP.data.id2 > 0)
			{
				idList.Add(itemKVP.data.id2);
				numList.Add(itemKVP.data.num2);
			}
			if (itemKVP.data.id3 > 0)
			{
				idList.Add(itemKVP.data.id3);
				numList.Add(itemKVP.data.num3);
			}
			if (itemKVP.data.id4 > 0)
			{
				idList.Add(itemKVP.data.id4);
				numList.Add(itemKVP.data.num4);
			}
			ForwardGetGiftFrame(idList, numList);
		}
        public static void ForwardGetGiftFrame(List<cellMap> itemKVP)
        {
            // A null or empty list asserts and shows nothing.
            if (null == itemKVP || 0 >= itemKVP.Count)
            {
                Logger.Assert(false, " ForwardGetGiftFrame list value is null! ");
                return;
            }
            List<int> idList = new List<int>();
            List<int> numList = new List<int>();
            for (int i = 0, j = itemKVP.Count; i < j; i++)
            {
                // Each cellMap gives one id and one count.
                idList.Add(itemKVP[i].id);
                numList.Add(itemKVP[i].num);
            }
            ForwardGetGiftFrame(idList, numList);
        }

		public static void ForwardGetGiftFrame(List<int> itemIds, List<int> itemNums, bool propGift, string title)
		{
			// An empty id list asserts and returns without opening anything.
			if (itemIds.Count == 0)
			{
				Logger.Assert(false, "no reward data!");
				return;
			}
			// If the frame cannot be obtained, nothing opens and nothing is logged.
			ItemHomeUINewFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eItemHomeHomeUIFrame) as ItemHomeUINewFrame;
			if (frame != null)
			{
				// The lists are handed over by reference, so later changes the caller makes to
				// them show up in the frame.
				frame.itemList = itemIds;
				frame.numList = itemNums;
				GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eItemHomeHomeUIFrame);
			}
		}
		/// <summary>
		/// 转去物品详细界面
		/// </summary>
		public static void ForwardGetGiftFrame(List<int> itemIds, List<int> itemNums)
		{
			// Passes false for propGift and an empty title.
			ForwardGetGiftFrame(itemIds, itemNums, false, string.Empty);
		}
		public static void ShowGetGiftFrame(List<int> itemIds,List<int> itemNums,bool propGift= false,string title = "")
		{
			if(itemIds.Count == 0)
			{
				Logger.Assert(false, "no reward data!");
				return;
			}
			// The gift list frame is filled inside the ShowModal callback.
			GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eGetGiftListFrame,delegate(){
			// The frame is fetched when the callback runs.
			GetGiftListFrame f = (GetGiftListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetGiftListFrame);
			f.MakeGift(itemIds,itemNums,propGift);
                f.UpdateFrameTitle(title);
            });

		}
		/// <summary>
		/// 转去物品详细界面
		/// </summary>
		public static void ShowAndForwareGiftFrame(List<int> itemIds,List<int> itemNums,bool propGift = false,string title = "",bool isShowGet = true)
		{
			//显示详细界面
			GetGiftListFrame giftframe = (GetGiftListFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGetGiftListFrame);
			if(giftframe!=null)
			{
				// The lists are shared by reference with the frame.
				giftframe.idlist = itemIds;
				giftframe.numlist = itemNums;
				// Closing the detail frame then opens the item-add frame with the same lists.
				if(isShowGet)
					giftframe.CloseCallBack = ForwardGetGiftFrame;
			}
			// propGift is always passed as false here, whatever the caller gave.
			ShowGetGiftFrame(itemIds,itemNums,false,title);
		}

		public static void SetSliderValue(UISlider slider, float value)
		{
			if(null == slider){
				return;
			}
			// A floor of 0.001 keeps the bar from reading empty; there is no upper clamp here.
			slider.value = Mathf.Max(0.001f, value);
		}

        /// <summary>
        /// Sets one component on a child found by path, choosing the component from a type name.
        /// </summary>
        public static void SetCompValue(string childPath, object value, GameObject root, string typeName = "UILabel")
        {
            if (null == root)
            {
                Logger.LogWarning("SetCompValue root is Null!");
                return;
            }
            Transform comp = root.transform.FindChild(childPath);
            if (null == comp)
            {
                Logger.LogWarning("SetCompValue findChild=[" + childPath + "] is Null!");
                return;
            }
            // typeName picks the component by its type name, and unsupported names assert. The
            // slider case parses the string form of value as a float.
            switch (typeName)
            {
                case "UISlider":
                    UISlider s = (comp.GetComponent(typeof(UISlider)) as UISlider);
                    // value's text must parse as a float, for example 0.5.
                    SetSliderValue(s, float.Parse(value.ToString()));
                    break;
                case "UILabel":
                    UILabel l = (comp.GetComponent(typeof(UILabel)) as UILabel);
                    SetLabelText(l, value.ToString());
                    break;
                case "UITextureWrap":
                    UITextureWrap t = (comp.GetComponent(typeof(UITextureWrap)) as UITextureWrap);
                    SetTexWrap(t, value.ToString());
                    break;
                case "UISprite":
                    UISprite sp = (comp.GetComponent(typeof(UISprite)) as UISprite);
                    SetSpriteName(sp, value.ToString());
                    break;
                default: Logger.Assert(false, " SetCompValue not support this type:" + typeName);
                    break;
            }
        }


        public static void ShowGameObject(GameObject goRoot, string goPath,bool active)
        {
            if (null == goRoot)
            {
                Logger.LogWarning(" ShowGameObject goRoot is Null! ");
                return;
            }
            // goPath may be a nested path such as A/B.
            Transform t = goRoot.transform.FindChild(goPath);
            if(null == t)
            {
                Logger.LogWarning(" ShowGameObject not found Transform for goPath:"+goPath);
                return;
            }
            t.gameObject.SetActive(active);
        }

        public static void NoticeServerFirstClickNewFeatureEquipmentPos1(int idx)
        {
            
            // 阵型第 1位的引导 解除
            if (idx == 1 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos1))
            {
                // For idx 1, slot 30 is set directly before notifying; the other positions rely on
                // the notify call alone. An idx outside 1 to 6, or a feature already clicked,
                // sends nothing.
                LocalUserData.GetInstance().first_click_btn[30] = 1;
                // Each index checks its own feature before notifying.
                NoticeServerFirstClickNewFeature(EHomeFeature.eEquipmentPos1);
                
            }
            if (idx == 2 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos2))
            {
                NoticeServerFirstClickNewFeature(EHomeFeature.eEquipmentPos2);
            }
            if (idx == 3 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos3))
            {
                NoticeServerFirstClickNewFeature(EHomeFeature.eEquipmentPos3);
            }
            if (idx == 4 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos4))
            {
                NoticeServerFirstClickNewFeature(EHomeFeature.eEquipmentPos4);
            }
            if (idx == 5 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos5))
            {
                NoticeServerFirstClickNewFeature(EHomeFeature.eEquipmentPos5);
            }
            if (idx == 6 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eEquipmentPos6))
            {
                NoticeServerFirstClickNewFeature(EHomeFeature.eEquipmentPos6);
            }
        }

		/// <summary>
		/// 自动排兵
		/// 这里是为新手教学重新设置的命令
		/// </summary>
        public static bool AutoForm(EventDataBase data)
		{
			// The event must be an Event_UpdateCard whose hero_id is a key of roleDatasDic.
			Event_UpdateCard ed = (Event_UpdateCard)data;
            Logger.LogWarning("Update Card ID : " + ed.hero_id.ToString());
			ChangeFormFrame frame = (ChangeFormFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeFormArmy);
			if(frame != null)
			{
				// GetEmptyPos chooses the slot.
				int i = frame.GetEmptyPos();
                Logger.LogWarning("Pos ID : " + i.ToString());
				// -1 means the formation has no empty slot, and nothing changes then.
				if(i != -1){
                    frame.ChangeLegion(i, LocalUserData.GetInstance().roleDatasDic[ed.hero_id],true);
				}
			}
            // Always returns true, whether or not a hero was placed.
            return true;
		}
        //集体进行阵型选择判定 可用位索引
        public static bool EmptyPos()
        {
            ChangeFormFrame frame = (ChangeFormFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeFormArmy);
            if (frame != null)
            {
                // The result is true when an empty position exists.
                int i = frame.GetEmptyPos();
                return (i != -1);
            }
            // A missing formation frame counts as having no empty slot.
            return false;
        }

        // 新手进阵结束调用到这里
        public static void NewbieGachaEnd(ZensaRix.Event.EventBase event_base)
        {
            // 发送事件 Event_NewbieGachaSelectCardEnd
            Event_NewbieGachaSelectCardEnd ev = new Event_NewbieGachaSelectCardEnd();
            // The argument is ignored; the method only raises the end event.
            IEventFactory.GetInstance().SendEvent(ev);
        }

        public static void UpdateHomeInfo()
        {
            // The home frame is cast with as, so any other frame type gives null and the block is
            // skipped.
            HomeFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
            if (frame != null && frame.GetRoot() != null)
            {
                UpdateQuestBtn(frame.GetRoot());
                frame.updataUserInfo4UI();
            }
        }
        public static void UpdateNewFeature()
        {
            HomeFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
            if (frame != null && frame.GetRoot() != null)
            {
                frame.UnlockNewFeatureBtn();
            }
        }
        public static void UpdateMainInfo()
        {
            HomeFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
            if (frame != null && frame.GetRoot() != null)
            {
                UpdateQuestBtn(frame.GetRoot());
                frame.updataUserInfo4UI();
                //exp 新功能开放光环
                frame.ShowNewFeatureHalo();

                //  解锁3d建筑物
                frame.Unlock3DBuildings();

                frame.RefreshFirstPay();
                frame.UpdateSpecialRewards();
            }
            // Each map frame is refreshed only when it has a root.
            SelectMapFrame f = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSelectMapFrame) as SelectMapFrame;
            if (f != null && f.GetRoot() != null)
            {
                f.RefreshUI();
                f.OnEventRefreshQuestUICB();
                UpdateQuestBtn(f.GetRoot());
            }
            SelectPvpMapFrame f1 = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSelectPvpMapFrame) as SelectPvpMapFrame;
            if (f1 != null && f1.GetRoot() != null)
            {
                f1.RefreshUI();
                f1.OnEventRefreshQuestUICB();
                UpdateQuestBtn(f1.GetRoot());
            }
        }

        /// <summary>
        /// Formats a count of seconds as hh:mm:ss, padding each part to two digits. 3725 gives
        /// "01:02:05". Hours do not wrap at 24: 90000 gives "25:00:00", and three-digit hours print
        /// in full. Negative input gives "00:00:00" because every negative part falls into the "00"
        /// branch.
        /// </summary>
        public static string Time2String(int i_time)
        {
            string o_time = string.Empty;
            int i_hour = i_time / 3600;
            if (i_hour >= 10)
                o_time += i_hour.ToString();
            else if (i_hour <= 0)
                o_time += "00";
            else
                o_time += "0" + i_hour.ToString();
            o_time = o_time + ":";

            // Minutes come from the remainder after hours: 3725 % 3600 is 125, which gives 2.
            int i_minute = (i_time % 3600) / 60;
            if (i_minute >= 10)
                o_time += i_minute.ToString();
            else if (i_minute <= 0)
                o_time += "00";
            else
                o_time += "0" + i_minute.ToString();
            o_time = o_time + ":";

            // Seconds: 3725 % 60 is 5.
            int i_sec = (i_time % 60);
            if (i_sec >= 10)
                o_time += i_sec.ToString();
            else if (i_sec <= 0)
                o_time += "00";
            else
                o_time += "0" + i_sec.ToString();
            return o_time;
        }
        public static void MakeEffect(string effect_name, GameObject root)
        {
            // The effect is loaded by path and placed at root's origin.
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(effect_name, true);
            assetRef.AddRef();
            GameObject itemGo = UnityEngine.Object.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            itemGo.transform.parent = root.transform;
            itemGo.transform.localPosition = new Vector3(0, 0, 0);
            itemGo.transform.localScale = new Vector3(1, 1, 1);
			// The layer follows root, so the same camera renders the effect.
			NGUITools.SetLayer(itemGo,root.layer);
        }

        //公共的更新战斗状态
        public static void FreshGloryCardBlood(GameObject itemGo, RoleData rd)
        {
            // The component is searched for anywhere under itemGo.
            SetActiveWithStates setStates = (itemGo.GetComponentInChildren(typeof(SetActiveWithStates)) as SetActiveWithStates);
            if (null == setStates)
            {
                Logger.LogWarning(" DottChangeFormFrame FreshCardBlood is Null! chekc card GameObject attach Component SetActiveWithState ");   
            }
            else
            {
                // The blood state is set first. A dead hero switches it to the all-dead state
                // further down.
                setStates.SetStates(ECardActiveState.eBlood);
            }
            // The status is looked up by the card list id.
            CardBattleStatus battleStatus = LocalUserData.GetInstance().GameActInstance.GetCardDottStatusByCardId(rd.cardListData.id);
            if (null == battleStatus)
            {
                Logger.Assert(false, " CardBattleStatus is Null! for cardListId:" + rd.cardListData.id);
                return;
            }
            else
            {              
                // hero_hp and energy are scaled by 0.01, so 75 becomes 0.75. A hero value at or
                // below float.Epsilon counts as dead.
                float heroBlood = battleStatus.gForm.hero_hp * 0.01f;
                float solBlood = battleStatus.gForm.energy * 0.01f;

                //设置更新血量
                RoleDataBloodSlider handler = (itemGo.GetComponentInChildren(typeof(RoleDataBloodSlider)) as RoleDataBloodSlider);
                if (null != handler)
                {
                    handler.SetHeroBlood(heroBlood);
                    handler.SetSolBlood(solBlood);
                }else
                {
                    Logger.LogWarning(" DottChangeFormFrame FreshCardBlood is Null! chekc card GameObject attach Component RoleDataBloodSlider ");   
                }
                //设置死亡状态
                if (float.Epsilon >= heroBlood && null != setStates)
                {
                    setStates.SetStates(ECardActiveState.eAllDead);//死亡状态
                }
            }
        }
        //创建;物品  ，请注意不用 MakeItemSquareCard
        public static void ShowCard(int id, GameObject root, int num = 0,bool show_soul_num = true)
        {
            if (root == null)
            {
                return;
            }
            // The callbacks, in argument order, build a card, an equipment square, a rune square,
            // an equipment fragment square and an item square. The last three slots are null, so
            // those kinds draw nothing.
            Formula_cs.GetItemDataByID(id,(obj=> {
                all_cards_info.all_cards_info_data d1 = (all_cards_info.all_cards_info_data)obj;
                int card_type = d1.card_type;
                // Soldier and hero cards hide their count label. Soul cards keep it unless
                // show_soul_num is false.
                if (card_type == 3)
                {
                    GameObject go = MakeSoldierCard(d1, num, root, false);
                    // Soldier, hero and rune squares must have a Label child, which they hide.
                    go.transform.Find("Label").gameObject.SetActive(false);
                    go.transform.localPosition = new Vector3(0, 0, -60);
                    go.transform.localScale = Vector3.one;
                }
                else
                {
                    itemInfo d2 = new itemInfo();
                    d2.num = num;
                    if (card_type == 1)
                    {
                        GameObject go = MakeHeroCard(d1, root);
                        go.transform.Find("Label").gameObject.SetActive(false);
                        go.transform.localPosition = new Vector3(0, 0, -60);
                    }
                    else if (card_type == 2)
                    {
                        // d2 only carries the count here.
                        GameObject go = MakeSoulCard(d1, d2.num, root, true);
                        if (!show_soul_num)
                        {
                            go.transform.Find("Label").gameObject.GetComponent<UILabel>().enabled = false;
                        }
                        go.transform.localPosition = new Vector3(0, 0, -60);
                        go.transform.localScale = Vector3.one;
                    }
                }
                
            }),obj=> {
                itemInfo d2 = new itemInfo();
                d2.item_id = id;
                d2.type = 5;
                GameObject go = MakeEquipCardSquare(d2, root);
                go.transform.Find("Label").gameObject.SetActive(false);
                go.transform.localPosition = new Vector3(0, 0, -60);
                go.transform.localScale = Vector3.one;
            },obj=> {
                GameObject go =MakeRuneSquareCard(id, num, root, true);
                go.transform.Find("Label").gameObject.SetActive(false);
                go.transform.localPosition = new Vector3(0, 0, -60); 
                go.transform.localScale = Vector3.one; 
            },obj=> {
                itemInfo d2 = new itemInfo();
                d2.item_id = id;
                d2.type = 5;
                d2.num = num;
                GameObject go = MakeEquipFragSquare(d2, root);
                // Fragment and item squares keep their count visible.
                go.transform.localPosition = new Vector3(0, 0, -60);
            },obj=> {
                // Item squares use the default big size.
                GameObject go = MakeItemSquareCard(id, num, root);
                go.transform.localPosition = new Vector3(0, 0, -60);
            }, null, null, null);
        }
        private static void AddDesToObject(GameObject root,int dataId)
        {
            // Looks up the resource row by id, reading its des column as int, and takes the first
            // match. No match only logs, leaving root without a press popup.
            Dictionary<string, string> query = new Dictionary<string, string>();
            // query declares des as an int column for the typed read.
            query.Add("des", "int");
            // A single condition: id equals dataId.
            List<resource_info.resource_info_data> list = resource_info.GetDataByQuery(new string[] { "id" }, new string[] { "=" }, new string[] { dataId.ToString() }, query);
            if(null == list || 0 >= list.Count)
            {
                Logger.LogWarning("Error:resources_info is null;id="+dataId);
                return;
            }
            // The handler is taken from root, not from the new icon, so root must carry
            // BtnPressMonoHandler for the popup to work.
            BtnPressMonoHandler btnPressHandler = root.GetComponent<BtnPressMonoHandler>();
            if (btnPressHandler != null)
            {
                PressParaResource para = new PressParaResource();
                para._data = list[0];
                //for judge to update
                para.showitemid = list[0].id;
                // The handler receives the first matching resource row.
                btnPressHandler.SetPara(para);
                btnPressHandler.AttachDelePressDown(ShowItemInfoWinGoldCard);
                btnPressHandler.AttachDelePressUp(CloseItemInfoWinText);
            }
        }


        /// <summary>
        /// 打开WebView
        /// </summary>
        /// <param name="url"></param>

        public static void OpenWebView(string url = "http://www.baidu.com")
        {

            //加载页面
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eDisclaimerCloseFrame);

            // GameObject.Find returns only active objects, so the disclaimer frame is activated
            // before the "WebView" lookup.
            DisclaimerCloseFrame dis = (DisclaimerCloseFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eDisclaimerCloseFrame);
            // WebView must be an active scene object carrying WebViewMonoHandle.
            WebViewMonoHandle webViewHelper = GameObject.Find("WebView").GetComponent<WebViewMonoHandle>();
            // The helper is initialised with the url before the frame stores it.
            webViewHelper.Init(url);
            dis.view = webViewHelper;
        }

        public static void OpenWebViewJS()
        {
            // Adds the platform app id and the local user's id as query parameters.
            string url = "https://help.support.example/?action=inquiry_form&app_id="+Platform_JP.APP_ID+"&x_app_id=YOUR_APP_ID&x_uid=" + LocalUserData.GetInstance().GetUserID();
            OpenWebView(url);
        }

        public static void ShowMessageBoxJP(string a, string b, Void_Void c, bool show_info = true)
        {
	        MessageBoxJPFrame frame = (MessageBoxJPFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eMessageBoxJP);
	        frame.SetInfo(a, b, c);
            // show_info is set before Active, so the frame has it when it opens.
            frame.show_info = show_info; //控制ShowInfo 按钮有无显示
	        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eMessageBoxJP);
        }

         public static void ShowBuyBoxJP(string a, string b, string n1 , string n2, string c, Void_Void d)
        {
	        BuyBoxJPFrame frame = (BuyBoxJPFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eBuyBoxJP);
	        // The buy box is filled before it is activated.
	        frame.SetInfo(a, b, n1, n2, c, d);
	        GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eBuyBoxJP);
        }

        public static bool IsHomeTop()
        {
            // True only when the home frame is the topmost frame.
            if(GUIFrameMgrFactory.GetInstance().GetTopFrame() == (int)GUIFrameID.eStageHomeFrame)
            {
                return true;
            }
            return false;
        }
        public static bool IsMapTop()
        {
            // True only when the map select frame is the topmost frame.
            if (GUIFrameMgrFactory.GetInstance().GetTopFrame() == (int)GUIFrameID.eSelectMapFrame)
            {
                return true;
            }
            return false;
        }
	}



}
