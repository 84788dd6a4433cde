/*
 * Battle pause popup. It loads its prefab asynchronously and keeps an extra asset reference, which
 * OnRelease drops. While active, it listens for the resume and quit buttons. Resuming sends
 * Event_BattlePause(false) and deactivates this frame; quitting first closes an active
 * TeachMoveFrame and then sends Event_BattleQuit. The Android back button acts as resume.
 */
using ZensaRix.Event;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.NewbieGuide;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class BattlePauseFrame : GUIFrameDefaultImpl
    {
        private AssetRef frameAsset;

        private string prefabPath = "UI/Prefab/Layer_Background/BattlePause.prefab";

        public BattlePauseFrame(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Does not call the base implementation, so no base one-time setup runs for this frame.
        /// </summary>
        public override void OnInitOnce()
        {
        }

        /// <summary>
        /// Returns true on every call, reporting that this frame uses a custom open and close
        /// animation.
        /// </summary>
        public override bool IsCustomOpenCloseAnimation()
        {
            return true;
        }
        public override void OnActive()
        {
            base.OnActive();
            // "弹出暂停界面"
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleResumes] += BattleResumes;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleQuit] += BattleQuit;

            ShowButton();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleResumes] -= BattleResumes;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBattleQuit] -= BattleQuit;
        }

        public void ShowButton()
        {
            // PVP levels show only PvpContinueBtn and PVE levels show only the PveContinue group,
            // so exactly one of the two is visible.
            if (BattleData.GetInstance().IsPvpLevel())
            {
                GetRoot().transform.FindChild("PvpContinueBtn").gameObject.SetActive(true);
                GetRoot().transform.FindChild("PveContinue").gameObject.SetActive(false);
            }
            else
            {
                GetRoot().transform.FindChild("PvpContinueBtn").gameObject.SetActive(false);
                GetRoot().transform.FindChild("PveContinue").gameObject.SetActive(true);
            }

            // 战斗暂停 会挡住指引的光圈
            if (LocalUserData.GetInstance().userListData.guide_id <= Guide_NewFeatureDiamondGachaFly.GUIDE_ID)
            {
                // The comparison is inclusive, so a guide_id equal to GUIDE_ID still hides the
                // quit button.
                GetRoot().transform.FindChild("PveContinue/QuitBtn").gameObject.SetActive(false);
            }
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished");
        }

        public void OnLoadFinished(string name, AssetRef asset)
        {
            // The extra reference is dropped in OnRelease, not in OnDeactive, so the asset stays
            // held while the frame is inactive.
            frameAsset = asset;
            frameAsset.AddRef();
            SetRoot(GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject);
        }

        public override void OnRelease()
        {
            base.OnRelease();
            if (null != frameAsset)
            {
                frameAsset.Release();
                frameAsset = null;
            }
        }

        public virtual void BattleResumes(GameObject btnGo, Object obj, string command)
        {
            IEventFactory.GetInstance().SendEvent(new Event_BattlePause(false));
            // Deactivates by the fixed eBattlePause id.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eBattlePause, true);
            ZensaRix.Util.Logger.LogWarning(" ---------BattleResumes-------- ");
        }

        public virtual void BattleQuit(GameObject btnGo, Object obj, string command)
        {
            // 关闭教学关close按钮界面
            var tif = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTeachMoveFrame) as TeachMoveFrame;
            // Only a teaching frame that exists and is active is closed, with null arguments
            // passed to its handler.
            if (null != tif && tif.IsActive())
            {
                (tif).OnCloseFrame(null, null, null);
            }

            IEventFactory.GetInstance().SendEvent(new Event_BattleQuit());
        }

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // The back button resumes the battle instead of quitting.
            BattleResumes(null, null, string.Empty);
        }
    }
}
