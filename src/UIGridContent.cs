/*
 * Holds one grid cell whose visual content is a prefab instance that can be switched on and off,
 * so large scroll views keep only visible cells active. loadAsset loads the prefab synchronously
 * and instantiates it; OnLoadFinished parents the instance under the cell, routes its dragging to
 * the scroll view, stores it as realGo, lets refeshCallback fill it from userData and applies
 * layer. The display property then toggles realGo.
 */
using UnityEngine;
using ZensaRix.Res;

/// <summary>
/// 表格控制数据结构
/// -scrollview下div是不用显示的，以优化能够在大结构中滚动表格的效率
/// -data数据绑定写入在子物体中获取
/// </summary>
public class UIGridContent : MonoBehaviour
{
    /// <summary>
    /// 是否显示子物体
    /// </summary>
    private bool mDisplay = true;

    /// <summary>
    /// 设置子物体图层
    /// </summary>
    public int layer;

    /// <summary>
    /// 刷新索引显示
    /// </summary>
    public delegate void RefreshContentCallback(GridContentUserData userData, GameObject itemGo);

    /// <summary>
    /// 数据改变回调
    /// </summary>
    public RefreshContentCallback refeshCallback;

    /// <summary>
    /// 使用的prefab
    /// </summary>
	public string realPrefabFile = string.Empty;

    /// <summary>
    /// 父容器，使得拖拽传递给scrollview
    /// </summary>
    public UIScrollView scrollView;

    /// <summary>
    /// 搜索结果栏中限制子节点的数量,子节点对应一个索引数据,子节点复用
    /// </summary>
    public GridContentUserData userData;

    public GameObject realGo;

    /// <summary>
    /// 设置子物体是否显示
    /// </summary>
    public bool display
    {
        set
        {
            // A repeated set with the same value does nothing; a change toggles realGo, which must
            // already exist.
            if (mDisplay == value)
                return;

            mDisplay = value;
            realGo.SetActive(mDisplay);
        }
        get
        {
            return mDisplay;
        }
    }

    public void loadAsset()
    {
		AssetRef ar = ZensaRix.Res.IResFact.Inst().LoadAssetImmediately(realPrefabFile);
		// Instantiated at this cell's position and rotation; OnLoadFinished then resets the local
		// position and scale.
		OnLoadFinished(string.Empty,Instantiate(ar.Asset, transform.position, transform.rotation) as GameObject);
    }

	public void OnLoadFinished(string name,GameObject go)
	{
		/// 小子物体挂在自身节点下
		go.transform.parent = transform;
		go.transform.localScale = Vector3.one;
		go.transform.localPosition = Vector3.zero;
		
		UIDragCamera uiDragCamera = go.transform.GetComponent("UIDragCamera") as UIDragCamera;
		if (null != uiDragCamera)
		{
			// A UIDragCamera is removed and a UIDragScrollView bound to scrollView takes its
			// place; an already present UIDragScrollView keeps its own scrollView.
			DestroyImmediate(uiDragCamera);
		}

		//替换滑动拖动模式
		UIDragScrollView dragScrollView = go.transform.GetComponent<UIDragScrollView>();
		if (null == dragScrollView)
		{
			dragScrollView = go.AddComponent<UIDragScrollView>();
			dragScrollView.scrollView = scrollView;
		}
		
		realGo = go;

        if (null != refeshCallback)
        {
            refeshCallback(userData, realGo);
        }
		
		NGUITools.SetLayer(go, layer);
	}
   
}

/// <summary>
/// Per-cell state passed to refeshCallback: a selection flag and an index into the data pool.
/// </summary>
public class GridContentUserData
{
    /// <summary>
    /// 是否选择
    /// </summary>
    public bool selected = false;

    /// <summary>
    /// 该项对应数据索引 dataPool下标
    /// </summary>
    public int dataIndex = 0;
}
