using UnityEngine;
using Welvavex.Mgr;
using Welvavex.Resource;
using Welvavex.Config;
using Welvavex.Net;
using Welvavex.Logic.UData;
using Welvavex.Logic.Laba;
using Welvavex.Logic.GameData;
using Welvavex.Logic.UI;
using Welvavex.Bin;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// This is a view holder only. Unity serializes these fields by name, so renaming one drops the
    /// reference assigned in the inspector.
    /// </summary>
    public class UII_SquareItem : MonoBehaviour
    {
        public UISprite icon;
        public UILabel label;
        public BgUISpriteHelper around;
        public BgUISpriteHelper under;
        public UISprite icon_item;
    }
}
