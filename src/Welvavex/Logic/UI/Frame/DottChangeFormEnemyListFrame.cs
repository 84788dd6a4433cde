/*
 * Lists the enemies of the current tower stages as hero cards in a scroll list. Each activation
 * reads all current tve stage records, wraps each one in a DottEnemyData, and adds one SquareCard
 * item with OnReFreshAward as its fill callback before centring the list camera. The callback
 * follows the stage's form to the displayed pve formation, builds the hero card into the item, and
 * makes its under child clickable so that it raises eClickDottEnemyItem with the stage id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using ZensaRix.UI;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using static ZensaRix.Db.tve_form_info;
using static ZensaRix.Db.pve_form_info;
using static ZensaRix.Db.tve_stage_info;
using ZensaRix.NetWork;
using ZensaRix.Time;
using Welvavex.Logic.Util;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class DottChangeFormEnemyListFrame : ListFrameBase
    {
        public DottChangeFormEnemyListFrame(int id)
            :base(id)
        {
        }

        public int curSelectedIndex = 0;
        private List<tve_stage_info_data> enemyDataList;

        private string itemPrefabName = "UI/Prefab/Icon/SquareCard.prefab";

        #region 初始化
        public override void OnInitOnce()
        {
            framePrefabFile = "UI/Prefab/Layer_Background/ReinforceRootScroll.prefab";
            base.OnInitOnce();
        }
        private void SelectScrollView()
        {
            string res = "ScrollViewSmall";
            this.scrollView = root.transform.FindChild(res).GetComponent(typeof(UIScrollView)) as UIScrollView;
            UIGrid grid = scrollView.transform.FindChild("Grid").GetComponent(typeof(UIGrid)) as UIGrid;
            this.gridGo = grid;
        }
        #endregion


        public override void OnActive()
        {
            base.OnActive();
            RefreshList();
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
        }

        protected virtual void OnLoadFinished(String name, ZensaRix.Res.AssetRef asset)
        {
            GameObject go = this.InstantiateFrame(asset.Asset);
            this.SetRoot(go);
        }
        #region 显示列表
        private void RefreshList()
        {
            enemyDataList = LocalUserData.GetInstance().GameActInstance.GetCurAllTveStageInfo();
            LoadListData(enemyDataList);
            // Centring comes after the adds, so the camera is placed once every item exists.
            this.CenterListerCamera();
        }
        private void LoadListData(List<tve_stage_info_data> list)
        {
            DottEnemyData gridData = null;
            foreach (tve_stage_info_data listItem in list)
            {
                gridData = new DottEnemyData(listItem);
                AddItem(itemPrefabName, gridData, OnReFreshAward, true);
            }
        }
        #endregion
        public void OnReFreshAward(GridContentUserData userData, GameObject go)
        {
            // Items without data or without an object are skipped silently.
            if (null == userData || null == go)
            {
                return;
            }

            DottEnemyData gridData = userData as DottEnemyData;
            if (null == gridData || null == gridData.GetData())
            {
                return;
            }
            tve_stage_info_data curData = gridData.GetData() as tve_stage_info_data;

            List<tve_form_info_data> form_list = Formula_cs.GetTveFormInfoById(curData.form_id);
            // A stage whose form_id has no tve form rows is asserted and left blank.
            if (null == form_list || 0 >= form_list.Count)
            {
                Logger.Assert(false, " tve_form_info_data is Null! ");
                return;
            }
            // The icon row comes from GetTveFormShowIconByTveStage, and its pve formation supplies
            // the hero that is shown.
            tve_form_info_data fData = Formula_cs.GetTveFormShowIconByTveStage(curData);
            Logger.Assert(null != fData, " fData is  null for tve_form_info");
            pve_form_info_data data = Formula_cs.GetPveFormInfoByTveForm(fData);
            if (data == null)
            {
                Logger.Assert(false, " pve_form_info_data is Null for GetPveFormInfoByTveForm tve_form_id:" + fData.id);
                return;
            }

            GameObject itemGo = null;
            // Only formations with a non-zero hero_id produce a card; otherwise a warning is
            // logged and the item gets no click handler.
            if (0 != data.hero_id)
            {
                // The card is built under the item's parent, with the item object passed along.
                itemGo = UICommonUtil.MakeHeroCard(data, go == null ? root : go.transform.parent.gameObject, go);
            }

            if (null == itemGo)
            {
                Logger.LogWarning("Load HeroCard ItemGo Failed!");
                return;
            }
            // 选中特效的box碰撞
            Transform under = itemGo.transform.FindChild("under");
            if (null == under)
            {
                return;
            }
            // Existing components are reused and added only when absent, so repeated fills do not
            // stack handlers.
            BtnMonoHandler btn = under.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            if (null == btn)
            {
                btn = under.gameObject.AddComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            }
            btn.eventID = GUIFrameEventID.eClickDottEnemyItem;
            // EventMsg carries the stage record's id as text, which the eClickDottEnemyItem
            // handler receives.
            btn.EventMsg = curData.id.ToString();
            // NGUI delivers clicks only to objects that have a collider, so a collider is ensured
            // on under.
            BoxCollider boxCollder = under.GetComponent(typeof(BoxCollider)) as BoxCollider;
            if (null == boxCollder)
            {
                boxCollder = under.gameObject.AddComponent(typeof(BoxCollider)) as BoxCollider;
            }
        }
        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // The Android back button also closes the parent DottChangeFormFrame, whose own back
            // handling runs after this frame's.
            DottChangeFormFrame pre = (DottChangeFormFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eDottChangeForm);
            pre.CloseByAndroidBackBtn();

        }
    }
}
