/*
 * Exposes write-only string properties that push an enemy's level, name and icon file name
 * straight into the assigned UI widgets.
 */
using UnityEngine;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Event;

public class Mine_Enemy : MonoBehaviour
{
    public UILabel      _lv;//敌军等级
    public UILabel _name;//敌军姓名
    public UITextureWrap      _icon;//敌军图标

    public string Lv
    {
        set { _lv.text = value; }
    }

    public string Name
    {
        set { _name.text = value; }
    }

    public string Icon
    {
        set { _icon.textureFileName = value; }
    }
}
