/*
 * Clamps an orthographic pan in the XY plane. It shifts the camera's visible world rectangle by
 * the offset, asks NGUIMath.ConstrainRect how far to push it back inside the beginTran–endTran
 * box, and adds that push to the offset. When no push is needed but the view is at least as wide
 * as the box, the offset is dropped.
 */
using UnityEngine;

public class PanOrthCamera : PanCamera
{
	protected override EPanOutType ClampOffsetPos(Vector3 srcPos, ref Vector3 offset)
	{
		Rect viewWorldRange = NGUIToolsEx.GetViewWorldRange(this.targetCamera, Vector2.zero);
		Vector2 viewMin = new Vector2(viewWorldRange.xMin, viewWorldRange.yMin);
		Vector2 viewMax = new Vector2(viewWorldRange.xMax, viewWorldRange.yMax);
		viewMin += new Vector2(offset.x, offset.y);
		viewMax += new Vector2(offset.x, offset.y);
		Vector2 boundMin = new Vector2(this.beginTran.transform.position.x, this.beginTran.transform.position.y);
		Vector2 boundMax = new Vector2(this.endTran.transform.position.x, this.endTran.transform.position.y);
		Vector2 constrainOffset = NGUIMath.ConstrainRect(viewMin, viewMax, boundMin, boundMax);
		if (constrainOffset == Vector2.zero)
		{
			if (viewWorldRange.width >= boundMax.x - boundMin.x)
			{
				offset = Vector3.zero;
			}
		}
		else
		{
			offset.x += constrainOffset.x;
			offset.y += constrainOffset.y;
		}
		return EPanOutType.eNone;
	}
}
