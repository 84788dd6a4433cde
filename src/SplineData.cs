using UnityEngine;

/// <summary>
/// 存储跟路线相关的属性
/// </summary>
public class SplineData
{
    /// <summary>
    /// A root whose children are the waypoints. Children are sorted by name to set the path order.
    /// </summary>
    public GameObject lineRoot; //路线根
    public float duration;      //持续时间

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="aGo"></param>
    /// <param name="aDuration"></param>
    public SplineData(GameObject aGo, float aDuration)
    {
        this.lineRoot = aGo;
        this.duration = aDuration;
    }

}
