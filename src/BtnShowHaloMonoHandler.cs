/*
 * On start, shows a new-feature halo on go, or on this object when go is unset. It does so only if
 * the feature is set and LocalUserData reports it as a first click. Clicking destroys the halo and
 * notifies the server.
 */
using Welvavex.Logic.UI.Frame;
using UnityEngine;
using Welvavex.Logic.UData;

public class BtnShowHaloMonoHandler : MonoBehaviour {
    /// <summary>
    /// 可以为None的feature，则不检测，直接不显示光效
    /// </summary>
    public EHomeFeature feature;
    /// <summary>
    /// 给光效时选定的tran,如果没有设置默认是local tran
    /// </summary>
    public GameObject go;

    /// <summary>
    /// 处理后的光效
    /// </summary>
    GameObject halo;

	void Start () {
        if (feature == EHomeFeature.eNone)
        {
            return;
        }

        if (!LocalUserData.GetInstance().IsFirstClickFeature(feature))
        {
            return;
        }
	    if (go == null)
	    {
		    go = gameObject;
	    }

        Transform tran = go.transform;
        halo = UICommonUtil.ShowNewFeatureHalo(tran);

	}
    
    #region 光效处理
    void OnClick()
    {
        // Only the first click after the halo appears notifies the server; later clicks find halo
        // null and do nothing.
        if (halo != null)//光效存在
        {
            Destroy(halo);
            halo = null;
            UICommonUtil.NoticeServerFirstClickNewFeature(feature);
        }
    }
    #endregion
}
