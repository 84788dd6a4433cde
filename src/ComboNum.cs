/*
 * Animates an on-screen combo counter that counts up in steps to a target. Combo sets the target
 * maxC, the step size perCount and the pause per between steps, hides the digits and shifts the
 * number root by digit count. Update alternates BeginUpdateNum, which shows curC and advances it,
 * with a wait of per seconds while flyout plays; runState carries this across frames. Once curC
 * passes maxC the counter lingers delayTime seconds before CloseCombo hides it. Awake must run
 * first, since it resolves every child object by path.
 */
using UnityEngine;
using ZensaRix.Util; 

public class ComboNum:MonoBehaviour
{
    public enum ComboState
    {
        eRunning,
        eBack,
        eWait,
        eNone,

    }

    public UISprite[] numSprites;

    public Transform comboPos;

    /// <summary>
    /// Root x offsets indexed by the digit count of maxC; Awake overwrites entries from index 1 on
    /// with the x of each LocPos child, so LocPos may have at most eight children.
    /// </summary>
    public float[] numPosx = new float[]{0,-45,-21,0,0,0,0,0,0};

    

    private float maxTime = 1.5f;
    private float delayTime = 2.5f;
    private ComboState runState = ComboState.eNone;

    private int perCount = 1;
    private float tempTime = 0;
    private float startTime = 0;

    private GameObject targetGo;
    private GameObject numRoot;
    private GameObject killSignGo;
    private UISprite us;
    
    private Animation uLabelAnim;
    private AnimationState uiAnimState;
    int curC = 1;
    int maxC;

    float defaultPer = 0.2f;
    float per = 0.02f;
    void Awake()
    {
        targetGo = this.gameObject;

        numRoot = targetGo.transform.FindChild("num/numX").gameObject;
        us = targetGo.transform.FindChild("num/hit").GetComponent(typeof(UISprite)) as UISprite;
        killSignGo = us.gameObject;

        Transform tempTran0 = targetGo.transform.FindChild("LocPos");
        for (int i = 0, max= tempTran0.childCount; i < max; ++i)
        {
            numPosx[i + 1] = tempTran0.GetChild(i).localPosition.x;
        }


        killSignGo.SetActive(false);
        uLabelAnim = targetGo.GetComponent<Animation>();
        uiAnimState = uLabelAnim["flyout"];

        // Digit sprites are found by the names num1, num2 and so on up to the child count, so
        // those children must be named consecutively; numSprites[0] ends up holding the ones
        // digit.
        int tempX = numRoot.transform.childCount;
        numSprites = new UISprite[tempX];
        for (int i = 0; i < tempX; i++)
        {
            numSprites[i] = numRoot.transform.FindChild("num" + (i + 1).ToString()).GetComponent(typeof(UISprite)) as UISprite;
        }
    }

    void Start()
    {

    }


    void Update()
    {
        if (curC <= maxC)
        {
            if (runState != ComboState.eRunning)
            {
                BeginUpdateNum();
                UpdateNum(ZensaRix.Time.Clock.GetInstance ().GetUnityDeltaTime ());
            }
            else
            {
                // A near-zero pause switches straight to eWait, so the next frame starts the next
                // step at once.
                if (per <= 0.00001)
                {
                    //进入等待标记动画状态
                    runState = ComboState.eWait;
                }
                else
                {
                    if (startTime + per <= MathUtil.GetUnityTime ())
                    {
                        //进入等待标记动画状态
                        runState = ComboState.eWait;
                    }
                }
            }
        }
        else 
        {
            if (runState == ComboState.eWait)
            { //进入等待标记动画状态
                if (tempTime >= delayTime)
                {
                    CloseCombo();
                }
                else
                {
                    tempTime += ZensaRix.Time.Clock.GetInstance().GetUnityDeltaTime();
                }
            }

        }
    }
    public void Combo(int _maxC, bool isNew,int _beginC=1)
    {
        if (isNew)
        {
            //重置计数数据
            ClearC(0,_beginC);
            maxC = _maxC;
        }
        else
        {
            //对未播完，再次增加的连击数从上次连击数开始
            maxC += _maxC;
        }
        // For a new combo the count is fit into maxTime when the default 0.2 s per step would
        // exceed it: maxC 10 gives 2.0 s at the default, so per becomes 1.5 / 10 = 0.15 s.
        if (defaultPer * _maxC > maxTime)
        {
            per = maxTime / maxC;
        }
        else
        {
            per = defaultPer;
        }

        // Above 30 the step grows so the count needs fewer steps: maxC 65 gives (int)(65 / 30) + 1
        // = 3, while 30 or less counts by one.
        if (maxC > 30f)
        {
            int nms = (int)(maxC / 30f);
            perCount = nms + 1;
        }
        else
        {
            //每轮+1
            perCount = 1;
        }
            

        targetGo.SetActive(true);
        numRoot.SetActive(true);
        //清空闪烁容器
        for (int i = 0, max = numSprites.Length; i < max; i++)
        {
            GameObject obj = numSprites[i].gameObject;
            obj.SetActive(false);
        }
        MoveNumPos(maxC);
        tempTime = 0;
    }


    //根据连击数位数调整数字根节点位置
    void MoveNumPos(int maxC)
    {
        Logger.Assert(null != killSignGo, "Combo kill sign null!");
        Vector3 targetPos = numRoot.transform.localPosition;
        // maxC 125 has three digits and so reads numPosx[3]; the digit count must stay below
        // numPosx.Length.
        targetPos.x = numPosx[maxC.ToString().Length];
        numRoot.transform.localPosition = targetPos;
    }


    void ClearC(int _maxC = 0, int _beginC = 1)
    {
        maxC = _maxC;
        curC = _beginC;
        SetText(curC.ToString());
    }
    //关闭连击
    void CloseCombo()
    {
        runState = ComboState.eNone;
        tempTime = 0;
        maxC = 0;
        curC = 1;
        SetText("0");
        numRoot.SetActive(false);
        killSignGo.SetActive(false);
    }

    void BeginUpdateNum()
    {
        SetText(curC.ToString());
        tempTime = 0;
        curC += perCount;

        if (curC <= maxC)
        {
            // Snaps the last partial step to the target: with maxC 65 and perCount 3, curC 64 lies
            // in (62, 65] and becomes 65, so the final value shown is exactly maxC.
            if (curC > (maxC - perCount) &&
                curC <= maxC)
            {
                curC = maxC;
            }

            runState = ComboState.eRunning;
        }
        else
        {
            runState = ComboState.eWait;
        }
    }


    //与场景交互，出现连击给予表示状态
    void UpdateNum(float delta)
    {
        if (runState == ComboState.eRunning)
        {

            if (!uLabelAnim.IsPlaying("flyout"))
            {
                uiAnimState.wrapMode = WrapMode.Once;    //动画只播放一次
                uLabelAnim.Play("flyout");
            }
            
            startTime = MathUtil.GetUnityTime();
        }
    }



    public void OnAnimOver()
    {
        // Leaving eRunning early lets the next Update begin the next step without waiting for per
        // to elapse.
        runState = ComboState.eWait;
    }
    //AnimationEvent
    public void OnAnimOver(float x)
    {
    }


    /// <summary>
    /// Writes characters right to left: for "123", '3' goes to numSprites[0], '2' to [1] and '1' to
    /// [2], then sprites from index 3 on are hidden. Each sprite name is the digit character
    /// itself, and the string may not be longer than numSprites.
    /// </summary>
    public void SetText(string curNum)
    {
        char[] curNumsChar = curNum.ToCharArray();
        int _num = curNumsChar.Length - 1;
        int _temp = 0;
        GameObject ngo = null;

        for (; _temp <= _num; _temp++)
        {
            char _s = curNumsChar[_temp];
            ngo = numSprites[_num - _temp].gameObject;
            if (!ngo.activeInHierarchy)
            {
                ngo.SetActive(true);
            }
            numSprites[_num - _temp].spriteName = "" + _s;
        }
        _num = numSprites.Length;
        for (; _temp < _num; _temp++)
        {
            numSprites[_temp].gameObject.SetActive(false);
        }
    }

}
