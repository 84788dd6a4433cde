using UnityEngine;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Util;
/// <summary>
/// 防御塔销毁后，需要刷新的角色身上的血量
/// </summary>
public class RoleDataBloodSlider : MonoBehaviour {
    /// <summary>
    /// 英雄血量路径
    /// </summary>
    public string heroBloodSliderPath;
    /// <summary>
    /// 小兵血量路径
    /// </summary>
    public string armyBloodSliderPath;
    /// <summary>
    /// 设置英雄血量
    /// </summary>
    /// <param name="v"></param>
    public void SetHeroBlood(float v)
    {
        // Looks up the UISlider at the stored child path and sets it to v.
        UICommonUtil.SetCompValue(heroBloodSliderPath, v, gameObject, "UISlider");
    }
    /// <summary>
    /// 设置小兵血量
    /// </summary>
    /// <param name="v"></param>
    public void SetSolBlood(float v)
    {
        UICommonUtil.SetCompValue(armyBloodSliderPath, v, gameObject, "UISlider");
    }
}
