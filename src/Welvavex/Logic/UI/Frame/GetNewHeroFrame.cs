/*
 * Shows a hero reveal animation and a set of guild screens: a create-guild frame, a tab container
 * that switches between list, create and find child frames, an icon-change frame and a find-guild
 * frame. Each frame loads its prefab asynchronously in OnLoadAsset and sets its root in the
 * callback named in that call, so the root exists only after the callback runs. Frames with
 * buttons subscribe their GUIEventMgr handlers in OnActive and remove them in OnDeactive.
 * BuildGuildTabFrame keeps the current tab in a CommonTab, and each tab index is bound to a
 * callback that activates one child frame.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Res;
using ZensaRix.Time;
using Welvavex.Logic.UData;
using ZensaRix.Util;
using Welvavex.Logic.NetWork;

namespace Welvavex.Logic.UI.Frame {//获得英雄框架
    /// <summary>
    /// Plays the new-hero card animation with the sprite given by name, then closes itself after
    /// 1500 ms.
    /// </summary>
    public class GetNewHeroFrame : GUIFrameDefaultImpl {
        /// <summary>
        /// Sprite name handed to GetUISpriteMonoHandler on each activation. It defaults to an empty
        /// string.
        /// </summary>
        public string name = string.Empty;

        public GetNewHeroFrame(int id) : base(id) {

        }
        /// <summary>
        /// Holds the card animation asset together with the extra reference taken in
        /// OnLoadFinished. It is null before loading and again after OnRelease.
        /// </summary>
        protected AssetRef assetRef = null;
        public override void OnRelease() {
            base.OnRelease();

            if (null != assetRef) {
                // Balances the AddRef in OnLoadFinished.
                assetRef.Release();
                assetRef = null;
            }
        }
        public override void OnActive() {
            base.OnActive();

            // The component is looked up on the root, so the asset must have loaded and the prefab
            // must carry GetUISpriteMonoHandler, or this line throws.
            GetUISpriteMonoHandler sp = this.GetRoot().gameObject.GetComponent<GetUISpriteMonoHandler>();
            // Set name before activation, because it is read here.
            sp.SetSpriteName(name);

            // The timer id is not stored, so nothing in this frame stops the timer, and each
            // activation starts a new 1500 ms timer.
            int timerid = 0;
            // The timer deactivates the frame by its EFrameID rather than through this instance.
            TimerFactory.GetInstance().CreateAndStart(1500, () => {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eGetNewHeroFrame);
            }
            , out timerid, false, false);

        }

        public override void OnDeactive() {
            base.OnDeactive();
        }
        public override void OnLoadAsset() {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/card_animation.prefab", this, "OnLoadFinished");
        }

        /// <summary>
        /// Unlike the other frames, this one instantiates the prefab with GameObject.Instantiate at
        /// the origin instead of using InstantiateFrame. The name is passed as a string to
        /// LoadAssetAsync, so renaming this method breaks loading.
        /// </summary>
        protected virtual void OnLoadFinished(string name, AssetRef asset) {
            GameObject go = GameObject.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            asset.AddRef();
            assetRef = asset;
            this.SetRoot(go);
        }

    }

    public class BuildGuidFrame : GUIFrameDefaultImpl {
        public BuildGuidFrame(int id) : base(id) {
        }
        public override void OnRelease() {
            base.OnRelease();
        }
        public override void OnActive() {
            base.OnActive();

            GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeGuildIconBtn] += this.OnChangeGuildIcon;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuildGuild] += this.OnBuildGuild;
        }
        public override void OnDeactive() {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eChangeGuildIconBtn] -= this.OnChangeGuildIcon;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuildGuild] -= this.OnBuildGuild;
            base.OnDeactive();
        }
        public override void OnLoadAsset() {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Guild/BuildGuild.prefab", this, "OnLoadFinished");
        }

        /// <summary>
        /// LoadAssetAsync finds this callback through the "OnLoadFinished" string, so the method
        /// name and that string must match.
        /// </summary>
        protected virtual void OnLoadFinished(string name, AssetRef asset) {
            GameObject frameGo = this.InstantiateFrame(asset.Asset);
            this.SetRoot(frameGo);
        }

        void OnChangeGuildIcon(GameObject go, Object obj, string command) {
        }
        void OnBuildGuild(GameObject go, Object obj, string command) {
        }
    }

    /// <summary>
    /// Container frame with three tabs. Child frames are shown and hidden through the frame manager
    /// by their GUIFrameID, never held directly.
    /// </summary>
    public class BuildGuildTabFrame : GUIFrameDefaultImpl {
        public enum TabType {
            /// <summary>
            /// Indices start at 1, and GetRewardTab loops from 1 up to eMax. A new tab must go
            /// before eMax and needs a matching GridBtn/BtnItemN child.
            /// </summary>
            GuildListTabIndex = 1,
            BuildGuildTabIndex,
            FindGuildTabindex,
            eMax

        }
        /// <summary>
        /// Created here. ResetTab creates a new one if it has been set to null.
        /// </summary>
        public CommonTab tab = new CommonTab();

        public BuildGuildTabFrame(int id) : base(id) {
        }
        public override void OnActive() {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuildGuildTabClose] += OnClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuildGuildTab] += OnSelectedTab;
            // ResetTab always selects the guild list tab, so every activation starts on that tab.
            this.ResetTab();
            // ChangeTab receives the index that ResetTab just set, so the guild list tab's
            // callback is the one bound to the first tab shown.
            tab.ChangeTab(GetTabNum());
        }
        public override void OnDeactive() {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuildGuildTabClose] -= OnClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBuildGuildTab] -= OnSelectedTab;
            base.OnDeactive();
        }
        public override void OnLoadAsset() {
            base.OnLoadAsset();

            // The callback name "LoadFinis" must match the method below.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Guild/BuildGuildTabFrame.prefab", this, "LoadFinis");
        }
        public void LoadFinis(string name, AssetRef ast) {
            GameObject frameGo = this.InstantiateFrame(ast.Asset);
            this.SetRoot(frameGo);
        }
        public void HideItemFrame() {
            // Must run before mCurTabIndex changes, so the frame that is closed belongs to the old
            // tab.
            switch (GetTabNum()) {

                case (int)TabType.GuildListTabIndex:
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eGuildListFrame);
                    break;
                case (int)TabType.BuildGuildTabIndex:
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eBuildGuildFrame);
                    break;
                case (int)TabType.FindGuildTabindex:
                    GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eFindGuildFrame);
                    break;
            }
        }
        /// <summary>
        /// Returns CommonTab's current index, which is 1 right after ResetTab and otherwise the
        /// last tab switched to.
        /// </summary>
        public int GetTabNum() {
            return tab.mCurTabIndex;
        }
        private void ResetTab() {
            if (tab == null)
            {
                tab = new CommonTab();
            }
            // Binds each tab index to its callback. Every callback activates its child frame only
            // when passed true, and returns true in both cases.
            tab.SetTabData((int)TabType.GuildListTabIndex, new TabParam(this.GuildListTabSele));
            tab.SetTabData((int)TabType.BuildGuildTabIndex, new TabParam(this.BuildGuildTabSele));
            tab.SetTabData((int)TabType.FindGuildTabindex, new TabParam(this.FindGuildTabSele));
            tab.mCurTabIndex = (int)TabType.GuildListTabIndex;
            // GetRewardTab changes only the button highlights. It does not activate or hide any
            // child frame.
            GetRewardTab(tab.mCurTabIndex);
        }
        public bool GuildListTabSele(bool selected) {
            if (selected) {
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eGuildListFrame);
            }
            return true;
        }
        public bool BuildGuildTabSele(bool selected) {
            if (selected) {
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eBuildGuildFrame);
            }
            return true;
        }
        public bool FindGuildTabSele(bool selected) {
            if (selected) {
                GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eFindGuildFrame);
            }
            return true;
        }
        public void GetRewardTab(int index) {
            // eMax is 4, so i takes the values 1, 2 and 3 and looks up BtnItem1 to BtnItem3. An
            // index outside 1..3 leaves every button unselected. A missing child makes
            // GetComponent throw.
            for (int i = 1; i < (int)TabType.eMax; i++) {
                if (i == index) {
                    GetRoot().transform.FindChild("GridBtn/BtnItem" + i).GetComponent<TabSelectedMono>().Selected(true, true);
                }
                else {
                    GetRoot().transform.FindChild("GridBtn/BtnItem" + i).GetComponent<TabSelectedMono>().Selected(false, true);
                }
            }
        }
        void OnSelectedTab(GameObject go, Object obj, string command) {
            // A null or empty command from the button is ignored.
            if (string.IsNullOrEmpty(command)) {
                return;
            }
            // A failed TryParse sets the value to 0, not -1, so a non-numeric command reaches the
            // index comparison as 0.
            int selectTabNum = -1;
            int.TryParse(command, out selectTabNum);
            if (selectTabNum == -1)
                return;
            // Selecting the current tab again does nothing. Otherwise the buttons update, the old
            // tab's frame hides, then the tab switches.
            if (selectTabNum != tab.mCurTabIndex) {
                // Example: current tab 1, command "3". Button 3 is highlighted, eGuildListFrame is
                // deactivated while the index is still 1, then ChangeTab(3) runs the find-guild
                // callback.
                GetRewardTab(selectTabNum);
                this.HideItemFrame();
                tab.ChangeTab(selectTabNum);
            }
        }
        void OnClose(GameObject go, Object obj, string command) {
            // The child tab frame is hidden before going back so it does not stay active.
            this.HideItemFrame();
            // Goes back from the container once the child frame has been hidden.
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
    }

    /// <summary>
    /// Its scroll list is built by RefreshRewards and destroyed in OnRelease.
    /// </summary>
    public class ChangeGuildIconFrame : GUIFrameDefaultImpl {
        private GameObject scroll = null;
        public ChangeGuildIconFrame(int id) : base(id) {
        }
        public override void OnRelease() {
            // Destroying a null scroll does nothing in Unity, so this is harmless when the list
            // was never built.
            GameObject.Destroy(scroll);
            base.OnRelease();
        }
        public override void OnActive() {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseChangeGuildIconFrame] += OnCloseChangeGuildIconFrame;
        }
        public override void OnDeactive() {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseChangeGuildIconFrame] -= OnCloseChangeGuildIconFrame;
            base.OnDeactive();
        }
        /// <summary>
        /// The close event only shows a tips message built from error id 70164. The frame does not
        /// go back here.
        /// </summary>
        void OnCloseChangeGuildIconFrame(GameObject go, Object obj, string command) {
            MessageBox.Show(Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null);
        }
        public override void OnLoadAsset() {
            base.OnLoadAsset();

            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Guild/ChangeGuildIconFrame.prefab", this, "OnLoadFinished");
        }

        protected virtual void OnLoadFinished(string name, AssetRef asset) {
            GameObject frameGo = this.InstantiateFrame(asset.Asset);
            this.SetRoot(frameGo);
        }

        /// <summary>
        /// Needs the root to be loaded, because the viewport bounds are read from its "bot" child.
        /// Each call builds a new scroll and overwrites the field, so OnRelease destroys only the
        /// latest instance.
        /// </summary>
        void RefreshRewards() {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Guild/GuildIconListScroll.prefab");
            // The scroll is instantiated at the origin and is not parented under this frame's
            // root.
            this.scroll = GameObject.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;


            // Anchor and viewport both use the default UI camera. The viewport is bounded by the
            // TopLeft and BottomRight markers under "bot".
            GameObject anchor = scroll.transform.FindChild("Anchor").gameObject;
            UIAnchor uianchor = anchor.GetComponent<UIAnchor>();
            Camera cam = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            uianchor.uiCamera = cam;

            GameObject viewCamera = uianchor.transform.FindChild("View Camera").gameObject;
            UIViewport vp = viewCamera.GetComponent<UIViewport>();
            vp.sourceCamera = cam;
            // The markers come from this frame's own prefab, so the scroll's visible area follows
            // this frame's layout.
            GameObject root = GetRoot().transform.FindChild("bot").gameObject;
            vp.topLeft = root.transform.FindChild("TopLeft");
            vp.bottomRight = root.transform.FindChild("BottomRight");
        }
    }

    //找工会
    public class FindGuildFrame : GUIFrameDefaultImpl {
        /// <summary>
        /// Holds the find-guild list instance built by RefreshRewards. It stays null until that
        /// method runs.
        /// </summary>
        private GameObject scroll = null;
        public FindGuildFrame(int id) : base(id) {
        }
        public override void OnRelease() {
            // Only scroll is destroyed here. The asset loaded for it is never released.
            GameObject.Destroy(scroll);
            base.OnRelease();
        }
        public override void OnActive() {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFindGuildByID] += OnFindGuildByID;

        }
        public override void OnDeactive() {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFindGuildByID] -= OnFindGuildByID;
            base.OnDeactive();
        }
        void OnFindGuildByID(GameObject go, Object obj, string command) {
            // Uses the same tips message as the icon-change frame. No search is made here.
            MessageBox.Show(Formula_cs.GetErrorStringByID(70164), EMsgBoxType.eTips, null, null);
        }
        public override void OnLoadAsset() {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/Guild/FindGuild.prefab", this, "OnLoadFinished");
        }

        protected virtual void OnLoadFinished(string name, AssetRef asset) {
            GameObject frameGo = this.InstantiateFrame(asset.Asset);
            this.SetRoot(frameGo);
        }

        /// <summary>
        /// Same camera and viewport wiring as ChangeGuildIconFrame.RefreshRewards, using the
        /// find-guild list prefab. The same rules apply: the root must be loaded first, and each
        /// call replaces the field.
        /// </summary>
        void RefreshRewards() {
            AssetRef assetRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Guild/FindGuildListScroll.prefab");
            this.scroll = GameObject.Instantiate(assetRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;


            GameObject anchor = scroll.transform.FindChild("Anchor").gameObject;
            UIAnchor uianchor = anchor.GetComponent<UIAnchor>();
            Camera cam = GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            uianchor.uiCamera = cam;

            GameObject viewCamera = uianchor.transform.FindChild("View Camera").gameObject;
            UIViewport vp = viewCamera.GetComponent<UIViewport>();
            vp.sourceCamera = cam;
            GameObject root = GetRoot().transform.FindChild("bot").gameObject;
            vp.topLeft = root.transform.FindChild("TopLeft");
            vp.bottomRight = root.transform.FindChild("BottomRight");
        }
    }
}
