/*
 * Drives one floating number label. SetFlyInfo fills the child UILabel with a type-based prefix
 * and colour and stores the callback index and anchor; Fly places it above the anchor and sets
 * running. Update then raises the label each frame, briefly grows and shrinks it and fades it near
 * the end. After totalTime it calls Clear and reports completion once through onAnimOverCb with
 * the stored index.
 */
using Welvavex.EffectNumber;
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.Time;

public class FlyNum : MonoBehaviour
{
    public delegate void OnAnimOverCb(int _index);
    public OnAnimOverCb onAnimOverCb = null;
    private float totalTime = 2f;




    //放大需要时间
    private float scaleTime = 0.3f;
    //缩小需要时间
    private float dScale = 0.1f;
    //缓存时间
    private float showScaleTime =  0.2f;

    private GameObject targetGo;
    private GameObject ulGo;
    private UILabel ul;
    private int index = -1;

    //升空速度
    private float moveSpeed = 0.04f;

    //放大缩小系数
    private float scaleCoe = 1f;
    //最大放大倍数
    private float scaleMax = 3.0f;
    //最少大小
    private float scaleMin = 1.0f;

    //自动消息时间
    private float disappearTime = 0.5f;
    //消息时间系数
    private float _disappearTime = 2f;

    //当前时间
    private float curTime = 0f ;
    private float halfDScale;
    private bool running = false;

    void Start()
    {

    }

    void Update()
    {
        if (running)
        {
            float delta = Clock.GetInstance().GetUnityDeltaTime();
            // A frame with zero delta also ends the flight, as does reaching totalTime (2 s).
            if (delta != 0 && curTime < totalTime)
            {

                Transform ngotran = ulGo.transform;
                //位置移动
                float tempScale = moveSpeed;

                //先放大 后缩小
                if (curTime > halfDScale &&
                        curTime < dScale)
                {
                    // With halfDScale at its default 0, growth runs for curTime in (0, 0.1): each
                    // frame adds curTime * 5 to every axis, e.g. 0.25 at 0.05 s, capped at
                    // scaleMax 3.
                    float tempValue = (curTime - halfDScale) * scaleCoe * 5;
                    ngotran.localScale += new Vector3(tempValue, tempValue, tempValue);
                    if (ngotran.localScale.x > scaleMax ||
                        ngotran.localScale.y > scaleMax)
                    {
                        ngotran.localScale = new Vector3(scaleMax, scaleMax, scaleMax);
                    }
                }
                else if (curTime > dScale + showScaleTime &&
                        curTime < scaleTime + showScaleTime)
                {
                    // Shrinking runs for curTime in (0.3, 0.5), removing curTime - 0.3 per frame
                    // down to scaleMin 1.
                    float tempValue = (curTime - dScale- showScaleTime) * scaleCoe;
                    ngotran.localScale -= new Vector3(tempValue, tempValue, tempValue);
                    if (ngotran.localScale.x < scaleMin ||
                        ngotran.localScale.y < scaleMin)
                    {
                        ngotran.localScale = new Vector3(scaleMin, scaleMin, scaleMin);
                    }
                }
                // The rise is 0.04 units per frame, not scaled by delta.
                ngotran.position += new Vector3(0, tempScale, 0);

                // The last 0.5 s fades alpha as (2 - curTime) * 2: 1.0 at 1.5 s, 0.5 at 1.75 s.
                if (curTime >= (totalTime - disappearTime))
                {
                    //消失渐变
                    float tempAlpha = (totalTime - curTime) * _disappearTime;
                    Color tempC = ul.color;
                    ul.color = new Color(tempC.r, tempC.g, tempC.b, tempAlpha);
                }
                curTime += delta;
            }
            else
            {
                Clear();
                OnAnimOver(0f);
            }
        }
    }

    //为播放初始化数据
    public void SetFlyInfo(string numStr, EFlyType e, GameObject _goPos, Quaternion _qua, int _index)
    {
        curTime = 0;
        ul = this.gameObject.GetComponentInChildren<UILabel>();
        ulGo = ul.gameObject;
        ul.text = FlyNumberType.GetPrefixStrByType(e) + numStr;
        ul.color = FlyNumberType.GetSpriteByType(e);
        index = _index;
        targetGo = _goPos;
    }

    /// <summary>
    /// Needs SetFlyInfo first with an index other than -1 and an anchor; otherwise it reports
    /// completion at once. The height is fixed at 12.4 while x and z follow the anchor.
    /// </summary>
    public void Fly()
    {
        if (index != -1 && null != targetGo)
        {
            Vector3 tempPos = targetGo.transform.position;
            tempPos.y = 12.4f;
            this.transform.position = tempPos;
            this.gameObject.SetActive(true);

            running = true;
        }
        else
        {
            OnAnimOver(0f);
        }
    }

    /// <summary>
    /// Only x == 0 fires the callback, which is then cleared, so each assigned callback runs at
    /// most once.
    /// </summary>
    public void OnAnimOver(float x)
    {
        if (x == 0)
        {
            if ( null != onAnimOverCb )
            {
                onAnimOverCb(index);
            }
            onAnimOverCb = null;
        }
    }

    /// <summary>
    /// Restores full alpha, scale 1 and the label's place on this object, undoing what Update
    /// changed.
    /// </summary>
    void Clear()
    {
        running = false;
        Color tempC = ul.color;
        ul.color = new Color(tempC.r, tempC.g, tempC.b, 1f);
        ulGo.transform.position = this.transform.position;
        ulGo.transform.localScale = new Vector3(1, 1, 1);
    }
}
