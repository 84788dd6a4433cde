/*
 * Loads the GuildFrame prefab asynchronously and installs the instance as the frame's root from
 * the load callback. While active, the frame attaches eight handlers to the static GUIEventMgr
 * table, one per guild event: close, declaration change, contribution, setting, shop, boss, apply
 * list and quit. On deactivation it detaches the same eight. Each of those handlers shows the same
 * tips message, the string for error ID 70164, without reading the event's arguments.
 */
using System;

namespace Welvavex.Logic.UI.Frame
{
    public class GuildFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        UnityEngine.GameObject scroll;
        public GuildFrame(int id)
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

        /// <summary>
        /// Each event slot is an entry of GUIEventMgr.funcs indexed by the enum value cast to int;
        /// += adds this frame's handler alongside any delegates already there, so other listeners
        /// on the same event keep firing.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseGuildFrame] += OnCloseGuildFrame;
            // Every subscription from here to eQuitGuild needs a matching -= line in OnDeactive
            // with the same event ID and handler.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eChangeGuildDeclaration] += OnChangeGuildDeclaration;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildContribution] += OnGuildContribution;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildSetting] += OnGuildSetting;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildShop] += OnGuildShop;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildBoss] += OnGuildBoss;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildApply4List] += OnGuildApply4List;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eQuitGuild] += OnQuitGuild;
        }

        /// <summary>
        /// Must remove exactly the eight handlers added in OnActive. Any handler left attached
        /// would keep this instance referenced by the static table and would still show message
        /// boxes while the frame is inactive. Removal happens before base.OnDeactive, which is the
        /// reverse of the activation order.
        /// </summary>
        public override void OnDeactive()
        {
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eCloseGuildFrame] -= OnCloseGuildFrame;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eChangeGuildDeclaration] -= OnChangeGuildDeclaration;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildContribution] -= OnGuildContribution;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildSetting] -= OnGuildSetting;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildShop] -= OnGuildShop;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildBoss] -= OnGuildBoss;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eGuildApply4List] -= OnGuildApply4List;
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eQuitGuild] -= OnQuitGuild;
            base.OnDeactive();
        }
        /// <summary>
        /// This body is the same as the seven handlers below: the GameObject, Object and command
        /// arguments are unused, and the player sees a tips box with error string 70164.
        /// </summary>
        private void OnCloseGuildFrame(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnChangeGuildDeclaration(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnGuildContribution(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnGuildSetting(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnGuildShop(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnGuildBoss(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        /// <summary>
        /// Bound to eGuildApply4List; no other frame is opened here, only the tips box is shown.
        /// </summary>
        private void OnGuildApply4List(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        private void OnQuitGuild(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            MessageBox.Show(Welvavex.Logic.UData.Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
        }
        /// <summary>
        /// The callback is given by name, so OnLoadFinished must keep that exact name for the
        /// asynchronous load to reach it.
        /// </summary>
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Guild/GuildFrame.prefab", this, "OnLoadFinished", true);
        }

        /// <summary>
        /// 资源加载完毕的回调
        /// </summary>
        /// <param name="name">资源名</param> 
        /// <param name="asset">资源对象，根据此对象实例化对象</param> 
        protected virtual void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            // Declared protected virtual, so a subclass can replace how the loaded asset becomes
            // the root; the InstantiateFrame then SetRoot pair is the only place this class gives
            // the frame a root.
            UnityEngine.GameObject obj = InstantiateFrame(asset.Asset);
            SetRoot(obj);
        }

        private void RefreshRewards()
        {
            ZensaRix.Res.AssetRef asset = ZensaRix.Res.IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Guild/GuildMemListScroll.prefab");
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
