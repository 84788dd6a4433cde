using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.UI
{
    /// <summary>
    /// The frame manager behind GUIFrameMgrFactory. Frames are registered by id (BuildFrame, which
    /// also runs OnInitOnce), load their prefab on their first Active (OnLoadAsset) and are shown
    /// under a holder of their own, UIRoot/Anchor/Panel/FrameNode, beside the GUIFrameCamera that
    /// GUIFrameDefaultImpl looks for. ForwardFrame and BackFrame keep a stack, so Back restores the
    /// frame below; ShowModal shows a frame above the stack without touching it. A frame's
    /// activation completes on the next Update, after the call that asks for it, so the caller can
    /// finish setting the frame up before its OnActive runs. Whether a frame is active is kept here
    /// (activeFrames), not taken from the frame, whose OnActive may skip the base one.
    /// </summary>
    internal class GUIFrameMgrImpl : GUIFrameMgr
    {
        const string FRAME_NODE = "FrameNode";
        const string FRAME_CAMERA = "GUIFrameCamera";
        // Layers lent out by GetLayerIndex: ten of them, as the callers' warning says.
        const int FIRST_FREE_LAYER = 22;
        const int FREE_LAYER_COUNT = 10;

        GUIFrameBuilder builder = new GUIFrameBuilder();
        Dictionary<int, GUIFrame> frames = new Dictionary<int, GUIFrame>();
        // Per frame, its UIRoot holder; the FrameNode below it is remade when the frame reloads.
        Dictionary<int, GameObject> holders = new Dictionary<int, GameObject>();
        List<int> frameStack = new List<int>();
        List<int> modalFrames = new List<int>();
        // Active frames in the order they became active; the last one is in front.
        List<int> activeFrames = new List<int>();
        // Frames asked to activate, with their callbacks, until their activation completes in Update.
        Dictionary<int, Void_Void> pendingActive = new Dictionary<int, Void_Void>();
        Dictionary<int, GameObject> lentLayers = new Dictionary<int, GameObject>();

        GameObject uiRoot;
        Camera uiCamera;
        float nextDepth = 1.0f;
        bool androidBackBtn = true;

        public Void_Void destroyFrameFinCB { get; set; }

        public bool IsWaitingBlock { get; set; }

        public void Start()
        {
            builder.Start();
            GetUIRoot();
        }

        public void Shutdown()
        {
            foreach (int id in new List<int>(frames.Keys))
            {
                DestroyFrame(id);
            }
            builder.Shutdown();
            frameStack.Clear();
            modalFrames.Clear();
            lentLayers.Clear();
            if (null != uiRoot)
            {
                GameObject.Destroy(uiRoot);
                uiRoot = null;
                uiCamera = null;
            }
        }

        public void Update()
        {
            // Frames asked for since the last tick whose assets are in finish their activation now.
            if (pendingActive.Count > 0)
            {
                foreach (int id in new List<int>(pendingActive.Keys))
                {
                    GUIFrame frame = GetFrame(id);
                    if (null != frame && pendingActive.ContainsKey(id) && frame.OnIsReadyActive())
                    {
                        Void_Void cb = pendingActive[id];
                        pendingActive.Remove(id);
                        FinishActive(frame, cb);
                    }
                }
            }

            foreach (int id in activeFrames.ToArray())
            {
                GUIFrame frame = GetFrame(id);
                if (null != frame && activeFrames.Contains(id))
                {
                    frame.OnUpdate();
                }
            }

            // Handed over before a stage destroys its frames; run once they are gone.
            if (null != destroyFrameFinCB)
            {
                Void_Void cb = destroyFrameFinCB;
                destroyFrameFinCB = null;
                cb();
            }
        }

        public T BuildFrame<T>(int id, GUIAssetType.EResoType type = GUIAssetType.EResoType.EGAT_AUTO_SCALE) where T : GUIFrame
        {
            GUIFrame old = GetFrame(id);
            if (old is T)
            {
                return (T)old;
            }
            if (null != old)
            {
                DestroyFrame(id);
            }

            T frame = builder.NewGuiFrame<T>(id);
            frame.SetAssetType(type);
            frames[id] = frame;
            frame.frameState = EFrameState.eRegistered;
            frame.OnInitOnce();
            return frame;
        }

        public void ForwardFrame(int id, bool aCloseCurrentFrame = true, Void_Void cb = null)
        {
            int cur = GetTopFrame();
            if (cur != id)
            {
                // Pushed first: the frame it closes stays on the stack below it.
                frameStack.Remove(id);
                frameStack.Add(id);
                if (cur >= 0 && aCloseCurrentFrame)
                {
                    Deactive(cur);
                }
            }
            Active(id, cb);
        }

        public void Bottom4FrameStack(bool aCleanAll = false)
        {
            // Everything above the bottom frame is closed; with aCleanAll the bottom one too.
            int keep = aCleanAll ? 0 : 1;
            while (frameStack.Count > keep)
            {
                int top = frameStack[frameStack.Count - 1];
                frameStack.RemoveAt(frameStack.Count - 1);
                Deactive(top);
            }
            if (frameStack.Count > 0)
            {
                Active(frameStack[0]);
            }
        }

        public void BackFrame()
        {
            if (frameStack.Count == 0)
            {
                return;
            }
            int top = frameStack[frameStack.Count - 1];
            frameStack.RemoveAt(frameStack.Count - 1);
            Deactive(top);
            if (frameStack.Count > 0)
            {
                Active(frameStack[frameStack.Count - 1]);
            }
        }

        public bool Active(int id, Void_Void cb = null)
        {
            GUIFrame frame = GetFrame(id);
            if (null == frame)
            {
                Logger.LogWarning("Active: no frame built for id " + id);
                return false;
            }
            if (activeFrames.Contains(id))
            {
                if (null != cb)
                {
                    cb();
                }
                return true;
            }
            if (pendingActive.ContainsKey(id))
            {
                pendingActive[id] += cb;
                return true;
            }

            frame.frameState = EFrameState.ePrepareOpen;
            if (null == frame.GetRoot())
            {
                frame.frameState = EFrameState.eLoading;
                frame.OnLoadAsset();
            }
            pendingActive[id] = cb;
            return true;
        }

        public bool Deactive(int id, bool unloadAsset = true, Void_Int cb = null)
        {
            GUIFrame frame = GetFrame(id);
            if (null == frame)
            {
                return false;
            }
            modalFrames.Remove(id);
            if (pendingActive.Remove(id))
            {
                frame.frameState = EFrameState.eDeactived;
                // A pending frame gives up the root it loaded, as an active one does below.
                if (unloadAsset && frame.IsReleaseAfterDeactive() && null != frame.GetRoot())
                {
                    frame.OnRelease();
                }
            }
            // Also refused while its OnActive or OnDeactive runs: a frame whose activation closes
            // it again stays active, and a frame closing itself from OnDeactive is not closed twice.
            if (!activeFrames.Contains(id) || EFrameState.eActivating == frame.frameState || EFrameState.ePrepareClose == frame.frameState)
            {
                return false;
            }

            frame.frameState = EFrameState.ePrepareClose;
            frame.OnDeactive();
            frame.frameState = EFrameState.eDeactived;
            activeFrames.Remove(id);
            // A forwarded frame closed while on top brings back the frame below, as BackFrame does.
            if (GetTopFrame() == id)
            {
                frameStack.RemoveAt(frameStack.Count - 1);
                if (frameStack.Count > 0)
                {
                    Active(frameStack[frameStack.Count - 1]);
                }
            }

            GameObject root = frame.GetRoot();
            if (null != root)
            {
                if (unloadAsset && frame.IsReleaseAfterDeactive())
                {
                    frame.OnRelease();
                }
                else if (null != root.transform.parent)
                {
                    root.transform.parent.gameObject.SetActive(false);
                }
            }
            if (null != cb)
            {
                cb(id);
            }
            return true;
        }

        public void DestroyFrame(int id)
        {
            GUIFrame frame = GetFrame(id);
            if (null == frame)
            {
                return;
            }
            // Off the stack first: a destroyed frame brings back nothing.
            frameStack.Remove(id);
            Deactive(id, true);
            if (null != frame.GetRoot())
            {
                frame.OnRelease();
            }
            frame.OnDestroy();
            frame.frameState = EFrameState.eNone;
            frames.Remove(id);
            modalFrames.Remove(id);
            pendingActive.Remove(id);
            activeFrames.Remove(id);

            GameObject holder;
            if (holders.TryGetValue(id, out holder))
            {
                holders.Remove(id);
                if (null != holder)
                {
                    GameObject.Destroy(holder);
                }
            }
        }

        public GUIFrame GetFrame(int id)
        {
            GUIFrame frame;
            frames.TryGetValue(id, out frame);
            return frame;
        }

        public bool IsActive(int id, bool loaded = false)
        {
            GUIFrame frame = GetFrame(id);
            if (null == frame)
            {
                return false;
            }
            // A frame still loading or waiting for its activation counts unless the caller wants it loaded.
            return activeFrames.Contains(id) || (!loaded && pendingActive.ContainsKey(id));
        }

        public void ShowModal(int id, Void_Void cb = null)
        {
            if (!modalFrames.Contains(id))
            {
                modalFrames.Add(id);
            }
            Active(id, cb);
        }

        public bool IsModalFrame(int id)
        {
            return modalFrames.Contains(id);
        }

        public void ReleaseAllModal()
        {
            foreach (int id in modalFrames.ToArray())
            {
                Deactive(id);
            }
            modalFrames.Clear();
        }

        public void BringToFront(int id, bool alwaysTop = false)
        {
            if (!activeFrames.Remove(id))
            {
                return;
            }
            activeFrames.Add(id);
            SetCameraDepth(id, nextDepth++);
        }

        public void BringToBack(int id)
        {
            if (!activeFrames.Remove(id))
            {
                return;
            }
            activeFrames.Insert(0, id);
            float lowest = 0.0f;
            foreach (int other in activeFrames)
            {
                Camera cam = GetFrameCamera(other);
                if (null != cam && cam.depth < lowest)
                {
                    lowest = cam.depth;
                }
            }
            SetCameraDepth(id, lowest - 1.0f);
        }

        public Camera GetDefaultUICamera()
        {
            GetUIRoot();
            return uiCamera;
        }

        public GameObject GetUIRoot()
        {
            if (null == uiRoot)
            {
                uiRoot = new GameObject("UIRoot");
                GameObject.DontDestroyOnLoad(uiRoot);
                AddChild(AddChild(uiRoot, "Anchor"), "Panel");
                GameObject cam = AddChild(uiRoot, "Camera");
                uiCamera = cam.AddComponent<Camera>();
                cam.AddComponent<UICamera>();
            }
            return uiRoot;
        }

        public bool IsFrameTop(int frameId)
        {
            return GetTopFrame() == frameId;
        }

        public void EnableUIInput(bool enable, EUIRootType eType = EUIRootType.eUIRoot)
        {
            GetDefaultUICamera().GetComponent<UICamera>().useTouch = enable;
            foreach (int id in activeFrames)
            {
                Camera cam = GetFrameCamera(id);
                if (null != cam && null != cam.GetComponent<UICamera>())
                {
                    cam.GetComponent<UICamera>().useTouch = enable;
                }
            }
        }

        public int GetLayerIndex(GameObject frameRoot)
        {
            for (int layer = FIRST_FREE_LAYER; layer < FIRST_FREE_LAYER + FREE_LAYER_COUNT; layer++)
            {
                if (!lentLayers.ContainsKey(layer))
                {
                    lentLayers[layer] = frameRoot;
                    return layer;
                }
            }
            return -1;
        }

        public void ReturnLayerIndex(GameObject frameRoot, int layerIndex)
        {
            lentLayers.Remove(layerIndex);
        }

        public void ReturnAllLayerIndices()
        {
            lentLayers.Clear();
        }

        public void ForceEnableAllCameras()
        {
            foreach (int id in activeFrames)
            {
                Camera cam = GetFrameCamera(id);
                if (null != cam)
                {
                    cam.enabled = true;
                }
            }
        }

        public int GetTopFrame()
        {
            return frameStack.Count > 0 ? frameStack[frameStack.Count - 1] : -1;
        }

        public bool IsBusyActiving()
        {
            return pendingActive.Count > 0;
        }

        public void EnableAndroidBackBtn(bool b)
        {
            androidBackBtn = b;
        }

        /// <summary>
        /// Puts the loaded root under the frame's FrameNode, beside its GUIFrameCamera, in front of
        /// the frames already shown, and runs OnActive.
        /// </summary>
        void FinishActive(GUIFrame frame, Void_Void cb)
        {
            int id = frame.GetID();
            GameObject root = frame.GetRoot();
            if (null != root)
            {
                Transform node = root.transform.parent;
                if (null == node || null == node.Find(FRAME_CAMERA))
                {
                    node = MakeFrameNode(id).transform;
                    root.transform.parent = node;
                    root.transform.localPosition = Vector3.zero;
                }
                node.gameObject.SetActive(true);
                root.SetActive(true);
            }

            frame.frameState = EFrameState.eActivating;
            activeFrames.Remove(id);
            activeFrames.Add(id);
            try
            {
                frame.OnActive();
            }
            finally
            {
                // Activating only while OnActive runs: a frame whose OnActive failed can still be closed.
                frame.frameState = EFrameState.eReady;
            }
            SetCameraDepth(id, nextDepth++);
            if (null != cb)
            {
                cb();
            }
        }

        GameObject MakeFrameNode(int id)
        {
            GameObject holder;
            if (!holders.TryGetValue(id, out holder) || null == holder)
            {
                holder = new GameObject("UIRoot");
                GameObject.DontDestroyOnLoad(holder);
                AddChild(AddChild(holder, "Anchor"), "Panel");
                holders[id] = holder;
            }
            GameObject node = AddChild(holder.transform.Find("Anchor/Panel").gameObject, FRAME_NODE);
            GameObject cam = AddChild(node, FRAME_CAMERA);
            cam.AddComponent<Camera>();
            cam.AddComponent<UICamera>();
            return node;
        }

        Camera GetFrameCamera(int id)
        {
            GUIFrame frame = GetFrame(id);
            if (null == frame || null == frame.GetRoot() || null == frame.GetRoot().transform.parent)
            {
                return null;
            }
            Transform cam = frame.GetRoot().transform.parent.Find(FRAME_CAMERA);
            return null == cam ? null : cam.GetComponent<Camera>();
        }

        void SetCameraDepth(int id, float depth)
        {
            Camera cam = GetFrameCamera(id);
            if (null != cam)
            {
                cam.depth = depth;
            }
        }

        static GameObject AddChild(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            return child;
        }
    }
}
