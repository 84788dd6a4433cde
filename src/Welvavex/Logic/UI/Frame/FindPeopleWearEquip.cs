/*
 * Lists, inside the equip screen, the heroes that could wear the currently selected equipment,
 * split into two pages held in up and down. Start fills both lists from the player package data,
 * loads two row prefabs, subscribes to the replace and page-switch GUI events, and builds the up
 * page. End undoes each of these steps in turn. Refresh destroys the rows built before and then,
 * from a timer callback, creates one row per hero plus a trailing page button whose EventMsg holds
 * the other page's state id. OtherEquip parses that id to pick the list, and ReplaceEquip parses a
 * hero card id from a row button and hands it to EquipTools with the selected equipment.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Welvavex.Logic.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Util;
using ZensaRix.MLan;
using ZensaRix.UI;
using ZensaRix.Res;
using Welvavex.Logic.Frame;
using ZensaRix.Event;
using ZensaRix.Util;
using ZensaRix.Time;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Equip-screen branch state; the constructor tags it with EFindPeopleWear in mState.
    /// </summary>
    public class FindPeopleWearEquip : EquipStateBase
    {
        private Animation ani;
        /// <summary>
        /// Animation on the hero_list root; PlayAnim is called with 1 on Start and with -1 on End
        /// when no change happened.
        /// </summary>
        private Animation curAni;

        //ui
        private AssetRef assetR;
        private AssetRef btnAssetR;
        private GameObject root;
        /// <summary>
        /// Read by CallAnim: true from Start and false from End, so the animation callback shows or
        /// hides root to match the current phase.
        /// </summary>
        private bool isShowUI = true;

        string heroitem = "UI/Prefab/Layer_Background/Equip_Icon.prefab";
        string btnitem = "UI/Prefab/Layer_Background/Equip_Icon_Other.prefab";

        /// <summary>
        /// Filled through ref by GetHeroWearEquip in Start; up is the first page shown, down the
        /// page reached through the page button.
        /// </summary>
        private List<HeroEquipData> up = new List<HeroEquipData>();
        private List<HeroEquipData> down = new List<HeroEquipData>();
        /// <summary>
        /// Every row and page button created by Refresh, kept so Refresh and End can destroy them.
        /// </summary>
        private List<GameObject> goList = new List<GameObject>();

        public FindPeopleWearEquip() : base()
        {
            mState = EquipBranchState.EFindPeopleWear;
        }

        public override void Start()
        {
            isShowUI = true;
            // The manager's root must have a child named hero_list, or this lookup fails.
            root = EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list").gameObject;

            curAni = root.GetComponent<Animation>();
            // Lets the QuickCallAnim component on root call CallAnim.
            root.GetComponent<QuickCallAnim>().pQuickTweenEvent = CallAnim;

            ani = EquipStateManager.Inst().mainAnimation;
            EquipStateManager.Inst().PlayAnim(curAni, 1);

            root.SetActive(true);
            LocalUserData.GetInstance().mPlayerPackageData.GetHeroWearEquip(EquipStateManager.Inst().equipData, ref up, ref down);

            // Loaded synchronously here because the deferred builder in Refresh needs both; End
            // releases them and sets them to null, which makes a still pending builder return
            // without building.
            assetR = IResFact.Inst().LoadAssetImmediately(heroitem);
            btnAssetR = IResFact.Inst().LoadAssetImmediately(btnitem);

            // Each subscription here has a matching removal in End; without it the handlers would
            // stay registered after this state ends.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipReplaceEquip] += ReplaceEquip;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOtherEquip] += OtherEquip;

            // With both lists empty only the placeholder text is shown and no rows are built;
            // otherwise the up page is built first.
            if (0 >= up.Count && 0 >= down.Count)
            {
                EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list/background/text").gameObject.SetActive(true);
            }
            else
            {
                EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list/background/text").gameObject.SetActive(false);
                Refresh(up, true);
            }
        }

        public override void End()
        {
            isShowUI = false;
            // When isChange is set, CallAnim runs at once and hides root because isShowUI is
            // already false; otherwise the animation is played with -1.
            if (EquipStateManager.Inst().isChange)
            {
                CallAnim();
            }
            else
            {
                EquipStateManager.Inst().PlayAnim(curAni, -1);
            }
            curAni = null;

            GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipReplaceEquip] -= ReplaceEquip;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOtherEquip] -= OtherEquip;

            // Destroys every spawned row and puts the grid back at the origin so the next build
            // starts from the top.
            if (0 < goList.Count)
            {
                for (int i = 0, count = goList.Count; i < count; ++i)
                {
                    UnityEngine.Object.Destroy(goList[i]);
                }
                EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list/HeroList/Grid").localPosition = Vector3.zero;
                goList.Clear();
            }

            if (null != btnAssetR)
            {
                btnAssetR.Release();
                btnAssetR = null;
            }

            if (null != assetR)
            {
                assetR.Release();
                assetR = null;
            }
        }

        public void CallAnim()
        {
            root.gameObject.SetActive(isShowUI);
        }

        private void Refresh(List<HeroEquipData> heroEquip, bool isUpEquip)
        {
            // Guards the grid lookups below, which go through the manager's root.
            if (null == EquipStateManager.Inst().GetRoot())
            {
                Logger.LogWarning("getroot is null");
                return;
            }


            // Same cleanup as in End, so switching pages replaces the rows instead of adding to
            // them.
            if (0 < goList.Count)
            {
                for (int i = 0, count = goList.Count; i < count; ++i)
                {
                    UnityEngine.Object.Destroy(goList[i]);
                }

                EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list/HeroList/Grid").localPosition = Vector3.zero;
                goList.Clear();
            }

            GameObject tip = root.transform.FindChild("Title").gameObject;

            tip.SetActive(true);
            tip.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(910903);

            int timer;
            // Rows are built in this timer callback, not at once; it captures heroEquip and
            // isUpEquip and reads assetR and btnAssetR when it fires.
            TimerFactory.GetInstance().CreateAndStart(100, ()=> {
                if (null == assetR || null == btnAssetR)
                {
                    return;
                }
                Transform grid = EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list/HeroList/Grid");
                for (int i = 0, length = heroEquip.Count; i < length; ++i)
                {
                    GameObject go = UnityEngine.Object.Instantiate(assetR.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                    go.transform.parent = grid;
                    // Makes dragging a row move the whole grid.
                    go.GetComponent<UIDragObject>().target = grid;
                    goList.Add(go);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;

                    // Localized hero name, two spaces, then "Lv." and the card level; for level 12
                    // the text ends in "  Lv.12".
                    go.transform.FindChild("equip_name").GetComponent<UILabel>().text =
                        MLangMgr.Inst().GetText(heroEquip[i].heroData.roleHeroInfo.role_name) + "  Lv." + heroEquip[i].heroData.cardListData.level;

                    go.transform.FindChild("IconHero").gameObject.SetActive(true);
                    // The large icon sprite is the icon name with "_L" appended, so "hero01"
                    // becomes "hero01_L".
                    go.transform.FindChild("IconHero").GetComponent<UISprite>().spriteName = heroEquip[i].heroData.roleHeroInfo.icon_name + "_L";

                    // The "use" label appears only for a hero already wearing equipment, with that
                    // equipment's localized name inserted into text 910473.
                    if (null != heroEquip[i].equipData)
                    {
                        go.transform.FindChild("use").gameObject.SetActive(true);
                        go.transform.FindChild("use").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(910473, MLangMgr.Inst().GetText(heroEquip[i].equipData.equip_Info.name));
                    }
                    int quality = heroEquip[i].heroData.cardListData.quality;
                    int grade = heroEquip[i].heroData.cardListData.grade;
                    CardAttrAttachPicMono cardAttrAttachPicMono = go.GetComponent<CardAttrAttachPicMono>();
                    // Adds the component when the prefab lacks it; SetInfo receives only quality
                    // and grade, with zero for the other arguments.
                    if (null == cardAttrAttachPicMono)
                    {
                        cardAttrAttachPicMono = go.AddComponent<CardAttrAttachPicMono>();
                    }
                    cardAttrAttachPicMono.SetInfo(0, 0, quality, 0, grade);

                    GetWearEquipType(heroEquip[i], go);

                    // Each attribute key fills the next child Pro1, Pro2 and so on, so the prefab
                    // needs as many Pro children as there are keys; a value of 0 or more shows the
                    // up arrow, a negative one the down arrow.
                    int num = 1;
                    foreach (string keys in heroEquip[i].attributeValue.Keys)
                    {
                        go.transform.FindChild("Pro" + num).gameObject.SetActive(true);
                        go.transform.FindChild("Pro" + num + "/label").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextByAlias(keys);
                        go.transform.FindChild("Pro" + num + "/change").GetComponent<UILabel>().text = heroEquip[i].attributeValue[keys].ToString();
                        if (0 <= heroEquip[i].attributeValue[keys])
                        {
                            go.transform.FindChild("Pro" + num + "/up").gameObject.SetActive(true);
                        }
                        else
                        {
                            go.transform.FindChild("Pro" + num + "/down").gameObject.SetActive(true);
                        }
                        ++num;
                    }
                }

                // One page button is appended after all hero rows.
                GameObject btnGo = UnityEngine.Object.Instantiate(btnAssetR.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                btnGo.transform.parent = grid;
                goList.Add(btnGo);
                btnGo.transform.localScale = Vector3.one;

                GameObject btn = btnGo.transform.FindChild("Btn").gameObject;
                // On the up page the button shows "text" and "closeR" and sends EFindPeopleDown;
                // on the down page it shows "return" and "closeL" and sends EFindPeopleUp, as the
                // id OtherEquip parses.
                if (isUpEquip)
                {
                    btnGo.transform.FindChild("text").gameObject.SetActive(true);

                    btn.transform.FindChild("closeR").gameObject.SetActive(true);
                    btn.GetComponent<BtnMonoHandler>().EventMsg = ((int)EquipBranchState.EFindPeopleDown).ToString();
                }
                else
                {
                    btnGo.transform.FindChild("return").gameObject.SetActive(true);

                    btn.transform.FindChild("closeL").gameObject.SetActive(true);
                    btn.GetComponent<BtnMonoHandler>().EventMsg = ((int)EquipBranchState.EFindPeopleUp).ToString();
                }

                if (null != EquipStateManager.Inst().GetRoot())
                {
                    // Lays out the grid once every child has been added.
                    EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list/HeroList/Grid").GetComponent<UIGrid>().Reposition();
                }
            }, out timer);
        }

        /// <summary>
        /// Sets up a row by its type: eLeveUp only shows the "text" child, eReplace and eWear show
        /// Btn_replace or Btn_use carrying the hero card id as EventMsg, and any other type
        /// triggers an assert.
        /// </summary>
        public void GetWearEquipType(HeroEquipData heroData, GameObject go)
        {
            GameObject btnGo = null;
            switch (heroData.type)
            {
                case HeroWearEquipType.eLeveUp:
                    {
                        go.transform.FindChild("text").gameObject.SetActive(true);
                        break;
                    }
                case HeroWearEquipType.eReplace:
                    {
                        btnGo = go.transform.FindChild("Btn_replace").gameObject;
                        btnGo.SetActive(true);
                        btnGo.GetComponent<BtnMonoHandler>().EventMsg = heroData.heroData.cardListData.id.ToString();
                        break;
                    }
                case HeroWearEquipType.eWear:
                    {
                        btnGo = go.transform.FindChild("Btn_use").gameObject;
                        btnGo.SetActive(true);
                        btnGo.GetComponent<BtnMonoHandler>().EventMsg = heroData.heroData.cardListData.id.ToString();
                        break;
                    }
                default:
                    {
                        Logger.Assert(false, "error! type is not correct" + heroData.type);
                        break;
                    }
            }
        }

        public void OtherEquip(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // The command is the state id set as EventMsg by Refresh; int.Parse throws on text
            // that is not a number, and any value other than EFindPeopleDown shows the up page.
            int type = int.Parse(command);
            if (EquipBranchState.EFindPeopleDown == (EquipBranchState)type)
            {
                Refresh(down, false);
            }
            else
            {
                Refresh(up, true);
            }
        }

        public void ReplaceEquip(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // The command is the hero card id that GetWearEquipType placed on the row button.
            int heroId = int.Parse(command);
            EquipTools.GetInstance().TakeOnEquip(EquipStateManager.Inst().equipData, heroId);
        }
    }
}
