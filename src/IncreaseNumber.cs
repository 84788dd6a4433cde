/*
 * Counts a label up from a starting number to a target. SetNumberInfo sets the start, the target
 * and a step of 1, then sets the increase flag. After each step, Update waits stepTime seconds of
 * real time before the next FreshNum. FreshNum adds stepNum × stepCoe, and AddStepCoe widens the
 * step each time the count gains a digit. When the count reaches the target, Clear resets the
 * state.
 */
using UnityEngine;

/// <summary>
/// 用于实现labels的数字滚动
/// </summary>
public class IncreaseNumber : MonoBehaviour {
	
	//需要着手实现的label
	public UILabel numberLabel;
	
	//save
	private bool	increase;
	private int		curNum;
	private int		maxNum;
	private int		stepNum;
	//生存时间
	private float	startTime;
	private float	stepTime;
	private float 	totalTime = 2.3f;//总时间
	
	//动画
	public GameObject AnimaIcon;
	private Animation anima;
	private int stepCoe = 1;

	private EIncreaseState increaseState = EIncreaseState.eNone;

	void Start () {
		if(null == numberLabel)
		{
			numberLabel = gameObject.GetComponent(typeof(UILabel)) as UILabel;
		}
		if(AnimaIcon != null)
		{
			anima = AnimaIcon.GetComponent<Animation>();
		}
	}

    void Update()
    {
        if (increase)
        {
            if (increaseState == EIncreaseState.eWaiting)
            {
                // The wait uses realtimeSinceStartup, so it is not affected by the game time
                // scale. The wait is 0.02 seconds per step.
                if (startTime + stepTime <= Time.realtimeSinceStartup)
                {
                    increaseState = EIncreaseState.eRunning;
                }
            }
            else
            {
                if (curNum < maxNum)
                {
                    FreshNum();
                }
            }
        }
    }
	
	private void FreshNum()//根据时间来加
	{
		if(null == numberLabel)
		{
			increase = false;
			Clear();
			return;
		}
        // The step is stepNum times stepCoe, and stepCoe grows by powers of ten as the count gains
        // digits.
        curNum += stepNum * stepCoe;
        if (curNum >= maxNum)
        {
            curNum = maxNum;
        }
        else
            AddStepCoe(ref curNum, maxNum);
		if(anima != null)
		{
			anima.Play();
		}
		
		string str = curNum.ToString();
		
		// A "current/total" label keeps its part after the slash, so "5/40" becomes, for example,
		// "6/40".
		if (numberLabel.text.Contains("/"))
		{
			string[] ss = numberLabel.text.Split('/');
			
			if (ss != null && 1 < ss.Length)
			{
				str = curNum.ToString() + "/" + ss[1];
			}
		}
		
		startTime = Time.realtimeSinceStartup;
		numberLabel.text = str;
		
		increaseState = EIncreaseState.eWaiting;
		
		// When the target is reached, Clear stops further updates. The label keeps the final value
		// even though curNum is reset to 0.
		if (curNum == maxNum)
		{
			Clear();
		}
		
	}
	//增加倍数递增		aNum			过程数字
	//					finalNum		最终数字
	//					默认最大10的N次幂
	private bool AddStepCoe(ref int aNum, int finalNum)
	{
		// Example counting from 9 to 1234: adding 1 gives 10, which has more digits than stepCoe
		// 1. stepCoe becomes 10, and 10 becomes 10 + 1234 % 10 = 14. Steps of 10 then give 104,
		// which becomes 100 + 34 = 134. Steps of 100 give 1034, which becomes 1000 + 234 = 1234,
		// the target.
		if (aNum.ToString().Length > stepCoe.ToString().Length)
		{
			stepCoe = stepCoe * 10;
			
			int tmp = (aNum / stepCoe) * stepCoe;
			
			// The lower digits are replaced by the target's lower digits, so the larger steps land
			// exactly on the target.
			aNum = tmp + (finalNum % stepCoe);
			
			return true;
		}
		return false;
	}
	
	private float GetTotalTime(int aMaxNum)//根据最大值来计算总的時間
	{
		return 1f;
	}
	//returns  需要動畫的時間
	public float SetNumberInfo(int aMaxNum,int oddnum)
	{
		
		// A target of 0 or less logs a warning and returns 0 without starting the count.
		if(aMaxNum <= 0)
		{
			ZensaRix.Util.Logger.LogWarning("increase Num -- maxNum is <= 0");
			return 0.0f;
		}
		curNum = oddnum;//原來存在的数量
		maxNum = aMaxNum;//最終要到達的最大值
		stepNum = 1;
		increaseState = EIncreaseState.eRunning;
		
		startTime = Time.realtimeSinceStartup;//開始時間
		totalTime = GetTotalTime(aMaxNum);
		stepTime = 0.02f;
		
		increase = true;
		stepCoe = 1;
		
		return totalTime;
	}
	
	public void Clear()
	{
		increase = false;
		
		increaseState = EIncreaseState.eNone;
		
		curNum 		= 0;
		maxNum 		= 0;
		stepNum		= 0;
		startTime	= 0.0f;
	}
}
