/*
 * Maps the integer value of an EFlyType to the label colour and the sign prefix shown before a
 * floating number; values outside either table fall back to white and an empty prefix.
 */
using UnityEngine;


//数值类型设置

namespace Welvavex.EffectNumber
{
    public class FlyNumberType
    {
        public static Color[] scType = new Color[]{
            new Color(1,0.08235294f,0),

            Color.green,// 绿色   DEF

            Color.white,//白色   HP

            new Color(0,0.9098039f,1,1),

            new Color(0,0,0,1),
            new Color(0,0,0,1),
            new Color(0,0,0,1),
            new Color(0,0,0,1)
        };

        public static string[] scStrType = {
            "-","+","",
            "-","-"
        };

        /// <summary>
        /// 根据类型 获取sprite
        /// </summary>
        public static Color GetSpriteByType(EFlyType e)
        {
            int tempID = (int)e;
            // The bound 8 matches the eight entries of scType; for example, value 1 gives
            // Color.green and, from scStrType, the prefix "+".
            if (tempID >= 0 && tempID < 8)
            {
                return scType[tempID];
            }
            else
            {
                return Color.white;
            }
        }

        /// <summary>
        /// 类型 获取健
        /// </summary>
        public static string GetPrefixStrByType(EFlyType e)
        {
            int tempID = (int)e;
            if (tempID >= 0 && tempID < scStrType.Length)
            {
                return scStrType[tempID];
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
