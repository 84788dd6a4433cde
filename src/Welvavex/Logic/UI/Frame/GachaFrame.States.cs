/*
 * Runs the card-draw screens of a GachaFrame as states that share the base class StateBase, which
 * holds the frame and a state tag and requires Start and End. The select state fills in the gacha
 * type cards, asks the server for gacha info and re-sends the reply as an event. While it is
 * active it also listens for diamond-privilege updates. The peep state asks the server for an
 * opening deal, shows it face up and then flips the cards. The multi-draw state turns each card
 * click into a paid draw whose price grows with a counter. All three register click handlers in
 * the shared GUIEventMgr.funcs table and use timed animation steps before changing state through
 * the frame.
 */
using ZensaRix.UI;
using ZensaRix.Util;
using ZensaRix.Time;
using ZensaRix.NetWork;
using ZensaRix.Event;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using ZensaRix.MLan;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// State for choosing a gacha type on SubFrame1. It refreshes its labels on Start and plays the
    /// SelectFrame animation in and out.
    /// </summary>
    internal class GachaSelectState: StateBase
    {
        
        /// <summary>
        /// Tags the state as eSelectTypeFrame, which the base class exposes through the state
        /// property.
        /// </summary>
        public GachaSelectState(GachaFrame aFrame)
        {
            mState = EGachaFrameState.eSelectTypeFrame;
            frame = aFrame;
        }
        
        public override void Start()
        {
            // Keeps the card-2 bonus display in step with privilege changes while this state is
            // active. End unregisters the same handler, so every Start must be matched by an End
            // or the handler stays subscribed.
            IEventFactory.GetInstance().RegisterEvent(Event_UpdateDiamondPrivilege.ID, UpdateDiamondPrivilege);
            Refresh();

            //动画效果
            int d = 0;
            // A one-shot timer delays the open animation by 100 ms. Create returns its id through
            // d, and the timer only runs once Start(d) is called.
            TimerFactory.GetInstance().Create(100, OnPlayStartAnim, out d);
            TimerFactory.GetInstance().Start(d);
        }
        
        public override void End()
        {
            // Removes the handler registered in Start, so privilege events no longer touch this
            // screen after it closes.
            IEventFactory.GetInstance().UnregisterEvent(Event_UpdateDiamondPrivilege.ID, UpdateDiamondPrivilege);
            //动画效果
            int d = 0;
            TimerFactory.GetInstance().Create(1, OnPlayEndAnim, out d); //关闭动画效果
            TimerFactory.GetInstance().Start(d);
        }
        
        private void OnPlayStartAnim()
        {
            // Plays the SelectFrame animation with the flag set to true; OnPlayEndAnim plays the
            // same path with false.
            frame.PlayAnimation(string.Empty, "SubFrame1/SelectFrame", true);
        }

        private void OnPlayEndAnim()
        {
            frame.PlayAnimation(string.Empty, "SubFrame1/SelectFrame", false);
        }

        /// <summary>
        /// Rebuilds the whole selection screen and returns early if the frame has no root. It shows
        /// SubFrame1, hides card 3 while the feature is locked, and fills in the texts and ten-draw
        /// prices. It then requests fresh gacha info and redraws the privilege bonus.
        /// </summary>
        public void Refresh()
        {
            GameObject go = frame.GetRoot();
            if (null == go)
                return;
            
            var subf1 = go.transform.FindChild("SubFrame1");
            
            if (null != subf1)
            {
                subf1.gameObject.SetActive(true);
            }
            
            //关闭宝符按钮
            if (!Formula_cs.IsFeatureUnlock(Welvavex.Logic.UData.EHomeFeature.eFateGacha))
            {
                var card3 = subf1.Find("SelectFrame/GachaCard3");
                card3.gameObject.SetActive(false);
                // With card 3 hidden, SubFrame1 moves to x = 140 and keeps its y and z, so the two
                // remaining cards are laid out again.
                subf1.localPosition = new UnityEngine.Vector3(140, subf1.localPosition.y, subf1.localPosition.z);
            }
            
            frame.RefreshRes();
            
            go.transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/gacha_frame_gold").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(100061);
            // The gem card text depends on gem_gacha_first: 1 shows text 100062 and 0 shows
            // 100076. Any other value leaves the label as it was.
            if (LocalUserData.GetInstance().gem_gacha_first == 1)
            {
                go.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/gacha_frame_gem").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(100062);
            }
            else if (LocalUserData.GetInstance().gem_gacha_first == 0)
            {
                go.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/gacha_frame_gem").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(100076);
            }
            
            go.transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/TenBtn/Label").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(100510);
            // Price types 6 and 7 supply the ten-draw prices shown on card 1 and card 2.
            go.transform.FindChild("SubFrame1/SelectFrame/GachaCard1/CardBack/TenBtn/MoneyValue").gameObject.GetComponent<UILabel>().text = Formula_cs.GetGachaPriceByType(6).ToString();
            go.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/TenBtn/Label").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(100510);
            go.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/TenBtn/MoneyValue").gameObject.GetComponent<UILabel>().text = Formula_cs.GetGachaPriceByType(7).ToString();
            
            RefreshGachaoInfo();
            
            frame.ChangeButtonStatus("Window/Btn_close", true);
            
            // Called directly with null because the handler never reads its argument. This sets
            // the privilege display now instead of waiting for an event.
            UpdateDiamondPrivilege(null);
        }
        
        /// <summary>
        /// Sets the free-gacha timer display up with InitFreeGachaTime(true) before the request,
        /// and calls it again with false only after a successful reply.
        /// </summary>
        private void RefreshGachaoInfo()
        {
            frame.InitFreeGachaTime(true);
            
            // The screen stays blocked until the reply arrives; the callback unblocks it first,
            // whatever the result.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSgetPlayerGachaInfo send = new CTSgetPlayerGachaInfo();
            SocketClient.ShareInstance().SendMsg(send, (jd) =>
            {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCgetPlayerGachaInfo rec = new STCgetPlayerGachaInfo();
                rec.Parse(jd);
                if (rec.code == ErrorCode.OK)
                {
                    // Copies the reply into a new Event_UpdateGachaInfo and copies multiItems
                    // element by element into the event's own list. It then broadcasts the event
                    // to other listeners.
                    Event_UpdateGachaInfo ndata = new Event_UpdateGachaInfo();
                    ndata.gold_cnt = rec.GachaInfo.gold_cnt;
                    ndata.goldRecoveryTime = rec.GachaInfo.goldRecoveryTime;
                    ndata.diamondRecoveryTime = rec.GachaInfo.diamondRecoveryTime;
                    ndata.gold1st = rec.GachaInfo.gold1st;
                    ndata.free1st = rec.GachaInfo.free1st;
                    ndata.multiple = rec.GachaInfo.multiple;
                    ndata.multiItems.Clear();
                    for (int i = 0; i < rec.GachaInfo.multiItems.Count; i++)
                    {
                        ndata.multiItems.Add(rec.GachaInfo.multiItems[i]);
                    }
                    IEventFactory.GetInstance().SendEvent(ndata);

                    frame.InitFreeGachaTime(false);
                    frame.RefdiamondFakeTimes(rec.GachaInfo.diamondFakeTimes);
                }
                else
                {
                    // On an error code only the "nethint" event is sent. The free-gacha timer
                    // stays as InitFreeGachaTime(true) left it, and diamondFakeTimes is not
                    // updated.
                    EventSystem.Instance().DispatchEvent("nethint", rec.code);
                }
            });
        }
        
        private void UpdateDiamondPrivilege(EventDataBase data)
        {
            // When the GacheDouble tab is not open, the handler returns before touching anything,
            // so the display keeps its previous state.
            if (!Formula_cs.DoubleOpening((int)TabType.GacheDouble))
                return;
            
            GameObject go = frame.GetRoot();
            if (null == go)
                return;

            // A positive multiple shows the ratio panel and the box_time sprite. Zero or less
            // hides both.
            if (ResetFreeGemGachaCount.GetInstance().multiple > 0)
            {
                go.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/ratio").gameObject.SetActive(true);
                
                // Icons are filled only when there are 1 to 3 ids, one for each
                // RootWeek1..RootWeek3 node. An id of 0 skips its slot and leaves it untouched.
                // For example, ids [5, 0, 9] fill RootWeek1 and RootWeek3.
                if (ResetFreeGemGachaCount.GetInstance().item_ids != null && ResetFreeGemGachaCount.GetInstance().item_ids.Count > 0 && ResetFreeGemGachaCount.GetInstance().item_ids.Count <= 3)
                {
                    for (int aIndex =0; aIndex < ResetFreeGemGachaCount.GetInstance().item_ids.Count; aIndex++)
                    {
                        GameObject smallIconTmpl = go.transform.Find("SubFrame1/SelectFrame/GachaCard2/CardBack/ratio/RootWeek" + (aIndex + 1).ToString()).gameObject;
                        
                        if(ResetFreeGemGachaCount.GetInstance().item_ids[aIndex] != 0)
                        {
                            UICommonUtil.ShowCard(ResetFreeGemGachaCount.GetInstance().item_ids[aIndex], smallIconTmpl, 0, true);
                        }
                    }
                }
                
                
                go.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/background/box_time").gameObject.GetComponent<UISprite>().enabled = true;

                // Text 910694 gets its "#" replaced by the multiple. With multiple = 2, every "#"
                // becomes "2".
                go.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/ratio/gacha01").gameObject.GetComponent<UILabel>().text = MLangMgr.StringReplace(MLangMgr.Inst().GetText(910694), "#", ResetFreeGemGachaCount.GetInstance().multiple.ToString());
            }
            else
            {
                go.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/background/box_time").gameObject.GetComponent<UISprite>().enabled = false;
                go.transform.FindChild("SubFrame1/SelectFrame/GachaCard2/CardBack/ratio").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// State for repeated paid draws on SubFrame2. Each card click sends one draw request, and the
    /// price is looked up from contiDrawCount.
    /// </summary>
    internal class GachaMultiDrawState: StateBase
    {
        /// <summary>
        /// Starts at 1 and is sent as Count and used for price lookups. It goes up by one after
        /// each successful draw. Neither Start nor End resets it, so an instance that is used again
        /// keeps its count.
        /// </summary>
        private int contiDrawCount = 1;
        
        public GachaMultiDrawState(GachaFrame aFrame)
        {
            mState = EGachaFrameState.eMultiDrawFrame;
            frame = aFrame;
        }
        
        public override void Start()
        {
            // Puts this state's handlers into the shared GUIEventMgr.funcs slots. End does not
            // clear them. The peep state's Start sets the draw slot to null and replaces the back
            // slot.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaDrawBtn] = OnClkDraw;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBackContiDrawBtn] = OnClkBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeContiCardBtn] = OnClkChange;

            frame.ClearHeroModal();
            int d;
            //动画效果
            TimerFactory.GetInstance().CreateAndStart(100, () => 
            {
                // The root check lets a timer that fires after the frame has closed do nothing.
                if (null == frame.GetRoot())
                    return;
                for (int i = 1; i <= 4; ++i)
                {
                    frame.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard" + i + "/GachaCard", true);
                }
            }, out d);
            
            TimerFactory.GetInstance().CreateAndStart(800, () => 
            {
                if (null == frame.GetRoot())
                    return;
                for (int i = 1; i <= 4; ++i)
                {
                    frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + i + "/GachaCard", true);
                }
            }, out d);
            
            TimerFactory.GetInstance().CreateAndStart(800, () => 
            {
                frame.ClearCardGrp();
            }, out d);
            
            TimerFactory.GetInstance().CreateAndStart(1000, () => 
            {
                //价格
                ShowDrawPrice(true);
                ShowBtn(true);
                frame.AllowCardBackCollider(true);
            }, out d);
        }
        
        public override void End()
        {
            // Hides the buttons and card-back colliders only; the handlers set in Start remain in
            // the table.
            ShowBtn(false);
            frame.AllowCardBackCollider(false);
        }

        // 30-02_换卡动画
        private void OnClkChange(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Change-card timeline: at 100 ms the withdraw animation plays, at 400 ms the cards go
            // up, and at 800 ms they go down and the group is cleared. At 1000 ms the open-draw
            // animation plays and the state switches to ePeepFrame, whose Start requests a new
            // deal.
            frame.ClearHeroModal();
            int d = 0;
            TimerFactory.GetInstance().CreateAndStart(100, () => 
            {
                frame.PlayWithdrawAnim();
            }, out d);
            
            TimerFactory.GetInstance().CreateAndStart(400, () => 
            {
                if (null == frame.GetRoot())
                    return;
                for (int i = 1; i <= 4; ++i)
                {
                    frame.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard" + i + "/GachaCard", true, null);
                }
            }, out d);
            
            TimerFactory.GetInstance().CreateAndStart(800, () => 
            {
                if (null == frame.GetRoot())
                    return;
                for (int i = 1; i <= 4; ++i)
                {
                    frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + i + "/GachaCard", true, null);
                }
            }, out d);
            
            TimerFactory.GetInstance().CreateAndStart(800, () => { frame.ClearCardGrp(); }, out d);
            
            TimerFactory.GetInstance().CreateAndStart(1000, () => 
            {
                frame.PlayOpenDrawAnim();
            }, out d);
            
            TimerFactory.GetInstance().CreateAndStart(1000, () => 
            {
                frame.ChangeState(EGachaFrameState.ePeepFrame);
                
            }, out d);
        }

        private void OnClkBack(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // The exit sequence is passed as a callback to frame.OnClkContiDrawBack and only runs
            // when the frame calls it. Timeline: at 100 ms withdraw, at 400 ms up, at 800 ms down
            // and clear, and at 1000 ms the state switches to eDrawCardFrame. The failed-draw path
            // also calls this with null arguments, which are never read.
            frame.OnClkContiDrawBack(()=> {
                frame.ClearHeroModal();
                int d = 0;
                TimerFactory.GetInstance().CreateAndStart(100, () => {
                    frame.PlayWithdrawAnim();
                }, out d);
                TimerFactory.GetInstance().CreateAndStart(400, () => {
                    if (null == frame.GetRoot())
                        return;
                    for (int i = 1; i <= 4; ++i)
                    {
                        frame.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard" + i + "/GachaCard", true);
                    }
                }, out d);
                TimerFactory.GetInstance().CreateAndStart(800, () => { 
                    if (null == frame.GetRoot())
                        return;
                    for (int i = 1; i <= 4; ++i)
                    {
                        frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + i + "/GachaCard", true);
                    }
                }, out d);
                TimerFactory.GetInstance().CreateAndStart(800, () => { frame.ClearCardGrp(); }, out d);
                
                TimerFactory.GetInstance().CreateAndStart(1000, () =>
                {
                    frame.ChangeState(EGachaFrameState.eDrawCardFrame);
                }, out d);
            });
        }

        private void OnClkDraw(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            int c;
            // The command string carries the index of the clicked card; a value that is not an
            // integer is ignored.
            if (!SysUtil.TryParseIntValue(command, out c))
                return;
            // Checks whether the multi-draw price for the current contiDrawCount can be paid. Any
            // result other than OK stops the draw before any UI changes.
            ErrorCode errCode = ErrMgrFact.Inst().Process(Welvavex.Logic.UData.Formula_cs.CanGacha(frame.curGachaType, EGachaPriceType.eMultiDrawPrice, contiDrawCount));
            if ((ErrorCode.OK != errCode))
            {
                return;
            }
            
            frame.ClearHeroModal();
            // The index is stored on the frame before the request because ShowDrawResuAnim reads
            // it later to pick which card to animate.
            frame.clickCardIdx = c;
            ShowBtn(false);
            frame.EnableCardClick(false);
            // Buttons and card clicks stay off and the screen stays blocked while the request is
            // pending.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSpeekGacha ps = new CTSpeekGacha();
            ps.ClickIndex = frame.clickCardIdx;
            ps.GachaType = (int)frame.curGachaType;
            ps.Count = contiDrawCount;
            SocketClient.ShareInstance().SendMsg(ps, (jd) => {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCpeekGacha rec = new STCpeekGacha();
                rec.Parse(jd);
                if (rec.code == ErrorCode.OK)
                {
                    // Each reply flag counts as true only when it equals 1.
                    frame.CardToSoul = rec.IsCard2Soul == 1 ? true : false;
                    frame.RoleTo3D = rec.IsNewCard == 1 ? true : false;
                    frame.SoulNum = rec.SoulNumber;

                    // Incremented before ShowDrawPrice runs again, so the labels show the next
                    // draw's price. After the first success the count is 2, and the price for 2 is
                    // looked up.
                    contiDrawCount++;

                    frame.ClearCardGrp();
                    frame.ShowGacha(rec.Items);
                    //show anim
                    ShowDrawResuAnim();
                }
                else
                {
                    // A failed draw runs the back sequence first and then shows the error hint.
                    OnClkBack(null, null, string.Empty);
                    EventSystem.Instance().DispatchEvent("nethint", rec.code);
                }
            });
        }
        
        /// <summary>
        /// Animates only the clicked card: down at 100 ms and slowUp at 400 ms. For a new card or a
        /// soul conversion, CardEffect runs at 1000 ms and Card2Role at 2000 ms. A soul conversion
        /// also shows its tips at 2000 ms. Buttons, clicks and prices come back at 2000 ms.
        /// </summary>
        private void ShowDrawResuAnim()
        {
            int d = 0;
            TimerFactory.GetInstance().CreateAndStart(100, () => 
            {
                frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + frame.clickCardIdx + "/GachaCard", false);
            }, out d);
            
            TimerFactory.GetInstance().CreateAndStart(400, () => { 
                frame.PlayAnimation("gachaCard_slowUp", "SubFrame2/GachaCard" + frame.clickCardIdx + "/GachaCard", false);
            }, out d);
            
            if (frame.RoleTo3D || frame.CardToSoul)
            {
                TimerFactory.GetInstance().Create(1000, frame.CardEffect, out d);
                TimerFactory.GetInstance().Start(d);
                
                TimerFactory.GetInstance().Create(2000, frame.Card2Role, out d);
                TimerFactory.GetInstance().Start(d);
            }
            
            if (frame.CardToSoul)
            {
                TimerFactory.GetInstance().Create(2000, frame.Card2SoulTips, out d);
                TimerFactory.GetInstance().Start(d);
            }
            
            TimerFactory.GetInstance().Create(2000, () =>
            {
                ShowBtn(true);
                frame.EnableCardClick(true);
                ShowDrawPrice(true);
            }, out d);
            TimerFactory.GetInstance().Start(d);
        }

        private void ShowBtn(bool show)
        {
            // The close button is disabled whatever the value of show. Only the change-card button
            // passed back is handed to ShowPeepBtnGold, and only when the buttons are shown.
            frame.ChangeButtonStatus("Window/Btn_close", false);
            frame.ChangeButtonStatus("SubFrame2/DrawFrame/BackButton", show);
            GameObject changeCardBtn = frame.ChangeButtonStatus("SubFrame2/DrawFrame/ChangeCardBtn", show);
            if (show)
            {
                frame.ShowPeepBtnGold(changeCardBtn);
            }
        }

        private void ShowDrawPrice(bool show)
        {
            Transform t = null;
            var subf2 = frame.GetRoot().transform.FindChild("SubFrame2");
            // For each of the four cards the button is always made visible. The num and gold
            // children follow show, and general_flip gets the opposite value. The price comes from
            // the current contiDrawCount.
            for (int i = 1; i <= 4; i++)
            {
                frame.ShowGo(subf2, "GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button", true);
                t = frame.ShowGo(subf2, "GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button/num", show);
                t.GetComponent<UILabel>().text = Formula_cs.GetGachaPrice(frame.curGachaType, EGachaPriceType.eMultiDrawPrice, contiDrawCount).ToString(); 
				t = frame.ShowGo(subf2, "GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button/gold", show);
				t.GetComponent<UISprite> ().spriteName = UICommonUtil.GetMoneyIconName(Formula_cs.GetGachaMoneyType(frame.curGachaType));
                frame.ShowGo(subf2, "GachaCard" + i + "/GachaCard_ForeFrame/CardBack/Button/general_flip", !show);
            }
        }
    }

    /// <summary>
    /// State that asks the server for a deal, shows all four cards face up and then flips them.
    /// From here the player either starts the paid draws or goes back.
    /// </summary>
    internal class GachaPeepCardState: StateBase
    {
        /// <summary>
        /// Holds the items from the last deal. Each successful reply replaces the list reference.
        /// </summary>
        private System.Collections.Generic.List<itemInfo> itemInfoes = new System.Collections.Generic.List<itemInfo>();
        
        public GachaPeepCardState(GachaFrame aFrame)
        {
            mState = EGachaFrameState.ePeepFrame;
            frame = aFrame;
        }
        
        public override void Start()
        {
            // Setting the draw slot to null stops card clicks from starting a paid draw while the
            // deal is shown.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eGachaDrawBtn] = null;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBackContiDrawBtn] = OnClkBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStartContiDrawBtn] = OnClkStartContiDraw;
            
            frame.HideAllBtn4Subframe2();
            ShowBtn(false);
            frame.EnableCardClick(false);
            // On OK the reply's items are shown and animated. On an error the back sequence runs
            // and the hint is shown.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSpeekGachaStart send = new CTSpeekGachaStart();
            send.GachaType = (int) frame.curGachaType;
            SocketClient.ShareInstance().SendMsg(send, (jd) => {
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCpeekGachaStart rec = new STCpeekGachaStart();
                rec.Parse(jd);
                if (rec.code == ErrorCode.OK)
                {
                    itemInfoes = rec.Items; //为了换卡后知道前次牌内容
                    ShowGachaItem(itemInfoes);
                    ShowPeepResuAnim();
                }
                else
                {
                    OnClkBack(null, null, string.Empty);
                    EventSystem.Instance().DispatchEvent("nethint", rec.code);
                }
            });
        }

        public override void End()
        {
            // Clears only the two slots this state installed; the draw slot was already set to
            // null in Start.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eStartContiDrawBtn] = null;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBackContiDrawBtn] = null;
            ShowBtn(false);
        }

        private void ShowGachaItem(System.Collections.Generic.List<itemInfo> items)
        {
            int idx = 0;
            int cnt = items.Count;
            for (; idx < cnt; ++idx)
            {
                // Slots are numbered from 1, so the first item goes to slot 1.
                frame.ShowItem(items[idx], idx + 1);
            }
        }
        
        private void ShowPeepResuAnim()
        {
            int d = 0;

            // Timeline: at 1000 ms all cards go down, at 2000 ms they slow-rise, and at 3000 ms
            // the back and start buttons appear.
            TimerFactory.GetInstance().CreateAndStart(1000, () =>
            {
                if (null == frame.GetRoot())
                    return;
                
                for (int i = 1; i <= 4; ++i)
                {
                    frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + i + "/GachaCard", false);
                }
            }, out d);
            
            TimerFactory.GetInstance().CreateAndStart(2000, () => 
            {
                if (null == frame.GetRoot())
                    return;
                
                for (int i = 1; i <= 4; ++i)
                {
                    frame.PlayAnimation("gachaCard_slowUp", "SubFrame2/GachaCard" + i + "/GachaCard", false);
                }
            }, out d);
            
            TimerFactory.GetInstance().CreateAndStart(3000, () =>
            {
                ShowBtn(true);
            }, out d);
        }

        private void ShowBtn(bool show)
        {
            // The close button is always disabled. Back and start-draw follow show.
            frame.ChangeButtonStatus("Window/Btn_close", false);
            frame.ChangeButtonStatus("SubFrame2/DrawFrame/BackContiDrawBtn", show);
            frame.ChangeButtonStatus("SubFrame2/DrawFrame/StartContiDrawBtn", show);
        }

        private void OnClkStartContiDraw(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Starting the paid draws hands control to GachaMultiDrawState, whose Start installs
            // the draw handler again.
            frame.ChangeState(EGachaFrameState.eMultiDrawFrame);
        }

        private void OnClkBack(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Like the multi-draw back, the sequence runs only when the frame calls it. The order
            // differs, though: up at 100 ms, down and clear at 800 ms, withdraw at 1500 ms, and
            // the switch to eDrawCardFrame at 1700 ms. The hero model is not cleared here.
            frame.OnClkContiDrawBack(()=> {
                int d = 0;
                TimerFactory.GetInstance().CreateAndStart(100, () => {
                    if (null == frame.GetRoot())
                        return;
                    for (int i = 1; i <= 4; ++i)
                    {
                        frame.PlayAnimation("gachaCard_up", "SubFrame2/GachaCard" + i + "/GachaCard", true);
                    }
                }, out d);
                TimerFactory.GetInstance().CreateAndStart(800, () => {
                    if (null == frame.GetRoot())
                        return;
                    for (int i = 1; i <= 4; ++i)
                    {
                        frame.PlayAnimation("gachaCard_down", "SubFrame2/GachaCard" + i + "/GachaCard", true);
                    }
                }, out d);
                TimerFactory.GetInstance().CreateAndStart(800, () => { frame.ClearCardGrp(); }, out d);
                
                //card draw
                TimerFactory.GetInstance().CreateAndStart(1500, () => { frame.PlayWithdrawAnim(); }, out d);
                TimerFactory.GetInstance().CreateAndStart(1700, () =>
                {
                    frame.ChangeState(EGachaFrameState.eDrawCardFrame);
                }, out d);
            });
        }
    }

    /// <summary>
    /// Base class for the gacha states. Subclass constructors set frame and mState, and eMax
    /// remains the tag of a state that never set its own.
    /// </summary>
    public abstract class StateBase
    {
        protected GachaFrame frame;
        
        public abstract void Start();
        public abstract void End();
        
        protected EGachaFrameState mState = EGachaFrameState.eMax;

        protected StateBase()
        {
            
        }

        public EGachaFrameState state
        {
            get
            { 
                return mState;
            }
        }
        
        public virtual void SetLabel(UnityEngine.GameObject go, string path, string value)
        {
            // Returns without a change when the path or its UILabel is missing.
            UnityEngine.Transform t = go.transform.FindChild(path);
            if (null == t)
                return;
            
            UILabel lb = t.GetComponent(typeof(UILabel)) as UILabel;
            if (null == lb)
                return;

            lb.text = value;
        }
        
        public void ChangeBackGround()
        {
            // Maps the frame's gacha type to a card-back sprite, for example eGemGacha to
            // "CardBack3", and applies it to box_up on all four SubFrame2 cards. Any other type
            // keeps the empty name, which is still assigned. Cards without that node are skipped.
            if( frame == null || frame.GetRoot() == null )
            {
                return;
            }

            string  sprBackgroundName = string.Empty;
            switch (frame.curGachaType)
            {
                case EGachaType.eFreeGacha:
                    sprBackgroundName = "CardBack";
                    break;
                case EGachaType.eGemGacha:
                    sprBackgroundName = "CardBack3";
                    break;
                case EGachaType.eSoulBoxGacha:
                    sprBackgroundName = "CardBack2";
                    break;
                default:
                    break;
            }

            Transform card = null;
            Transform subFrame = frame.GetRoot().transform.FindChild("SubFrame2");
            if( subFrame == null )
            {
                return;
            }

            for( int i = 1; i <= 4 ; i++ )
            {
                card = subFrame.Find("GachaCard" + i + "/GachaCard/CardBack/background/box_up");
                if( card == null )
                {
                    continue;
                }
                card.GetComponent<UISprite>().spriteName = sprBackgroundName;
            }
        }
    }
}
