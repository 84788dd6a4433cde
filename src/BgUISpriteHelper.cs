/*
 * Sets the background sprite of the UISprite on the same object from spriteNames, chosen by
 * quality, both in Awake and whenever SetQuality changes the quality.
 */
using UnityEngine;
using Welvavex.Logic.Role.CoDef;

[RequireComponent(typeof(UISprite))]
public class BgUISpriteHelper : MonoBehaviour {

	UISprite bgSprite;

	public string[] spriteNames = new string[]{"ui_icon_equip_bottom_white","ui_icon_equip_bottom_green","ui_icon_equip_bottom_blue","ui_icon_frame_blue_under"};

	public EQuality quality = EQuality.eWhite;

	void Awake()
	{
		bgSprite = gameObject.GetComponent(typeof(UISprite)) as UISprite;

		FreshSprite();
	}

	public void SetQuality(EQuality aQua)
	{
        // An unchanged quality skips the sprite refresh.
        if (quality == aQua)
        {
            return;
        }

		quality = aQua;
		
		FreshSprite();
	}


	void FreshSprite()
	{
		// The enum's integer value minus one is the index, so value 1 picks the first name.
		int index = (int)quality - 1;
		
		if(spriteNames == null || index >= spriteNames.Length)
		{
			return;
		}
		
		if(null == bgSprite)
		{
			return;
		}

		bgSprite.spriteName = spriteNames[index];
	}
}
