using UnityEngine;
using ZensaRix.Util;

/// <summary>
/// Card under color mono. 
///  挂载到卡牌ui或者卡牌物体上，自动按照三种不同的卡牌样式为卡牌标上颜色。
/// </summary>
[RequireComponent( typeof(UIWidget))]
public class CardUnderColorMono : MonoBehaviour {
    UISprite uiSp;
    UILabel uiLa;
    //-1 特白 绿蓝紫金
    //样式2
    public Color[] type2 =
        new Color[]{ 
                new Color(122f/255f,122f/255f,122f/255f),
                new Color(82f/255f,122f/255f,18f/255f),
                new Color(52f/255f,52f/255f,166f/255f),
                new Color(160f/255f,10f/255f,107f/255f),
                Color.black,
        };
    //传统
    public Color[] type1 =
         new Color[]{ 
                    new Color(190f/255f,255f/255f,255f/255f),
                    new Color(124f/255f,255/255f,124f/255f),
                    new Color(95f/255f,95f/255f,255f/255f),
                    new Color(237f/255f,95f/255f,255f/255f),
                    Color.black,
            };
    [HideInInspector]
    public Color[] type3;///尚未设定颜色
    void Awake()
    {
        uiSp = gameObject.GetComponent(typeof(UISprite)) as UISprite;
        uiLa = gameObject.GetComponent(typeof(UILabel)) as UILabel;
    }



	/// <summary>
	/// Sets the color of the under. 目前会根据传入的类型 设定一个颜色
	/// </summary>
	/// <param name="quality">Quality.</param>
	/// <param name="cType">1.传统 2 样式2</param>
    public void SetUnderColor(int quality,int cType =1)
    {
        // quality is 1-based: quality 1 picks entry 0, so the five-entry sets cover qualities 1 to
        // 5. Type 3 and any other type leave the colour unchanged.
        switch (cType)
        {
            case 1:
				SetUnderColor(type1, quality-1);
                break;
            case 2:
				SetUnderColor(type2, quality-1);
                break;
            case 3:///未知，尚未控制
                break;
        }
    }


	/// <summary>
	/// Sets the color of the under. 遍历一套颜色配制 的数组
	/// </summary>
	/// <param name="color1">Color1.</param>
	/// <param name="index">Index. 当前应该取的颜色下标</param>
    public void SetUnderColor(Color[] color1, int index)
    {
        // An index outside the set asserts and keeps the current colour.
        if (0 > index || color1.Length <= index)
        {
            Logger.Assert(false, "SetUnderColor: Color Index Wrong!:" + index);
            return;
        }
        if (null != color1 && index >= color1.Length)
        {
            index = color1.Length - 1;
        }
        // The same colour goes to whichever of the label and sprite exist on this object.
        if (null != uiLa)
        {
            uiLa.color = color1[index];
        }
        if (null != uiSp)
        {
            uiSp.color = color1[index];
        }
    }
}
