using UnityEngine;
using Welvavex.Logic.UData;
using ZensaRix.Util;


/// <summary>
/// Shows a box's star count and makes one of three state objects active; Show toggles a set of
/// widgets for effects to call.
/// </summary>
public class BoxStateMono : MonoBehaviour
{
    /// <summary>
    /// 宝箱的碰撞体
    /// </summary>
    public BoxCollider boxCollider;
    /// <summary>
    /// 星星数量
    /// </summary>
    public UILabel StarNum;
    /// <summary>
    /// 需要隐藏的精灵
    /// </summary>
    public UIWidget[] sprites;
    /// <summary>
    /// 不同的宝箱状态
    /// </summary>
    public GameObject[] boxStates;

    /// <summary>
    /// boxType is accepted but not used.
    /// </summary>
    public void SetInfo(int starNum, EOpenState state, EBoxType boxType)
    {
        StarNum.text = starNum.ToString();
        SetOpenState(state);
    }

    /// <summary>
    /// 给特效调用的显示状态控制
    /// </summary>
    /// <param name="show"></param>
    public void Show(bool show)
    {
        // With no widgets configured, it asserts and changes nothing.
        if (sprites == null || 0 >= sprites.Length)
        {
            Logger.Assert(false, " no sprite for show! ");
            return;
        }

        for (int i = 0, size = sprites.Length; i < size; i++)
        {
            if (null == this.sprites[i])
            {
                continue;
            }
            this.sprites[i].enabled = show;
        }
    }

    void SetOpenState(EOpenState state)
    {
        // Exactly three state objects are required; any other count asserts and leaves the states
        // as they were.
        if (boxStates == null || 0 >= boxStates.Length || boxStates.Length != 3)
        {
            Logger.Assert(false, " boxState is null! ");
            return;
        }

        for (int i = 0, size = boxStates.Length; i < size; i++)
        {
            // The state's integer value is the index, so value 1 shows the second object and hides
            // the others.
            if (i == (int)state)
            {
                boxStates[i].SetActive(true);
            }
            else
            {
                boxStates[i].SetActive(false);
            }
        }
    }
}
