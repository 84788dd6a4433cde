/*
 * Pans and zooms a camera by moving its root object under a two-finger touch, within bounds read
 * from scene marker objects. When a finger goes down, UpdateIOS records the finger midpoint, the
 * finger spread and the ground point under the midpoint. On each later move it passes the new
 * midpoint and a spread ratio to ScaleAndMove. ScaleAndMove builds an offset in CalcOffset, limits
 * it in ClampOffsetPos, applies it in ApplyOffset and then re-projects the stored midpoint.
 * Subclasses override these steps and the gesture start and end hooks.
 */
using UnityEngine;
using Welvavex;

//------------交互式摄像机-----------------
//可交互的摄像机，可见范围受场景四角限制
//1.2017.3.31  用移动摄像机rootgo的方式实现镜头的缩放和移动
//
//摄像机的缩放和移动
//摄像机的拖拽，基于某个xy平面，从上一次的xy坐标开始，移动当前可见区域的中心点;z可用于缩放， 
//----------------------------------------
public class ScaleCamera : OperableCamera
{
    /// <summary>
    /// Its position gives the low x, low y and high z limits of the non-awl clamp, and is read in
    /// Start.
    /// </summary>
    public GameObject leftTopGo;

    /// <summary>
    /// Its position gives the high x, high y and low z limits of that same clamp.
    /// </summary>
    public GameObject bottomRightGo;
    ///<summary>
    /// 场景初始中心位置
    public GameObject initPosGo;

    protected Vector3 leftTopPos;
    protected Vector3 bottomRightPos;

    //场景四角   
    //初始人物位置
    protected Vector3 initPos;

    Ray ray;

    /// <summary>
    /// Ground point under lastTouchABCenter, reset when a touch begins and after each move;
    /// CalcOffset measures drags against it.
    /// </summary>
    protected Vector3 lastGrdCenter = Vector3.up;
    protected Vector2 lastTouchABCenter = Vector2.zero;

    /// <summary>
    /// Moves are ignored until a finger begins, so that lastTouchABDis always holds a measured
    /// spread.
    /// </summary>
    bool isPress;
    protected Vector2 lastTouchA;
    protected Vector2 lastTouchB;
    float lastTouchABDis;

    protected override void Awake()
    {
        base.Awake();
        isCallBackEvent = false;
    }

    protected override void Start()
    {
        base.Start();
        leftTopPos = leftTopGo.transform.position;
        bottomRightPos = bottomRightGo.transform.position;
        initPos = initPosGo.transform.position;
    }

    public override void ReStart(bool setCamPosSoon = true)
    {
        base.ReStart(setCamPosSoon);
        // Rerunning Start re-reads the markers, which are otherwise read only once, and also calls
        // base.Start again after base.ReStart.
        Start();
    }

    protected override void Update()
    {
        if (base.isCallBackEvent)
        {
            return;
        }

        if (!Welvavex.InputMgr.GetInstance().MouseFocus)
        {
            return;
        }

        base.Update();

        UpdateIOS();
    }



    /// <summary>
    /// iOS
    /// /// </summary>
    private void UpdateIOS()
    {
        if (Input.touchCount < 2) return; // 缩放，移动 双指

        // A move needs an active gesture and at least one finger moving more than 0.2 pixels this
        // frame, which filters out jitter.
        if (isPress &&
            ((Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(0).deltaPosition.magnitude > 0.2f) ||
            (Input.GetTouch(1).phase == TouchPhase.Moved && Input.GetTouch(1).deltaPosition.magnitude > 0.2f)))
        {
            //获取两次双指距离
            Vector2 t1 = Input.GetTouch(0).position;
            Vector2 t2 = Input.GetTouch(1).position;
            float curTouchABDis = Vector2.Distance(t1, t2);
            //摄像机的跟随放大缩小
            Vector2 newTouchABCenter = (t1 + t2) * 0.5f;

            // The rate is positive when the fingers close and negative when they spread: going
            // from 200 to 250 pixels apart gives 1 - 250/200 = -0.25.
            float changeRate = 1f - curTouchABDis / lastTouchABDis;
            ScaleAndMove(newTouchABCenter, changeRate);

            lastTouchABDis = curTouchABDis;
        }
        if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
        {
            isPress = true;
            lastTouchA = Input.GetTouch(0).position;
            lastTouchB = Input.GetTouch(1).position;
            lastTouchABDis = Vector2.Distance(lastTouchA, lastTouchB);
            lastTouchABCenter = (lastTouchA + lastTouchB) * 0.5f;
            ScreenPos2GroundPos(lastTouchABCenter, out lastGrdCenter); 
            ScaleCameraStart(lastTouchABCenter, lastGrdCenter);
        }
        else if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Ended)
        {
            isPress = false;
            lastTouchABCenter = Vector2.zero;
            ScaleCameraEnd();
        }
    }



    protected void ScaleAndMove(Vector2 newTouchABCenter, float touchChangeRate)
    {
        Vector3 newGrdCenter = Vector3.zero;
        if (newTouchABCenter != lastTouchABCenter)
        {
            // Midpoint shifts of 0.1 pixel or less keep the previous ground point, so a steady
            // pinch zooms about a fixed point.
            if ((newTouchABCenter - lastTouchABCenter).sqrMagnitude > 0.01f)
            {
                ScreenPos2GroundPos(newTouchABCenter, out newGrdCenter);
                lastTouchABCenter = newTouchABCenter;
            }
            else
            {
                newGrdCenter = lastGrdCenter;
            }
        }
        else
        {
            newGrdCenter = lastGrdCenter;
        }

        Vector3 offset = CalcOffset(newGrdCenter, touchChangeRate);

        ClampOffsetPos(targetCameraRootGo.transform.position, ref offset);

        ApplyOffset(offset, newGrdCenter);

        // After the move, the same screen midpoint lies over a different ground point, so the next
        // frame's drag is measured from the moved camera.
        ScreenPos2GroundPos(lastTouchABCenter, out lastGrdCenter);
    }

    protected override void ApplyOffset(Vector3 offset, Vector3 tempGrdPos)
    {
        targetCameraRootGo.transform.position += offset;
        base.ApplyOffset(offset, tempGrdPos);
    }

    /// <summary>
    /// 基于某个地面平面, 缩放移动计算移动向量 
    /// </summary>
    protected virtual Vector3 CalcOffset(Vector3 newGrdCenter, float touchChangeRate)
    {
        //lastGrd  newGrd  ctrPos
        Vector3 grdOffsetInv = lastGrdCenter - newGrdCenter;
        // The pan term lastGrd - newGrd moves the root against the drag so the ground stays under
        // the fingers. The zoom term subtracts root-to-ground times the rate, so a rate of -0.25
        // moves the root a quarter of the way toward the ground point.
        Vector3 ctr2Grd = newGrdCenter - targetCameraRootGo.transform.position;
        Vector3 ctr2GrdScl = ctr2Grd * touchChangeRate;
        return grdOffsetInv - ctr2GrdScl;
    }

    #region 交互接口
    protected override void InputCallBack(Welvavex.InputAction inAct)
    {
    }
    #endregion

    protected virtual void ClampOffsetPos(Vector3 srcPos, ref Vector3 offset)
    {
        if (clampType == EClampOffsetType.eAwl)
        {
            //将offset限制在awl内
            clamp.Update(ref offset, srcPos);

            //新增逻辑，同时移动offset及srcPos到awl0，使地图同时下滑到0以上
            if ((srcPos + offset).y < clamp.minY)
            {
                // Only y is raised to clamp.minY; x and z keep whatever clamp.Update left them at.
                Vector3 clamped = srcPos + offset;
                clamped.y = clamp.minY;
                offset = clamped - srcPos;
            }
        }
        else
        {
            //判断摄像机是否在大场景内，如果不是，则把offset分量设为零，保证摄像机始终在可视场景内
            float lowestBoundX = leftTopPos.x;
            float highestBoundY = leftTopPos.y;
            float parameter_zTopBound = leftTopPos.z;

            float highestBoundX = bottomRightPos.x;
            float lowestBoundY = bottomRightPos.y;
            float lowestBoundZ = bottomRightPos.z;

            float curPosX = srcPos.x;
            float curPosY = srcPos.y;
            float curPosZ = srcPos.z;

            float addX = offset.x;
            float addY = offset.y;
            float addZ = offset.z;

            // An axis that would leave its range is zeroed, not clamped, so motion stops short of
            // the edge. A y below leftTopPos.y drops the whole offset, including x.
            if (curPosX + addX > highestBoundX || curPosX + addX < lowestBoundX)
            { offset.x = 0; }
            if (curPosY + addY > lowestBoundY)
            { offset.y = 0; }
            if (curPosY + addY < highestBoundY)
            { offset.x = 0; offset.y = 0; offset.z = 0; return; }
            if (curPosZ + addZ > parameter_zTopBound || curPosZ + addZ < lowestBoundZ)
            { offset.z = 0; }
        }
    }

    protected virtual void ScaleCameraStart(Vector2 screenCenter, Vector3 grdCenter)
    {

    }
    protected virtual void ScaleCameraEnd()
    {

    }

}
