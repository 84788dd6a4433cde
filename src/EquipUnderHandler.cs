/*
 * Sets a sprite or texture name taken from spriteStateNames by state index; a negative or
 * out-of-range state, or a missing target, leaves the display unchanged.
 */
using ZensaRix.Event;
using UnityEngine;

public class EquipUnderHandler : MonoBehaviour
{
	public UITextureWrap texture;
	public UISprite sprite;
	public string[] spriteStateNames;

	void Start()
	{
		
	}

	public void SetState(int state)
	{
		if (0 > state||null==spriteStateNames||state >= spriteStateNames.Length || null == sprite)
		{
			return;
		}
		sprite.spriteName = spriteStateNames[state];
	}

	public void SetTexture(int state)
	{
		if (0 > state || null == spriteStateNames || state >= spriteStateNames.Length || null == texture)
		{
			return;
		}
		texture.isAsyncLoad = false;
		texture.textureFileName = spriteStateNames[state];
	}
}
