/*
 * A popup frame that loads the BackpackFull prefab asynchronously and uses it as its root once
 * OnLoadFinished runs. On activation it adds three button handlers to the shared GUIEventMgr table
 * and writes a localized message naming the bag for packType. Deactivation removes those handlers.
 * Every button closes the popup: buy first asks EquipTools to expand the pack, and sell first
 * configures and opens the equipment list frame.
 */
using System;
using ZensaRix.UI;
using ZensaRix.Event;
using UnityEngine;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using SimpleJson;
using Welvavex.Logic.Util;
using ZensaRix.Db;
using ZensaRix.NetWork;
using ZensaRix.Res;
using ZensaRix.Time;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
    public class EquipPop : GUIFrameDefaultImpl
    {
        /// <summary>
        /// The pack tab drives the label's bag name, the expansion request and the list frame's tab
        /// index. It defaults to the equipment tab.
        /// </summary>
        public EPackType packType = EPackType.eEquipmentTabIndex;
        public EquipPop(int id):base(id)
        {

        }
        public override void OnActive()
        {
            base.OnActive();
            // OnDeactive removes the same three method groups. Each activation needs exactly one
            // matching deactivation, otherwise a handler stays subscribed twice and runs twice per
            // click.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipPopSell] += EquipPopSell;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipPopClose] += EquipPopClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipPopBuy] += EquipPopBuy;
            OnShowPop();
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipPopSell] -= EquipPopSell;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipPopClose] -= EquipPopClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipPopBuy] -= EquipPopBuy;
        }
        public void EquipPopClose(GameObject go,UnityEngine.Object obj,string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eEquipPop,true,null);
        }
        public void EquipPopBuy(GameObject go, UnityEngine.Object obj, string command)
        {
            EquipTools.GetInstance().OnEquipPackageExpand(this.packType,null);
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eEquipPop,true,null);
        }
        public void EquipPopSell(GameObject go, UnityEngine.Object obj, string command)
        {

            // The result of the `as` cast is used directly, so this path relies on the list frame
            // being registered as an EquipListFrame.
            EquipListFrame equipListFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eEquipListFrame) as EquipListFrame;
            // These fields are set before ForwardFrame so the list opens in show-only mode, with
            // no position filter (-1), no tab object, and a tab index taken from packType.
            equipListFrame.mListState = EEquipListState.eOnlyForShow;
            equipListFrame.mPosFilter = -1;
            equipListFrame.mEquipTab = null;
            equipListFrame.treaTab = (int)this.packType;
            GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eEquipListFrame, true, null);

            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eEquipPop, true, null);
        }
        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            // The completion callback is found by the string "OnLoadFinished", so renaming that
            // method silently breaks the root assignment.
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/BackpackFull.prefab", this, "OnLoadFinished", true, ELoadAsyncChannel.ASAP);
        }

        public void OnShowPop()
        {
            // Needs the root from OnLoadFinished and a child "Label_in" with a UILabel, because
            // OnActive calls this directly.
            var tmp = GetRoot().transform.FindChild("Label_in").GetComponent<UILabel>();
            // Fetches the localized template by id and fills it with the localized bag name from
            // the equipment info for packType.
            tmp.text = MLangMgr.Inst().GetTextById(70195, MLangMgr.Inst().GetText(Formula_cs.GetEquipInfo((int)packType).bag_name));
        }
        public void OnLoadFinished(string name, AssetRef ass)
        {
            SetRoot(GameObject.Instantiate(ass.Asset, Vector3.zero, Quaternion.identity) as GameObject);
        }

    }

}
