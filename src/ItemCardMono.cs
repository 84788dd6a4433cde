using UnityEngine;
using System.IO;
using ZensaRix.MLan;
using Welvavex.Logic.UData;
using Welvavex.Logic.Role;
using Welvavex.Logic.UI.Frame;

public class ItemCardMono : MonoBehaviour
{
    /// <summary>
    /// 道具刷新数据
    /// </summary>
    public struct RefItemData
    {
        public int num;
        public int name;
        public string icon;
        public int detail_type;
    }
    /// <summary>
    /// UI item刷新数据
    /// </summary>
    public RefItemData refItemData = new RefItemData();

    //绑定项
    public UILabel name;
    public UILabel num;
    public GameObject IsUse = null;
    public UISprite equipIcon;
    //耗材要显示图片
    public void RefProp()
    {
        // The name field holds a text id that is translated before display.
        if (null != name)
        {
            name.text = MLangMgr.Inst().GetText(refItemData.name);
        }
        if (null != num)
        {
            num.text = refItemData.num.ToString();
        }
        if (null != equipIcon)
        {
            // The sprite name is the icon path's file name without its extension, so
            // "ui/item_01.png" becomes "item_01".
            string s = Path.GetFileNameWithoutExtension(refItemData.icon);
            equipIcon.spriteName = s;
        }

    }
}
