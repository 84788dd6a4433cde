/*
 * Turns horizontal swipes into page moves played as clips on this object's Animation component.
 * ReStart runs once: it registers every clip and builds animDic, holding forward moves from
 * position i to i+1 with clip i, and animDicRev, holding backward moves that play clip i-1
 * reversed. A swipe past pageScrollDistThreshold picks the next or previous position, looks up the
 * transition and plays it. Swipes are ignored while a clip is still playing. With loop, the last
 * and first positions connect in both directions.
 */
using UnityEngine;
using System.Collections.Generic;
using ZensaRix.Util;

[RequireComponent(typeof(Animation))]
public class PanWithAnimation : PanCamera
{
        /// <summary>
        /// One transition: which clip in animList to play, and in which direction.
        /// </summary>
        private class AnimNode
        {
                public int animIdx = -1;
                public bool forwardPlay = true;
                public AnimNode(int aAnimIdx, bool aForwardPlay)
                {
                        animIdx = aAnimIdx;
                        forwardPlay = aForwardPlay;
                }
        }
        public bool loop = true;
        public float pageScrollDistThreshold = 200.0f;
        public float pageScrollTimeThreshold = 0.2f;
        public int startPosIdx = 0;
        /// <summary>
        /// Stays -1 until ReStart sets it from startPosIdx.
        /// </summary>
        private int curPosIdx = -1;
        private int wantedPosIdx = -1;
        public List<AnimationClip> animList = new List<AnimationClip>();
        public float animSpeed = 1.0f;
        private Animation animComp = null;
        /// <summary>
        /// The number of positions equals the number of clips, since each clip is the move from one
        /// position to the next.
        /// </summary>
        private int maxAnimCount = 0;
        /// <summary>
        /// The outer key is the position being left, the inner key the position being entered.
        /// </summary>
        private Dictionary<int, Dictionary<int, AnimNode>> animDic = new Dictionary<int, Dictionary<int, AnimNode>>();
        private Dictionary<int, Dictionary<int, AnimNode>> animDicRev = new Dictionary<int, Dictionary<int, AnimNode>>();
        private bool inited = false;

        public override void ReStart(bool setCamPosSoon = true)
        {
                // Later calls do nothing, the base ReStart included, until Reset clears inited.
                if (inited)
                {
                        return;
                }

                targetCameraRootGo = gameObject;

                animComp = GetComponent(typeof(Animation)) as Animation;
                maxAnimCount = animList.Count;

                // Add Clip
                for (int i = 0, maxCount = animList.Count; i < maxCount; ++i)
                {
                        // Skips clips the Animation component already holds under the same name,
                        // so AddClip adds no duplicate.
                        if (null != animComp.GetClip(animList[i].name))
                        {
                                continue;
                        }
                        animComp.AddClip(animList[i], animList[i].name);
                }

                // Forward Build Dic
                for (int i = 0; i < maxAnimCount - 1; ++i)
                {
                        // Example with three clips and loop: 0→1 uses clip 0, 1→2 clip 1, and the
                        // loop entry 2→0 clip 2, all played forward.
                        Dictionary<int, AnimNode> tempDic = new Dictionary<int, AnimNode>(1);
                        tempDic.Add(i + 1, new AnimNode(i, true));
                        animDic.Add(i, tempDic);
                }
                if (loop)
                {
                        Dictionary<int, AnimNode> tempDic = new Dictionary<int, AnimNode>(1);
                        tempDic.Add(0, new AnimNode(maxAnimCount - 1, true));
                        animDic.Add(maxAnimCount - 1, tempDic);
                }

                // Example with three clips and loop: 2→1 plays clip 1 reversed, 1→0 clip 0
                // reversed, and the loop entry 0→2 clip 2 reversed.
                for (int i = maxAnimCount - 1; i > 0; --i)
                {
                        Dictionary<int, AnimNode> tempDic = new Dictionary<int, AnimNode>(1);
                        tempDic.Add(i - 1, new AnimNode(i - 1, false));
                        animDicRev.Add(i, tempDic);
                }
                if (loop)
                {
                        Dictionary<int, AnimNode> tempDic = new Dictionary<int, AnimNode>(1);
                        tempDic.Add(maxAnimCount - 1, new AnimNode(maxAnimCount - 1, false));
                        animDicRev.Add(0, tempDic);
                }

                curPosIdx = startPosIdx;

                inited = true;

                base.ReStart(true);
        }

        /// <summary>
        /// Unity calls Reset in the editor when the component is reset; emptying both tables and
        /// inited lets the next ReStart rebuild them.
        /// </summary>
        private void Reset()
        {
                animDic.Clear();
                animDicRev.Clear();
                inited = false;
        }

        protected override void RecordTouch(Touch touch)
        {
                base.RecordTouch(touch);
                if (touch.phase == TouchPhase.Began
                        || touch.phase == TouchPhase.Stationary)
                {
                        // Began and Stationary both reset the swipe origin, so a finger that
                        // pauses starts measuring its swipe afresh.
                        firstTouchPos = touch.position;
                }
        }
        
        protected override void OnTouchMove(Vector3 aGroundPos, Vector3 aScreenPos)
        {
                base.OnTouchMove(aGroundPos, aScreenPos);
                bool pageS = false;
                // Example: threshold 200 and origin x 500; a finger at x 280 gives -220, a move to
                // the next position, while a finger at x 650 gives 150 and no move.
                Vector3 backDir = aScreenPos - firstTouchPos;
                if (backDir.x > 0)
                {
                        if (backDir.x > pageScrollDistThreshold)
                        {
                                pageS = true;
                        }
                }
                else
                {
                        if (backDir.x < -pageScrollDistThreshold)
                        {
                                pageS = true;
                        }
                }
                if (pageS)
                {
                        OnPageScroll(backDir.x < 0);
                        // Moving the origin lets one long drag trigger a further move each time it
                        // passes the threshold again.
                        firstTouchPos = aScreenPos;
                }
        }
        private bool OnPageScroll(bool next)
        {
                if (animComp.isPlaying)
                {
                        return false;
                }
                wantedPosIdx = GetNextPosIdx(next);
                // Without loop, GetNextPosIdx clamps at the ends, so a swipe beyond the first or
                // last position stops here.
                if (curPosIdx == wantedPosIdx)
                {
                        return false;
                }

                AnimNode cc = null;
                if (animDic.ContainsKey(curPosIdx) && animDic[curPosIdx].ContainsKey(wantedPosIdx))
                {
                        cc = animDic[curPosIdx][wantedPosIdx];
                }
                else if (animDicRev.ContainsKey(curPosIdx) && animDicRev[curPosIdx].ContainsKey(wantedPosIdx))
                {
                        cc = animDicRev[curPosIdx][wantedPosIdx];
                }
                PlayAnim(cc);
                curPosIdx = wantedPosIdx;
                return false;
        }

        private void PlayAnim(AnimNode node)
        {
                if (null == node)
                {
                        return;
                }
                if (animComp.isPlaying)
                {
                        return;
                }
                AnimationClip clip = animList[node.animIdx];
                AnimationState animState = animComp[clip.name];
                Logger.LogMsg("========= PlayAnim=" + clip.name);
                animState.speed = node.forwardPlay ? animSpeed : -animSpeed;
                // A reverse play starts at the clip's end and runs with negative speed, so it
                // retraces the forward move.
                animState.normalizedTime = node.forwardPlay ? 0 : 1;
                animComp.Play(clip.name);
        }

        private int GetNextPosIdx(bool next)
        {
                // Example with three positions: from 2, next gives 3, which becomes 0 with loop or
                // stays 2 without. From 0, previous gives -1, which becomes 2 with loop or 0
                // without.
                int result = next ? curPosIdx + 1 : curPosIdx - 1;
                if (result >= maxAnimCount)
                {
                        result = loop ? 0 : maxAnimCount - 1;
                }
                if (result < 0)
                {
                        result = loop ? maxAnimCount - 1 : 0;
                }
                return result;
        }
}
