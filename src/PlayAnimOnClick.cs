/*
 * Tremble plays animName on anim, or the default clip when the name is empty, and does nothing
 * unless both targetGo and anim are set.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PlayAnimOnClick : MonoBehaviour
{
	public GameObject targetGo;

	public Animation anim;

	public string animName;

	private void Start()
	{
	}

	private void Tremble()
	{
		if (null == this.targetGo)
		{
			return;
		}
		if (null == this.anim)
		{
			return;
		}
		if (string.IsNullOrEmpty(this.animName))
		{
			this.anim.Play();
		}
		else
		{
			this.anim.Play(this.animName);
		}
	}
}
