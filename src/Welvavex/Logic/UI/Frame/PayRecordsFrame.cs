/*
 * Shows the player's paid and free currency balance and a paged list of transaction records taken
 * from the platform. OnActive runs Init first, which caches the label templates and hides the
 * balance labels and page arrows. It then asks the platform for the balance and for the first
 * page, and the replies fill the labels and rebuild the grid. Paging depends on the index field:
 * each page that loads successfully advances it by one page, so Next requests it unchanged and
 * Prev steps back two pages. A failed history query only lifts the wait block.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.MLan;
using System;
using ZensaRix.Event;
using ZensaRix.Plat;
using Welvavex.Logic.Util;
using Welvavex.Logic.UData;
using System.Collections.Generic;
using ZensaRix.Db;
using ZensaRix.NetWork;
using Welvavex.Logic.Pay;

namespace Welvavex.Logic.UI.Frame
{
    public class PayRecordsFrame : ListFrameBase
    {
        /// <summary>
        /// index is the offset of the next page to request, and max is the page size. A refresh
        /// resets them to 0 and 10.
        /// </summary>
        int index = 0;
        int max = 10;
        GameObject left;
        GameObject right;
        UILabel page;
        UILabel charge_label;
        UILabel free_label;
        /// <summary>
        /// The template texts persist across activations and are set only while null, so a later
        /// Init does not capture text whose "#" has already been replaced.
        /// </summary>
        string charge_text;
        string free_text;
        public PayRecordsFrame(int id) : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePayRecordsGMJP] += OnGM;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePayRecordsRefreshJP] += OnRefresh;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += OnClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePurchaseHistoryNext] += OnNext;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePurchaseHistoryPrev] += OnPrev;
            // Init must run before both queries, because their replies write to the fields it
            // sets.
            Init();
            PlatformFactory.GetInstance().QueryBalance(RefreshGemNum, null);
            OnRefresh(null, null, string.Empty);
        }

        void Init()
        {
            GameObject root = GetRoot();
            if (null == root)
                return;
            charge_label = root.transform.Find("Hold/Hold_Buynum").gameObject.GetComponent<UILabel>();
            free_label = root.transform.Find("Hold/Hold_Givenum").gameObject.GetComponent<UILabel>();
            if (null == charge_text)
                charge_text = charge_label.text;
            if (null == free_text)
                free_text = free_label.text;

            // The balance labels stay hidden until RefreshGemNum enables them with real values.
            charge_label.enabled = false;
            free_label.enabled = false;
            left = root.transform.Find("Btn_left").gameObject;
            right = root.transform.Find("Btn_right").gameObject;
            page = root.transform.Find("Consumption/page").gameObject.GetComponent<UILabel>();
            left.SetActive(false);
            right.SetActive(false);
        }

        void RefreshGemNum(EventDataBase data)
        {
            charge_label.enabled = true;
            free_label.enabled = true;
            Event_BalanceData ebdata = (Event_BalanceData)data;
            string oldstr1 = charge_label.text;
            string oldstr2 = free_label.text;
            // "#" in the saved original label text is replaced, so every balance reply finds it.
            charge_label.text = MLangMgr.StringReplace(charge_text, "#", ebdata.charge.ToString());
            free_label.text = MLangMgr.StringReplace(free_text, "#", ebdata.free.ToString());
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePayRecordsGMJP] -= OnGM;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePayRecordsRefreshJP] -= OnRefresh;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] -= OnClose;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePurchaseHistoryNext] -= OnNext;
            GUIEventMgr.funcs[(int)GUIFrameEventID.ePurchaseHistoryPrev] -= OnPrev;
            base.OnDeactive();
           
        }

        void OnNext(GameObject go, UnityEngine.Object obj, string command)
        {
           
           // RefreshSuccess has already moved index past the page on screen, so its current value
           // is the next page's offset.
           OnRefresh(index, max);
        }
        void OnPrev(GameObject go, UnityEngine.Object obj, string command)
        {
            // This steps back two pages because index already sits one page past the shown one.
            // For example, showing page 3 leaves index at 30, and 30 - 20 = 10 requests page 2.
            // The clamp keeps the offset from going below 0.
            index -= 2 * max;
            if (index <= 0)
                index = 0;
            OnRefresh(index, max);
        }


        void OnGM(GameObject go, UnityEngine.Object obj, string command)
        {
            var data = config_info.GetDataById(1);
            UICommonUtil.OpenWebViewJS();
        }
        void OnRefresh(int _index, int _limit)
        {
            // Both the success callback and the failure callback lift this block.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eQuickCard);
            PlatformFactory.GetInstance().QueryTransactionHistory(RefreshSuccess, RefreshFaith, _index, _limit);

        }
        void OnRefresh(GameObject go, UnityEngine.Object obj, string command)
        {
            index = 0;
            max = 10;
            OnRefresh(index, max);
        }

        void RefreshSuccess(EventDataBase data)
        {
            ClearGrid();

            Event_TransactionData list = (Event_TransactionData)data;
            foreach (var blah in list.List)
            {
                AddItem("UI/Prefab/Layer_Background/Pay_ItemRecord.prefab", blah, FreshListItem);
            }
            // The right arrow is shown only when the reply says more records exist.
            if (list.data_more == false)
            {
                right.SetActive(false);
            }
            else
            {
                right.SetActive(true);
            }
            // The page number comes from index before it advances. With max 10, index 10 gives
            // page 2 and shows the left arrow, while index 0 gives page 1 and hides it.
            int page_page = index / max;
            page.text = (page_page+1).ToString();
            if (page_page < 1)
                left.SetActive(false);
            else
            {
                left.SetActive(true);
            }
            // index advances only after the page number is computed, so it ends up at the next
            // page's offset.
            index += max;

            CenterListerCamera(); //居中
            UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
        }
        void FreshListItem(GridContentUserData userData, GameObject itemGo) //刷新item数据的方法
        {

            TransactionData trData = (TransactionData)userData;

            // Type 1 marks spending. Amounts that are not negative get the sign prefix, while
            // negative amounts already carry their own "-".
            string operator1 = "+";
            if (trData.type == 1)
                operator1 = "-";

            if (trData.free < 0)
            {

                itemGo.transform.Find("fight/Givenum").gameObject.GetComponent<UILabel>().text = trData.free.ToString(); 
            }
            else
            {
                itemGo.transform.Find("fight/Givenum").gameObject.GetComponent<UILabel>().text = operator1 + trData.free.ToString();  
               
            }
            if (trData.charge < 0)
            {

                itemGo.transform.Find("fight/Buynum").gameObject.GetComponent<UILabel>().text = trData.charge.ToString(); 
            }
            else
            {

                itemGo.transform.Find("fight/Buynum").gameObject.GetComponent<UILabel>().text = operator1 + trData.charge.ToString();
                
            }

            itemGo.transform.Find("fight/Use_way").gameObject.GetComponent<UILabel>().text = trData.reason;
            itemGo.transform.Find("fight/Day_Time").gameObject.GetComponent<UILabel>().text = ChangeDataFormat(trData.date); 
        }

        string ChangeDataFormat(string date)
        {
            // A null date gives an empty string. Otherwise the date must be at least 16 characters
            // long: the year (0–3), month (5–6), day (8–9) and time (11–15) are joined as
            // year/month/day time, and the separators between them are skipped.
            string dataStr = string.Empty;
            if (null != date)
            {
                dataStr = date.Substring(0, 4);
                dataStr += "/";
                dataStr += date.Substring(5, 2);
                dataStr += "/";
                dataStr += date.Substring(8, 2);
				dataStr += " ";
				dataStr += date.Substring(11,5);
            }
            return dataStr;
        }

        void RefreshFaith(EventDataBase data)
        {
            // A failure leaves index and the grid as they were, so retrying requests the same
            // offset.
            UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
            
        }

        void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePayRecordsFrame);
        }

        public override void OnInitOnce()
        {
            // The prefab path is assigned before base.OnInitOnce is called, so it is already set
            // when the base method runs.
            framePrefabFile = "UI/Prefab/Layer_Background/Pay_Record.prefab";
            base.OnInitOnce();
        }
    }
}
