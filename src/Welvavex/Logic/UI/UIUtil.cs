/*
 * Static UI helpers and shared constants: an icon prefab folder and file suffix, colours for
 * options, a battle flag, and two calls that use the GUI frame manager for touch state and the
 * waiting block.
 */
using ZensaRix.Db;
using static ZensaRix.Db.card_info;
using static ZensaRix.Db.equipment_info;
using static ZensaRix.Db.role_info;
using static ZensaRix.Db.skill_info;
using static ZensaRix.Db.all_cards_info;
using static ZensaRix.Db.item_info;
using static ZensaRix.Db.resource_info;
using System.ComponentModel.Design;
using static ZensaRix.Db.rune_info;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.MonoHandler;
using UnityEngine;
using ZensaRix.NetWork;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.UI
{
    public class UIUtil
    {
        public const string IconPrefabPath = "UI/Prefab/Icon/";
        public const string prefabSuffix = ".prefab";

        public static Color selectedColor = new Color(1f, 1f, 1f, 1f);      //选中后的选项颜色
        public static Color unSelectedColor = new Color(0.6f, 0.6f, 0.6f, 1f); //未选中的选项颜色
        public static Color selectedTweenColor = new Color(0.6f, 1f, 0.2f, 1f);
        //设置战斗中打开界面不关闭，只把界面转换到后台
        public static bool NO_CLOSE_BLOCK_EVENT = false;

        /// <summary>
        /// Reports the useTouch setting of the UICamera on the default UI camera, so mouse settings
        /// play no part. Both the camera and that component must exist.
        /// </summary>
        public static bool  IsUIInputEnabled()
        {
            bool ret = false;
            Camera cu = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetDefaultUICamera();
            UICamera uic = cu.GetComponent<UICamera>();

            ret = uic.useTouch;

            return ret;
        }

        /// <summary>
        /// Sets the manager's waiting-block flag first. Then it sends an Event_WaitingBlock with
        /// the same block value and showCard, which defaults to eDelayCard.
        /// </summary>
        public static void BlockScreenForWaiting(bool block,
            Welvavex.Logic.Util.EEvent_WaitingBlockState showCard = EEvent_WaitingBlockState.eDelayCard)
        {
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().IsWaitingBlock = block;
            IEventFactory.GetInstance().SendEvent(new Event_WaitingBlock(block, showCard));  
        }
    }
}
