using UnityEngine;

/// <summary>
/// Holds references to the home menu entry objects and has no logic of its own.
/// </summary>
public class HomeDoubleIconMono : MonoBehaviour {
	/// <summary>
	/// 首页冒险
	/// </summary>
	public GameObject explore;
	
	/// <summary>
	/// 竞技场
	/// </summary>
	public GameObject arena;

	/// <summary>
	///资源副本
	/// </summary>
	public GameObject resource;
	/// <summary>
	/// 元素塔
	/// </summary>
	public GameObject tower;

    /// <summary>
    /// 世界boss
    /// </summary>
    public GameObject worldBoss;
    
} 
