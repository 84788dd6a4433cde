/*
 * Static helpers that turn card and display numbers into strings, colours and totals. Suit ids 1
 * to 4 map to a suit name or to a gray background name, and stage levels wrap with a remainder.
 * Byte channels become a Unity Color32, and three stats add into one total. The methods share no
 * state and can be called in any order.
 */
using System;

using UnityEngine;

using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.UData
{
    public class CardUtils
    {
        /// <summary>
        /// 花色ID转字符
        /// </summary>
        /// <param name="suitsId">花色值</param>
        /// <returns>花色</returns>
        public static string ConvertSuits4id(int suitsId)
        {
            // Starts at Spade, so any id outside 1 to 4 also returns Spade; only ids 1, 2 and 3
            // give a different name, and 4 sets the same value again.
            string sSuits = "Spade";
            switch (suitsId)
            {
                case 4:
                    sSuits = "Spade";
                    break;
                case 3:
                    sSuits = "Heart";
                    break;
                case 2:
                    sSuits = "Club";
                    break;
                case 1:
                    sSuits = "Diamond";
                    break;
                default:
                    break;
            }
            return sSuits;
        }

        /// <summary>
        /// 花色ID转背景
        /// </summary>
        public static string ConvertSuitsBackground4id(int suitsId)
        {
            // Stays empty for any id outside 1 to 4, so unlike ConvertSuits4id an unknown id gives
            // an empty string rather than a suit.
            string strSuitsBackground = string.Empty;
            if (suitsId == 1)
            {
                strSuitsBackground = "dimond_gray";
            }
            else if (suitsId == 2)
            {
                strSuitsBackground = "club_gray";
            }
            else if (suitsId == 3)
            {
                strSuitsBackground = "heart_gray";
            }
            else if (suitsId == 4)
            {
                strSuitsBackground = "spade_gray";
            }

            return strSuitsBackground;
        }
        /// <summary>
        /// 重置关卡数
        /// </summary>
        public static int ConvertStageLevel4fullLevel(int srcLevel)
        {
            // The C# remainder keeps the dividend's sign: 13 gives 1, 12 gives 0 rather than 6,
            // and -1 gives -1.
            return srcLevel % 6;
        }
        /// <summary>
        /// 虚拟颜色转真实转换（注意：网页的色值 除 255 能得到百分比fUI）
        /// </summary>
        /// <param name="r">红[0-255]，网页色值</param>
        /// <param name="g">绿[0-255]，网页色值</param>
        /// <param name="b">蓝[0-255]，网页色值</param>
        /// <param name="a">透色[0-255]，网页色值</param>
        /// <returns>真实颜色</returns>
        public static Color32 ConvertColorValue(int r, int g, int b, int a)
        {
            Color32 col = new Color32();
            // Convert.ToByte throws OverflowException for a channel below 0 or above 255, so every
            // argument must already be in byte range; 300, for example, throws rather than
            // clamping.
            col.r = System.Convert.ToByte(r);
            col.g = System.Convert.ToByte(g);
            col.b = System.Convert.ToByte(b);
            col.a = System.Convert.ToByte(a);
            return col;
        }
        /// <summary>
        /// 根据生命神马攻击三围计算总战力
        /// </summary>
        public static int ComplexATK(int health, int attack, int defense)
        {
            // A plain sum with equal weights: 100 health, 20 attack and 30 defense give 150.
            return health + attack + defense;
        }
    }
}
