/*
 * Guide step that fills the unlock-feature frame from the feature_unlock_info row of feature,
 * finds the entrance the icon flies to, and opens the frame on top of the current one. Enter does
 * all the work and then calls Exit itself, so the step never waits for the fly or the close. The
 * target is searched before ForwardFrame runs, so it is taken from the frames as they stand before
 * the unlock frame opens. When the frame is not built, the step logs a warning and still exits.
 */
using UnityEngine;
using ZensaRix.Db;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.Stage;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 打开新功能解锁界面：显示功能 feature 的图标和文字，图标飞向它的入口 targetKey
    /// (主界面下的路径；is_home 为 false 时为最上层界面下的路径；is_3D 时为场景里的物体)，
    /// 到达后界面关闭并发出 eFeaturePicArriveTarget。close 时不飞，界面自己关闭。
    /// 步骤打开界面后立即结束。
    /// </summary>
    public class Step_ActiveFlagUnlockFeatureFrame : Step
    {
        public EHomeFeature feature;
        public string targetKey = string.Empty;
        public bool is_3D;
        public bool is_home = true;
        public bool close;
        /// <summary>
        /// Shows the entrance (the object at targetKey) when the frame closes.
        /// </summary>
        public bool active_target;

        public override void Enter()
        {
            base.Enter();
            UnlockFeatureFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eFlagUnlockFeatureFrame) as UnlockFeatureFrame;
            if (null == frame)
            {
                Logger.LogWarning("error! UnlockFeatureFrame not built");
                Exit();
                return;
            }
            // A missing row gives an empty sprite name and text id 0 instead of failing.
            feature_unlock_info.feature_unlock_info_data info = feature_unlock_info.GetDataById((int)feature);
            frame.sprite_name = (null != info) ? info.pic : string.Empty;
            frame.text_id = (null != info) ? info.msg : 0;
            frame.close = close;
            // fly is always the opposite of close, so the frame either flies the icon or closes by
            // itself, never both.
            frame.fly = !close;
            frame.active_target = active_target;

            Transform target = FindTarget();
            frame.go_target = (null != target) ? target.gameObject : null;
            if (null != target)
            {
                // A 3D target's world position is turned into a UI position with the home stage
                // camera; a UI target's position is used as it is. When no target is found,
                // frame.target is not assigned at all.
                frame.target = is_3D
                    ? UICommonUtil.Change3DPosUIPos(StageHome.GetInstance().GetMainCamera(), target.position)
                    : target.position;
            }
            // The frame goes back (BackFrame) when it closes, so it is opened over the current one.
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eFlagUnlockFeatureFrame, false);
            Exit();
        }
        public override void Exit() { base.Exit(); }

        /// <summary>
        /// Returns null when targetKey does not resolve. In 3D mode targetKey is a GameObject.Find
        /// path; otherwise it is a path under the root of the home frame or of the top frame.
        /// </summary>
        Transform FindTarget()
        {
            if (is_3D)
            {
                GameObject go = GameObject.Find(targetKey);
                return (null != go) ? go.transform : null;
            }
            int frameId = is_home ? (int)GUIFrameID.eStageHomeFrame : GUIFrameMgrFactory.GetInstance().GetTopFrame();
            GUIFrame owner = GUIFrameMgrFactory.GetInstance().GetFrame(frameId);
            // A frame that is not built, or has no root, gives no target instead of throwing.
            if (null == owner || null == owner.GetRoot())
            {
                return null;
            }
            return owner.GetRoot().transform.Find(targetKey);
        }
    }
}
