/*
 * Moves the object in a straight line toward a target's x and y over TIME_LENGTH seconds, then
 * closes the unlock-feature frame and sends Event_FeaturePicArriveTarget. SetPara records the
 * start and computes a per-second speed, and Update advances by speed times frame time until the
 * elapsed time reaches the limit.
 */
using ZensaRix.Db;
using ZensaRix.Event;
using ZensaRix.UI;
using ZensaRix.Util;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using UnityEngine;

public class FlyMonoHandler : MonoBehaviour
{

	private const float TIME_LENGTH = 0.5f;
	Vector3 vec = Vector3.zero;
	private bool fly;
	private float len_x;
	private float len_y;
	private float stepX = 1f;
	private float stepY = 1f;
	private bool xOK;
	private bool yOK;
	private float time;
	public void SetPara(Vector3 v)
	{
		xOK = false;
		yOK = false;
		vec = v;
		fly = true;
		float from_x = transform.position.x;
        float from_y = transform.position.y;
        float to_x = vec.x;
        float to_y = vec.y;
        len_x = to_x - from_x;
		len_y = to_y - from_y;
		// Speed is per second, so a 100-unit gap covered in 0.5 seconds gives 200.
		stepX = len_x / TIME_LENGTH;
		stepY = len_y / TIME_LENGTH;
		time = 0f;
	} 
  
	void Update()
	{
		if (fly)
		{
			time += Time.deltaTime;
			if (time >= TIME_LENGTH)
			{
				// The final frame does not move the object, so it can stop slightly short of the
				// target; z never changes.
				Destory();
			}
			else
			{
				float cur_x = transform.position.x + stepX * Time.deltaTime;
				float cur_y = transform.position.y + stepY * Time.deltaTime;
				transform.position = new Vector3(cur_x, cur_y, transform.position.z);  
			}
		}
	}

	void Destory()
	{
		fly = false;
		// The unlock-feature frame must exist, since OnClose is called on it without a null check.
		UnlockFeatureFrame uFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eFlagUnlockFeatureFrame) as UnlockFeatureFrame;
		uFrame.OnClose();
		IEventFactory.GetInstance().SendEvent(new Event_FeaturePicArriveTarget());
	}
}
