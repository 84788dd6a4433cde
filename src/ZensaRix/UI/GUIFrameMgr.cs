using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.UI
{
    /// <summary>
    /// Contract for opening, stacking, layering and closing frames. Every method keys frames by the
    /// int value of GUIFrameID.
    /// </summary>
    public interface GUIFrameMgr
    {
        /// <summary>
        /// Invoked through the Void_Void delegate. Assigning replaces any previous callback rather
        /// than adding to it.
        /// </summary>
        Void_Void destroyFrameFinCB { get; set; }

        /// <summary>
        /// 有流程不可被打断，必须要等到流程执行完毕的界面需要至此bool
        /// </summary>
        bool IsWaitingBlock { get; set; }

        /// <summary>
        /// Start, Update and Shutdown follow the same lifecycle shape as ILogic.
        /// </summary>
        void Start();

        void Shutdown();

        void Update();

        /// <summary>
        /// 允许外部调用创建窗口, 但是对于有多态系统的窗口例如繁中和简中，必须在resMgr注册多态窗口
        /// </summary>
        T BuildFrame<T>(int id, GUIAssetType.EResoType type = GUIAssetType.EResoType.EGAT_AUTO_SCALE) where T : GUIFrame;

        /// <summary>
        /// By default the current frame closes when forwarding. Pass false to keep it under the new
        /// one.
        /// </summary>
        void ForwardFrame(int id, bool aCloseCurrentFrame = true, Void_Void cb = null);

        /// <summary>
        /// With aCleanAll false, only part of the stack is affected; true clears all of it.
        /// </summary>
        void Bottom4FrameStack(bool aCleanAll = false);

        void BackFrame();

        /// <summary>
        /// 激活Frame，这是唯一的激活方法
        /// </summary>
        bool Active(int id, Void_Void cb = null);

        /// <summary>
        /// 置于dormant状态
        /// </summary>
        /// <param name="unloadAsset">
        ///  unload with asset may has side affect. If you want it return dormant
        /// </param>
        bool Deactive(int id, bool unloadAsset = true, Void_Int cb = null);

        /// <summary>
        /// 销毁窗口,终止所有生命周期
        /// </summary>
        void DestroyFrame(int id);

        /// <summary>
        /// Returns the frame object for an ID. It may be called for frames that are dormant.
        /// </summary>
        GUIFrame GetFrame(int id);

        /// <summary>
        /// the state could be dormant, this mean has not been load yet
        /// </summary>
        bool IsActive(int id, bool loaded = false);

        /// <summary>
        /// 如果window 未创建, 将要求创建并显示 
        /// </summary>
        void ShowModal(int id, Void_Void cb = null);

        /// <summary>
        /// Pair with ReleaseAllModal to close every modal shown through ShowModal.
        /// </summary>
        bool IsModalFrame(int id);

        /// <summary>
        /// release all modal windows
        /// </summary>
        void ReleaseAllModal();

        /// <summary>
        /// 将UI 放到最前，要求必须active
        /// </summary>
        void BringToFront(int id, bool alwaysTop = false);

        void BringToBack(int id);

        /// <summary>
        /// return the default UI camera
        /// </summary>
        Camera GetDefaultUICamera();

        GameObject GetUIRoot();

        bool IsFrameTop(int frameId);

        /// <summary>
        /// 输入系统关闭了之后（在UI层面上）在Update都不会有反应
        /// </summary>
        void EnableUIInput(bool enable, EUIRootType eType = EUIRootType.eUIRoot);

        /// <summary>
        /// GetLayerIndex and ReturnLayerIndex form a pair. Each index a frame gets should be
        /// returned once.
        /// </summary>
        int GetLayerIndex(GameObject frameRoot);

        /// <summary>
        /// 这是给frame调用的方法，供frame自身归还序号用
        /// </summary>
        void ReturnLayerIndex(GameObject frameRoot, int layerIndex);

        /// <summary>
        /// 一般供最严格的压缩内存模式的情况下调用
        /// </summary>
        void ReturnAllLayerIndices();

        void ForceEnableAllCameras();

        /// <summary>
        /// Returns an int frame ID, comparable to GUIFrameID values after a cast.
        /// </summary>
        int GetTopFrame();

        /// <summary>
        /// 是可中断还是不可中断依据不同的帧而定
        /// </summary>
        bool IsBusyActiving();

        /// <summary>
        /// Toggles handling of the Android back button for frame navigation.
        /// </summary>
        void EnableAndroidBackBtn(bool b);
    }
}
