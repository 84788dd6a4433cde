/*
 * Uses the screen-tips queue with its own effect prefab and a longer display time, and closes its
 * own frame id when the tips are done.
 */
using ZensaRix;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class FlashScreenTipsFrame : ScreenTipsFrame
    {
        public FlashScreenTipsFrame(int id)
            : base(id)
        {
            // Assigned after the base constructor sets 1500, so this frame lingers for 3000.
            this.lifeTime = 3000;
        }

        protected override string prefabPath
        {
            get{ return "Effect/fx_mission_for_everthting002.prefab"; }
        }

        protected override void OnFreshOver()
        {
            // Deactivates unconditionally, unlike the base, which waits for the text queue to
            // empty.
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eFlashTipsFrame);
        }
    }

}
