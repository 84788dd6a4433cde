/*
 * Shows the player level-up popup: old and new level, the hero level limit, the power limit for
 * each level, and an unlock panel that starts hidden. BattleWinResultFrame writes curUserLv,
 * nextUserLv and heroLevelLimit before forwarding here, and OnActive reads them through UpdateUI,
 * so they must be set first. The prefab is loaded synchronously, and a timer later enables the
 * background collider. Closing either goes back a frame or only deactivates this one, depending on
 * back, then runs the feature callback and clears the user's level-up flag.
 */
using ZensaRix.Res;
using ZensaRix.Time;
using ZensaRix.UI;
using ZensaRix.Util;
using UnityEngine;
using System;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
    public class PlayerLevelUpFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// -1 marks an unset level; UpdateUI asserts and draws nothing while curUserLv is negative.
        /// </summary>
        public int curUserLv = -1, nextUserLv = -1;

        /// <summary>
        /// These paths are looked up directly under the frame root.
        /// </summary>
        public string curUserLvGoPath       = "armygrp_lv_pre"      ;
        public string nextUserLvGoPath      = "armygrp_lv_after"    ;
        public int heroLevelLimit;
        private ITimer timer;
        public string heroLvUpLimitpreGoPath = "herolv_uplimit_pre";
        public string herolvUpLimitAfterGoPath = "herolv_uplimit_after";
        private string arrow2 = "background/arrow2";
        public string curPowerGoPath        = "power_pre"           ;
        public string powerAfterGoPath      = "power_after"         ;
        public string deblock               = "deblock";
        public string deblocking_details    = "deblock/deblocking_details";

        /// <summary>
        /// When true, closing returns to the previous frame. When false, closing only deactivates
        /// this frame, and OnCloseFrame then resets this to true.
        /// </summary>
        public bool back = true;


        public PlayerLevelUpFrame(int id)
            : base(id)
        { 
        
        }

        private void UpdateUI()
        {
            if (0 > this.curUserLv)
            {
                Logger.Assert(false, "User Level is -1!!");
                return;
            }

            if (null == this.GetRoot())
            {
                Logger.Assert(false, "GetRoot() is null!!!");
                return;
            }

            Transform tempTransform = null;

            tempTransform = this.GetRoot().transform.FindChild(curUserLvGoPath);
            this.SetUILabelText(tempTransform, this.curUserLv.ToString());

            tempTransform = this.GetRoot().transform.FindChild(nextUserLvGoPath);
            this.SetUILabelText(tempTransform, this.nextUserLv.ToString());

            // If the limit is at or above the new level, only the limit is shown and the arrow and
            // after label are hidden; for example, limit 20 with new level 15 shows 20. Otherwise
            // the labels show nextUserLv - 1 and nextUserLv, so new level 15 shows 14 and 15
            // whatever the limit is.
            if (this.heroLevelLimit >= this.nextUserLv)
            {
                tempTransform = this.GetRoot().transform.FindChild(heroLvUpLimitpreGoPath);
                this.SetUILabelText(tempTransform, this.heroLevelLimit.ToString());

                this.GetRoot().transform.Find(arrow2).gameObject.SetActive(false);
                this.GetRoot().transform.FindChild(herolvUpLimitAfterGoPath).gameObject.SetActive(false);
            }
            else
            {
                tempTransform = this.GetRoot().transform.FindChild(heroLvUpLimitpreGoPath);
                this.SetUILabelText(tempTransform, (this.nextUserLv - 1).ToString());

                this.GetRoot().transform.Find(arrow2).gameObject.SetActive(true);
                this.GetRoot().transform.FindChild(herolvUpLimitAfterGoPath).gameObject.SetActive(true);
                tempTransform = this.GetRoot().transform.FindChild(herolvUpLimitAfterGoPath);
                this.SetUILabelText(tempTransform, this.nextUserLv.ToString());
            }

            tempTransform = this.GetRoot().transform.FindChild(curPowerGoPath);
            this.SetUILabelText(tempTransform, Formula_cs.GetUserPowerLimit(this.curUserLv).ToString());

            tempTransform = this.GetRoot().transform.FindChild(powerAfterGoPath);
            this.SetUILabelText(tempTransform, Formula_cs.GetUserPowerLimit(this.nextUserLv).ToString());

            // Hides the unlock panel when the prefab contains it.
            Transform deblockTransform = this.GetRoot().transform.FindChild(deblock);
            if (null != deblockTransform)
            {
                deblockTransform.gameObject.SetActive(false);
            }

            // After the 1300 timer, openBoxCollider enables the background BoxCollider; the
            // created ID is stored in timerID.
            timer = TimerFactory.GetInstance();
            timer.Create(1300, this.openBoxCollider, out timerID, false, false, false);
            timer.Start(timerID);
        }
        private int timerID = -1;
        private void openBoxCollider()
        {
            // Checks the root again because this runs later, from the timer.
            if (this.GetRoot() != null)
            {
                this.GetRoot().transform.FindChild("background").GetComponent<BoxCollider>().enabled = true;
            }
        }

        private void SetUILabelText(Transform tRoot, String str)
        {
            // Logs an assert and leaves the text unchanged when the transform or its UILabel is
            // missing, so one bad path does not stop the remaining labels.
            Logger.Assert(null != tRoot, this.GetType().ToString() + " tempTrna is null!!!");
            if (null == tRoot)
            {
                return;
            }           

            UILabel uiLabel = tRoot.GetComponent(typeof(UILabel)) as UILabel;

            Logger.Assert(null != uiLabel, this.GetType().ToString() + " uiLabel is null!!!");
            if (null == uiLabel)
            {
                return;
            }

            uiLabel.text = str;
        }

        public override void OnActive()
        {
            base.OnActive();
            // The close handler is added before UpdateUI draws, and OnDeactive removes it.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePlayerLvUpFrame] += this.OnCloseFrame;   // 点击关闭按钮
            this.UpdateUI();

            SoundMgr.GetInstance().Play("SE_levelup.ogg", 0.8f);
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eClosePlayerLvUpFrame] -= this.OnCloseFrame;   // 点击关闭按钮
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The load is synchronous, so OnLoadFinished runs inside this call, with an empty name
            // that it does not read.
            this.OnLoadFinished(String.Empty, IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/PlayerLvUpFrame.prefab", true));
        }

        private void OnLoadFinished(String name, AssetRef asset)
        {
            GameObject root = this.InstantiateFrame(asset.Asset);
            asset.AddRef();
            SetRoot(root);
        }

        private void OnCloseFrame(GameObject go, UnityEngine.Object obj, string command)
		{
			UICommonUtil.UpdateMainInfo();
            if (this.back)
            {
                GUIFrameMgrFactory.GetInstance().BackFrame();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePlayerLevelUpFrame);
                this.back = true;
            }

            // The optional feature callback runs after the frame has closed, and the level-up flag
            // is cleared last.
            if(GUIEventMgr.EventShowFeatureUICB != null)
            {
                GUIEventMgr.EventShowFeatureUICB();
            }
            LocalUserData.GetInstance().hasLevelUp = false;
        }
    }    
}
