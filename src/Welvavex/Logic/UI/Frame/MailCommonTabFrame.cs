/*
 * Container frame with two tabs, mail as tab 1 and intelligence as tab 2, each opening its own
 * frame. Activation registers the mail reminder check, hooks back, close and buy-gold events, then
 * picks the first tab to show. ChangeTab keeps the red dots on the two tab buttons in step with
 * the shown tab: the dot of the shown tab is hidden and the other one is redrawn. While the mail
 * tab is shown, RefreshRemind is hooked to EventRefreshUICB so the intelligence dot updates.
 * contentType remembers which tab the dots were last set for, and OnDeactive resets it and unhooks
 * everything.
 */
using System;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using UnityEngine;
using ZensaRix.Event;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    //切换邮件、情报界面的主界面
    public class MailCommonTabFrame : TabFrameBase
    {
        public MailCommonTabFrame(int _id)
            : base(_id)
        {
            this.prefabFileName = "UI/Prefab/Layer_Background/Intelligence/MailCommon.prefab";
        }

        /// <summary>
        /// Holds the tab index whose red dots ChangeTab last set up, or -1 for none; setting it
        /// through ContentType to a tab's index makes the next switch to that tab skip the dot
        /// setup.
        /// </summary>
        protected int contentType = -1;
        public int ContentType
        {
            get { return contentType; }
            set { contentType = value; }
        }
        public override bool IsNeedShowBg()
        {
            return true;
        }
        public override void OnInitOnce()
        {
            base.OnInitOnce();

            AddTab(1, GUIFrameID.eMailFrame, "1");
            AddTab(2, GUIFrameID.eIntelligenceFrame, "2");

            // Puts a new MyWidgets on the shared TabWidgetFact singleton each time this frame
            // initializes.
            TabWidgetFact.GetInstance().Widgets = new MyWidgets();
        }

        public override void OnActive()
        {
            base.OnActive();

            // Paired with UnRegisterRemindJudge_Mail in OnDeactive.
            RemindJudge.GetInstance().RegisterRemindJudge_Mail();

            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] += OnBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += OnClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] += UICommonUtil.OnBuyGold;     // 购买金币
            GUIEventMgr.EventRefreshUIAfterBuyCB+=this.RefreshRes;
            

            ///自动跳到第一个有效tab
            if (Formula_cs.HasNewMail())
            {
                // New mail takes priority, so tab 2 opens first only when there is no new mail and
                // there is new intelligence; with neither, mail is the default.
                ChangeTab(1);
            }
            else if (Formula_cs.HasNewIntelligence())
            {
                ChangeTab(2);
            }
            else
            {
                ChangeTab(1);
            }
        }

        #region tab切换

        protected override void ChangeTab(int _index)
        {
            // Picking the tab already shown returns before base.ChangeTab, so the content is not
            // reloaded and no dot work runs.
            if (_index == curIndex)
            {
                return;
            }
            base.ChangeTab(_index);

            // The tab has already switched at this point; only the red-dot setup is skipped when
            // contentType already names the target tab.
            if (contentType == _index)
            {
                return;
            }

            // For intelligence, its own dot is hidden, the mail dot is redrawn, and RefreshRemind
            // is unhooked so UI refreshes stop redrawing the intelligence dot while that tab is
            // open.
            if (_index == 2)
            {
                //切换到情报界面
                #region 显示情报界面   关闭 消除红点

                HideIntelligenceRemind();
                #endregion
                #region 关闭画面 显示邮件小红点

                //关闭画面 显示邮件小红点
                InitMailRemind();
                #endregion


                contentType = _index;

                // Removing a handler that was never added does nothing in C#, so this is harmless
                // when mail was never shown.
                GUIEventMgr.EventRefreshUICB -= RefreshRemind;
            }
            else if (_index == 1)
            {
                #region 关闭画面 显示情报小红点

                //关闭画面 显示情报小红点
                InitIntelligenceRemind();
                #endregion

                #region 隐藏邮件小红点

                HideMailRemind();


                #endregion

                contentType = _index;

                // Switching 1, then 2, then 1 adds, removes and adds RefreshRemind again, so at
                // most one copy stays hooked.
                GUIEventMgr.EventRefreshUICB += RefreshRemind;
            }
        }

        private void InitMailRemind()
        {
            // BannerBtn1 is the mail button and BannerBtn2 the intelligence button, matching the
            // indices given to AddTab.
            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eMailFrame,
                                                     null,
                                                     GetRoot().transform.FindChild("Tab/BannerBtn1/RemindRoot").gameObject, false);
        }
        private void InitIntelligenceRemind()
        {

            RemindShowFactory.GetPromptShow().UpdateRemind(ERemindType.eIntelligenceFrame,
                                                     null,
            GetRoot().transform.FindChild("Tab/BannerBtn2/RemindRoot").gameObject, false);
        }
        
        private void HideMailRemind()
        {
            RemindShowFactory.GetPromptShow().HideRemind(ERemindType.eMailFrame,
                                                     null,
                                                     GetRoot().transform.FindChild("Tab/BannerBtn1/RemindRoot").gameObject, false);
        }

        private void HideIntelligenceRemind()
        {
            RemindShowFactory.GetPromptShow().HideRemind(ERemindType.eIntelligenceFrame,
                                                     null,
            GetRoot().transform.FindChild("Tab/BannerBtn2/RemindRoot").gameObject, false);
        }

        #endregion

        public override void OnDeactive()
        {
            RemindJudge.GetInstance().UnRegisterRemindJudge_Mail();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] -= OnBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] -= OnClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] -= UICommonUtil.OnBuyGold;     // 购买金币

            GUIEventMgr.EventRefreshUIAfterBuyCB -= this.RefreshRes;
            // Unhooks RefreshRemind in case the mail tab was last shown, and resets contentType so
            // the contentType check does not skip the dot setup on the next activation.
            GUIEventMgr.EventRefreshUICB -= RefreshRemind;
            contentType = -1;
            base.OnDeactive();
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void ReFreshTabContent()
        {
            base.ReFreshTabContent();
        }

        #region buttons


        private void OnBack(GameObject go, UnityEngine.Object obj, string command)
        {
            // Back returns to the previous frame, while close calls Bottom4FrameStack(false).
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }
        #endregion

        #region 刷新界面情报标签小红点逻辑

        public void RefreshRemind()
        {
            InitIntelligenceRemind();
        }
        #endregion

        #region 刷新金钱 元宝
        public void RefreshRes()
        {
        }
        #endregion

        #region andriod 返回按钮
        public override void CloseByAndroidBackBtn()
        {
            // The Android back key behaves like the close button, not like back.
            OnClose(null, null, string.Empty);
        }
        #endregion
    }
}
