/*
 * A Unity component that only holds inspector-assigned references to one skill entry's widgets:
 * name, icon, level, lock and unlock text, cost icon and value, and a press handler.
 */
using UnityEngine;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI;

public class UII_ThemeSkill : MonoBehaviour
{
    public GameObject banner_btn;
    public UILabel skill_name;
    public UITextureWrap skill_icon;
    public UILabel skill_lv_num;
    public BtnPressMonoHandlerNew frame;
    public GameObject unlock;
    public UISprite MoneyIcon;
    public UILabel MoneyValue;
    public UILabel label_unlock3;
    public UILabel skill_lock_text;
    public UILabel skill_lv;
}
