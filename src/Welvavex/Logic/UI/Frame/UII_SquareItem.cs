/*
 * A Unity component exposing references to a square item's icon, label, item icon and two
 * background sprite helpers.
 */
using UnityEngine;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;

namespace Welvavex.Logic.UI.Frame
{
    public class UII_SquareItem : MonoBehaviour
    {
        public UISprite icon;
        public UILabel label;
        public BgUISpriteHelper around;
        public BgUISpriteHelper under;
        public UISprite icon_item;
    }
}
