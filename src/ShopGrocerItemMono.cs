/*
 * Shop entry view. Fresh copies the name, description and sprite name fields into their widgets
 * and sets the button state from getEnable, so the fields must be set before it is called.
 */
using UnityEngine;
using Welvavex.Logic.UI.Frame;

public class ShopGrocerItemMono : MonoBehaviour 
{
    public string imageRootSrc = "UI/Textures/Activity/";
    public UILabel nameLa;
    public string nameStr;

    public UISprite tex;
    public string texName;

    public UILabel describLa;
    public string desStr;
    
    public GameObject btn;
    public bool getEnable = false; //getEnable == true btn InActive false Active  false == getEnable btn InActive  true Active

    public void Fresh()
    {
        UICommonUtil.SetLabelText(nameLa, nameStr);
        UICommonUtil.SetLabelText(describLa, desStr);

        UICommonUtil.SetSpriteName( tex , texName );
        UICommonUtil.EnableBtn( btn , getEnable );
    }
}
