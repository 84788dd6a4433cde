/*
 * Moves a multi-layer sky camera between pages, each page defined by the entries of initTrans,
 * beginTrans, endTrans and canCross at the same index. PanMovePage checks the index and duration,
 * then calls ChangePage. ChangePage fires onPageScroll with the new and the old page, hands that
 * page's transforms to the base PanCamera and places the follow camera at the page start.
 * cameraMoveing stays true until the timer started by moveCb clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using ZensaRix.Util;
using ZensaRix.Time;

[ExecuteInEditMode]
public class PanWithMultiLayerSky : PanCamera
{
        public bool dragForward = false;
        /// <summary>
        /// The first argument is the page being entered, the second the page being left (-1 before
        /// the first change).
        /// </summary>
        public delegate bool OnPageScrollCB(int desSceneIdx, int curSceneIdx);	// 滑动到页面事件回调
        public OnPageScrollCB onPageScroll = null;											// 滑动到页面  回调
        private FollowTargetCamera followCam = null;
        /// <summary>
        /// True from a page change until the moveCb timer fires.
        /// </summary>
        public bool cameraMoveing = false;

        public List<Transform> initTrans = new List<Transform>();											// 水平初始位置
        public List<Transform> beginTrans = new List<Transform>();
        public List<Transform> endTrans = new List<Transform>();
        /// <summary>
        /// Per page; false blocks moves to that page unless forceMove is set. There must be an
        /// entry for every page index used.
        /// </summary>
        public List<bool> canCross = new List<bool>();
        /// <summary>
        /// Parent for each sky layer's map instances; MapResLoader puts layer i under entry i.
        /// </summary>
        public List<Transform> layerRoots = new List<Transform>();
        public List<float> layerMovePercent = new List<float>();
        private Vector3 lastPos = Vector3.zero;
        public float pageScrollDistThreshold = 200.0f;
        public float pageScrollTimeThreshold = 0.2f;
        public float centerCameraDuration = 0.5f;
        public int delayPageScroll = 1;
        private int curSceneIdx = -1;
        private int wantedSceneIdx = -1;
        private ITimer timer = null;

        /// <summary>
        /// A negative duration keeps centerCameraDuration; any other value applies for this call
        /// only and is restored afterwards. A duration of 0, for example, takes the ReStart branch
        /// in ChangePage.
        /// </summary>
        public void PanMovePage(int idx, bool forceMove = false, float duration = -1)
        {
                if (idx >= initTrans.Count || idx < 0)
                {
                        return;
                }
                if (duration >= 0.0f)
                {
                        float oldDura = centerCameraDuration;
                        centerCameraDuration = duration;
                        ChangePage(idx, forceMove);
                        centerCameraDuration = oldDura;
                }
                else
                {
                        ChangePage(idx, forceMove);
                }
        }

        /// <summary>
        /// Empty override, so PanCamera's own Update logic does not run for this camera.
        /// </summary>
        protected override void Update()
        {
        }

        public void SetCanCross(int idx, bool yes)
        {
                // An index out of range is ignored.
                if (idx < 0 || idx >= canCross.Count)
                {
                        return;
                }
                canCross[idx] = yes;
        }

        protected override void Awake()
        {
                base.Awake();
                lastPos = transform.localPosition;
                followCam = GetComponent(typeof(FollowTargetCamera)) as FollowTargetCamera;
                Update();
        }
        protected override void Start()
        {
                base.Start();
                lastPos = transform.localPosition;
                followCam = GetComponent(typeof(FollowTargetCamera)) as FollowTargetCamera;
                Update();
        }

        private bool ChangePage(int pageIndex, bool forceMove)
        {
                // Only the upper bound is checked here; PanMovePage also rejects negatives.
                if (pageIndex >= initTrans.Count)
                {
                        return false;
                }

                if (!forceMove && !canCross[pageIndex])
                {
                        return false;
                }

                // The callback runs before curSceneIdx changes, so it still receives the old page.
                // Re-entering the current page skips the callback but still repositions the
                // camera.
                if (curSceneIdx != pageIndex)
                {

                        if (null != onPageScroll)
                        {
                                onPageScroll(pageIndex, curSceneIdx);
                        }
                        else
                        {
                                Logger.LogWarning(" ------ OnPageScoll is Null!");
                        }
                }
                curSceneIdx = pageIndex;
                wantedSceneIdx = pageIndex;
                beginTran = beginTrans[pageIndex];
                endTran = endTrans[pageIndex];
                initTransform = initTrans[pageIndex];
                // With a duration of zero the camera is restarted and placed at once.
                if (centerCameraDuration <= float.Epsilon)
                {
                        // ReStart is called only in this branch.
                        ReStart();
                        if (null != followCam)
                        {
                                cameraMoveing = true;
                                followCam.transform.position = initTransform.position;
                                moveCb();
                        }
                        return true;
                }

                if (null != followCam)
                {
                        cameraMoveing = true;
                        followCam.transform.position = initTransform.position;
                        moveCb();
                }
                return true;
        }

        private void moveCb()
        {
                timer = TimerFactory.GetInstance();
                int timerId = -1;
                // Clears cameraMoveing after a delay of 500 in TimerFactory's units. The timer id
                // is not kept, so this timer cannot be cancelled here.
                timer.CreateAndStart(500, () =>
                {
                        cameraMoveing = false;
                }, out timerId, false, false, true);
        }
}
