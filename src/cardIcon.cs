/*
 * Holds inspector-assigned references to the labels, sprites and objects of a card icon. It has no
 * logic, so other code must set each widget directly.
 */
using UnityEngine;

public class cardIcon : MonoBehaviour
{
	public UILabel army_name;
    public UISprite suit_icon_Up;               //右上角的小图标
    public UILabel suitnum_level_Num;
    public UITextureWrap Portrait;
    public UILabel fight_text;
    public UILabel title_level_Num;
    public GameObject SelectMask;
    public GameObject title_SelectMask;
    public UILabel status;
	public GameObject RemindRoot;
	public GameObject ButtonMinus;			//列表 的 减号标志
	public GameObject ButtonPlus;		    //列表 的 加号标志
	public UILabel select_num;
	public UILabel select_num_x;			//列表 的 乘号 标志
	public GameObject card_under;
    public UILabel title_soul_num;
    public UISprite flag;
}
