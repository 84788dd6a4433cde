/*
 * Shows the PvP victory screen, but fills it only after a static flag allows it. OnActive calls
 * InitResultUI; while StartIncrease is false, that call starts a timer whose callback is
 * InitResultUI again. Once other code sets the flag, the next call removes the timer, clears the
 * flag, and fills the gold icon, gold amount, double marker and stage output from BattleData. The
 * flag is static, so all instances share it and the first one to see it consumes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using ZensaRix.Time;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    public class PvpBattleWinResultFrame : BattleResultFrame
    {
        /// <summary>
        /// Set elsewhere to let InitResultUI proceed; it is cleared again as soon as it is
        /// consumed.
        /// </summary>
        public static bool StartIncrease = false;

        public PvpBattleWinResultFrame(int id)
            : base(id)
        {
            // The result UI is looked up under the win frame's ID, as BattleWinResultFrame does.
            this.m_ParentFrame = GUIFrameID.eBattleWinResultFrame;
        }

        public override void OnActive()
        {
            base.OnActive();
            this.InitResultUI();
        }

        /// <summary>
        /// -1 until StartWaitingResponse creates the waiting timer.
        /// </summary>
        private int waitingTimerId = -1;

        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/PvpBattleWinResult.prefab", this, "OnLoadFinished");
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        protected override void ControlBtnShow()
        {
            // Shows the single Button child of the root.
            this.GetRoot().transform.Find("Button").gameObject.SetActive(true);
        }

        protected override void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject root = GameObject.Instantiate(
                asset.Asset,
                Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();

            this.SetRoot(root);
        }

        protected override void InitResultUI()
        {
            if (!PvpBattleWinResultFrame.StartIncrease)
            {
                // Each call that finds the flag unset comes back here, so the wait continues until
                // the flag is set.
                this.StartWaitingResponse();
                return;
            }

            // The timer is removed and the flag consumed before the root check, so a missing root
            // still ends the wait.
            TimerFactory.GetInstance().Remove(this.waitingTimerId);
            PvpBattleWinResultFrame.StartIncrease = false;
            GameObject root = this.GetRoot();
            if (null == root)
            {
                return;
            }
            Transform tempTrans = this.GetRoot().transform.FindChild("Award/Gold_Icon");
            if (null != tempTrans)
            {
                UISprite tempUISprite = tempTrans.GetComponent(typeof(UISprite)) as UISprite;

                // The icon comes from the battle's resource type, mapped first to a money type and
                // then to a sprite name.
                tempUISprite.spriteName =
                    UICommonUtil.GetMoneyIconName(Formula_cs.StageOutputType2MoneyType((EStageOutputType)BattleData.GetInstance().resourceType));
            }

            tempTrans = this.GetRoot().transform.FindChild("Award/Gold_Num");
            if (null != tempTrans)
            {
                Formula_cs.SetLabelDance(tempTrans.GetComponent<UILabel>(),
                    BattleData.GetInstance().newGold);
            }

            // These lookups have no null checks, so the prefab must contain all five paths.
            UILabel pipe1UILabel2 = root.transform.FindChild("Award/pipe1/attack_txt2").GetComponent<UILabel>();
            UISlider pipe1_2UISlider = root.transform.FindChild("Award/pipe2/Progress Bar").GetComponent<UISlider>();
            UILabel pipe2UILabel4 = root.transform.FindChild("Award/pipe2/attack_txt4").GetComponent<UILabel>();
            UISprite pipe1UISprite = root.transform.FindChild("Award/pipe2/icon_gold/Sprite").GetComponent<UISprite>();
            UISprite pipe1_1UISprite = root.transform.FindChild("Award/pipe2/icon_diamond/Sprite").GetComponent<UISprite>();

            StageListData stageData = BattleData.GetInstance().stageData;
            this.GetRoot().transform.Find("Award/Double").gameObject.SetActive(Formula_cs.DoubleOpening(24));
            // Output capacity is written as a float string before ShowPvpStageProductInfo receives
            // the same label along with the other widgets.
            pipe1UILabel2.text = ((float)stageData.stageInfoData.output_capacity).ToString();
            UICommonUtil.ShowPvpStageProductInfo(stageData, pipe1_2UISlider, pipe1UILabel2, pipe1UISprite, pipe1_1UISprite, pipe2UILabel4, false);
        }

        private void StartWaitingResponse()
        {
            // Keeps at most one waiting timer; a timer that is still running is left in place.
            if (TimerFactory.GetInstance().IsRunning(this.waitingTimerId))
            {
                return;
            }
            
            // The new timer's ID goes into waitingTimerId so InitResultUI can remove it once the
            // flag is set.
            TimerFactory.GetInstance().CreateAndStart(1000,
                InitResultUI, out waitingTimerId, true, true, true);
        }
    }
}
