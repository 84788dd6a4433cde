/*
 * Base for Dott detail popups. It holds a stage id set by the caller and loads the prefab named by
 * prefabPath, which subclasses assign in their constructors. It keeps the loaded asset referenced
 * until release and listens for eCloseDottEnemyDetail while active. GetStageInfo and
 * GetTveStageInfo turn the stored id into the stage's enemy data and its tve_stage_info row.
 */
using ZensaRix.Db;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class DottDetailBaseFrame : GUIFrameDefaultImpl, IDottDetailBaseFrame
    {
        /// <summary>
        /// Stays 0 until SetdottStageId is called, for example by the change-form screen's
        /// ClickEnemy.
        /// </summary>
        protected int mDottStageId = 0;
        protected AssetRef frameAsset;
        /// <summary>
        /// Empty here. A subclass constructor must set it before OnLoadAsset runs.
        /// </summary>
        protected string prefabPath = string.Empty;

        public DottDetailBaseFrame(int id)
            : base(id)
        { }

        public virtual void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Closes by the fixed frame id eDottEnemyDetailFrame, whichever subclass instance
            // handles the event.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDottEnemyDetailFrame, true, null);
        }

        public virtual void BackBottom(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }
        public override void OnInitOnce()
        { }
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDottEnemyDetail] += FormBack;
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseDottEnemyDetail] -= FormBack;
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished", true);
        }
        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            frameAsset = asset;
            frameAsset.AddRef();
            // The prefab is instantiated at the origin with no rotation. The as-cast yields null
            // if the asset is not a GameObject.
            GameObject root = Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(root);

        }
        public override void OnRelease()
        {
            base.OnRelease();
            if (frameAsset != null)
            {
                frameAsset.Release();
                frameAsset = null;
            }
        }

        protected DottEnemyData GetStageInfo()
        {
            return LocalUserData.GetInstance().GameActInstance.GetDottEnemy(mDottStageId);
        }

        protected tve_stage_info.tve_stage_info_data GetTveStageInfo()
        {
            // A hard cast of the enemy data's row, which throws if GetData returns another type.
            return (tve_stage_info.tve_stage_info_data)GetStageInfo().GetData();
        }

        public void SetSTCStageInfo(STCgetStageInfo stc)
        {
        }
        public int GetdottStageId()
        {
            return mDottStageId;
        }
        public void SetdottStageId(int v)
        {
            mDottStageId = v;
        }

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // The base close logic runs first, then the frame deactivates itself through FormBack.
            FormBack(null, null, string.Empty);
        }
    }
}
