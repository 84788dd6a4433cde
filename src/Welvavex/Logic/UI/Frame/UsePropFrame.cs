/*
 * Lets the player choose how many of one item to sell and sends the sale. The public useData
 * describes the item and is read by OnActive, so callers fill it before activation. curItemNum is
 * reset to 1 on each activation; it is changed by the step and bound handlers and shown against
 * useData.num together with its total price. BatchUseSell registers for the equipment-change event
 * before calling the EquipmentHandler sell method for the item's type, and Sellful closes the
 * frame once that event reports gold.
 */
using UnityEngine;

using ZensaRix.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.Role.CoDef;
using ZensaRix.MLan;
using Welvavex.Logic.NetWork;
using ZensaRix.Event;
using ZensaRix.Res;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// 道具使用界面
    /// </summary>
    public class UsePropFrame : ZensaRix.UI.GUIFrameDefaultImpl
    {
        //数据
        public UseAndSellData useData = new UseAndSellData();
        /// <summary>
        /// The count to sell. BatchUsePlusAndMinus keeps it between 1 and useData.num, while
        /// BatchUseMinAndMax sets it directly.
        /// </summary>
        int curItemNum = 1;

        public UsePropFrame(int id)
            : base(id)
        {
        }


        public override void OnActive()
        {
            base.OnActive();
            curItemNum = 1;

            GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUseSell] += BatchUseSell;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUseMinAndMax] += BatchUseMinAndMax;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUsePlusAndMinus] += BatchUsePlusAndMinus;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePropConl] += BackFrame;

            RefLableNum();
            RefpropFrame();

        }

        public override void OnDeactive()
        {                        
            base.OnDeactive();            

            GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUseSell] -= BatchUseSell;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUseMinAndMax] -= BatchUseMinAndMax;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eBatchUsePlusAndMinus] -= BatchUsePlusAndMinus;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePropConl] -= BackFrame;
        }

        /// <summary>
        /// 返回主界面
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        public void BackFrame(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePropFrame, true);
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/SellProp.prefab"));
        }

        /// <summary>
        /// 公用按钮数量变更的事件
        /// </summary>
        /// <param name="btnGo"></param>
        /// <param name="obj"></param>
        /// <param name="command"></param>
        public void BatchUsePlusAndMinus(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // The step is applied only when the count is already in range, and the result is then
            // clamped. With num 5, a count of 5 plus 1 becomes 6 and is cut back to 5; a count of
            // 1 minus 1 becomes 0 and is raised to 1. The lower clamp runs last, so a num of 0
            // still leaves a count of 1.
            if (curItemNum <= useData.num && 0 < curItemNum)
            {
                curItemNum += int.Parse(command);
            }

            if (curItemNum > useData.num)
            {
                curItemNum = useData.num;
            }

            if (1 > curItemNum)
            {
                curItemNum = 1;
            }

            RefLableNum();            
        }
        public void BatchUseMinAndMax(GameObject btnGo, UnityEngine.Object obj, string command)
        {            
            // The command is taken as the new count without clamping, and int.Parse throws if it
            // is not an integer.
            curItemNum = int.Parse(command);
            RefLableNum();
        }

        public void BatchUseSell(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // Sellful is registered before any sell request goes out.
            IEventFactory.GetInstance().RegisterEvent(Event_EquipDataChanged.EVENT_ID, new Void_EventDataBase(Sellful));            
#region 快捷使用
            // eProp and eFrag have their own sell calls; every other type is sold as material.
            if (useData.type == SellType.eProp)
            {               
                EquipmentHandler.PropSell(useData,curItemNum);                
            }
            else if (useData.type == SellType.eFrag)
            {              
                EquipmentHandler.FragSell(useData,curItemNum);
            }
            else
            {
                EquipmentHandler.MaterialSell(useData, curItemNum);
            }
#endregion
        }

        /// <summary>
        /// 注销事件
        /// </summary>
        /// <param name="data"></param>
        public void Sellful(EventDataBase data)
        {            
            Event_EquipDataChanged sData = (Event_EquipDataChanged)data;              
            // Only a change that reports gold above 0 closes this frame and steps the frame
            // manager back. Sellful unregisters itself in either case.
            if (0 < sData.gold)
            {
                BackFrame(null, null, string.Empty);
                GUIFrameMgrFactory.GetInstance().BackFrame();
            }
             
            IEventFactory.GetInstance().UnregisterEvent(Event_EquipDataChanged.EVENT_ID, new Void_EventDataBase(Sellful));
        }

        /// <summary>
        /// 显示数量
        /// </summary>
        public void RefLableNum()
        {
            GetRoot().transform.FindChild("Up/EquipDesc").GetComponent<UILabel>().text = (this.curItemNum).ToString() + " / " + useData.num.ToString();
            // The price line is updated only when a per-item price is set, e.g. sellNum 20 with a
            // count of 3 shows 60. Otherwise the label keeps its earlier text.
            if (0 < useData.sellNum)
            {
                int sellPrice = useData.sellNum;
                GetRoot().transform.FindChild("Up/EquipMon").GetComponent<UILabel>().text = (sellPrice * this.curItemNum).ToString();
            }
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public void RefpropFrame()
        {
            RefLableNum();
            GetRoot().transform.FindChild("Price").gameObject.SetActive(true);

            GetRoot().transform.FindChild("Up/Equip_Icon/Icon").GetComponent<UISprite>().spriteName = useData.icon;
            GetRoot().transform.FindChild("Up/Equip_Icon/under").GetComponent<BgUISpriteHelper>().SetQuality((EQuality)useData.quality);
            GetRoot().transform.FindChild("Up/Equip_Icon/around").GetComponent<BgUISpriteHelper>().SetQuality((EQuality)useData.quality);
            GetRoot().transform.FindChild("Up/ItemName").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(useData.name);

            // These EventMsg strings are set for the four buttons: minus and plus get -1 and 1,
            // while minus10 and plus10 get 1 and useData.num.
            GetRoot().transform.FindChild("Down/ControlBtn/FromList/minus").GetComponent<BtnMonoHandler>().EventMsg = "-1";
            GetRoot().transform.FindChild("Down/ControlBtn/FromList/plus").GetComponent<BtnMonoHandler>().EventMsg = "1";
            GetRoot().transform.FindChild("Down/ControlBtn/FromList/minus10").GetComponent<BtnMonoHandler>().EventMsg = "1";
            GetRoot().transform.FindChild("Down/ControlBtn/FromList/plus10").GetComponent<BtnMonoHandler>().EventMsg = useData.num.ToString();
        }

        public void OnLoadFinished(string name, AssetRef ass)
        {
            // The prefab is instantiated directly at the origin with no rotation and becomes the
            // root; no asset reference is added here.
            GameObject go = Object.Instantiate(ass.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            SetRoot(go);
        }

        public override void CloseByAndroidBackBtn()
        {
            this.BackFrame(null, null, string.Empty);
        }
    }   
}
