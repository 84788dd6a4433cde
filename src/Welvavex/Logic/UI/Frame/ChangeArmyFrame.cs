/*
 * Differs from RoleAttribBaseFrame only in which prefab it loads; every other override just
 * forwards to the base class.
 */
using System;
using UnityEngine;
using Welvavex.Logic.UData;
using ZensaRix.Res;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Unit detail screen. It loads its own prefab, and the display itself is handled by
    /// RoleAttribBaseFrame.
    /// </summary>
    public class ChangeArmyFrame : RoleAttribBaseFrame
    {
        public ChangeArmyFrame(int id) : base(id) { }

        public override void OnActive()
        {
            base.OnActive();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();

            // The callback is named by a string, so this protected override of OnLoadFinished is
            // reached by name, and renaming it would silently break the link.
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/NewCardDetails.prefab"
                , this, "OnLoadFinished", true, ZensaRix.Res.ELoadAsyncChannel.ByPriority);
        }

        protected override void OnLoadFinished(String name, AssetRef asset)
        {
            base.OnLoadFinished(name, asset);
        }

        public override void RefreshUI()
        {
            base.RefreshUI();
        }
    }
}
