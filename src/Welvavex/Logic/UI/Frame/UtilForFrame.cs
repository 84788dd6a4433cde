/*
 * Holds static helper routines that the game's UI frames use to turn role, card and battle data
 * into widget state. These include suit and quality names, portrait and icon paths, and localized
 * strings. The battle-button routines form a chain: UpdateArmyBtnUI calls UpDateBattleUIBtn for
 * each legion entry. That routine fills a live legion through InitBtn and InitTeamBlood or hides
 * an absent one, and UpdateArmyBtnUI then lays out the kept buttons with a RepositionBtnPosMono.
 * InitBtn and InitDeadTeamBtn set the DeadSign child and the portrait tint in opposite directions,
 * so whichever runs last decides the look. Shared state lives in the BattleData, LocalUserData,
 * TeamBlood and GUIFrameMgrFactory singletons, which these routines read and also write, for
 * example by storing button objects back onto legion and team data.
 */
using UnityEngine;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using Welvavex.Logic.CoDef;
using ZensaRix.MLan;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Role.CoDef;
using static ZensaRix.Db.card_info;
using static ZensaRix.Db.card_list;
using Welvavex.Logic.BattleTeam;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.Time;
using ZensaRix.Event;
using ZensaRix.Db;

namespace Welvavex.Logic.UI.Frame
{
	public static class UtilForFrame
	{
        /// <summary>
        /// Picks the suffix added to a basic avatar name: eLarge gives "_L" and eMiddle gives "_M".
        /// Any other value gets no suffix from the two head-icon helpers.
        /// </summary>
        public enum EHeadIconSize
        {
            eLarge = 0,
            eMiddle
        }


        #region Color

        /// <summary>
        /// Channels are written as 0-255 values divided by 255, and alpha is left at the Color
        /// default of 1.
        /// </summary>
        public static Color lockedColor = new Color(126.0f / 255.0f, 122.0f / 255.0f, 122.0f / 255.0f);
        public static Color bossUnLock = new Color(243.0f / 255.0f, 255.0f / 255.0f, 84.0f / 255.0f);


        //common Button color
        public static Color[] battleAIBtnColor = { new Color(1.0f, 1.0f, 1.0f),
                                                   new Color( 32.0f  / 255.0f, 1.0f, 134.0f / 255.0f),
                                                   new Color( 1.0f, 219.0f / 255.0f, 0.0f),
                                                   new Color(1.0f, 32.0f / 255.0f, 205.0f / 255.0f)
        };

        //common Button Sprite name
        public static string[] battleAIBtnSpriteName = { "top_blue",
                                                         "top_red",
                                                         "top_blue",
                                                         "top_purple"
        };


        /// <summary>
        /// Indexed by quality minus one through GetBtnBGColorByQuality, so the order of these five
        /// entries must match the integer order of the quality values starting at 1.
        /// </summary>
        public static Color[] btnBackGroundColor = { new Color(1.0f,1.0f,1.0f),
                                                     new Color(29.0f  / 255.0f, 1.0f, 81.0f / 255.0f),
                                                     new Color( 65.0f / 255.0f, 151.0f / 255.0f, 1.0f),
                                                     new Color(1.0f, 65.0f / 255.0f, 1.0f),
                                                     new Color(0.0f,0.0f,0.0f)
        };



		#endregion

        /////////////// TabSelectedMono ///////////////

        public static Color tabSelectedColor = new Color(127.0f / 255.0f, 226.0f / 255.0f, 164.0f / 255.0f);
        public static Color tabUnSelectedColor = Color.white;


        /// <summary>
        /// Each entry is 11 minus an even number, giving -11, -9, -7, -5 and -3. AddCards reads
        /// this array together with add_cards_suit at the same index, so both must keep five
        /// entries in step.
        /// </summary>
        private static int[] add_cards_num = { 11 - 22, 11 - 20, 11 - 18, 11 - 16, 11 - 14 };
        private static int[] add_cards_suit = {  (int)ESuit.eHeart, (int)ESuit.eHeart,(int) ESuit.eClub, (int)ESuit.eDiamond, (int)ESuit.eSpade};
        /// <summary>
        /// Subtracts one because quality values are treated as starting at 1: an EQuality whose
        /// integer value is 3 reads index 2. A value of 0 or above 5 falls outside the five-entry
        /// array and throws IndexOutOfRangeException.
        /// </summary>
        public static Color GetBtnBGColorByQuality(EQuality quality)
        {
            return UtilForFrame.btnBackGroundColor[(int)quality - 1];
        }

        /// <summary>
        /// Maps each of the three fight states to a fixed language-table ID. Any other state
        /// reaches the assert and then returns the initial -1, so callers should check for -1
        /// before looking the text up.
        /// </summary>
        public static int GetBattleAITextByFightState(EFightState state)
        {
            int textId = -1;
            switch (state)
            {
                case EFightState.eOffense:
                    {
                        textId = 70020;
                        break;
                    }
                case EFightState.eDefense:
                    {
                        textId = 70021;
                        break;
                    }
                case EFightState.eRaid:
                    {
                        textId = 70022;
                        break;
                    }
                default:
                    {
                        Logger.Assert(false, "Not found EFightState>>" + state.ToString() + " into EBattleAI_BtnLabelTextID");
                        break;
                    }
            }
            return textId;
        }

        /// <summary>
        /// Same three-way mapping as GetBattleAITextByFightState, but it resolves text through
        /// language aliases. An unmatched state returns string.Empty after the assert.
        /// </summary>
        public static string GetAITipsByFighState(EFightState state)
        {
            string tips = string.Empty;
            switch (state)
            {
                case EFightState.eOffense:
                    {
                        tips = MLangMgr.Inst().GetTextByAlias("attack_tips");
                        break;
                    }
                case EFightState.eDefense:
                    {
                        tips = MLangMgr.Inst().GetTextByAlias("defense_tips");
                        break;
                    }
                case EFightState.eRaid:
                    {
                        tips = MLangMgr.Inst().GetTextByAlias("invade_tips");
                        break;
                    }
                default:
                    {
                        Logger.Assert(false, "Not found EFightState>>" + state.ToString() + " into EBattleAI_BtnLabelTextID");
                        break;
                    }
            }
            return tips;
        }

        //根据卡牌类型1- 方块 2- 红桃 3- 梅花 4- 黑桃   获取名字用于找目录下面相应的图片 
        public static string GetSuitsResName(ESuit suits)
        {
            // An unmatched suit leaves this empty. Callers assign the result straight to
            // UISprite.spriteName, so an unknown suit gives the sprite an empty name.
            string ret = string.Empty;
            switch (suits)
            {

                case ESuit.eSpade:
                    {
                        ret = "Spade";
                        break;
                    }
                case ESuit.eHeart:
                    {
                        ret = "Heart";
                        break;
                    }
                case ESuit.eClub:
                    {
                        ret = "Club";
                        break;
                    }
                case ESuit.eDiamond:
                    {
                        ret = "Diamond";
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Thin wrapper so frames can resolve a numeric language ID without touching MLangMgr
        /// directly.
        /// </summary>
        public static string GetTextByLangId(int langId)
        {
            return MLangMgr.Inst().GetText(langId);
        }

        //颜色编号   1-White 2-Green 3-Blue  4-Purple 5-Orange
        public static string GetQualityStr(EQuality eq1)
        {
            // Turns a quality into the colour word used in resource names. Values outside the five
            // cases return an empty string after the assert.
            string ret_str = string.Empty;
            switch (eq1)
            {
                case EQuality.eWhite:
                    {
                        ret_str = "White";
                        break;
                    }
                case EQuality.eGreen:
                    {
                        ret_str = "Green";
                        break;
                    }
                case EQuality.eBlue:
                    {
                        ret_str = "Blue";
                        break;
                    }
                case EQuality.ePurple:
                    {
                        ret_str = "Purple";
                        break;
                    }
                case EQuality.eOrange:
                    {
                        ret_str = "Orange";
                        break;
                    }
                default:
                    {
                        Logger.Assert(false, " UtilForFrame -->GetQualityStr " + eq1.ToString()+ "not found!");
                        break;
                    }
            }
            return ret_str;
        }

        /// <summary>
        /// Builds a sprite name rather than a file path. For example, "abc" with eMiddle gives
        /// "abc_M". Callers use this form with UISprite, while GetRoleHeadIconByBasicAvatar gives
        /// the texture path.
        /// </summary>
        public static string GetRoleHeadUISpriteByBasicAvatar(string basic_avatar, EHeadIconSize size)
        {
            // A null or empty avatar returns empty at once, so no bare suffix such as "_L" is ever
            // produced.
            if (string.IsNullOrEmpty(basic_avatar))
            {
                return string.Empty;
            }
            string ret = string.Empty;
            string mid_format = string.Empty;
            switch (size)
            {
                case EHeadIconSize.eLarge:
                    {
                        mid_format = "_L";
                        break;
                    }
                case EHeadIconSize.eMiddle:
                    {
                        mid_format = "_M";
                        break;
                    }
            }
            ret = basic_avatar + mid_format;
            return ret;
        }

        /// <summary>
        /// Builds a texture file path under the portrait folder. For example, "abc" with eLarge
        /// gives "UI/Textures/Potrait/abc_L.png". InitBtn feeds this path to
        /// UITextureWrap.textureFileName.
        /// </summary>
        public static string GetRoleHeadIconByBasicAvatar(string basic_avatar, EHeadIconSize size)
        {
            if (string.IsNullOrEmpty(basic_avatar))
            {
                return string.Empty;
            }
            string ret = string.Empty;
            string mid_format = string.Empty;
            string front_format = "UI/Textures/Potrait/";
            switch (size)
            {
                case EHeadIconSize.eLarge:
                    {
                        mid_format = "_L";
                        break;
                    }
                case EHeadIconSize.eMiddle:
                    {
                        mid_format = "_M";
                        break;
                    }
            }
            ret = front_format + basic_avatar + mid_format + ".png";
            return ret;
        }

        /// <summary>
        /// Finds the role the player has chosen to show by using userListData.show_card_id as the
        /// key into roleDatasDic. It returns that role's large portrait path, or an empty string
        /// with a warning if no role has that key.
        /// </summary>
        public static string GetPlayerHeadIcon()
        {

            int card_index = LocalUserData.GetInstance().userListData.show_card_id;
            if (!LocalUserData.GetInstance().roleDatasDic.ContainsKey(card_index))
            {
                Logger.LogWarning("Error:LocalUserData.GetInstance ().roleDatasDic not Contains Key key=" + card_index);
                return string.Empty;
            }

            string avatar = LocalUserData.GetInstance().roleDatasDic[card_index].roleHeroInfo.icon_name;

            return GetRoleHeadIconByBasicAvatar(avatar, EHeadIconSize.eLarge);
        }

        /// <summary>
        /// Casts the raw int to ESuit without a range check. Values that match none of the four
        /// suits fall to the default branch.
        /// </summary>
        public static string GetEnemySoldierIconBySuit(int suit)
        {
            string ret = string.Empty;

            ESuit es = (ESuit)suit;
            switch (es)
            {
                case ESuit.eClub:
                    {
                        ret = "Club";
                        break;
                    }
                case ESuit.eDiamond:
                    {
                        ret = "Diamond";
                        break;
                    }
                case ESuit.eHeart:
                    {
                        ret = "Heart";
                        break;
                    }
                case ESuit.eSpade:
                    {
                        ret = "Spade";
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            // The prefix is always added, so an unmatched suit yields just "Icon_".
            return "Icon_" + ret;
        }
        /// <summary>
        /// Same folder and ".png" ending as GetRoleHeadIconByBasicAvatar, but with no size suffix.
        /// icon_name must already be the full base file name.
        /// </summary>
        public static string GetSoldierHeadIconByIconName(string icon_name)
        {
            string ret = string.Empty;
            string path = "UI/Textures/Potrait/";
            ret = path + icon_name  + ".png";
            return ret;
        }
        /// <summary>
        /// Unlike the portrait helpers, this adds no file extension. For example, "abc" gives
        /// "UI/Textures/ItemIcon/Rune_abc".
        /// </summary>
        public static string GetRuneIconFilePathByRuneInfoIconName(string icon_name)
        {
            string ret = string.Empty;
            string path = "UI/Textures/ItemIcon/Rune_";
            ret = path + icon_name;
            return ret;
        }
				
        /// <summary>
        /// The output array has the same length and order as the input, with each alias replaced by
        /// its localized text. A null array throws when its Length is read.
        /// </summary>
        public static string[] GetStringArrayOfMultiAliasArray(string[] alias)
        {
            int length = alias.Length;
            string[] ret_str_arr = new string[length];
            for (int i = 0; i < length; ++i)
            {
                ret_str_arr[i] = MLangMgr.Inst().GetTextByAlias(alias[i]);
            }
            return ret_str_arr;
        }

        //-----------|------------|------------|----------------|-----------------|
        //key Int    标记 stand for  (0(AI), 1,2,3,4,5) 
        //Value string  标记 stand for  root Panel Search Path  "Up/A0"  
        //-----------|-----0------|-----------1|-------2--------|--------3--------|
        public static void UpdateArmyBtnUI(Dictionary<int, string> aBtnGoStrList, GameObject go, bool withOutBlood = false, bool reposition = false)
        {
            // Each dictionary entry pairs a legion ID with the child path of its button under go.
            // Entries whose button is missing, or whose legion is neither alive nor in the first
            // dead list, drop out of enablList and are not repositioned.
            Logger.Assert(null != go, "root is null!!");

            Transform btnTran = null;
            List<Transform> enablList = new List<Transform>();
            // Buttons are processed and later placed in the dictionary's enumeration order. That
            // order decides which layout slot each button takes.
            foreach (KeyValuePair<int, string> item in aBtnGoStrList)
            {
                btnTran = UpDateBattleUIBtn(item.Key, item.Value, go, withOutBlood);
                if (null == btnTran)
                {
                    continue;
                }
                enablList.Add(btnTran);
            }

            // Layout only runs when the caller asks for it and at least one button survived.
            // Otherwise buttons stay where the prefab put them.
            if (reposition && 0 < enablList.Count)
            {
                Component[] cs = go.GetComponentsInChildren(typeof(RepositionBtnPosMono));

                // Chooses the layout variant by the parity of the kept count. For example, 3
                // buttons give type 0 and 4 buttons give type 1. The matching RepositionBtnPosMono
                // is the first child component with that mPosType, and if none matches, layout is
                // skipped.
                EBtnPosType posType = (EBtnPosType)(enablList.Count % 2 == 0 ? 1 : 0);

                RepositionBtnPosMono posMono = null;
                foreach (Component item in cs)
                {
                    RepositionBtnPosMono mono = item as RepositionBtnPosMono;
                    if (null == mono)
                    {
                        continue;
                    }

                    if (mono.mPosType == posType)
                    {
                        posMono = mono;
                        break;
                    }
                }

                if (null == posMono)
                {
                    return;
                }

                // GetIndexOffset returns the first slot index for this count. Each kept button
                // then takes the next consecutive slot, so with an offset of 1 and three buttons
                // the slots are 1, 2 and 3.
                int offset = posMono.GetIndexOffset(enablList.Count, posType);

                foreach (Transform iEnableItem in enablList)
                {
                    posMono.SetBtnPos(iEnableItem.gameObject, offset++);
                }
            }
        }



        //-----------|------------|----------|------------|-----------------|
        //key Int    标记 stand for  (0(AI), 1,2,3,4,5) 
        //Value string  标记 stand for  root Panel Search Path  "Up/A0"  
        //-----------|-----0------|---------1|-------2-----|--------3--------|

        public static Transform UpDateBattleUIBtn(int btnId, string aBtnGoStr,
                                         GameObject go, bool withOutBlood = false)
        {

            // A missing child at aBtnGoStr returns null, which removes this legion from
            // UpdateArmyBtnUI's layout. The button must also have "suit/num" with a UILabel and
            // "suit/suit" with a UISprite, because these are used without null checks.
            Transform t = go.transform.FindChild(aBtnGoStr);
            if (null == t)
            {
                return null;
            }

            UILabel number_label = t.FindChild("suit/num").GetComponent<UILabel>();
            UISprite suite_icon = t.FindChild("suit/suit").GetComponent<UISprite>();
            BtnMonoHandler btnHandle = t.GetComponent<BtnMonoHandler>();
            int num = -1;
            // A key in playerRoleDic marks a live legion. mLegionDataDic is then read with the
            // same key through its indexer, so both dictionaries must hold it, or a
            // KeyNotFoundException is thrown.
            if (BattleData.GetInstance().playerRoleDic.ContainsKey(btnId))
            {
                RoleData rd = BattleData.GetInstance().playerRoleDic[btnId];
                BattleLegionData bld = BattleData.GetInstance().mLegionDataDic[btnId];
                // The event ID is cleared and the legion ID is put in EventMsg as text, so a click
                // handler gets back the legion it belongs to.
                if (null != btnHandle)
                {
                    btnHandle.eventID = GUIFrameEventID.eNone;
                    btnHandle.EventMsg = btnId.ToString();
                }

                // A null RoleData leaves the portrait, number and suit as they were and only
                // updates the handler and the legion's button reference.
                if (rd != null)
                {
                    InitBtn(t.FindChild("Hero"), rd, btnId, withOutBlood);
                    num = rd.cardInfoData.number;
                    number_label.text = Formula_cs.ConvertCardNumber(num);
                    suite_icon.spriteName = GetSuitsResName((ESuit)rd.cardInfoData.suits);
                    
                }
                // Stores the button object on the legion data so battle code can reach this button
                // later.
                if (null != bld)
                {
                    bld.BtnGO = t.gameObject;
                }
            }
            else
            {
                // if is die 
                Transform HeroT = t.FindChild("Hero");
                // "Hero" is taken to be a direct child of t, so its parent is the button itself.
                Transform btnTran = HeroT.parent;
                // Legions not in the first dead list are hidden: the Hero part is deactivated, and
                // the button's collider is disabled and the button deactivated. Returning null
                // then drops them from layout. Legions in that list keep their button and are
                // returned.
                if (!BattleData.GetInstance().mDieLegionList[0].Contains(btnId))
                {
                    InitEmptyBtn(HeroT);
                    EnabelBtn(btnTran.gameObject, false, true);
                    btnTran = null;
                }
                
                
                num = -1;
                btnHandle.eventID = GUIFrameEventID.eNone;
                btnHandle.EventMsg = btnId.ToString();

                return btnTran;
             }


            // Only the live-legion branch reaches this return.
            return t;
        }

        /// <summary>
        /// Hides the hero part of a button. A null transform only triggers the assert and returns.
        /// </summary>
        public static void InitEmptyBtn(Transform btnRootTran)
        {
            if (null == btnRootTran)
            {
                Logger.Assert(false, " Empty Btn is Null!");
                return;
            }
            btnRootTran.gameObject.SetActive(false);
        }

        /// <summary>
        /// Inits the btn.
        /// </summary>
        /// <param name="btnRootTran">Button Root _GameObject Transform</param>
        /// <param name="rd">RoleData </param>
        /// <param name="legionId">  this ground legion Id</param>
        /// 

        public static void InitBtn(Transform btnRootTran, RoleData rd, int legionId, bool withOutBlood = false)
        {
            // A missing hero root logs a warning and leaves the button untouched. rd is not
            // checked, so it must be non-null.
            if (null == btnRootTran)
            {
                Logger.LogWarning(" InitBtn btnRootTran is Null! ");
                return;
            }
            btnRootTran.gameObject.SetActive(true);
            // The large portrait path is built once and used only if the Army child has a
            // UITextureWrap. "Icon/Army" must exist, because its transform is used without a null
            // check.
            string icon_name = GetRoleHeadIconByBasicAvatar(rd.roleHeroInfo.icon_name, EHeadIconSize.eLarge);
            Transform CardTran = btnRootTran.FindChild("Icon/Army");
            CardTran.gameObject.SetActive(true);
            var AvatarPotrait = CardTran.GetComponent(typeof(UITextureWrap)) as UITextureWrap;
            if (null != AvatarPotrait)
            {
                // Turning off async loading before setting the file name makes the portrait load
                // right away.
                AvatarPotrait.isAsyncLoad = false;
                AvatarPotrait.textureFileName = icon_name;
            }
            else
            {
                // Fallback for prefabs that show the portrait as a sprite. It uses the same name
                // plus "_L" that GetRoleHeadUISpriteByBasicAvatar would build.
                var AvatarIcon = CardTran.GetComponent(typeof(UISprite)) as UISprite;
                if (null != AvatarIcon)
                {
                    AvatarIcon.spriteName = rd.roleHeroInfo.icon_name + "_L";
                }
            }

            // Resets the tint to white. This undoes the 0.4 grey that InitDeadTeamBtn applies when
            // a button is reused for a live role.
            var CardPotraitTex = CardTran.GetComponent(typeof(UITexture)) as UITexture;
            if (null != CardPotraitTex)
            {
                CardPotraitTex.color = new Color(1f, 1f, 1f);
            }
            CardAttrAttachPicMono curLvPic = btnRootTran.GetComponent<CardAttrAttachPicMono>();
            if (null != curLvPic)
            {
                curLvPic.SetInfo(rd.cardListData.level, rd.cardListData.star, rd.cardListData.quality, rd.cardListData.soul_num, rd.cardListData.grade);
            }
            if (null != btnRootTran.FindChild("Star"))
            {
                ShowCardStart(btnRootTran.FindChild("Star").gameObject, rd.cardListData.star);
            }
            // Hides the dead marker that InitDeadTeamBtn turns on.
            Transform deadSign = btnRootTran.FindChild("Icon/frame/DeadSign");
            if (null != deadSign)
            {
                GameObject deadSignGo = deadSign.gameObject;
                deadSignGo.SetActive(false);
            }

            // Callers pass withOutBlood when the button has no HP bar to bind. In that case no
            // TeamBlood entry or team button reference is created.
            if (!withOutBlood)
            {
                InitTeamBlood(btnRootTran, legionId, rd.roleHeroInfo.id);
            }
        }

        /// <summary>
        /// Binds the button's HP bar to a team on the player A side and sets its scale from the
        /// current HP. It then stores the button object on the team data so later HP updates can
        /// find it.
        /// </summary>
        public static void InitTeamBlood(Transform btnRootTran, int legionId, int roleId)
        {
            if (null == btnRootTran)
            {
                Logger.LogWarning("InitTeamBlood btnRootTran is Null!");
                return;
            }
            Transform bloodForeTran = btnRootTran.FindChild("Blood/Foreground");
            if (null == bloodForeTran)
            {
                Logger.LogWarning("InitTeamBlood bloodForeTran is Null!");
                return;
            }
            GameObject bloodFore = btnRootTran.FindChild("Blood/Foreground").gameObject;
            // Registration happens before the dictionary checks, so the bar object is handed to
            // TeamBlood even when the team has no data yet.
            TeamBlood.GetInstance().SetTeamBloodGo(EPlayerSide.ePlayerA, legionId, roleId, bloodFore);
            // The HP lookup runs only when legionId and roleId are both present.
            if (BattleData.GetInstance().mLegionDataDic.ContainsKey(legionId) &&
                BattleData.GetInstance().mLegionDataDic[ legionId].mTeamsDic.ContainsKey(roleId))
            {
                TeamBlood.GetInstance().ScaleBlood(EPlayerSide.ePlayerA, legionId, roleId,
                                                                                BattleData.GetInstance().mLegionDataDic[ legionId].mTeamsDic[roleId].CurHp,
                BattleData.GetInstance().mLegionDataDic[ legionId].mTeamsDic[roleId].TotalHp);
            }

            // The team gets the whole button root, not just the bar, and only when the same legion
            // and team keys checked above are present.
            if (BattleData.GetInstance().mLegionDataDic.ContainsKey(legionId))
            {
                if (BattleData.GetInstance().mLegionDataDic[ legionId].mTeamsDic.ContainsKey(roleId))
                {
                    BattleData.GetInstance().mLegionDataDic[ legionId].mTeamsDic[roleId].BtnGO = btnRootTran.gameObject;
                }
            }
        }

        //------|-------A0--------|-Attack Btn--|---Defense Btn----|---Raid Btn--------|
        //key 标记 stand for  0 BTN_EVENT_Attack or 1  BTN_EVENT_Defense or 2 BTN_EVENT_Raid
        //Value 标记 stand for  root Panel Search Path  "Up/A0"  or "Down/A0"  

        public static void InitAIBtn(GameObject rootGo, Dictionary<int, string> aBtnGoStrList)
        {
            // Each key picks a button named "BattleAI_Btn" plus the key under the panel at the
            // value path. For example, key 2 with "Up/A0" resolves "Up/A0/BattleAI_Btn2".
            Logger.Assert(null != rootGo, "root is null!!");

            foreach (KeyValuePair<int, string> item in aBtnGoStrList)
            {
                int key = item.Key;

                Transform t = rootGo.transform.FindChild(item.Value);
                // t is used without a null check, so every value path must exist under rootGo.
                Transform btnTran = t.FindChild("BattleAI_Btn" + key);
                Logger.Assert(null != btnTran, "BattleAI_Btn is Null!!!");
                //set Label
                Transform labelTran = btnTran.FindChild("Label");
                UILabel labelText = labelTran.GetComponent(typeof(UILabel)) as UILabel;
                labelText.text = string.Empty;
                //set background color
                UISprite backgroundSprite = btnTran.FindChild("Background").GetComponent(typeof(UISprite)) as UISprite;
                // Every AI button is reset to entry 0 of battleAIBtnColor, whatever its key.
                backgroundSprite.color = UtilForFrame.battleAIBtnColor[0];

                //set btn event msg
                BtnMonoHandler btnHandle = btnTran.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
                Logger.Assert(null != btnHandle, " BtnMonoHandler is null !! in " + t.gameObject.name);
                btnHandle.eventID = GUIFrameEventID.eNone;

                // The click message carries the key as text, so the handler can tell the buttons
                // apart.
                btnHandle.EventMsg = key.ToString();
            }
        }

        /// <summary>
        /// Shows a button in its dead style: the portrait is greyed, the dead marker shown and the
        /// HP bar hidden. A null role or button logs a warning and changes nothing.
        /// </summary>
        public static void InitDeadTeamBtn(GameObject btnGo, ref string textureName, RoleData rd)
        {
            if (rd == null)
            {
                Logger.LogWarning("InitDeadTeamBtn -- - -- RoleData is Null!");
                return;
            }
            if (null == btnGo)
            {
                Logger.LogWarning("InitDeadTeamBtn -- - -- btnGo is Null!");
                return;
            }
            btnGo.SetActive(true);
            Transform BtnTran = btnGo.transform;

            Transform starTran = BtnTran.FindChild("Star");
            if (null != starTran)
            {
                ShowCardStart(starTran.gameObject, rd.cardListData.star);
            }

            Transform noArmyTran = BtnTran.FindChild("Icon/NoArmy");
            if (null != noArmyTran)
            {
                noArmyTran.gameObject.SetActive(false);
            }
            Transform ArmyTran = BtnTran.FindChild("Icon/Army");
            if (null != ArmyTran)
            {
                var armyPotraitName = ArmyTran.GetComponent(typeof(UITextureWrap)) as UITextureWrap;
                if (null != armyPotraitName)
                {
                    // textureName works both ways. A non-null value is applied to the portrait,
                    // while null is replaced with the portrait's current file name. Callers can
                    // pass null on the first call and reuse the filled name later.
                    if (null != textureName)
                    {
                        armyPotraitName.textureFileName = textureName;
                    }
                    else
                    {
                        textureName = armyPotraitName.textureFileName;
                    }
                }

                // chang color 
                var cardTex = ArmyTran.GetComponent(typeof(UITexture)) as UITexture;
                if (null != cardTex)
                {
                    // The same 0.4 grey is used for a texture or, if there is none, for a sprite.
                    // InitBtn only resets the UITexture case back to white.
                    cardTex.color = new Color(0.4f, 0.4f, 0.4f);
                }
                else
                {
                    UISprite cardSprite = ArmyTran.GetComponent(typeof(UISprite)) as UISprite;
                    if (null != cardSprite)
                    {
                        cardSprite.color = new Color(0.4f, 0.4f, 0.4f);
                    }
                }
                //change number and suits
                UICommonUtil.SetCompValue("suit/num", Formula_cs.ConvertCardNumber(rd.cardInfoData.number), btnGo.transform.parent.gameObject, "UILabel");
                UICommonUtil.SetCompValue("suit/suit", GetSuitsResName((ESuit)rd.cardInfoData.suits), btnGo.transform.parent.gameObject, "UISprite");
            }
            CardAttrAttachPicMono curLvPic = BtnTran.GetComponent<CardAttrAttachPicMono>();
            if (null != curLvPic)
            {
                curLvPic.SetInfo(rd.cardListData.level, rd.cardListData.star, rd.cardListData.quality, rd.cardListData.soul_num, rd.cardListData.grade);
            }

            // Shows the dead marker that InitBtn hides.
            Transform deadSign = BtnTran.FindChild("Icon/frame/DeadSign");
            if (null != deadSign)
            {
                GameObject deadSignGo = deadSign.gameObject;
                deadSignGo.SetActive(true);
            }
            // Hides the HP bar foreground. Nothing here turns it back on.
            Transform blood = BtnTran.FindChild("Blood/Foreground");
            if (null != blood)
            {
                GameObject bloodGo = blood.gameObject;
                bloodGo.SetActive(false);
            }
        }

        /// <summary>
        /// Enables the button go.
        /// </summary>
        /// <param name="btnGo">Btn go.</param>
        /// <param name="enabel">If set to <c>true</c> enabel.</param>
        public static void EnabelBtn(GameObject btnGo, bool enabel, bool setActive = false)
        {
            if (null == btnGo)
            {
                return;
            }
            // Without a BoxCollider the method returns early, so even the setActive request is
            // ignored.
            var boxCol = btnGo.GetComponent(typeof(BoxCollider)) as BoxCollider;
            if (null == boxCol)
            {
                return;
            }
            boxCol.enabled = enabel;
            // When setActive is true, the object's active state follows enabel. Disabling both
            // removes the collider and hides the button.
            if (setActive)
            {
                btnGo.SetActive(enabel);
            }
        }

        /// <summary>
        ///  Init Relief Troop
        /// </summary>
        /// <param name="rd"></param>
        /// <param name="legionId"></param>
        /// <param name="goPath">A0 or D0</param>
        /// <param name="frameRoot"> Root gameobject </param>
        public static void InitReliefTroop(RoleData rd, int legionId, string goPath, GameObject frameRoot)
        {
            // Fills a reinforcement button at goPath the same way a live legion button is filled.
            // If the path is missing, it logs a message and changes nothing.
            Transform btnTran = frameRoot.transform.FindChild(goPath);
            if (null == btnTran)
            {
                Logger.LogMsg(" btnTran is null for:" + goPath);
                return;
            }
            Transform suitsTran = btnTran.FindChild("suit/suit");
            if (null != suitsTran)
            {
                UISprite suitIcon = btnTran.FindChild("suit/suit").GetComponent<UISprite>();
                suitIcon.spriteName = UtilForFrame.GetSuitsResName((ESuit)rd.cardInfoData.suits);
            }

            // Blood is always bound here, because withOutBlood is left at its default.
            UtilForFrame.InitBtn(btnTran.FindChild("Hero"), rd, legionId);

            // Reads the legion by indexer, so legionId must already be in mLegionDataDic, or a
            // KeyNotFoundException is thrown.
            BattleLegionData bld = BattleData.GetInstance().mLegionDataDic[legionId];
            if (null != bld)
            {
                bld.BtnGO = btnTran.gameObject;
            }
            BtnMonoHandler btnHandle = btnTran.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            if (null != btnHandle)
            {
                btnHandle.eventID = GUIFrameEventID.eNone;
                // As in UpDateBattleUIBtn, the click message carries the legion ID as text.
                btnHandle.EventMsg = legionId.ToString();
            }
        }
        /// <summary>
        /// Shows the countdown frame with the given seconds, or updates it if it is already
        /// showing.
        /// </summary>
        public static void ActiveCountDownFrame(int second)
        {
            GUIFrame gUIFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCountDown);
            // The cast expects the registered countdown frame to be a CountDownFrame, and an
            // InvalidCastException is thrown otherwise.
            CountDownFrame countDwon = (CountDownFrame)gUIFrame;
            if (!gUIFrame.IsActive())
            {
                // The frame is activated and brought to the front before the time is set, so the
                // first value is written to a frame that is already shown.
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eCountDown, null);
                GUIFrameMgrFactory.GetInstance().BringToFront((int)GUIFrameID.eCountDown, true);
                countDwon.SetTime(second);
            }
            else
            {
                //如果当前已经存在了倒计时窗口并且正在显示，
                //突然又重新调用了这个接口，那么就刷新一下dialogs的显示。
                countDwon.SetTime(second);
                countDwon.ReFresh();
            }
        }

        /// <summary>
        /// Does nothing when the countdown frame is not active, so repeated calls are harmless.
        /// </summary>
        public static void DeactiveCountDownFrame()
        {
            GUIFrame gUIFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCountDown);
            if (gUIFrame.IsActive())
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eCountDown, true, null);
            }
        }

        //设置友情战友相关的卡牌UI上的底板颜色  @2014-12-16
        public static void SetCardColorByGradeFriends(GameObject root, int quality)
        {
            // The path "left/Card/title/under" and its UISprite must exist, because neither is
            // null-checked. The colour comes from Formula_cs for the "under" part.
            UISprite under_sprite = root.transform.Find("left/Card/title/under").gameObject.GetComponent<UISprite>();
            under_sprite.color = Formula_cs.GetCardColorByQuality(quality, "under");
        }

        /// <summary>
        /// Replaces the quality effect under "left/effect_quality". The ref parameter lets the
        /// caller keep the new instance, so the next call can destroy it before making another.
        /// </summary>
        public static void MakeFriendsEffectByQuality(GameObject root, ref GameObject effect, int quality)
        {
            if (effect != null)
            {
                UnityEngine.GameObject.Destroy(effect);
            }

            string resName = string.Empty;

            // Qualities 1 to 4 each pick one prefab, and any other value leaves resName empty.
            if (quality == 1)
            {
                resName = "Effect/effect_white.prefab";
            }
            else if (quality == 2)
            {
                resName = "Effect/effect_green.prefab";
            }
            else if (quality == 3)
            {
                resName = "Effect/effect_blue.prefab";
            }
            else if (quality == 4)
            {
                resName = "Effect/effect_purple.prefab";
            }

            // Loaded synchronously, and the effect is then instantiated in the same call.
            AssetRef refAsset = IResFact.Inst().LoadAssetImmediately(resName, true);
            effect = GameObject.Instantiate(refAsset.Asset) as GameObject;
            // After reparenting, local position and scale are reset so the effect sits at the
            // anchor's origin at unit scale.
            effect.transform.parent = root.transform.Find("left/effect_quality");
            effect.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            effect.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        /// <summary>
        /// Enables the button go.
        /// </summary>
        /// <param name="enable">If set to <c>true</c> enable.</param>
        /// <param name="root">Root.</param>
        /// <param name="path">Path.</param>
        public static void EnableButtonGo(bool enable, GameObject root, string path)
        {
            if (null == root)
            {
                return;
            }
            // Resolves the child at path and hands it to the GameObject overload. A missing root
            // returns quietly, while a missing path triggers the assert.
            Transform t = root.transform.FindChild(path);
            if (null == t)
            {
                Logger.Assert(false, " EnableBtnGo is Null! ");
                return;
            }
            UtilForFrame.EnableButtonGo(enable, t.gameObject);
        }

        /// <summary>
        /// Applies the enabled state in three places when each is present: the collider for hits,
        /// UIButton.isEnabled, and the tint of the first UISprite found.
        /// </summary>
        public static void EnableButtonGo(bool enable, GameObject btnGo)
        {
            if (null == btnGo)
            {
                return;
            }
            //move to lock state
            var boxCol = btnGo.GetComponent(typeof(BoxCollider)) as BoxCollider;
            if (null != boxCol)
            {
                boxCol.enabled = enable;
            }
            UIButton button = btnGo.GetComponent(typeof(UIButton)) as UIButton;
            if (null!= button)
            {
                button.isEnabled = enable;
            }

            // GetComponentInChildren checks btnGo itself before its children, so a sprite on the
            // button object takes priority. It is tinted white when enabled and grey when
            // disabled.
            UISprite sp = btnGo.GetComponentInChildren(typeof(UISprite)) as UISprite;
            if (null != sp)
            {
                Color c = enable ? Color.white : Color.gray;
                sp.color = c;
            }
        }

        /// <summary>
        /// Hides the unearned stars on a five-star row. Stars are only hidden here and never shown
        /// again, so a reused row keeps any stars an earlier, lower count hid.
        /// </summary>
        public static void ShowCardStart(GameObject starRoot, int starCount)
        {
            if (null == starRoot)
            {
                Logger.LogWarning("ShowCardStar   starRoot is Null!");
                return;
            }
            //用于显示锁定星星，显示开为亮星
            string path = string.Empty;
            // Hides from the top down. For example, starCount 3 gives count 2, which hides "star5"
            // and "star4". A count of 5 or more hides nothing.
            int count = 5 - starCount;
            for (int i = 0; i < count; ++i)
            {
                path = (5 - i).ToString();
                starRoot.transform.FindChild("star" + path).gameObject.SetActive(false);
            }
        }

        #region 好友申请通用

        /// <summary>
        /// Asks the player to confirm a friend request. Unless keepCurFrame is set, the current
        /// frame's root is hidden first.
        /// </summary>
        public static void ShowApplyFriendMessage(playerFriend data, int curFrameId, bool keepCurFrame, MessageBox.OnClickMsgBtnCB okCb, MessageBox.OnClickMsgBtnCB noCb)
        {
            if (!keepCurFrame)
            {
                GameObject curFrameRoot = GUIFrameMgrFactory.GetInstance().GetFrame(curFrameId).GetRoot();
                if (null != curFrameRoot)
                {
                    curFrameRoot.SetActive(false);
                }
            }
            // The player's name fills the language text's placeholder, and both callbacks are
            // passed unchanged to the OK/Cancel box.
            MessageBox.Show(MLangMgr.Inst().GetTextById((int)ELangTable.eFriendFrame_Denote_Confirm,
                                                        new string[] { data.player_name }),
                                                        EMsgBoxType.eOkAndCancelBtn, okCb, noCb);
        }

        #endregion

        #region TabSelectedMono

        /// <summary>
        /// Does nothing if the tab has no TabSelectedMono.
        /// </summary>
        public static void TabSelected(GameObject tabGo, bool isSelected)
        {
            TabSelectedMono tabScript = tabGo.GetComponent(typeof(TabSelectedMono)) as TabSelectedMono;
            if (null != tabScript)
            {
                tabScript.Selected(isSelected);
            }
        }

        #endregion

        //Test Path is right path
        public static Component GetComponentX(GameObject aRoot, string path, System.Type aType)
        {
            // Returns the component of type aType on the child at path. A null root or a missing
            // path triggers the assert and returns null.
            if (null == aRoot)
            {
                Logger.Assert(false, "GetComponentX root is Null!");
                return null;
            }
            Transform t = aRoot.transform.FindChild(path);
            if (null == t)
            {
                Logger.Assert(false, "GetComponentX Transform is Null!");
                return null;
            }
            return t.GetComponent(aType);
        }

        /// <summary>
        /// 为头像不足添加假设卡牌 
        /// </summary>
        /// <param name="cardDatasDic"></param>
        public static void AddCards(Dictionary<int, RoleData> cardDatasDic)
        {
            // Pads the dictionary up to five entries with placeholder roles. A count of five or
            // more adds nothing, because addCount would be zero or below.
            if (5 == cardDatasDic.Count)
            {
                return;
            }
            else
            {
                int cardCount = cardDatasDic.Count;

                // New keys run from count+1 to 5. For example, two entries give keys 3, 4 and 5,
                // with numbers -11, -9 and -7 and suits Heart, Heart and Club. A key that already
                // exists makes Add throw ArgumentException.
                int addCount = 5 - cardCount;

                for (int i = 1; i <= addCount; i++)
                {
                    var cardData = new RoleData();
                    var cic = new card_info_data();
                    // The placeholder is filled from the first entries of the two tables, so the
                    // padding values depend on how many are added, not on the key used.
                    cic.number = add_cards_num[i - 1];
                    cic.suits = add_cards_suit[i - 1];
                    cardData.cardInfoData = cic;
                    // Each placeholder RoleData has only cardInfoData set.
                    cardDatasDic.Add(i + cardCount, cardData);
                }
            }
        }


        #region 升级多部件
        /// <summary>
        /// Removes PlayerLvUp as the handler for the player level-up event ID.
        /// </summary>
        public static void UnregisterLevelUp()
        {
            IEventFactory.GetInstance().UnregisterEvent(Util.Event_PlayerLevelUp.EVENT_ID, PlayerLvUp);
        }
        /// <summary>
        /// 玩家升级 判断玩家是否升级
        /// </summary>
        /// <param name="data"></param>
        public static void PlayerLvUp(EventDataBase data = null)
        {
            // diff is the gap between the server-side level in userListData and the locally stored
            // cur_level. For example, 12 and 10 give 2.
            int diff = LocalUserData.GetInstance().userListData.level - LocalUserData.GetInstance().cur_level;

            // The frame is only set up and shown while hasLevelUp is set. The parameter is unused,
            // so the method can also be called with no event.
            if (LocalUserData.GetInstance().hasLevelUp)
            {
                PlayerLevelUpFrame plUpFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePlayerLevelUpFrame) as PlayerLevelUpFrame;
                if (plUpFrame != null)
                {

                    plUpFrame.back = false;
                    plUpFrame.curUserLv = LocalUserData.GetInstance().cur_level;
                    // cur_level + diff equals userListData.level, so the frame shows a step from
                    // the stored level to the current one, for example 10 to 12.
                    plUpFrame.nextUserLv = LocalUserData.GetInstance().cur_level + diff;
                    plUpFrame.heroLevelLimit = Formula_cs.GetHeroLevelLimit();
                    GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePlayerLevelUpFrame);
                }
            }
        }
        #endregion

        /// <summary>
        /// Reparents an item and keeps its own local scale. A null item is ignored.
        /// </summary>
        public static void AddParent(GameObject itemGo, Transform parentTran)
        {
            if (null == itemGo)
            {
                return;
            }

            // Assigning transform.parent keeps the world scale, which changes localScale under a
            // scaled parent. The old local scale is saved and put back after the move.
            Vector3 oldscale = itemGo.transform.localScale;
            itemGo.transform.parent = parentTran;
            itemGo.transform.localScale = oldscale;
            // The item is snapped to the parent's origin, whatever its position was before.
            itemGo.transform.localPosition = Vector3.zero;
        }

    }
}
