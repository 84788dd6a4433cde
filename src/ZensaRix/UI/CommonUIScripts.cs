/*
 * GUIAssetType holds one frame's UI scaling settings (reference resolution, scale mode, adapt mode
 * and resource size). It computes the scale that maps the reference resolution onto the current
 * screen, reading Screen.width and Screen.height on every call so the result follows the live
 * screen size. GUIEventMgr is a static registry of UI callbacks: an array indexed by event ID,
 * plus separate delegate fields for single refresh notifications that any code can assign or
 * invoke.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Res;
using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.UI
{
    public class GUIAssetType
    {
		/// <summary>
        /// 参考画面分辨率适配模式
        /// </summary>
        public enum EAutoScaleType
        {
            eEqualRatioScale, // 等比缩放，保证参考画面内容在任何情况下都完整如实的显示
            eNonUniformRatioScale, // 按分辨率的比例缩放，保证画面整体缩放
        }

        /// <summary>
        /// 参考窗口，短边适应；长边适应
        /// </summary>
        public enum EAdaptType
        {
            EAT_NONE = 0,			// 直接按比例缩放，宽高比可能会失真
            EAT_SHORT_EDGE,			// 画面短边与参考分辨率相同
            EAT_LONG_EDGE,			// 画面长边与参考分辨率相同
        }

        // 与Reso设置映射
        public enum EResoType
        {
            EGAT_SMALL = 0,				// 分辨率最低
            EGAT_MEDIUM,				// 分辨率中等
            EGAT_LARGE,					// 分辨率最高
            EGAT_AUTO_SCALE,			// 按照机型分辨率自适应缩放， 该状态下忽略前三项的设置
            EGAT_MAX,					// 未初始化状态                      
        }

        /// <summary>
        /// 当前UI使用的适
        /// 配模式
        /// </summary>
        EAutoScaleType mAutoScaleType ;

        /// <summary>
        /// 当前使用的标准远分辨率
        /// </summary>
        Vector2 _stdReso = GAT_4_3;

		/// <summary>
        /// 当前UI大小调整模式
        /// </summary>
        EAdaptType mEAdaptType = EAdaptType.EAT_SHORT_EDGE;

        /// <summary>
        /// 在UIPanel不指定模式的时候使用此模式作为默认模式
        /// EGAT_MAX值表示尚未初始化
        /// </summary>
        EResoType mResoType = EResoType.EGAT_MAX;

        /// <summary>
        /// Vector2 is a struct, so each new instance copies GAT_4_3 into _stdReso; changing these
        /// static fields later does not affect instances already created.
        /// </summary>
        public static Vector2 GAT_4_3 = new Vector2(960.0f, 640.0f);
        public static Vector2 GAT_16_9 = new Vector2(1280.0f, 720.0f);

        /// <summary>
        /// Shared by all instances and overwritten by every GetAdjustScale call, so it only ever
        /// holds the most recently computed scale.
        /// </summary>
        static Vector2 resoScale = Vector2.zero;

        /// <summary>
        /// 适配方案
        /// </summary>
        public EAdaptType adaptType
        {
            get
            {
                return mEAdaptType;
            }
            set
            {
                mEAdaptType = value;
            }
        }

        /// <summary>
        /// 参考画面分辨率适配模式
        /// </summary>
        public EAutoScaleType autoScaleType
        {
            get
            {
                return mAutoScaleType;
            }
            set
            {
                mAutoScaleType = value;
            }
        }
        /// <summary>
        /// 资源分辨率类型
        /// </summary>
        public EResoType resoType
        {
            get
            {
                // Reading this is not side-effect free: an unset value is replaced by EGAT_MEDIUM
                // and stored.
                return GetProperlyResoType();
            }
            set
            {
                mResoType = value;
            }
        }
        /// <summary>
        /// 窗口缩放
        /// </summary>
        public Vector2 resolutionScale
        {
            get
            {
                return GetAdjustScale();
            }
        }


        /// <summary>
        /// 参考画面
        /// </summary>
        /// <returns>EGAT_MAX：表示未初始化，
        ///     否则为当前设置的模式</returns>
        public EResoType GetProperlyResoType()
        {
            if (mResoType != EResoType.EGAT_MAX)
            {
                return mResoType;
            }
            // Never returns EGAT_MAX, because the unset marker is replaced here by EGAT_MEDIUM and
            // kept.
            mResoType = EResoType.EGAT_MEDIUM;
            return mResoType;
        }



        /// <summary>
        /// 参考画面the大小模式
        /// </summary>
        public Vector2 stdReso
        {
            get
            {
                return _stdReso;
            }
            set
            {
                _stdReso = value;
            }
        }

        /// <summary>
        /// 使FrameGO自动缩放
        /// </summary>
        public void AdjustFrameReso(GameObject frameGo)
        {
            // Scales frameGo's parent rather than frameGo itself, with x from the width scale and
            // both y and z from the height scale, so frameGo must have a parent.
            Vector2 resoScale = resolutionScale;
            frameGo.transform.parent.transform.localScale = new Vector3(resoScale.x, resoScale.y
                , resoScale.y);
        }

        /// <summary>
        /// 获取自动Scale相对于参考分辨率
        /// </summary>
        /// <returns></returns>
        Vector2 GetAdjustScale()
        {
            float scaleAbs = 1.0f;
            float xScale = 1.0f;
            float yScale = 1.0f;
            Vector2 srcReso = stdReso;

            switch (mAutoScaleType)
            {
                case EAutoScaleType.eEqualRatioScale:
                    {
                        // The float cast avoids integer division of the two int screen sizes.
                        float currentRatio = (Screen.width / (float)Screen.height);
                        float stdSrcRatio = srcReso.x / srcReso.y;
                        // Short-edge mode fits the height when the screen is at least as wide,
                        // relative to its height, as the reference; otherwise it fits the width.
                        // Any other adapt mode, EAT_NONE included, takes the opposite choice.
                        // Example: reference 960x640 (ratio 1.5) on a 1920x1080 screen (ratio
                        // 1.78) in short-edge mode gives 1080/640 = 1.6875 on both axes.
                        if (mEAdaptType == EAdaptType.EAT_SHORT_EDGE ? currentRatio >= stdSrcRatio : currentRatio < stdSrcRatio)
                        {
                            xScale = yScale = (Screen.height / srcReso.y) * scaleAbs;
                        }
                        else
                        {
                            xScale = yScale = (Screen.width / srcReso.x) * scaleAbs;
                        }
                    }
                    break;
                case EAutoScaleType.eNonUniformRatioScale:
                    {
                        // Each axis scales on its own, stretching the reference to fill the
                        // screen. For example, 1920x1080 over 960x640 gives (2, 1.6875).
                        xScale = (Screen.width / srcReso.x) * scaleAbs;
                        yScale = (Screen.height / srcReso.y) * scaleAbs;
                    }
                    break;
            }

            resoScale = new Vector2(xScale, yScale);

            return resoScale;
        }
    }

    public partial class GUIEventMgr
    {
        //里面应该定义这个key 存放的最大值
        public delegate void EventFunction(GameObject go, UnityEngine.Object obj, string command);

        /// <summary>
        /// Fixed-size array indexed by event ID cast to int. An ID of 1379 or more throws
        /// IndexOutOfRangeException, and slots stay null until assigned, so callers check before
        /// invoking.
        /// </summary>
        public static EventFunction[] funcs = new EventFunction[1379];

        // 悬浮窗时刷新UI
        public delegate void EventRefreshUI();
        public static EventRefreshUI EventRefreshUICB;
        // 商店模块专用
        public delegate void ShopRefreshUI();
        public static ShopRefreshUI EventShopRefreshUI;
        // 邮件
        public delegate void MailRefeshUI();
        public static MailRefeshUI EventMailRefeshUI;
        // 添加重置英雄阵容
        public delegate void TowerFormRefreshUI();
        public static TowerFormRefreshUI EventTowerRefreshUI;
        // 购买后刷新UI
        public delegate void EventRefreshUIAfterBuy();
        public static EventRefreshUIAfterBuy EventRefreshUIAfterBuyCB;
        // 添加碎片刷新
        public delegate void EquipFragRefreshUI(int id,int num);
        public static EquipFragRefreshUI EventEquipFragRefreshUI;
        // 显示功能开启
        public delegate void ShowFeatureUI();
        public static ShowFeatureUI EventShowFeatureUICB;

        //背包刷新
        public delegate void RefBackPackRefreshUI();
        public static RefBackPackRefreshUI EventRefBackPackUI;
        //进入界面刷新
        public delegate void WorldbossRefreshUI();
        public static WorldbossRefreshUI EventWorldbossRefreshUI;


        /// <summary>
        /// Like the other delegate fields here, this is null until something subscribes.
        /// </summary>
        public delegate void CheckRefreshUI();
        public static CheckRefreshUI EventCheckRefreshUI;

        //升级模块
        public delegate void LvUpRefreshUI();
        public static LvUpRefreshUI EventLvUpRefreshUI;

        public delegate void LvUpRefreshExpPool();
        public static LvUpRefreshExpPool EventLvUpRefreshExpPool;

        //刷新阵容
        public delegate void RefreshFormUI(List<int> idList);
        public static RefreshFormUI EventRefreshFormUI;
    }
}
