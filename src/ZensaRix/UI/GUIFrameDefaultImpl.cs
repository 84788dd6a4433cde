/*
 * SubFrameData records a sub-panel's path under a frame root and its GameObject, which is looked
 * up lazily. GUIFrameDefaultImpl is the base frame implementation. It owns the root object and its
 * scaling settings, switches sub-panels on and off through subFrameDic, keeps deactivated ones in
 * order in deActiveSubFrameLink, and plays the root's open and close animations with finish
 * callbacks passed through AnimationEventHandler. Activation and deactivation fire the frame
 * events in GUIEventMgr.funcs. OnActive, GetCamera and OnRelease expect the root to sit under a
 * parent that also has a child named "GUIFrameCamera".
 */
using System;
using System.Collections.Generic;
using ZensaRix.Res;
using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.UI
{
    public class SubFrameData
    {
        public string path;
        public GameObject go;
        public bool IsActive;

        public SubFrameData(string aPath, GameObject aGo = null)
        {
            path = aPath;
            go = aGo;
            // IsActive starts true even while go is still null; SetSubActive finds the object
            // later.
            IsActive = true;
        }
    }

    /// <summary>
    /// 框架中每个界面的默认实现
    /// 所有的方法均是空实现。
    /// 请从此类派生，以免写一堆空函数
    /// </summary>
    public class GUIFrameDefaultImpl : GUIFrame
    {
        // Folder of the frame prefabs, for the frames that build their prefab path from it.
        protected const string DefaultPrefabPth = "UI/Prefab/";

        /// <summary>
        /// 若正在播放动画的GUIFrame有自己的OpenClose动画，用此标记指定.
        /// 这部分由框架实现类自行管理!!
        /// </summary>
        private bool isOwnOpenCloseAnimation = false;

        /// <summary>
        /// Undo callback, stored in rollBackFuncs together with the object it acts on.
        /// </summary>
        public delegate void RollBackFunc(UnityEngine.Object go);

        EFrameState _frameState;

        //在_guiEntity里的编号
        int id;

        //是否激活
        protected bool active;

        //UI资源加载完成后的根节点
        GameObject _root;

        //是否允许多点触摸.默认不允许
        protected bool allowMultiTouch = false;

        //动画帧
        AnimationEventHandler.AnimationEventCB onAnimPlayFinCB;
        /// <summary>
        /// After SetAnimCB at most one of the two callbacks is non-null, depending on play
        /// direction.
        /// </summary>
        AnimationEventHandler.AnimationEventCB onAnimRevPlayFinCB;

        //加载过的界面信息
        public Dictionary<GUISubFrameID, SubFrameData> subFrameDic = new Dictionary<GUISubFrameID, SubFrameData>();

        /// <summary>
        /// Deactivated sub-frame IDs in the order they were deactivated, each ID at most once;
        /// ActiveSub takes an ID out again.
        /// </summary>
        public LinkedList<GUISubFrameID> deActiveSubFrameLink = new LinkedList<GUISubFrameID>();

        /// <summary>
        /// Keyed by delegate, so one function can be paired with only one object at a time.
        /// </summary>
        public Dictionary<RollBackFunc, UnityEngine.Object> rollBackFuncs = new Dictionary<RollBackFunc, UnityEngine.Object>();

        /// <summary>
        /// 资源加载类（实现异步等）
        /// </summary>
        public IAssetCacher assetCacher = AssetCacherFactory.CreateInstance();

        /// <summary>
        /// 资源分辨率自适应等配置
        /// </summary>
        public GUIAssetType assetResoType = new GUIAssetType();

        /// <summary>
        /// InstantiateFrame places new frames at this point, far away from the UI camera's view.
        /// </summary>
        public Vector3 defaultPos_OutOfUICameraField = new Vector3(10000.0f, 10000.0f, 1.0f);
        public Quaternion defaultQua_OutOfUICameraField = Quaternion.identity;

        public GUIFrameDefaultImpl(int aId)
        {
            id = aId;
        }

        public EFrameState frameState
        {
            get { return _frameState; }
            set { _frameState = value; }
        }

        protected GameObject root
        {
            get { return _root; }
            set { _root = value; }
        }

        public GUIAssetType GetGUIAssetType()
        {
            return assetResoType;
        }

        public virtual void OnEventRefreshUICB()
        {
        }

        public void SetAssetType(GUIAssetType.EResoType type)
        {
            // Goes through GUIAssetType.resoType, so GetAssetType never returns EGAT_MAX; an unset
            // value reads as EGAT_MEDIUM.
            assetResoType.resoType = type;
        }

        public GUIAssetType.EResoType GetAssetType()
        {
            return assetResoType.resoType;
        }

        public void SetAdaptType(GUIAssetType.EAdaptType type)
        {
            assetResoType.adaptType = type;
        }

        public virtual void OnInitOnce()
        {
            // The reference resolution comes from the overridable OnInitStdReso, which gives
            // 960x640 unless a subclass returns something else.
            assetResoType.stdReso = OnInitStdReso();
        }

        public virtual Vector2 OnInitStdReso()
        {
            return GUIAssetType.GAT_4_3;
        }

        public virtual void OnActive()
        {
            // 激活相应画面的UI相机，因为画面退出时会隐藏相机
            // 只要画面激活就强制激活相机，规避漏礼券删除画面的过程
            Transform cameraTrans = root.transform.parent.FindChild("GUIFrameCamera");
            cameraTrans.gameObject.SetActive(true);
            active = true;
            // The event fires after active is set, so handlers see IsActive() return true.
            if (GUIEventMgr.funcs[(int)GUIFrameEventID.eFrameActived] != null)
                GUIEventMgr.funcs[(int)GUIFrameEventID.eFrameActived](root, null, "");
        }

        /// <summary>
        /// 隐藏某个画面，引用计数为0时时隐藏为止
        /// </summary>
        public virtual void OnDeactive()
        {
            if (root != null)
            {
            }
            active = false;
            if (GUIEventMgr.funcs[(int)GUIFrameEventID.eFrameDeactived] != null)
                GUIEventMgr.funcs[(int)GUIFrameEventID.eFrameDeactived](root, null, "");

            // Every frame except the waiting-block frame clears BtnMonoHandler's last click time
            // when it deactivates.
            if (id != (int)GUIFrameID.eWaitingBlockFrame)
                BtnMonoHandler.ClearLastClickTime();
        }

        // 释放方法需要实现，不然有的屏幕切换时添加切换画面可能会加上
        public virtual void OnRelease()
        {
            // When the root has a parent, the parent is destroyed, which takes the GUIFrameCamera
            // sibling with it; a root without a parent is destroyed alone.
            if (null != root)
            {
                if (null != root.transform.parent)
                    GameObject.Destroy(root.transform.parent.gameObject);
                else
                    GameObject.Destroy(root);
                root = null;
            }
            // Runs even when no root was set.
            assetCacher.Release(null);
        }

        public virtual void OnDestroy()
        { }

        public virtual void OnUpdate()
        {
            if (!active)
                return;
        }

        public virtual void OnLoadAsset()
        { }

        public virtual bool OnIsReadyActive()
        {
            // The frame counts as ready as soon as a root has been set.
            return null != root;
        }

        public int GetID()
        {
            return id;
        }

        public void SetID(int aId)
        {
            id = aId;
        }

        public bool IsActive()
        {
            return active;
        }

        public virtual GameObject GetRoot()
        {
            return root;
        }

        public virtual void SetRoot( GameObject aRoot )
        {
            // Replacing the root destroys the old one first. The new root is marked
            // DontDestroyOnLoad so that loading a scene does not remove it.
            if (root != null)
            {
                GameObject.Destroy(root);
            }
            root = aRoot;
            GameObject.DontDestroyOnLoad(root);
        }

        public GameObject InstantiateFrame(UnityEngine.Object obj)
        {
            // The as-cast gives null when obj does not instantiate to a GameObject, for example
            // when it is a component.
            return GameObject.Instantiate(obj, defaultPos_OutOfUICameraField, defaultQua_OutOfUICameraField) as GameObject; 
        }

        public virtual bool AllowMutiTouch()
        {
            return allowMultiTouch;
        }

        public virtual void SetMultiTouch( bool aAllowed )
        {
            allowMultiTouch = aAllowed;
        }

        public virtual void ActiveSub(GUISubFrameID id,bool rollBackChange = false)
        {
			// Without rollback, the pending undo entries are discarded. With rollback, every
			// recorded undo runs first, and the entries are not cleared afterwards.
			if(!rollBackChange) 
			    rollBackFuncs.Clear();
			else
				// 回滚修改
				RollBackChanges();
            // An unknown ID is ignored by SetSubActive but is still removed from the deactivated
            // list.
            SetSubActive(id, true);
            if(deActiveSubFrameLink.Contains(id))
                deActiveSubFrameLink.Remove(id);
        }

        public virtual void DeActiveSub(GUISubFrameID id)
        {
            SetSubActive(id, false);
            // Appends only when the ID is absent, so deactivating again keeps the ID at its
            // original position.
            if (!deActiveSubFrameLink.Contains(id))
                deActiveSubFrameLink.AddLast(id);
        }

        // subPanel在本窗口，用root做索引应该好很多！你用嵌套，只能用纯文本了，还要暴露GameObejct！
        // 这种实现要求action的subStr必须是在本窗口的
        public virtual void SetSubActive(GUISubFrameID id, bool activeState)
        {
            if (!subFrameDic.ContainsKey(id))
                return;

            SubFrameData data = subFrameDic[id];

            // 未加载对应GameObject
            if (null == data.go)
            {
                // The path is relative to root, and the found object is cached in data.go so later
                // calls skip the search. A missing path logs a warning and changes nothing.
                Transform tran = root.transform.FindChild(data.path);
                if (null == tran)
                {
                    Logger.LogWarning("Frame:" + this.GetType() + " Active SubFrame " + "{path = " + data.path + " }fail!!");
                    return;
                }

                data.go = tran.gameObject;
            }

            NGUITools.SetActive(data.go, activeState);
            // IsActive is updated only once the object has been found.
            data.IsActive = activeState;
        }

        public virtual void RollBackChanges()
        {
            foreach (KeyValuePair<RollBackFunc, UnityEngine.Object> pair in rollBackFuncs)
            {
                // An entry whose object has been destroyed compares equal to null under Unity's
                // overloaded ==, so its undo is skipped.
                if (pair.Value != null)
                    pair.Key(pair.Value);
            }
        }

        // 播放唤出界面时的动画
        public virtual void PlayAnimation(string animName = "", string path = "", bool reverse = false, AnimationEventHandler.AnimationEventCB onAnimFinCB = null)
        {
            GameObject go = GetRoot();
            if (go == null)
                return;

            // The path is relative to root. An empty path animates root itself, and a path that is
            // not found returns without playing.
            if (path != string.Empty)
            {
                Transform tran = go.transform.Find(path);
                if (null == tran)
                    return;

                go = tran.gameObject;
            }

            Animation anim = go.GetComponent(typeof(Animation)) as Animation;
            if (null == anim)
                return;

            AnimationState animState = null;
            // An empty name means the component's default clip; with no default clip, nothing
            // plays.
            if (animName == string.Empty)
            {
                if(null != anim.clip)
                    animState = anim[anim.clip.name];
            }
            else
            {
                animState = anim[animName];
            }

            // 没找到，或者没有Clip
            if(null == animState)
                return;

            // Reverse play starts at the clip's end with speed -1 and runs back to 0; forward play
            // starts at 0 with speed 1. For example, a 0.5 s clip played in reverse begins at time
            // 0.5.
            if (reverse)
            {
                animState.speed = -1.0f;
                animState.time = animState.length;
            }
            else
            {
                animState.speed = 1.0f;
                animState.time = 0;
            }

            // Callbacks go onto the object that is actually animated, which may be a child of
            // root, before it starts playing.
            SetAnimCB(go, reverse, onAnimFinCB);

            if (animName == string.Empty)
            {
                anim.Play();
            }
            else
            {
                anim.Play(animName);
            }
        }

        /// <summary>
        /// 用来组织播放逻辑
        /// 不同的GUIFrame之间如果用了动画，此逻辑需要分开，
        /// 因为逆播放持有是否处于反播放的标志，所以不同画面的回调需要分开。否则该标志就混淆了！
        /// </summary>
        /// <param name="animRootGo"></param> 带有动画资源的根节点
        protected virtual void SetAnimCB(GameObject animRootGo, bool reverse, AnimationEventHandler.AnimationEventCB onAnimFinCB = null)
        {
            // Without an AnimationEventHandler on the animated object no finish callback is set,
            // but PlayAnimation still plays the clip.
            AnimationEventHandler handler =
                animRootGo.GetComponent(typeof(AnimationEventHandler)) as AnimationEventHandler;
            if (null == handler)
                return;

            // Both handler callbacks are cleared first, so a callback left over from the other
            // direction cannot fire.
            handler.onAnimPlayFin = null;
            handler.onAnimRevPlayFin = null;
            if (reverse)
            {
                this.onAnimPlayFinCB = null;
                onAnimRevPlayFinCB = onAnimFinCB;
            }
            else
            {
                this.onAnimPlayFinCB = onAnimFinCB;
                onAnimRevPlayFinCB = null;
            }

            if (this.onAnimPlayFinCB != null)
                handler.onAnimPlayFin = this.onAnimPlayFinCB;
            if (onAnimRevPlayFinCB != null)
                handler.onAnimRevPlayFin = onAnimRevPlayFinCB;
        }

        public virtual bool IsNeedShowBg()
        {
            return false;
        }

        public virtual void CloseByAndroidBackBtn()
        {}

        public int GetLayerIndex()
        {
            // Returns -1 when no root is set; otherwise the root's Unity layer number.
            int layer = -1;
            if (root != null)
                layer = root.layer;
            return layer;
        }

        /// <summary>
        /// 下层get调用,default由Manager处理
        /// </summary>
        public virtual bool IsCustomOpenCloseAnimation()
        {
            // By default reports the IsOwnOpenCloseAnimation flag, which starts false.
            return IsOwnOpenCloseAnimation;
        }

        /// <summary>
        /// 此属性用来替代isOwnOpenCloseAnimation
        /// </summary>
        public bool IsOwnOpenCloseAnimation { get { return isOwnOpenCloseAnimation; } set { isOwnOpenCloseAnimation = value; } }

        public virtual bool IsReleaseAfterDeactive()
        {
            return true;
        }

        public virtual void EnableUICamera(bool enable)
        {
            // Requires a root, because GetCamera returns null without one.
            GetCamera().GetComponent<UICamera>().enabled = enable;
        }

        /// <summary>
        /// 获取当前GUIFrame用的UICamera
        /// </summary>
        public virtual Transform GetCamera()
        {
            if (root == null)
                return null;
            // Looks in root's parent for a direct child named GUIFrameCamera, the same object
            // OnActive switches on.
            return root.transform.parent.Find("GUIFrameCamera");
        }

        public virtual int GetOccupiedDepth()
        {
            // UI实际占用的深度
            return 1;
        }
    }
}
