/*
 * Two frames list reward items, each built from the GiftItem prefab into the DailyGift grid of the
 * GetGiftListFrame prefab. GetFourGiftsFrame rebuilds its list on each activation from the four id
 * and count pairs in LocalUserData's actAward, skipping zero ids and recording what it draws. On
 * close it hands those records to UICommonUtil.ForwardGetGiftFrame before going back.
 * GetGiftListFrame is filled by a caller through MakeGift with parallel id and count lists, and
 * its close handler invokes the optional CloseCallBack. Both reposition the grid from a
 * TimerFactory timer of 100 so it lays out the added children.
 */
using System.Collections.Generic;
using UnityEngine;

using ZensaRix.UI;
using ZensaRix.Res;
using Welvavex.Logic.UData;
using ZensaRix.Util;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Time;
using ZensaRix.Db;

namespace Welvavex.Logic.UI.Frame
{
    public class GetFourGiftsFrame : GUIFrameDefaultImpl
    {
        //---------------------------------------------------------------------
        //  礼品卡对象
        private AssetRef goRef;
        /// <summary>
        /// The DailyGift grid that gift items are parented to. The reposition timer checks it for
        /// null because the timer fires later.
        /// </summary>
        private GameObject go;
        /// <summary>
        /// Parallel lists: index i of itemId and itemNum describes the same drawn gift. Show clears
        /// both at its start.
        /// </summary>
        List<int> itemId = new List<int>();
        List<int> itemNum = new List<int>();
        //---------------------------------------------------------------------
        public GetFourGiftsFrame(int id) : base(id)
    {
    }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseGiftFrame] += OnClose;
            Show();
        }
        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseGiftFrame] -= OnClose;
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/GetGiftListFrame.prefab"));
        }

        void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();
            GameObject go = InstantiateFrame(asset.Asset);
            this.SetRoot(go);
        }

        public void Show()
        {
            itemId.Clear();
            itemNum.Clear();
            GetRoot().transform.FindChild("Closebtn").gameObject.SetActive(false);
            GetRoot().transform.FindChild("starbox/starlabel").gameObject.SetActive(false);
            goRef = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/GiftItem.prefab");
            go = GetRoot().transform.FindChild("main/GiftPanel/DailyGift").gameObject;
            // Children are destroyed from last to first, so each index stays valid while the loop
            // runs.
            for (int i = go.transform.childCount - 1; i >= 0; --i)
            {
                Object.Destroy(go.transform.GetChild(i).gameObject);
            }
            activationAward award = LocalUserData.GetInstance().actAward;
            // These are four fixed slots. For example, ids 5, 7, 0, 9 skip the third slot, so only
            // three items are drawn and recorded.
            MakeGift(award.awardID1, award.num1);
            MakeGift(award.awardID2, award.num2);
            MakeGift(award.awardID3, award.num3);
            MakeGift(award.awardID4, award.num4);
        }

        public void MakeGift(int _id, int _num)
        {
            if (_id == 0)
            {
                return;
            }

            GameObject item = Object.Instantiate(goRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
            UtilForFrame.AddParent(item, go.transform);
            MakeGiftShow(_id, _num, item);
            int timerID = 0;
            TimerFactory.GetInstance().CreateAndStart(100, () =>
            {
                if (null != go)
                {
                    go.transform.GetComponent<UIGrid>().Reposition();
                }
            }, out timerID, false, false);
        }

        /// <summary>
        /// Draws the gift cell into the item's gift child at 0.8 scale and makes dragging the item
        /// move its parent grid. It then labels the item as "x" plus the count, adds the gift name,
        /// and appends the id and count to the recorded lists.
        /// </summary>
        public void MakeGiftShow(int _id, int _num, GameObject go)
        {
            int giftId = _id;
            int giftNum = _num;

            EIDType idType = Formula_cs.GetIdType(giftId);
            GameObject cell = UICommonUtil.DrawGiftByType(idType, giftId, giftNum, go.transform.FindChild("gift").gameObject);
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            UICommonUtil.DisenableSquareCardNum(cell);
            go.transform.GetComponent<UIDragObject>().target = go.transform.parent;
            go.transform.Find("gift_num").gameObject.GetComponent<UILabel>().text = "x" + giftNum.ToString();
            go.transform.Find("gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(idType, giftId);
            itemId.Add(giftId);
            itemNum.Add(giftNum);
        }

        /// <summary>
        /// Forwarding runs before BackFrame. With nothing recorded, only BackFrame runs.
        /// </summary>
        void OnClose(GameObject go, Object obj, string command)
        {
            ForwardGetGiftFrame();
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }

        private void ForwardGetGiftFrame()
        {
            if (itemId.Count <= 0)
            {
                return;
            }
            UICommonUtil.ForwardGetGiftFrame(itemId, itemNum);
        }
    }


    public class GetGiftListFrame : GUIFrameDefaultImpl
    {
        private AssetRef goRef;
        /// <summary>
        /// Optional. It is called with idlist and numlist when the frame closes, and skipped when
        /// null.
        /// </summary>
        public CloseCal CloseCallBack;
        private string itemPath = "UI/Prefab/Layer_Background/GiftItem.prefab";
        /// <summary>
        /// True by default. MakeGift overwrites it with its propGift argument.
        /// </summary>
        private bool isPropFrame = true;
        /// <summary>
        /// MakeGift does not fill idlist or numlist. They are only handed to CloseCallBack, so a
        /// caller sets them.
        /// </summary>
        public List<int> idlist = new List<int>();
        public List<int> numlist = new List<int>();

        public GetGiftListFrame(int id)
            : base(id)
        {
        }
        
        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseGetGift] += BackFrame;
            //特殊处理一下点击界面关闭的问题
            GetRoot().transform.FindChild("main/Btn").gameObject.SetActive(false);
            GetRoot().transform.FindChild("starbox").gameObject.SetActive(false);
            
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseGetGift] -= BackFrame;
            base.OnDeactive();
        }

        public void BackFrame(GameObject btnGo, Object obj, string command)
        {
            // A prop frame closes through ReleaseAllModal; otherwise only the player level-up
            // frame is deactivated. PlayerLvUp and the callback run in both cases.
            if (isPropFrame)
            {
                GUIFrameMgrFactory.GetInstance().ReleaseAllModal();
            }
            else
            {
                GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePlayerLevelUpFrame);
            }

            UtilForFrame.PlayerLvUp();
            if (CloseCallBack != null)
            {
                CloseCallBack(idlist, numlist);
            }
        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            IResFact.Inst().LoadAssetAsync("UI/Prefab/Layer_Background/GetGiftListFrame.prefab", this, "OnLoadFinished");
        }

        public void OnLoadFinished(string name, AssetRef ass)
        {
            GameObject frameGo = this.InstantiateFrame(ass.Asset);
            this.SetRoot(frameGo);
        }

        public void MakeGift(List<int> itemList, List<int> itemNumList, bool propGift)
        {

            // Null or empty input asserts and returns before isPropFrame is changed, so the
            // previous value stays.
            if (null == itemList || 0 >= itemList.Count)
            {
                Logger.Assert(false, "error! list is null");
                return;
            }
            isPropFrame = propGift;

            goRef = IResFact.Inst().LoadAssetImmediately(itemPath);
            GetRoot().transform.FindChild("main/Btn_back").gameObject.SetActive(true);
            GameObject go = GetRoot().transform.FindChild("main/GiftPanel/DailyGift").gameObject;

            // itemNumList is indexed over the length of itemList, so it must be at least as long.
            for (int i = 0, count = itemList.Count; i < count; ++i)
            {
                GameObject item = Object.Instantiate(goRef.Asset, Vector3.zero, Quaternion.identity) as GameObject;
                UtilForFrame.AddParent(item, go.transform);
                MakeGift(itemList[i], itemNumList[i], item);
            }

            int timerID = 0;
            TimerFactory.GetInstance().CreateAndStart(100, () =>
            {
                if (null != go)
                {
                    go.transform.GetComponent<UIGrid>().Reposition();
                }
            }
            , out timerID, false, false);
        }

        public void UpdateFrameTitle(string title)
        {
            // A blank or whitespace-only title keeps the current one. Otherwise the untrimmed
            // title is shown.
            if (!string.IsNullOrEmpty(title.Trim()))
            {
                GetRoot().transform.FindChild("Window/get_gift_frame").GetComponent<UILabel>().text = title;
            }
        }

        public void MakeGift(int _id, int _num, GameObject go)
        {
            // An id of 0 leaves the item in the grid with empty labels and no drawn cell.
            if (_id == 0)
            {
                go.transform.Find("gift_num").gameObject.GetComponent<UILabel>().text = string.Empty;
                go.transform.Find("gift_name").gameObject.GetComponent<UILabel>().text = string.Empty;
                Logger.Assert(false, "error! invaild id = " + _id);
                return;
            }

            int itemId = _id;
            int itemNum = _num;

            EIDType idType = Formula_cs.GetIdType(itemId);
            GameObject cell = UICommonUtil.DrawGiftByType(idType, itemId, itemNum, go.transform.FindChild("gift").gameObject);
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            UICommonUtil.DisenableSquareCardNum(cell);
            go.transform.GetComponent<UIDragObject>().target = go.transform.parent;
            go.transform.Find("gift_num").gameObject.GetComponent<UILabel>().text = "x" + itemNum.ToString();
            go.transform.Find("gift_name").gameObject.GetComponent<UILabel>().text = UICommonUtil.GetGiftName(idType, itemId);
        }

        public delegate void CloseCal(List<int> idlist, List<int> numlist);

    }
}
