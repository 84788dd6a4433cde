/*
 * Detail frame for a tower reward box. The constructor points the base frame at the TowerBoxInfo
 * prefab. On activation, the stage's two reward item ids and counts are pushed into the
 * TowerBoxFrameMono on the root, and FormBack closes the box frame by deactivating it.
 */
using System;
using UnityEngine;

using ZensaRix.Util;
using ZensaRix.Res;
using ZensaRix.UI;
using ZensaRix.MLan;
using ZensaRix.Event;

using ZensaRix.Db;

using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 爬塔宝箱详情界面
    /// </summary>
    public class DottBoxDetail : DottDetailBaseFrame
    {
        public DottBoxDetail(int id)
            :base(id)
        {
            prefabPath = "UI/Prefab/Layer_Background/TowerBoxInfo.prefab";
        }

        public override void FormBack(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eDottBoxFrame);
        }

        public override void OnInitOnce()
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            FreshIcon();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
        }
        private void FreshIcon()
        {
            // Nothing is drawn until the root exists.
            if (null == GetRoot())
            {
                return;
            }
            int reward_item1 = GetTveStageInfo().reward_item1;
            int reward_num1 = GetTveStageInfo().reward_num1;
            int reward_item2 = GetTveStageInfo().reward_item2;
            int reward_num2 = GetTveStageInfo().reward_num2;

            // The root prefab must carry TowerBoxFrameMono; the first reward pair goes to SetResId
            // and the second to SetResId2.
            TowerBoxFrameMono towerMono = GetRoot().GetComponent(typeof(TowerBoxFrameMono)) as TowerBoxFrameMono;
            towerMono.SetResId(reward_item1, reward_num1);
            towerMono.SetResId2(reward_item2, reward_num2);
        }
    }

}
