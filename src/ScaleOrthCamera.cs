/*
 * Adapts the pinch camera to an orthographic view, where the offset's z becomes a change of
 * orthographicSize instead of depth. Clamping previews the offset on targetCamera, measures the
 * visible world rectangle and restores the camera. It then shifts or cancels the offset so the
 * view stays inside the corner markers and wider than a minimum. ApplyOffset moves the root by the
 * negated xy and resizes every camera in targetCameras, or targetCamera when the list is empty.
 */
using UnityEngine;
using Welvavex;
using ZensaRix.Util;
using System.Collections.Generic;

//---------------------正交摄像机缩放-----------------
// 1.比较简单的实现2d正交摄像机缩放
// 2.基类OperableCamera定义的union机制不截流交互
// 3.基类ScaleCamera固定摄像机镜头高度的实现，无法将作者的代码直接套用二维下，也无法拿作者带有z轴的代码借鉴二维
// 4.xx 正交摄像机的orthographicSize不依赖于摄像机的Position，导致后续有很大复杂性，自己编写摄像机越界逻辑
// 2017.5.23 
//--------------------------------------------------
public class ScaleOrthCamera : ScaleCamera
{
    public GameObject minBottomLeftGo;

    public GameObject minTopRightGo;

    public List<Camera> targetCameras = new List<Camera>();


    protected override Vector3 CalcOffset(Vector3 newGrdCenter, float touchChangeRate)
    {
        return CalcOffsetIOS(newGrdCenter, touchChangeRate);
    }
    //基类在此实现  基类定义的xy合方，和基于基类的三维摄像机类，移动和缩放混合计算
    private Vector3 CalcOffsetIOS(Vector3 newGrdCenter, float touchChangeRate)
    {
        //lastGrd  newGrd  ctrPos
        Vector3 grdOffset = newGrdCenter - lastGrdCenter;
        // ApplyOffset subtracts this xy, so the root still moves against the drag. The z is the
        // size change: size 5 at rate -0.25 gives -1.25, zooming in to 3.75.
        Vector3 totalOffset = grdOffset;
        float offestZ = targetCamera.orthographicSize;
        offestZ *= touchChangeRate;
        totalOffset.z = offestZ;
        return totalOffset;
    }

    private Vector3 CalcOffsetPC(Vector3 newGrdCenter, float touchChangeRate)
    {
        Vector3 ctr2Grd = newGrdCenter - targetCameraRootGo.transform.position;
        ctr2Grd.z = 0;
        Vector3 ctrOffsetXY = ctr2Grd * touchChangeRate;
        ctrOffsetXY.z = targetCamera.orthographicSize * touchChangeRate;
        return ctrOffsetXY;
    }

    protected override void ClampOffsetPos(Vector3 srcPos, ref Vector3 offset)
    {
        //在目标camera前计算好预计位置  以sourcepos为基础 加上 offset 计算一个rect  判断包含情况，计算偏移量 
        // 由于 xy和zoom有联系 所以 xy约束推算  zoom约束应用xy  需要区分应用时机 

        //应用变化
        Vector3 srcElevPos = targetCamera.transform.localPosition;
        // The camera is moved and resized as ApplyOffset would do, so the rectangle below is the
        // view that the offset would produce.
        srcElevPos.x -= offset.x;
        srcElevPos.y -= offset.y;
        targetCamera.transform.localPosition = srcElevPos;
        targetCamera.orthographicSize += offset.z;

        //后推约束
        Rect camRect = NGUIToolsEx.GetViewWorldRange(targetCamera, Vector2.zero);
        Vector2 leftBottom = new Vector2(camRect.xMin, camRect.yMin);
        Vector2 rightTop = new Vector2(camRect.xMax, camRect.yMax);

        //这里必须要先恢复否则摄像机飞出去 奇怪了
        //应用变化
        srcElevPos.x += offset.x;
        // Restoring here keeps the preview from stacking on the root move that ApplyOffset makes
        // afterwards.
        srcElevPos.y += offset.y;
        targetCamera.transform.localPosition = srcElevPos;
        targetCamera.orthographicSize -= offset.z;


        Vector2 leftBottomBound = new Vector2(leftTopPos.x, leftTopPos.y);
        Vector2 rightTopBound = new Vector2(bottomRightPos.x, bottomRightPos.y);
        // fixDis is the shift the view rectangle needs to fit the bounds; subtracting it from
        // offset adds it to the position in ApplyOffset.
        Vector2 fixDis = NGUIMath.ConstrainRect(leftBottom, rightTop, leftBottomBound, rightTopBound);
        if (fixDis == Vector2.zero)
        {
            // When no shift is needed but the view is already as wide as the bounds or wider, the
            // whole move is dropped, which stops zooming out.
            if (camRect.width >= (rightTopBound.x - leftBottomBound.x))
                offset = Vector3.zero;
        }
        else
        {
            offset.x -= fixDis.x;
            offset.y -= fixDis.y;
        }
        //小于min限制
        if (null == minTopRightGo || null == minBottomLeftGo)
            return;
        Vector2 minRightTopBound = new Vector2(minTopRightGo.transform.localPosition.x, minTopRightGo.transform.localPosition.y);
        Vector2 minLeftBottomBound = new Vector2(minBottomLeftGo.transform.localPosition.x, minBottomLeftGo.transform.localPosition.y);
        // A previewed view at or below the minimum width drops the whole move, pan included, so
        // zooming in stops there.
        if (camRect.width <= (minRightTopBound.x - minLeftBottomBound.x))
            offset = Vector3.zero;

    }

    protected override void ApplyOffset(Vector3 offset, Vector3 tempGrdPos)
    {
        //ortho是不依赖于位置的计算  需要直接修改camera组件属性  2维限制照着三维的下来

        //右移等于摄像机左移
        Vector3 camPos = targetCameraRootGo.transform.localPosition;
        camPos.x -= offset.x;
        camPos.y -= offset.y;
        targetCameraRootGo.transform.localPosition = camPos;
        if (targetCameras.Count > 0)
        {
            for (int i = 0, iMax = targetCameras.Count; i < iMax; ++i)
            {
                targetCameras[i].orthographicSize += offset.z;
            }
        }
        else
        {
            targetCamera.orthographicSize += offset.z;
        }
    }
}
