/*
 * Shows one or two reward resources, each as a count label and an icon texture chosen by resource
 * id. resIds and iconSps are parallel arrays: the position of an id in resIds picks the texture
 * path at the same position in iconSps.
 */
using UnityEngine;
using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;

public class TowerBoxFrameMono : MonoBehaviour
{
    public UITextureWrap iconSpr;
    public UILabel resCount;

    public UITextureWrap iconSpr2;
    public UILabel resCount2;

    public int[] resIds = new int[] { 9001, 9002, 9007 };
    public string[] iconSps = new string[] { "UI/Textures/Potrait/gold", 
        "UI/Textures/Potrait/gem", "UI/Textures/Activity/honour_money" };

    /// <summary>
    /// 用于奖励展示
    /// </summary>
    public void SetResId(int id, int aResCount)
    {
        // The count is written even when the icon reference is missing or the id is unknown.
        if (null != resCount)
        {
            resCount.text = aResCount.ToString();
        }

        if (null == iconSpr)
        {
            return;
        }

        int index = -1;
        for (int i = 0, count = resIds.Length; i < count; i++)
        {
            if (id == resIds[i])
            {
                index = i;
                break;
            }
        }

        // An id not in resIds, or one whose position has no path in iconSps, triggers an assert
        // and leaves the previous texture.
        if (-1 == index || index >= iconSps.Length)
        {
            Logger.Assert(false, "id wrong!" + id.ToString());
            return;
        }

        iconSpr.textureFileName = iconSps[index];
    }

    /// <summary>
    /// Does the same lookup as SetResId, but drives the second label and icon.
    /// </summary>
    public void SetResId2(int id, int aResCount)
    {
        if (null != resCount2)
        {
            resCount2.text = aResCount.ToString();
        }

        if (null == iconSpr2)
        {
            return;
        }

        int index = -1;
        for (int i = 0, count = resIds.Length; i < count; i++)
        {
            if (id == resIds[i])
            {
                index = i;
                break;
            }
        }

        if (-1 == index || index >= iconSps.Length)
        {
            Logger.Assert(false, "id wrong!" + id.ToString());
            return;
        }

        iconSpr2.textureFileName = iconSps[index];
    }
}
