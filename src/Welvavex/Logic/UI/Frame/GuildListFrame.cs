/*
 * Shows the guild list. The frame prefab is loaded asynchronously and set as root. On each
 * activation a separate scroll prefab is loaded synchronously, instantiated outside the root, and
 * wired to the default UI camera and to marker nodes inside the root. Two events, apply for guild
 * and wait for agree, are handled while the frame is active, and both show the tips string for
 * error ID 70164.
 */
using System;

namespace Welvavex.Logic.UI.Frame
{
    public class GuildListFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        UnityEngine.GameObject scroll;
        public GuildListFrame(int id)
            : base(id)
        {

        }

        /// <summary>
        /// 释放资源时调用
        /// </summary>
        public override void OnRelease()
        {
            // Destroys the latest scroll; earlier ones from previous activations are destroyed
            // when replaced.
            UnityEngine.GameObject.Destroy(scroll);
            base.OnRelease();
        }

        public override void OnActive()
        {
            base.OnActive();
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildListApplyForGuild] += OnGuildListApplyForGuild;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildListWaitForAgree] += OnGuildListWaitForAgree;
            // Runs on every activation and reads GetRoot, so the asynchronously loaded root must
            // already be set by the time the frame becomes active.
            RefreshRewards();
        }

        public override void OnDeactive()
        {
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildListApplyForGuild] -= OnGuildListApplyForGuild;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildListWaitForAgree] -= OnGuildListWaitForAgree;
            base.OnDeactive();
        }
        private void OnGuildListApplyForGuild(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnGuildListWaitForAgree(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Guild/GuildListFrame.prefab", this, "OnLoadFinished", true);
        }

        /// <summary>
        /// 资源加载完毕的回调
        /// </summary>
        /// <param name="name">资源名</param> 
        /// <param name="asset">资源对象，根据此对象实例化对象</param> 
        protected virtual void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            UnityEngine.GameObject obj = InstantiateFrame(asset.Asset);
            SetRoot(obj);
        }

        private void RefreshRewards()
        {
            ZensaRix.Res.AssetRef asset = ZensaRix.Res.IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Guild/GuildListScroll.prefab");
            if (scroll != null)
                UnityEngine.GameObject.Destroy(scroll);
            // Instantiated at the origin with no parent, so it is not a child of root and is not
            // removed with it; OnRelease therefore destroys it explicitly.
            scroll = UnityEngine.GameObject.Instantiate(asset.Asset, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
            // FindChild returns null for a missing name and .gameObject would then throw, so the
            // Anchor, View Camera, bot, TopLeft and BottomRight names must match the prefabs.
            UnityEngine.GameObject anchorGo = scroll.transform.FindChild("Anchor").gameObject;
            UIAnchor anchore = anchorGo.GetComponent<UIAnchor>();
            UnityEngine.Camera uiCamera = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            // The anchor here and the viewport below are given the same default UI camera, taken
            // from the frame manager.
            anchore.uiCamera = uiCamera;

            UnityEngine.GameObject viewCameraGo = anchore.transform.FindChild("View Camera").gameObject;
            UIViewport view = viewCameraGo.GetComponent<UIViewport>();
            view.sourceCamera = uiCamera;
            // The viewport's corners come from the TopLeft and BottomRight nodes under the root's
            // bot child, so the visible area of the scroll follows where those nodes sit in the
            // frame.
            UnityEngine.GameObject botadaptationGo = GetRoot().transform.FindChild("bot").gameObject;
            view.topLeft = botadaptationGo.transform.FindChild("TopLeft");
            view.bottomRight = botadaptationGo.transform.FindChild("BottomRight");
        }

    }
}
