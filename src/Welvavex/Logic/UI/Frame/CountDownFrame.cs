/*
 * Shows a countdown number and replays its animation each time the frame refreshes. The prefab
 * loads asynchronously and becomes the root. OnActive finds the root's Animation and calls
 * ReFresh. SetTime stores the second to show and takes effect on the next ReFresh, so it should
 * come before activation or be followed by ReFresh.
 */
using System;
using ZensaRix.Res;
using ZensaRix.UI;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class CountDownFrame : GUIFrameDefaultImpl
    {
        private int curSecond;
        private Animation timeAnim;
        private string timeOutAnimName = "TimeOutNumAnim";
        public CountDownFrame(int id)
            : base(id)
        {
        }

        public override void OnInitOnce()
        {
        }
        public override void OnActive()
        {
            base.OnActive();

            timeAnim = GetRoot().GetComponentInChildren(typeof(Animation)) as Animation;

            ReFresh();
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            IResFact.Inst().LoadAssetAsync("UI/Prefab/Common/CountDown.prefab", this, "OnLoadFinished");
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject go = UnityEngine.Object.Instantiate(asset.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(go);
            asset.AddRef();
        }

        public void SetTime(int second)
        {
            curSecond = second;
        }

        public void ReFresh()
        {
            UISprite numberDesc = GetRoot().transform.FindChild("Panel/countDownNum").GetComponent(typeof(UISprite)) as UISprite;


            if (null != numberDesc)
            {
                // The number is used as the sprite name: 3 selects sprite "3".
                numberDesc.spriteName = curSecond.ToString();
            }

            // Rewinding to 0 restarts the animation even if it is already playing.
            timeAnim[timeOutAnimName].time = 0;
            timeAnim.Play();
        }


    }
}
