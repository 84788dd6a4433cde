/*
 * Shows the screen tips layer. OnLoadAsset asks the resource loader for the prefab at prefabPath,
 * naming OnLoadFinished as the reply, and that reply instantiates the prefab as the frame's root.
 * OnFreshOver deactivates the frame by its fixed frame id.
 */
using ZensaRix;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 屏幕提示提示提示层
    /// </summary>
    public class ScreenTipsFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        public ScreenTipsFrame(int id)
            : base(id)
        {
            this.lifeTime = -1;
        }

        /// <summary>
        /// A subclass overrides this to load another prefab through the same OnLoadAsset and
        /// OnLoadFinished steps.
        /// </summary>
        protected virtual string prefabPath
        {
            get{ return "UI/Prefab/Common/ScreenTipsFrame.prefab"; }
        }
       

        protected int lineWidth = 40;
        protected int posY;

        public override void OnActive()
        {
        }
        //效果都完成
        public override void OnFreshEffectOver()
        {
            base.OnFreshEffectOver();
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync(prefabPath, this, "OnLoadFinished");
        }
        protected virtual void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject go = InstantiateFrame(asset.Asset);
            SetRoot(go);
        }

        protected virtual void OnFreshOver()
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)EFrameIDDefine.eFrameID_ScreenTipsFrame);
        }
    }
}
