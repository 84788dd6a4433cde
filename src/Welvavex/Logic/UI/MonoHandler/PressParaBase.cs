/*
 * Shared press-payload fields. Subclass constructors fill item_type, and every instance starts
 * with an empty title and its own new sizeWidget.
 */
using UnityEngine;

namespace Welvavex.Logic.UI.MonoHandler
{
    public class PressParaBase
    {
        public Welvavex.Logic.UData.EIDType item_type;
        public int item_num;
        public int check_index;
        public int showitemid;
        public ZensaRix.UI.GUIFrameID frame_type;
        public Transform trans;
        public string sTitle = string.Empty;
        public UIWidget sizeWidget = new UIWidget();
    }
}
