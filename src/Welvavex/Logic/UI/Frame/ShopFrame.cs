/*
 * Shows the shop's products for the selected tab as a scrollable grid. Activation marks the
 * current tab's banner toggle as selected, clears the grid, and adds one cell per product that
 * PaymentFactory returns for that tab. While active, the frame appends its handlers to shared
 * GUIEventMgr slots, and deactivation removes them. A category event switches the tab and rebuilds
 * the grid. Subclasses can override the data source, the cell prefab path, and the per-cell and
 * whole-frame updates.
 */
namespace Welvavex.Logic.UI.Frame
{
    using ZensaRix.Event;
    using ZensaRix.UI;
    using ZensaRix.Util;
    using Welvavex.Logic.Pay;
    using Welvavex.Logic.UData;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class ShopFrame : ListFrameBase
    {
        private UIDraggableCamera udraggablecamera;
        /// <summary>
        /// Selects both the banner button name and the product query. It starts at 0 and is not
        /// reset by Init, so reopening the shop returns to the last chosen tab.
        /// </summary>
        private int tab;

        public ShopFrame(int id):base(id)
		{
		}

        protected virtual System.Collections.ArrayList GetShopDataList()
        {
            // Copies the tab's products into a new ArrayList. UpdataUIList enumerates its items as
            // GridContentUserData, so every element must be of that type.
            return new System.Collections.ArrayList(PaymentFactory.GetInstance().GetProductsbyTab(this.tab));
        }

        protected virtual string GetItemPrefabPath()
        {
            return "UI/Prefab/Layer_Background/shopCell.prefab";
        }
	
        protected virtual void Init()
        {
            // The prefab must have a child named from the tab, e.g. tab 2 gives
            // "Banner/BannerBtn2". Otherwise FindChild yields null and activation fails here.
            this.GetRoot().transform.FindChild(string.Format("Banner/BannerBtn{0}", this.tab)).gameObject.GetComponent<UIToggle>().startsActive = true;
            // The grid is cleared once here, and UpdataUIList clears it again before refilling.
            // The frame therefore never shows cells from a previous tab.
            this.UpdateBaseUI(base.GetRoot());
            this.updataMeta(null);
            this.updataScroll();
            this.UpdataUIList();
        }

        public override void CloseByAndroidBackBtn()
        {
            base.CloseByAndroidBackBtn();
            // After the base back handling, goes home exactly as the eShop2Home event does.
            this.On2Home(null, null, string.Empty);
        }

        public void OpenShop(EventBase eb)
        {
            GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.ePayFrame, null);
        }

        public override void OnActive()
        {
            base.OnActive();
            this.Init();
            // Delegate.Combine appends to a slot other frames may share. Each Combine here is
            // matched by a Remove in OnDeactive.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShop2Home] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eShop2Home], new GUIEventMgr.EventFunction(this.On2Home));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShopBack] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eShopBack], new GUIEventMgr.EventFunction(this.OnShopBack));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShopCategory] = (GUIEventMgr.EventFunction) Delegate.Combine(GUIEventMgr.funcs[(int)GUIFrameEventID.eShopCategory], new GUIEventMgr.EventFunction(this.OnShopCategory));
            EventSystem.Instance().RegistEventListener("updataShop", new EventSystem.EventCallback(this.updataMeta));
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            // A freshly created delegate still removes the earlier one, because delegates compare
            // by target and method. Two activations without a deactivation would leave one copy
            // behind after a single Remove.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShop2Home] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eShop2Home], new GUIEventMgr.EventFunction(this.On2Home));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShopBack] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eShopBack], new GUIEventMgr.EventFunction(this.OnShopBack));
            GUIEventMgr.funcs[(int)GUIFrameEventID.eShopCategory] = (GUIEventMgr.EventFunction) Delegate.Remove(GUIEventMgr.funcs[(int)GUIFrameEventID.eShopCategory], new GUIEventMgr.EventFunction(this.OnShopCategory));
            EventSystem.Instance().UnregistEventListener("updataShop", new EventSystem.EventCallback(this.updataMeta));
        }

        public override void OnInitOnce()
        {
            // Set before calling the base so that the base initialization already sees this prefab
            // path.
            this.framePrefabFile = "UI/Prefab/Layer_Background/shop/Shop.prefab";
            base.OnInitOnce();
        }

        protected virtual void On2Home(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        private void OnShopCategory(GameObject go, UnityEngine.Object obj, string command)
        {
            // The command is the tab index as text: "3" selects tab 3. Convert.ToInt32 returns 0
            // for null and throws on non-numeric text. Choosing the current tab again does not
            // rebuild the list.
            if (this.tab != Convert.ToInt32(command))
            {
                this.tab = Convert.ToInt32(command);
                this.UpdataUIList();
            }
        }

        protected virtual void OnShopBack(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
        }

        private void ReFreshCell(GridContentUserData userData, GameObject cell)
        {
            // Attaches a UIDragCamera to the cell's "Button" child so that dragging a cell moves
            // the draggable camera.
            UIDragCamera camera = cell.transform.FindChild("Button").gameObject.AddComponent("UIDragCamera") as UIDragCamera;
            camera.draggableCamera = this.udraggablecamera;
            // Lets a subclass fill the cell before the grid lays it out. The UIGrid is expected on
            // the cell's grandparent.
            this.UpdateOneListItem(cell, userData);
            ((UIGrid) cell.transform.parent.parent.GetComponent(typeof(UIGrid))).Reposition();
        }

        public void buy(string msg)
        {
            // The message is the product id as text. It is parsed and logged, and only tab 0
            // reacts, by showing a tip box. Other tabs do nothing here.
            int num = Convert.ToInt32(msg);
            Logger.LogMsg("id  -------------->   " + num);
            if (this.tab == 0)
            {
                MessageBox.Show(Formula_cs.GetErrorStringByID(0x1120e), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
            }
        }

        private void updataMeta(EventBase eb)
        {
        }

        private void updataScroll()
        {
            base.ClearGrid();
        }

        private void UpdataUIList()
        {
            this.updataScroll();
            // Null-checked so that an override returning null leaves an empty grid instead of
            // failing.
            System.Collections.ArrayList shopDataList = this.GetShopDataList();
            if (shopDataList != null)
            {
                foreach (GridContentUserData data in shopDataList)
                {
                    // Each item gets its own cell from the prefab path, and ReFreshCell fills the
                    // cell when the grid calls back.
                    base.AddItem(this.GetItemPrefabPath(), data, new UIGridContent.RefreshContentCallback(this.ReFreshCell), true);
                }
                // Runs after all cells are added, so the camera centres on the complete list.
                this.CenterListerCamera();
            }
        }

        /// <summary>
        /// Hook for subclasses. It receives the frame root once per activation, before the list is
        /// built.
        /// </summary>
        protected virtual void UpdateBaseUI(GameObject frameRoot)
        {
        }

        /// <summary>
        /// Hook for subclasses. It is called from ReFreshCell with the cell and that cell's product
        /// data.
        /// </summary>
        protected virtual void UpdateOneListItem(GameObject cell, GridContentUserData data)
        {
        }
    }
}
