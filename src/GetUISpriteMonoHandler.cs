using UnityEngine;

/// <summary>
/// Applies one sprite name to every non-null UISprite in sprites.
/// </summary>
public class GetUISpriteMonoHandler : MonoBehaviour {
	
	public UISprite[] sprites;
	
	public void SetSpriteName(string name)
	{
		foreach (UISprite sprite in sprites)
		{
		   if (sprite != null)
			   sprite.spriteName = name;
		}
}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
