/*
 * Shows a help screen from its own prefab and, on the Android back button, runs the base close and
 * then FormBack.
 */
namespace Welvavex.Logic.UI.Frame
{
    using ZensaRix.UI;
    using ZensaRix.Util;
    using UnityEngine;

    public class DottHelpFrame : CommonFrame
    {
        public DottHelpFrame(int id) : base(id)
        {
            this.prefabPath = "UI/Prefab/Layer_Background/GuardTowerHelpFrame.prefab";
        }

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            this.FormBack(null, null, string.Empty);
        }
    }
}
