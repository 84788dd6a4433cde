/*
 * Loads the GuildApply4ListFrame prefab asynchronously and makes the instance the frame's root
 * once the load callback fires. While the frame is active it listens on the shared GUIEventMgr
 * table for the eCloseGuildApply4ListFrame event and answers it with a tips message box. The
 * handler is attached in OnActive and detached in OnDeactive, so it only fires between the two
 * calls.
 */
using System;

namespace Welvavex.Logic.UI.Frame
{
    public class GuildApply4ListFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        UnityEngine.GameObject scroll;
        public GuildApply4ListFrame(int id)
            : base(id)
        {

        }

        /// <summary>
        /// 释放资源时调用
        /// </summary>
        public override void OnRelease()
        {
            UnityEngine.GameObject.Destroy(scroll);
            base.OnRelease();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Subscribed after base.OnActive and removed before base.OnDeactive; if the removal
            // were dropped, the static event table would keep calling this instance after it is
            // hidden.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseGuildApply4ListFrame] += OnCloseGuildApply4ListFrame;

        }

        public override void OnDeactive()
        {
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseGuildApply4ListFrame] -= OnCloseGuildApply4ListFrame;
            base.OnDeactive();
        }
        private void OnCloseGuildApply4ListFrame(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            // Ignores all three arguments and shows the string that GetErrorStringByID returns for
            // ID 70164 as a tips box.
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The callback is passed by its name as a string, so this argument must be kept in
            // step with the name of OnLoadFinished.
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Guild/GuildApply4ListFrame.prefab", this, "OnLoadFinished", true);
        }

        /// <summary>
        /// 资源加载完毕的回调
        /// </summary>
        /// <param name="name">资源名</param> 
        /// <param name="asset">资源对象，根据此对象实例化对象</param> 
        protected virtual void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            // This class gives the frame a root only here, so the root does not exist until this
            // asynchronous callback has run.
            UnityEngine.GameObject obj = InstantiateFrame(asset.Asset);
            SetRoot(obj);
        }

        private void RefreshRewards()
        {
            ZensaRix.Res.AssetRef asset = ZensaRix.Res.IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Guild/GuildApply4ListScroll.prefab");
            scroll = UnityEngine.GameObject.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            UnityEngine.GameObject anchorGo = scroll.transform.FindChild("Anchor").gameObject;
            UIAnchor anchore = anchorGo.GetComponent<UIAnchor>();
            UnityEngine.Camera uiCamera = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            anchore.uiCamera = uiCamera;

            UnityEngine.GameObject viewCameraGo = anchore.transform.FindChild("View Camera").gameObject;
            UIViewport view = viewCameraGo.GetComponent<UIViewport>();
            view.sourceCamera = uiCamera;
            UnityEngine.GameObject botadaptationGo = GetRoot().transform.FindChild("bot").gameObject;
            view.topLeft = botadaptationGo.transform.FindChild("TopLeft");
            view.bottomRight = botadaptationGo.transform.FindChild("BottomRight");
        }

    }
}
