/*
 * Lets the player pick a birth year, month and day from scrolling number lists, then submits the
 * date to the platform's age registration. Each picker click first closes all three columns, then
 * fills one grid with NumberData items whose labels and button messages carry the number. Choosing
 * an item writes that number into the matching label and closes the pickers. Confirming reads the
 * three labels, pads month and day to two digits, blocks the screen and starts a chain of platform
 * calls: register age, verify age, query products, query order. Each callback at the end of that
 * chain calls CB to unblock the screen, and two of them also open a follow-up frame.
 */
using ZensaRix.Plat;
using UnityEngine;
using System;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Carries one picker value, a year, month or day number, from the ReFresh methods to
    /// ReFreshItem.
    /// </summary>
    public class NumberData : GridContentUserData
    {
        public int n;
    }

    public class BirthdayJPFrame : ListFrameBase
    {
        /// <summary>
        /// Item prefabs for the three picker columns; each ReFresh method passes one of these to
        /// AddItem for every number it lists.
        /// </summary>
        private const string YEAR = "UI/Prefab/Layer_Background/mail/theme_Year.prefab";
        private const string MONTH = "UI/Prefab/Layer_Background/mail/theme_Month.prefab";
        private const string DAY = "UI/Prefab/Layer_Background/mail/theme_Day.prefab";

        private const string YEAR_SCROLL = "Year/ScrollView";
        private const string MONTH_SCROLL = "Month/ScrollView";
        private const string DAY_SCROLL = "Day/ScrollView";


        /// <summary>
        /// Component on the frame root that holds the three picker columns and the s_y, s_m and s_d
        /// behaviours; it is fetched in OnActive and read by every picker method.
        /// </summary>
        BirthdayFrameResMonoHandler reshandler;
        public BirthdayJPFrame(int id) : base(id) { }

        public override void OnInitOnce()
        {
            base.framePrefabFile = "UI/Prefab/Layer_Background/MessageBox_AgeDay.prefab";
            base.OnInitOnce();
        }


        public override void OnActive()
        {
            base.OnActive();
            // Each handler added here is removed under the same id in OnDeactive; without that
            // removal a second activation would subscribe it again and every click would run it
            // twice.
            ZensaRix.UI.GUIEventMgr.funcs[88] += OnClose;
            ZensaRix.UI.GUIEventMgr.funcs[1316] += OnBirthdayOK;//确定

            ZensaRix.UI.GUIEventMgr.funcs[1329] += OnClickData;//点击

            ZensaRix.UI.GUIEventMgr.funcs[1330] += OnClickDataYearItem;//选择年
            ZensaRix.UI.GUIEventMgr.funcs[1331] += OnClickDataMonthItem;//选择月
            ZensaRix.UI.GUIEventMgr.funcs[1332] += OnClickDataDayItem;//选择日

            // Must be fetched before the OnClickData call below, because ClearScroll reads
            // reshandler.
            reshandler = GetRoot().gameObject.GetComponent<BirthdayFrameResMonoHandler>();

            // Opens the year picker first whenever the frame is shown.
            OnClickData(null, null, "Y");
        }

        public override void OnDeactive()
        {
            ZensaRix.UI.GUIEventMgr.funcs[88] -= OnClose;
            ZensaRix.UI.GUIEventMgr.funcs[1316] -= OnBirthdayOK;
            ZensaRix.UI.GUIEventMgr.funcs[1329] -= OnClickData;

            ZensaRix.UI.GUIEventMgr.funcs[1330] -= OnClickDataYearItem;//选择年
            ZensaRix.UI.GUIEventMgr.funcs[1331] -= OnClickDataMonthItem;//选择月
            ZensaRix.UI.GUIEventMgr.funcs[1332] -= OnClickDataDayItem;//选择日

            base.OnDeactive();

        }

        /// <summary>
        /// Dispatches a picker click: ClearScroll always hides all three columns and re-enables the
        /// buttons, then "Y", "M" or "D" opens one column; any other command leaves them all
        /// closed.
        /// </summary>
        private void OnClickData(GameObject go, UnityEngine.Object obj, string command)
        {
            ClearScroll();
            if (command.Equals("Y"))
            {
                ReFreshYear();
            }
            else if (command.Equals("M"))
            {
                ReFreshMonth();
            }
            else if (command.Equals("D"))
            {
                ReFreshDay();
            }
        }

        /// <summary>
        /// Shows the given column and points the inherited scrollView and gridGo fields at its
        /// scroll view and that view's Grid child; each ReFresh method calls this before ClearGrid
        /// and AddItem.
        /// </summary>
        private void SetSV(GameObject root)
        {
            root.SetActive(true);
            scrollView = root.GetComponent<UIScrollView>();
            gridGo = scrollView.transform.FindChild("Grid").GetComponent<UIGrid>();
        }

        private void ReFreshYear()
        {
            SetSV(reshandler.Year);
            reshandler.s_y.enabled = true;
            // Disables the OK and close buttons while a picker is open; ClearScroll turns them
            // back on.
            ControlBtn(false);
            ClearGrid();
            // Lists the years 1995 through 2015 inclusive, which is 21 items.
            for (int i = 1995;i<=2015;i++)
            {
                NumberData numdata = new NumberData();
                numdata.n = i;
                base.AddItem(YEAR, numdata, ReFreshItem);
            }
            CenterListerCamera();
        }

        private void ReFreshMonth()
        {
            SetSV(reshandler.Month);
            reshandler.s_m.enabled = true;
            ControlBtn(false);
            ClearGrid();
            for (int i = 1; i <= 12; i++)
            {
                NumberData numdata = new NumberData();
                numdata.n = i;
                base.AddItem(MONTH, numdata, ReFreshItem);
            }
            CenterListerCamera();
        }

        /// <summary>
        /// Builds the day list from whatever the year and month labels currently show, so the day
        /// count follows earlier picks; for example, year 1996 and month 2 give 29 items, while a
        /// month that fails to parse makes GetDays return 0 and leaves the list empty.
        /// </summary>
        private void ReFreshDay()
        {
            SetSV(reshandler.Day);
            reshandler.s_d.enabled = true;
            ControlBtn(false);

            string year = GetRoot().transform.Find("Year/Year").gameObject.GetComponent<UILabel>().text;
            string month = GetRoot().transform.Find("Month/Month").gameObject.GetComponent<UILabel>().text;

            int iyear = 0;
            int imonth = 0;

            int.TryParse(year, out iyear);
            int.TryParse(month, out imonth);

            int maxday = GetDays(iyear,imonth);

            ClearGrid();
            for (int i = 1; i <= maxday; i++)
            {
                NumberData numdata = new NumberData();
                numdata.n = i;
                base.AddItem(DAY, numdata, ReFreshItem);
            }
            CenterListerCamera();
        }

        /// <summary>
        /// Runs after a month pick and rewrites the Day label with the last day of the new month,
        /// so the shown day never exceeds that month's length; for example, month 4 sets it to 30.
        /// </summary>
        private void ReFreshDayByMonth()
        {
            string year = GetRoot().transform.Find("Year/Year").gameObject.GetComponent<UILabel>().text;
            string month = GetRoot().transform.Find("Month/Month").gameObject.GetComponent<UILabel>().text;


            int iyear = 0;
            int imonth = 0;

            int.TryParse(year, out iyear);
            int.TryParse(month, out imonth);

            int maxday = GetDays(iyear,imonth);
            GetRoot().transform.Find("Day/Day").gameObject.GetComponent<UILabel>().text = maxday.ToString();
        }

        /// <summary>
        /// Returns the number of days in a month using the Gregorian leap rule: divisible by 4 but
        /// not by 100, or divisible by 400. For 2000, 2000%400 is 0, so February gives 28+1 = 29;
        /// for 1999 it gives 28. Months outside 1 to 12 return 0. A year of 0, which a failed parse
        /// leaves behind, counts as a leap year.
        /// </summary>
        private int GetDays(int year,int month)
        {
            int isv=0;
            if( year%4==0 && year%100!=0 || year%400==0 )
            {   
                isv = 1;
            }

            switch (month)
            {
                case 1:
                case 3:
                case 5:
                case 7:
                case 8:
                case 10:
                case 12:
                    return 31;
                case 4:
                case 6:
                case 9:
                case 11:
                    return 30;
                case 2:
                    return 28+isv;
            }
            return 0;
        }

        /// <summary>
        /// Closes every picker column and turns off s_y, s_m and s_d, then re-enables the OK and
        /// close buttons; it runs at the start of every click, so at most one column is open at a
        /// time.
        /// </summary>
        private void ClearScroll()
        {
            reshandler.Year.SetActive(false);   
            reshandler.Month.SetActive(false);   
            reshandler.Day.SetActive(false);

            reshandler.s_d.enabled = false;
            reshandler.s_m.enabled = false;
            reshandler.s_y.enabled = false;

            ControlBtn(true);
        }

        /// <summary>
        /// Toggles the colliders rather than the buttons, so the buttons stay visible but stop
        /// receiving clicks.
        /// </summary>
        private void ControlBtn(bool b)
        {
            GetRoot().transform.Find("Guardian/OKbtn").gameObject.GetComponent<BoxCollider>().enabled = b;
            GetRoot().transform.Find("closeBtn").gameObject.GetComponent<BoxCollider>().enabled = b;
        }

        /// <summary>
        /// Fills one picker item: the number becomes both the button's EventMsg and the text of its
        /// day label.
        /// </summary>
        private void ReFreshItem(GridContentUserData userData, GameObject card)
        {
            NumberData data = (NumberData)userData;
            BtnMonoHandler btnMono = card.GetComponent<BtnMonoHandler>();
            btnMono.EventMsg = data.n.ToString();
            card.transform.Find("day").gameObject.GetComponent<UILabel>().text = data.n.ToString();
        }

        /// <summary>
        /// The year, month and day item handlers close the pickers and copy the clicked item's
        /// command string into the matching label; only a month pick also resets the day.
        /// </summary>
        private void OnClickDataYearItem(GameObject go, UnityEngine.Object obj, string command)
        {
            ClearScroll();
            GetRoot().transform.Find("Year/Year").gameObject.GetComponent<UILabel>().text = command;
        }
        private void OnClickDataMonthItem(GameObject go, UnityEngine.Object obj, string command)
        {
            ClearScroll();
            GetRoot().transform.Find("Month/Month").gameObject.GetComponent<UILabel>().text = command;
            ReFreshDayByMonth();
        }
        private void OnClickDataDayItem(GameObject go, UnityEngine.Object obj, string command)
        {
            ClearScroll();
            GetRoot().transform.Find("Day/Day").gameObject.GetComponent<UILabel>().text = command;
        }
        /// <summary>
        /// Shared end point of the confirm chain; it lifts the eDelayCard wait block raised in
        /// OnBirthdayOK. It ignores its argument, so callers pass null.
        /// </summary>
        private void CB(ZensaRix.Event.EventDataBase data)
        {
            UIUtil.BlockScreenForWaiting(false, Logic.Util.EEvent_WaitingBlockState.eDelayCard);
        }

        private void OnBirthdayOK(GameObject go, UnityEngine.Object obj, string command)
        {
            string year = GetRoot().transform.Find("Year/Year").gameObject.GetComponent<UILabel>().text;
            string month = GetRoot().transform.Find("Month/Month").gameObject.GetComponent<UILabel>().text;
            string day = GetRoot().transform.Find("Day/Day").gameObject.GetComponent<UILabel>().text;
            AddZero(ref month);
            AddZero(ref day);
            // Produces year-MM-DD; for example, year 1996, month 3 and day 7 become 1996-03-07.
            string birthday = year.ToString()+"-"+month.ToString()+"-"+day.ToString();
            // The screen stays blocked until CB runs at the end of the platform chain.
            UIUtil.BlockScreenForWaiting(true, Logic.Util.EEvent_WaitingBlockState.eDelayCard);
            ZensaRix.Plat.PlatformFactory.GetInstance().RegisterAge(true, birthday, RegisterAgeSuccess, RegisterAgeFaith);
        }

        /// <summary>
        /// Prefixes a single zero when the text parses to a value below 10, so "3" becomes "03" and
        /// "12" stays as it is. Text that fails to parse leaves n at 0, so it is prefixed as well.
        /// </summary>
        private void AddZero(ref string s)
        {
            int n = 0;
            int.TryParse(s, out n);
            if (n<10)
            {
                s = "0"+s;
            }
        }

        /// <summary>
        /// Registration succeeded: closes this frame and asks the platform to verify the age, with
        /// CB as the failure path.
        /// </summary>
        private void RegisterAgeSuccess(ZensaRix.Event.EventDataBase data)
        {
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Deactive((int)ZensaRix.UI.GUIFrameID.eBirthdayJPFrame, true);
            ZensaRix.Plat.PlatformFactory.GetInstance().VerifyAge(VerifyAgeSuccess, CB);
        }

        /// <summary>
        /// Registration failed: shows a localized tips message and unblocks the screen; the frame
        /// stays open, so the date can be changed.
        /// </summary>
        private void RegisterAgeFaith(ZensaRix.Event.EventDataBase data)
        {
            MessageBox.Show(ZensaRix.MLan.MLangMgr.Inst().GetText(910723), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
            CB(null);
        }

        /// <summary>
        /// Copies the age group, birthday and limit from the verify result into PaymentData, then
        /// queries the product list.
        /// </summary>
        private void VerifyAgeSuccess(ZensaRix.Event.EventDataBase data)
        {
            Logic.Util.Event_AgeData pData = (Logic.Util.Event_AgeData)data;
            PaymentData.GetInstance().Age_group = pData.age_group;
            PaymentData.GetInstance().Birthday = pData.birthday;
            PaymentData.GetInstance().Limit = pData.limit;
            ZensaRix.Plat.PlatformFactory.GetInstance().QueryProductList(QueryProductListSuccess, CB);
        }

        /// <summary>
        /// Queries the order for the product id held in PaymentData, handing QueryOrder three
        /// callbacks: CB, MinorLimitCB and MinorCB.
        /// </summary>
        private void QueryProductListSuccess(ZensaRix.Event.EventDataBase data)
        {
            string product_id = PaymentData.GetInstance().Product_id;
            ZensaRix.Plat.PlatformFactory.GetInstance().QueryOrder(product_id, CB, MinorLimitCB, MinorCB);
        }

        /// <summary>
        /// Unblocks the screen, closes this frame and opens BuyLimitJPFrame; ui_type 0 is set
        /// before Active is called.
        /// </summary>
        private void MinorLimitCB(ZensaRix.Event.EventDataBase data)
        {
            CB(null);
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Deactive((int)ZensaRix.UI.GUIFrameID.eBirthdayJPFrame, true);
            BuyLimitJPFrame frame = (BuyLimitJPFrame)ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eBuyLimitJPFrame);
            frame.ui_type = 0;
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Active((int)ZensaRix.UI.GUIFrameID.eBuyLimitJPFrame);
        }

        /// <summary>
        /// Unblocks the screen, stores the order data from the event in PaymentData, closes this
        /// frame and opens AgeJPFrame with ui_type 1.
        /// </summary>
        private void MinorCB(ZensaRix.Event.EventDataBase data)
        {
            CB(null);
            Logic.Util.Event_OrderData pData = (Logic.Util.Event_OrderData)data;
            PaymentData.GetInstance().Order = pData.order_data;
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Deactive((int)ZensaRix.UI.GUIFrameID.eBirthdayJPFrame, true);
            AgeJPFrame frame = (AgeJPFrame)ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eAgeJPFrame);
            frame.ui_type = 1;
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Active((int)ZensaRix.UI.GUIFrameID.eAgeJPFrame);
        }

        private void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().Deactive((int)ZensaRix.UI.GUIFrameID.eBirthdayJPFrame, true);
        }


        public override void OnRelease()
        {
            base.OnRelease();
        }
    }
}
