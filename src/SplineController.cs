/*
 * Moves this GameObject along paths whose points are the children of preset root objects, driven
 * by the required SplineInterpolator. Start builds a key-to-SplineData table from three parallel
 * arrays, picks curRootIndex and gathers that root's children sorted by name. The FollowSpline
 * overloads pick or register a root and hand its points to the interpolator, whose end callback
 * OnMoveEnd flips the point order, clears running, raises onLocusEnd and starts the next queued
 * request. TempFollowSpline puts a start object first and may add a move target last; while a path
 * runs, a new request either interrupts it or waits in a queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZensaRix.Util;

/// <summary>
/// 旋转和移动的路线控制器，将整个摄像机的运动轨迹处理后，渲染
/// </summary>

[AddComponentMenu("Splines/Spline Controller")]
[RequireComponent(typeof(SplineInterpolator))]
public class SplineController : MonoBehaviour
{
    /// <summary>
    /// 每一个路线的完成的回掉函数对象
    /// </summary>
    public delegate void OnLocusEnd(SplineController sc);

    /// <summary>
    /// When lookAtViewTarget is requested, moveTargetGo is turned toward this object. It is also
    /// handed to the interpolator.
    /// </summary>
    public GameObject viewTargetGo; //面向的GameObject对象
    /// <summary>
    /// Set by TempFollowSpline and placed first in the point list.
    /// </summary>
    public GameObject beginGo;      //切入的GameObject对象，留空表示没有

    /// <summary>
    /// The three arrays are parallel and must have the same length, otherwise Start only warns and
    /// builds no table. Keys must be unique, because Dictionary.Add throws on a duplicate.
    /// </summary>
    public GameObject[] MSplineRoots;   //所有预先制作的旋转节点集合
    public string[] rootsKeys;          //每个旋转节点对应的key
    public float[] durations;           //每条路线的持续时间

    /// <summary>
    /// 字典存放所有预先制作的旋转节点集合
    /// </summary>
    public Dictionary<string, SplineData> MSplineRootDic = new Dictionary<string, SplineData>();

    /// <summary>
    /// Overwritten by the duration of whichever root is selected. It becomes the total time spread
    /// across the points.
    /// </summary>
    public float Duration = 10;                 //默认路线持续时间
    /// <summary>
    /// Several keys separated by semicolons, such as "a;b;c", make Start pick one of them at
    /// random.
    /// </summary>
    public string curRootIndex = "start";       //默认填充的路线key

    /// <summary>
    /// NODE uses each node's own rotation and TANGENT aims each node at the next one. Any other
    /// value adds no points at all.
    /// </summary>
    public eOrientationMode OrientationMode;    //路线的做变换的类型
    public eWrapMode WrapMode;

    /// <summary>
    /// The root is hidden only after its points have been collected. Transforms of inactive objects
    /// still report their positions.
    /// </summary>
    public bool HideOnExecute = true;           //最开始是否隐藏路线
    public bool useDeltaTime = false;
    public bool AutoStart = false;              //加载后是否立刻播放

    public int maxTime = 100;           //所有路线播放完后在开始的间隔时间

    private SplineInterpolator mSplineInterp;   //渲染路线的核心类
    /// <summary>
    /// The points of the current path, rebuilt by GetTransforms before each start and read by
    /// FollowSpline.
    /// </summary>
    private Transform[] mTransforms;            //所有transform的集合

    private GameObject SplineRoot;              //根路线GameObject对象
    public bool AutoClose = false;

    /// <summary>
    /// Optional end point of a temporary path. When present, the preset root is moved to its
    /// position.
    /// </summary>
    private GameObject moveTargetGo;    //移动过程中GameObject对象

    /// <summary>
    /// A value of 1 takes children in ascending name order, and any other value takes them in
    /// descending order. It starts at -1 and OnMoveEnd negates it after every run.
    /// </summary>
    private int forward = -1;           //用来控制路线的逆序

    /// <summary>
    /// TempFollowSpline sets eBegin, OnMoveEnd turns that into eEnd, and Update consumes eEnd and
    /// resets it to eNone.
    /// </summary>
    private TempLocusState tempLocusState = TempLocusState.eNone;       //临时路线状态

    /// <summary>
    /// 临时旋转和移动路线的回调事件
    /// </summary>
    public event OnLocusEnd onLocusEnd;

    public bool MoveOnStart = false;
    /// <summary>
    /// True from the moment FollowSpline starts until OnMoveEnd runs. TempFollowSpline checks it to
    /// decide between interrupting and queueing.
    /// </summary>
    private bool running = false;        //路线是否正在运行
    /// <summary>
    /// Copied from the temporary request and checked by Update to hand the camera over once the
    /// path ends.
    /// </summary>
    private bool followMove = false;

    /// <summary>
    /// 临时旋转和移动数据字典，
    /// </summary>
    private Dictionary<int, TempLocusData> rotateAndMoveDataDic = new Dictionary<int, TempLocusData>();
    /// <summary>
    /// Next queue id. It starts at 1 and only grows, even when the queue is cleared, so ids reflect
    /// arrival order.
    /// </summary>
    private int curRotateAndMoveDicIndex = 1;

    /// <summary>
    /// 设置位置时是否立即调用，在战斗状态有重要处理，所以注意处理
    /// </summary>
    private bool mSetPosImme = true;
    /// <summary>
    /// Chooses how OnSetPos applies each offset: directly when true, or through ClampOffsetOnBattle
    /// when false.
    /// </summary>
    public bool setPosImme
    {
        get { return mSetPosImme; }
        set { mSetPosImme = value; }
    }

    void OnDrawGizmos()
    {
    }

    void Awake()
    {
        mSplineInterp = (SplineInterpolator)GetComponent(typeof(SplineInterpolator));
        // Hooking this in Awake means offsets reach OnSetPos before any path can start.
        mSplineInterp.onSetPos = OnSetPos;
    }

    // Use this for initialization
    void Start()
    {
        // reset the dic
        rotateAndMoveDataDic.Clear();

        if (MSplineRoots != null)
        {
            // When MSplineRoots is null this check is skipped, and the null test below returns
            // instead.
            if (MSplineRoots.Length != rootsKeys.Length || MSplineRoots.Length != durations.Length)
            {
                Logger.LogWarning("MSplineRoots.Length != rootsIndex.Length != durations.Length");
                return;
            }

        }

        if (MSplineRoots == null || rootsKeys == null || 0 >= MSplineRoots.Length)
            return;

        for (int i = 0, imax = MSplineRoots.Length; i < imax; i++)       //填充所有的路线生成通路
        {
            // Dictionary.Add throws if two entries share a key.
            MSplineRootDic.Add(rootsKeys[i], new SplineData(MSplineRoots[i], durations[i]));
        }

        if (curRootIndex.Contains(";"))
        {
            string[] strs = curRootIndex.Split(';');
            // Random.Range with int arguments excludes the upper bound, so "a;b;c" picks index 0,
            // 1 or 2 with equal chance.
            int index = Random.Range(0, strs.Length);
            curRootIndex = strs[index];
        }

        // Returning here leaves SplineRoot and mTransforms unset, so nothing can play until
        // another FollowSpline overload selects a root.
        if (!MSplineRootDic.ContainsKey(curRootIndex) || MSplineRootDic[curRootIndex] == null || string.IsNullOrEmpty(curRootIndex))
        {
            Logger.LogWarning("MSplineRootDic don't containsKey curRootIndex:" + curRootIndex);
            return;
        }

        SplineRoot = MSplineRootDic[curRootIndex].lineRoot;
        Duration = MSplineRootDic[curRootIndex].duration;

        // forward is still -1 at this point, so the default path runs in descending name order.
        mTransforms = GetTransforms(null, false);//所有的节点的点集合，即主摄像机可能经过的点

        if (HideOnExecute)
            DisableTransforms();
        if (AutoStart)
        {
            // Plays the chosen root with no look-at and no following.
            FollowSpline(false, false, false);
        }
    }

    /// <summary>
    /// 更新，每帧对临时路线进行监视，执行跟随计算
    /// </summary>
    void Update()
    {
        // The handover happens once per temporary path, because the state is reset to eNone right
        // after it.
        if (this.tempLocusState == TempLocusState.eEnd && null!=this.moveTargetGo && this.followMove)
        {
            FollowTargetCamera fCamera = base.gameObject.GetComponent<FollowTargetCamera>();
            Logger.Assert(null != fCamera, "ensure the PanCamera Already attach to MainCamera");
            fCamera.FollowMoveTarget(moveTargetGo);
            fCamera.ChangeCameraMoveState(ECameraMoveState.eFollowTargetMove);
            tempLocusState = TempLocusState.eNone;
        }
    }

    /// <summary>
    /// 设置旋转渲染器的渲染属性
    /// </summary>
    /// <param name="interp"></param>
    /// <param name="trans"></param>
    private void SetupSplineInterpolator(SplineInterpolator interp, Transform[] trans)
    {
        if (null == interp)
        {
            Logger.LogWarning("error! SplineController.SetupSplineInterpolator(interp=null");
            return;
        }
        if (trans == null)
        {
            Logger.LogWarning("error! SplineController.SetupSplineInterpolator(trans=null");
            return;
        }
        // Clears the points left over from the previous path before new ones are added.
        interp.Reset();
        // u is the time between points. For example, Duration 10 with 5 points gives u = 10/4 =
        // 2.5 and times 0, 2.5, 5, 7.5 and 10. With AutoClose, u = 2, giving 0 to 8, and the
        // closing segment ends at 10.
        float u = AutoClose ? (Duration / trans.Length) : (Duration / (trans.Length - 1));

        //把预置的所有路线上的节点都添加到这条路线中
        int ii = 0;
        for (; ii < trans.Length; ii++)
        {
            if (OrientationMode == eOrientationMode.NODE)
            {
                interp.AddPoint(trans[ii].position, trans[ii].rotation, u * ii, new Vector2(0, 1));
            }
            else if (OrientationMode == eOrientationMode.TANGENT)
            {
                Quaternion rot;
                // Every node except the last looks toward the next point. The last one looks back
                // at the first when the path closes, and otherwise keeps its own rotation.
                if (ii != trans.Length - 1)
                    rot = Quaternion.LookRotation(trans[ii + 1].position - trans[ii].position, trans[ii].up);
                else if (AutoClose)
                    rot = Quaternion.LookRotation(trans[0].position - trans[ii].position, trans[ii].up);
                else
                    rot = trans[ii].rotation;

                interp.AddPoint(trans[ii].position, rot, u * ii, new Vector2(0, 1));
            }
        }

        if (AutoClose)
        {
            // After the loop ii equals the point count, so the closing time is u times that count,
            // which is Duration.
            interp.SetAutoCloseMode(u * ii);
        }
    }

    /// <summary>
    /// 获得所有的路线上的对应的坐标与transform集合，也是转换成Spline Interpolator类可计算的信息
    /// </summary>
    /// <returns></returns>
    private Transform[] GetTransforms(GameObject _beginGo=null, bool lookAtViewTarget = false)
    {
        Transform[] wps = new Transform[0];

        //加载前就设置了镜头的方向
        if (null != _beginGo && null != moveTargetGo)
        {
            // The preset root is moved onto the target so that the path shape sits around it.
            Transform target = moveTargetGo.transform;
            if (null != target)
            {
                if (null != SplineRoot)
                {
                    // 根节点要和目标目录同步
                    SplineRoot.transform.position = target.position;
                }

                if (lookAtViewTarget && (null != viewTargetGo))
                {
                    // The move target is turned to face the view target before the points are
                    // collected.
                    target.LookAt(viewTargetGo.transform);
                }
            }
        }

        //将所有节点的transform按名称排序放到数组中，之后作为返回值返回
        if (null != SplineRoot)
        {
            // Only direct children are collected, keyed by name through SortedList's default
            // comparer, so "10" sorts before "2". Children with duplicate names make Add throw.
            SortedList sl = new SortedList();
            foreach (Transform t in SplineRoot.transform)
                sl.Add(t.name, t);
            // Drops any child whose name matches the root's own name.
            sl.Remove(SplineRoot.transform.name);

            wps = new Transform[sl.Count];
            if (forward == 1)
            {
                for (int ii = 0; ii < sl.Count; ii++)
                    wps[ii] = (Transform)sl.GetByIndex(ii);
            }
            else         // v.1.2 reverse the order
            {
                // For example, children A, B and C with forward at -1 give C, B, A.
                int len = sl.Count - 1;
                for (int ii = len; ii >= 0; ii--)
                    wps[len - ii] = (Transform)sl.GetByIndex(ii);
            }
        }
        //如果指定了切入点将目标点和切点都添加到数组中，并按原来的顺序一次添加
        if (_beginGo != null)
        {
            Transform[] temp_wps;
            int tempLen = wps.Length;
            if (null == moveTargetGo)
            {
                temp_wps = new Transform[tempLen + 1];
            }
            else
            {
                // With a move target the layout is beginGo, then the path children, then the
                // target. For example, 3 children give 5 entries. Without a target it is only
                // beginGo followed by the children.
                temp_wps = new Transform[tempLen + 2];
                tempLen++;
                Transform target = moveTargetGo.transform;
                if (null != target)
                {
                    temp_wps[wps.Length + 1] = target;
                }
            }
            temp_wps[0] = _beginGo.transform;
            for (int ii = 1; ii <= wps.Length; ii++)
            {
                temp_wps[ii] = wps[ii - 1];
            }
            return temp_wps;
        }
        return wps;
    }

    /// <summary>
    /// 自己传入一个目标路线点的GameObject集合获得这些节点对应的transform
    /// </summary>
    /// <param name="goList"></param>
    /// <returns></returns>
    private Transform[] GetTransforms(List<GameObject> goList)
    {
        if (null == goList)
            return null;
        if (goList.Count <= 0)
            return null;

        SortedList sl = new SortedList();
        foreach (GameObject childGo in goList)
            sl.Add(childGo.name, childGo.transform);

        Transform[] wps = new Transform[sl.Count];
        if (forward == 1)
        {
            for (int ii = 0; ii < sl.Count; ii++)
                wps[ii] = (Transform)sl.GetByIndex(ii);
        }
        else         // v.1.2 reverse the order
        {
            int len = sl.Count - 1;
            for (int ii = len; ii >= 0; ii--)
                wps[len - ii] = (Transform)sl.GetByIndex(ii);
        }
        return wps;
    }

    /// <summary>
    /// 隐藏根节点
    /// </summary>
    private void DisableTransforms()
    {
        if(SplineRoot!=null)
            SplineRoot.SetActive(false);
    }

    /// <summary>
    /// 结束临时路线
    /// </summary>
    public void EndTempLocusFollow()
    {
        // Resetting the state stops Update from handing the camera to FollowTargetCamera after the
        // current path.
        this.tempLocusState = TempLocusState.eNone;
    }

    /// <summary>
    /// 执行临时路线
    /// </summary>
    /// <param name="data"></param>
    public void TempFollowSpline(TempLocusData data)
    {
        // Replayed requests always run with useUnityTime false, because that flag is not stored in
        // TempLocusData.
        TempFollowSpline(data.beginGo, data.viewTargetGo, data.moveTargetGo, data.interruptCur, data.key, data.lookAtViewTarget, data.duration, data.followMove, data.onLocusEndCb, false);
    }

    /// <summary>
    /// 播放临时路线
    /// </summary>
    /// <param name="_beginGo"></param>
    /// <param name="_viewTargetGo"></param>
    /// <param name="_moveTargetGo"></param>
    /// <param name="interruptCur"></param>
    /// <param name="_key"></param>
    /// <param name="_lookAtViewTarget"></param>
    /// <param name="duration"></param>
    /// <param name="_followMove"></param>
    /// <param name="aOnLocusEndCb"></param>
    /// <param name="useUnityTime"></param>
    public void TempFollowSpline(GameObject _beginGo, GameObject _viewTargetGo, GameObject _moveTargetGo, bool interruptCur = true, string _key = "test", bool _lookAtViewTarget = false, float duration = 4.0f, bool _followMove = false, SplineController.OnLocusEnd aOnLocusEndCb=null, bool useUnityTime = false)
    {
        if (null == mSplineInterp)
        {
            mSplineInterp = (SplineInterpolator)GetComponent(typeof(SplineInterpolator));
        }

        if (this.running)
        {
            if (interruptCur)
            {
                // Interrupting clears the queue and resets the interpolator, then raises
                // onLocusEnd as if the path had finished.
                this.running = false;
                rotateAndMoveDataDic.Clear();
                mSplineInterp.Reset();
                if (this.onLocusEnd != null)
                    this.onLocusEnd(this);
            }
            else
            {
                // The request waits under an increasing id until OnMoveEnd replays it with
                // StartNextRotateAndMoveLocus.
                rotateAndMoveDataDic.Add(curRotateAndMoveDicIndex, new TempLocusData(curRotateAndMoveDicIndex, _beginGo, _viewTargetGo, _moveTargetGo, interruptCur, _key, _lookAtViewTarget, duration, _followMove, aOnLocusEndCb));
                curRotateAndMoveDicIndex++;
                return;
            }
        }

        // A null _beginGo starts nothing. If the call interrupted a path, the object is simply
        // left where it stopped.
        if (_beginGo != null && !this.running)
        {
            this.beginGo = _beginGo;
            this.moveTargetGo = _moveTargetGo;
            this.viewTargetGo = _viewTargetGo;
            this.followMove = _followMove;
            int forwardTemp = forward;
            // Temporary paths always use descending name order, and forward is restored afterwards
            // so the flip sequence for other paths is unchanged.
            forward = -1;

            // A known key uses the preset root and its stored duration, ignoring the duration
            // argument. An unknown key leaves only beginGo and any move target as points, timed by
            // the given duration.
            if (this.MSplineRootDic.ContainsKey(_key))        //填充所有的路线生成通路
            {
                SplineRoot = this.MSplineRootDic[_key].lineRoot;
                Duration = this.MSplineRootDic[_key].duration;
            }
            else
            {
                SplineRoot = null;
                Duration = duration;
            }

            mTransforms = GetTransforms(this.beginGo, _lookAtViewTarget);
            // The root is hidden whether or not HideOnExecute is set.
            DisableTransforms();
            // The callback is not removed here. It stays on onLocusEnd and fires at every later
            // path end until DetachOnLocusEnd is called.
            this.onLocusEnd += aOnLocusEndCb;
            this.tempLocusState = TempLocusState.eBegin;
            FollowSpline(_lookAtViewTarget, _followMove, useUnityTime);

            //还原forward
            forward = forwardTemp;
        }
    }

    /// <summary>
    /// 按照指定路线播放
    /// </summary>
    /// <param name="_lookAtViewTarget"></param>
    /// <param name="_followMove"></param>
    /// <param name="useUnityTime"></param>
    public void FollowSpline(bool _lookAtViewTarget=false, bool _followMove = false, bool useUnityTime = false)
    {
        if (null == mSplineInterp)
        {
            mSplineInterp = (SplineInterpolator)GetComponent(typeof(SplineInterpolator));
        }

        running = true;
        if (mTransforms.Length > 0)
        {
            SetupSplineInterpolator(mSplineInterp, mTransforms);
            // OnMoveEnd is passed as the completion callback, along with the move and view targets
            // and the follow flag.
            mSplineInterp.StartInterpolation(OnMoveEnd, true, WrapMode, moveTargetGo, _lookAtViewTarget, viewTargetGo, _followMove, useUnityTime);
        }
    }

    //添加预制路线的集合，并且自己可以选一条路线而開始播放
    /// <summary>
    /// 按照自定义路线播放
    /// </summary>
    /// <param name="goRoot"></param>
    /// <param name="key"></param>
    /// <param name="startImme"></param>
    /// <param name="aDuration"></param>
    /// <param name="aForward"></param>
    /// <param name="useUnityTime"></param>
    public void FollowSpline(GameObject goRoot, string key ,bool startImme=true, float aDuration=10, int aForward=1, bool useUnityTime = false)
    {
        if (null == mSplineInterp)
        {
            mSplineInterp = (SplineInterpolator)GetComponent(typeof(SplineInterpolator));
        }

        // For a key that is already registered, the call delegates to the string overload. goRoot
        // and aDuration are ignored, and aForward applies only in that case.
        if (MSplineRootDic.ContainsKey(key))
        {
            FollowSpline(key, startImme, aForward, useUnityTime);
            return;
        }

        // The new key becomes the current root, and forward keeps whatever value it currently has.
        MSplineRootDic.Add(key, new SplineData(goRoot, aDuration));
        curRootIndex = key;

        SplineRoot = goRoot;
        Duration = aDuration;

        mTransforms = GetTransforms(null, false);

        if (HideOnExecute)
        {
            DisableTransforms();
        }
        if (startImme)
        {
            FollowSpline(false, false, useUnityTime);
        }
    }
    
    /// <summary>
    /// 直接使用有效字典里的值指定进行播放
    /// </summary>
    /// <param name="aCurRootIndex"></param>
    /// <param name="startImme"></param>
    /// <param name="aForward"></param>
    /// <param name="useUnityTime"></param>
    public void FollowSpline(string aCurRootIndex, bool startImme=false, int aForward = 1, bool useUnityTime = false)
    {
        if (null == mSplineInterp)
        {
            mSplineInterp = (SplineInterpolator)GetComponent(typeof(SplineInterpolator));
        }

        // MSplineRoots must be non-null even for keys registered at runtime by the GameObject
        // overload.
        if (MSplineRoots == null || !this.MSplineRootDic.ContainsKey(aCurRootIndex) || this.MSplineRootDic[aCurRootIndex] == null)
        {
            
            Logger.LogWarning("MSplineRoots == null || null == MSplineRootDic [" + aCurRootIndex + "]");
            return;
        }

        // forward is set explicitly here, so the flip in OnMoveEnd has no effect on this overload.
        forward = aForward;
        curRootIndex = aCurRootIndex;
        SplineRoot = MSplineRootDic[curRootIndex].lineRoot;
        Duration = MSplineRootDic[curRootIndex].duration;

        mTransforms = GetTransforms(null, false);
        if (HideOnExecute)
        {
            DisableTransforms();
        }
        if (startImme)
        {
            FollowSpline(false, false, useUnityTime);
        }
    }

    private void OnSetPos(Vector3 offset)
    {
        if (mSetPosImme)
        {
            // With immediate mode on, the offset is added straight to this object's position.
            this.transform.position = this.transform.position + offset;
        }
        else
        {
            // Otherwise the transform and offset are handed to the ClampOffsetOnBattle singleton.
            ClampOffsetOnBattle.GetInstance().SetPos(this.transform, offset);
        }
    }
    /// <summary>
    /// 当一次播放结束时
    /// </summary>
    private void OnMoveEnd()
    {
        // Negating forward means the next GetTransforms call that does not set forward itself
        // reads the points in the opposite order. For example, after Start's descending run, a
        // newly registered root is gathered in ascending order.
        forward = -forward;
        if (this.running)
            this.running = false;

        // A temporary path set eBegin and now marks eEnd, so the follow handover in Update can
        // happen for it.
        if (this.tempLocusState == TempLocusState.eBegin)
            this.tempLocusState = TempLocusState.eEnd;

        if (onLocusEnd != null)
        {
            // running is already false when listeners are called, so a TempFollowSpline call made
            // from a handler starts immediately instead of being queued.
            onLocusEnd(this);
        }

        if (null != rotateAndMoveDataDic && 0 < rotateAndMoveDataDic.Count)
        {
            StartNextRotateAndMoveLocus();
        }
    }

    /// <summary>
    /// 是否是正在播放状态
    /// </summary>
    /// <returns></returns>
    public bool IsMoving()
    {
        return this.running;
    }

    /// <summary>
    /// 播放下一个临时路线
    /// </summary>
    private void StartNextRotateAndMoveLocus()
    {
        // Takes the non-null entry with the lowest key, so queued paths play in the order they
        // were queued.
        TempLocusData currLocusData = null;
        foreach (KeyValuePair<int, TempLocusData> kv in rotateAndMoveDataDic)
        {
            if (kv.Value != null && (currLocusData == null || kv.Key < currLocusData.id))
            {
                currLocusData = kv.Value;
            }
        }
        // The chosen entry is removed before it is replayed, so the queue shrinks by one for each
        // finished path.
        rotateAndMoveDataDic.Remove(currLocusData.id);

        //执行下一个具体过程
        TempFollowSpline(currLocusData);
    }

    public void DetachOnLocusEnd(SplineController.OnLocusEnd cb)
    {
        // Use this to remove callbacks added by TempFollowSpline, since they are never removed
        // automatically.
        this.onLocusEnd -= cb;
    }

    /// <summary>
    /// 暂停
    /// </summary>
    /// <param name="paused"></param>
    public void Pause(bool paused)
    {
        // The pause request is forwarded to the interpolator, which keeps the path's progress.
        if (null != this.mSplineInterp)
        {
            this.mSplineInterp.Pause(paused);
        }
    }
}
