/*
 * Shows sweep results one round at a time as an animated chain. OnActive starts CallTweenPos,
 * which advances itemIndex and adds a round item to the grid. OnReFreshSweepItem fills that item
 * from SweepInfoData and plays its box animation, with AddAnimIdex set as the QuickCallAnim
 * callback. AddAnimIdex reveals the round's rewards one per call through CreateItem, and each
 * reward slot gets AddAnimIdex as its callback again. After the last reward, it tweens the grid
 * with CallTweenPos as the tween callback for the next round. itemIndex (round) and animidex
 * (reward within the round) are the shared cursors, both -1 before starting.
 */
using System;
using System.Linq;
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.Db;
using ZensaRix.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using ZensaRix.UI;
using ZensaRix.MLan;


namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Row data passed to the grid for one round. times holds the round's index as text, num holds
    /// the first reward's count, and content holds the round's position in sweepList; all keep
    /// their defaults for the closing item.
    /// </summary>
    public class SweepSettlenebtData : GridContentUserData
    {
        public int id;
        public string times = string.Empty;
        public int num;
        public int content;
    }

    public class SweepSettlenebtFrame : ListFrameBase
    {
        /// <summary>
        /// Object two levels above the last added item, holding the UIGrid; its QuickCallAnim runs
        /// the tween between rounds.
        /// </summary>
        private GameObject goParent = null;
        /// <summary>
        /// Most recently added round item. CreateItem and AddAnimIdex look up its reward slots and
        /// its empty-rewards label.
        /// </summary>
        private GameObject quickItem = null;
        public int itemIndex = -1;
        private float tweenHigt = 0f;
        private float delayTime = 0f;
        public int animidex = -1;
        /// <summary>
        /// Prefab for each round's item; itemEndPath is used once every round has been shown.
        /// </summary>
        public string itemPath = "UI/Prefab/Layer_Background/QuickFight.prefab";
        public string itemEndPath = "UI/Prefab/Layer_Background/QuickFight_end.prefab";
        private string curItemPath = string.Empty;
        private string animName = "QuickFightPop";

        public SweepSettlenebtFrame(int id) : base(id)
        {
        }

        public override void OnInitOnce()
        {
            framePrefabFile = "UI/Prefab/Layer_Background/QuickFightResult.prefab";
            base.OnInitOnce();
        }
        /// <summary>
        /// Called as each step of the chain finishes. Example with 3 rewards: animidex goes 0, 1
        /// and 2, each calling CreateItem. At 3 it resets to -1 and begins the tween with
        /// CallTweenPos as its callback.
        /// </summary>
        public void AddAnimIdex()
        {
            if (SweepInfoData.GetInstance().sweepList[itemIndex] == null)
            {
                return;
            }
            animidex++;
            // A round without rewards shows the ItemNone label with a text id. It then falls
            // through to the tween branch, since 0 is not below a count of 0.
            if (0 >= SweepInfoData.GetInstance().sweepList[itemIndex].items.Count
                || SweepInfoData.GetInstance().sweepList[itemIndex].items == null)
            {
                if (quickItem == null || quickItem.transform.FindChild("ItemNone/ItemLable") == null)
                {
                    return;
                }
                UILabel lable = quickItem.transform.FindChild("ItemNone/ItemLable").GetComponent<UILabel>();
                if (lable != null)
                {
                    lable.enabled = true;
                    lable.text = MLangMgr.Inst().GetText(101129);
                }
            }
            if (animidex < SweepInfoData.GetInstance().sweepList[itemIndex].items.Count)
            {
                CreateItem(animidex);
            }
            else
            {
                animidex = -1;
                // Round 0 passes a height of 0 and every later round passes 164, both with the
                // same 0.5 delay.
                if (itemIndex >= 1)
                {
                    tweenHigt = 164f;
                    delayTime = 0.5f;
                }
                else
                {
                    tweenHigt = 0f;
                    delayTime = 0.5f;
                }

                if (goParent == null)
                {
                    return;
                }
                //动画播放完成后进行位置移动
                QuickCallAnim quick = goParent.GetComponent<QuickCallAnim>();
                if (quick == null)
                {
                    return;
                }
                quick.pQuickTweenEvent = CallTweenPos;
                quick.TweenBegin(tweenHigt, delayTime);
            }
        }

        /// <summary>
        /// Advances to the next round. While rounds remain, it re-enables the grid parent's
        /// collider and adds a round item. Past the last round, it switches to the end prefab,
        /// raises the back button's depth by 10, disables the collider, calls PlayerLvUp and adds
        /// the closing item.
        /// </summary>
        public void CallTweenPos()
        {
            itemIndex++;
            if (itemIndex < SweepInfoData.GetInstance().sweepList.Count)
            {
                curItemPath = itemPath;
                if (null != goParent)
                {
                    goParent.transform.parent.GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
                curItemPath = itemEndPath;
                GetRoot().transform.FindChild("Btn_back").GetComponent<UIWidget>().depth += 10;
                goParent.transform.parent.GetComponent<BoxCollider>().enabled = false;
                UtilForFrame.PlayerLvUp(null);
            }
            RefreshSweepList(itemIndex);
        }

        public override void OnActive()
        {
            base.OnActive();
            // The grid gets a QuickCallAnim on activation, and the cursors are reset so that the
            // CallTweenPos below starts at round 0.
            this.gridGo.gameObject.AddComponent<QuickCallAnim>();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += CloseSweepFrame;
            itemIndex = -1;
            animidex = -1;
            curItemPath = itemPath;
            CallTweenPos();
        }
        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] -= CloseSweepFrame;
            // PlayerLvUp is also called when leaving, as it is after the last round.
            UtilForFrame.PlayerLvUp(null);
            base.OnDeactive();
        }

        public void CloseSweepFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
        /// <summary>
        /// animidex is -1 whenever this runs from CallTweenPos, so items[animidex + 1] reads the
        /// round's first reward. An index past the end, or a round with no rewards, keeps the
        /// default data.
        /// </summary>
        private void RefreshSweepList(int i)
        {
            SweepSettlenebtData sweepSettlenebtData = new SweepSettlenebtData();
            if (i < SweepInfoData.GetInstance().sweepList.Count &&
                0 < SweepInfoData.GetInstance().sweepList[i].items.Count)
            {
                sweepSettlenebtData.num = SweepInfoData.GetInstance().sweepList[i].items[animidex + 1].num;
                sweepSettlenebtData.times = SweepInfoData.GetInstance().sweepList[i].index.ToString();
                sweepSettlenebtData.content = i;
            }
            AddCardSoul(curItemPath, sweepSettlenebtData, (OnReFreshSweepItem));
        }
        public void AddCardSoul(string itemPrefabFile, GridContentUserData aData, UIGridContent.RefreshContentCallback callbacktion)
        {
            base.AddItem(itemPrefabFile, aData, callbacktion, true);
        }
        /// <summary>
        /// Each label is filled only if the item prefab has that child, so the round and end
        /// prefabs share this callback. The values come from the round at itemIndex.
        /// </summary>
        public void OnReFreshSweepItem(GridContentUserData aData, GameObject itemGo)
        {
            if (null != itemGo.transform.FindChild("title"))
            {
                itemGo.transform.FindChild("title").GetComponent<UILabel>().text
                    = MLangMgr.Inst().GetTextById(101128, new string[]{
                    SweepInfoData.GetInstance().sweepList[itemIndex].index.ToString()
                });
            }
            if (null != itemGo.transform.FindChild("Gold_Num"))
            {
                itemGo.transform.FindChild("Gold_Num").GetComponent<UILabel>().text
                  = SweepInfoData.GetInstance().sweepList[itemIndex].reward_gold.ToString();
            }
            if (null != itemGo.transform.FindChild("Exp_Num"))
            {
                itemGo.transform.FindChild("Exp_Num").GetComponent<UILabel>().text
                = SweepInfoData.GetInstance().sweepList[itemIndex].reward_exp.ToString();
            }
            if (null != itemGo.transform.FindChild("HeroExp"))
            {
                itemGo.transform.FindChild("HeroExp").GetComponent<UILabel>().text
                  = SweepInfoData.GetInstance().sweepList[itemIndex].hero_exp.ToString();
            }
            if (null != itemGo.transform.FindChild("ItemNone"))
            {
                itemGo.transform.FindChild("ItemNone/ItemLable").GetComponent<UILabel>().enabled = false;
            }
            // Box_By gets AddAnimIdex as its QuickCallAnim callback and then plays the pop
            // animation, which starts the reward chain for this round.
            if (null != itemGo.transform.FindChild("Box_By"))
            {
                GameObject go = itemGo.transform.FindChild("Box_By").gameObject;
                QuickCallAnim quick = go.transform.GetComponent<QuickCallAnim>();
                quick.pQuickCallEvent = AddAnimIdex;
                Animation go_playAnim = go.GetComponent<Animation>();
                go_playAnim.Play(animName);
            }
            // The latest item and its grid are remembered for AddAnimIdex and CreateItem, and the
            // grid is repositioned to fit the new item.
            goParent = itemGo.transform.parent.parent.gameObject;
            quickItem = itemGo;
            goParent.transform.GetComponent<UIGrid>().Reposition();
        }

        //创建相关的显示道具的信息
        public void CreateItem(int numIndex)
        {
            // Builds reward numIndex of the current round into slot Item{numIndex + 1} of the
            // current round item, so numIndex 0 goes to Item1. It returns early when the data, the
            // round item or the slot is missing.
            GameObject item = null;
            if (SweepInfoData.GetInstance().sweepList[itemIndex] == null
                || SweepInfoData.GetInstance().sweepList[itemIndex].items == null
                || SweepInfoData.GetInstance().sweepList[itemIndex].items[numIndex] == null)
            {
                return;
            }
            int sweepItmeId = SweepInfoData.GetInstance().sweepList[itemIndex].items[numIndex].item_id;
            int num = SweepInfoData.GetInstance().sweepList[itemIndex].items[numIndex].num;
            if (quickItem == null)
            {
                return;
            }
            if (quickItem.transform.FindChild("Item/Item" + (numIndex + 1)) == null)
            {
                return;
            }
            item = quickItem.transform.FindChild("Item/Item" + (numIndex + 1)).gameObject;
            if (item == null)
            {
                return;
            }
            // One builder per item kind. Formula_cs.GetItemDataByID receives the id together with
            // all seven. Card data builds a hero, soul or soldier card by card_type; any other
            // card_type builds nothing.
            System.Action<object> fun = (obj) =>
            {
                all_cards_info.all_cards_info_data data = (all_cards_info.all_cards_info_data)obj;
                switch (data.card_type)
                {
                    case (int)EItemType.eCard:
                        {
                            GameObject go = UICommonUtil.MakeHeroCard(data, item);
                            go.transform.FindChild("Label").gameObject.SetActive(false);
                        }
                        break;
                    case (int)EItemType.eSoulCard:
                        {
                            UICommonUtil.MakeSoulCard(data, num, item, true);
                        }
                        break;
                    case (int)EItemType.eSoldierCard:
                        {
                            UICommonUtil.MakeSoldierCard(data, num, item, false, true);
                        }
                        break;
                }
            };
            System.Action<object> fun2 = (obj) =>
            {
                itemInfo itemData = new itemInfo();
                itemData.item_id = sweepItmeId;
                itemData.num = 0;
                itemData.type = (int)EGoodsType.AccountItem;
                GameObject equipSquare = UICommonUtil.MakeEquipCardSquare(itemData, item);
                equipSquare.transform.FindChild("Label").gameObject.SetActive(false);
            };
            System.Action<object> fun3 = (obj) =>
            {
                GameObject runeSquare = UICommonUtil.MakeRuneSquareCard(sweepItmeId, num, item, true);
                runeSquare.transform.localScale = Vector3.one;
            };
            System.Action<object> fun4 = (obj) =>
            {
                itemInfo itemData = new itemInfo();
                itemData.item_id = sweepItmeId;
                itemData.num = 0;
                itemData.type = (int)EGoodsType.AccountItem;
                GameObject equipSquare = UICommonUtil.MakeEquipFragSquare(itemData, item);
            };
            System.Action<object> fun5 = (obj) =>
            {
                GameObject peopCard = UICommonUtil.MakePeopCard(sweepItmeId, item, num, true);
            };
            System.Action<object> fun6 = (obj) =>
            {
                GameObject material = UICommonUtil.MakeMaterialSquare(sweepItmeId, num, item);
            };

            System.Action<object> fun8 = (obj) =>
            {
                GameObject material = UICommonUtil.MakeMaterialSquare(sweepItmeId, num, item);
            };
            Formula_cs.GetItemDataByID(sweepItmeId, fun, fun2, fun3, fun4, fun5, fun6,fun8);

            // The slot continues the chain by setting AddAnimIdex as its QuickCallAnim callback
            // and playing the pop animation. Without QuickCallAnim or Animation on the slot, no
            // further reward is started from here.
            QuickCallAnim quick = item.transform.GetComponent<QuickCallAnim>();
            if (quick == null)
            {
                return;
            }
            quick.pQuickCallEvent = AddAnimIdex;
            Animation animChildGo = item.GetComponent<Animation>();
            if (animChildGo == null)
            {
                return;
            }
            animChildGo.Play(animName);
        }

        /// <summary>
        /// Runs the base handling and then goes back one frame, as the close button does.
        /// </summary>
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            CloseSweepFrame(null, null, string.Empty);
        }
    }

}
