using UnityEngine;

/// <summary>
/// 计时器类
/// </summary>
public class UITime : MonoBehaviour {

    public delegate void OnTimeOver();
    /// <summary>
    /// 计时器类
    /// </summary>
    private static UITime instance;
    public UILabel minute;
    public UILabel second;
    /// <summary>
    /// 初始值，默认3分钟0秒
    /// </summary>
    public const int INIT_MINUTE = 3;
    public const int INIT_SECOND = 0;
    /// <summary>
    /// 最长时间
    /// </summary>
    public const int MAX_INT = 59;
    /// <summary>
    /// 最短时间，初始为3分钟
    /// </summary>
	private static int int_minute = INIT_MINUTE;
    /// <summary>
    /// 最短时间，初始为0分钟
    /// </summary>
    private static int int_second = INIT_SECOND;
    /// <summary>
    /// 是否开始
    /// </summary>
    public static bool Begin = false;
    /// <summary>
    /// 时间结束回调
    /// </summary>
    public static OnTimeOver TimeOverCb;
    /// <summary>
    /// 实例对象
    /// </summary>
    public static GameObject go;

    /// <summary>
    /// go is assigned only in Start, so a call before any UITime has started throws. The first
    /// result is cached.
    /// </summary>
    public static UITime GetInstance()
    {
        if (null == instance)
        {
            instance = go.GetComponent<UITime>();
        }
        return instance;
    }
	void Start () {
        reFreshMinute();
        reFreshSecond();
        go = this.gameObject;
	}

	void Update () {
       
	}
    /// <summary>
    /// 外部接口，设置时间
    /// </summary>
    /// <param name="minute"></param>
    /// <param name="second"></param>
    public void SetTime(int minute, int second)
    {
        // Time is kept in static fields, so it outlives this object and shows on the next UITime
        // that starts.
        int_second = second;
        int_minute = minute;
        reFreshMinute();
        reFreshSecond();
    }
    /// <summary>
    /// 刷新秒钟
    /// </summary>
    private void reFreshSecond()
    {
        // Seconds are zero-padded to two digits, so 5 shows as 05. Minutes are not padded.
        if (null != second)
        second.text = int_second < 10 ? "0" + int_second.ToString() : int_second.ToString();
    }
    /// <summary>
    /// 刷新分钟
    /// </summary>
    private void reFreshMinute()
    {
        if (null != minute)
        minute.text = int_minute.ToString();
    }
    /// <summary>
    /// 释放
    /// </summary>
    public void Destroy()
    {
        Begin = false;
        TimeOverCb = null;
        // Restores 3:00, the same as INIT_MINUTE and INIT_SECOND.
        int_minute = INIT_MINUTE;
        int_second = INIT_SECOND;
        reFreshMinute();
        reFreshSecond();
    }
}
