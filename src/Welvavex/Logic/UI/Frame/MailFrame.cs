/*
 * Shows the player's mail list from LocalUserData and the details of the selected mail. Rows are
 * built from that list with each mail's index stamped on it. The index is the command that the row
 * and gift buttons send back, the key of mailGoDic, and the MailIndex in read and gift requests.
 * Selecting an unread mail marks it read locally, tells the server and refreshes the unread count.
 * Getting a gift waits for the server and hides the gift button on success.
 */
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
using ZensaRix.NetWork;
using SimpleJson;
using ZensaRix.Event;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// The mail page of MailCommonTabFrame (tab 1, beside the intelligence page).
    /// </summary>
    public class MailFrame : ListFrameBase, TabContentFrameBase
    {
        /// <summary>
        /// Maps a mail index to its row. Rows are added as ReFreshMails builds them, and
        /// updateMailList empties the map before rebuilding.
        /// </summary>
        public Dictionary<int, GameObject> mailGoDic = new Dictionary<int, GameObject>();
        /// <summary>
        /// Index of the selected mail, kept so that a refresh can reselect the same row.
        /// </summary>
        int page;
        protected TabWidgets tabWidget = null;

        public MailFrame(int id) : base(id)
        {
        }

        public override void OnInitOnce()
        {
            framePrefabFile = "UI/Prefab/Layer_Background/Intelligence/MailFrame.prefab";
            base.OnInitOnce();
        }

        public override void OnActive()
        {
            base.OnActive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMaillistSelect] += OnClickMailItem;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMaillgetGift] += OnGetGift;
            // EventMailRefeshUI is a plain event, unlike the button funcs above, and it is removed
            // in OnDeactive as well.
            GUIEventMgr.EventMailRefeshUI += NewMailReFreshUI;
            updateMailList();
            // The details panel and gift button start hidden until a mail is chosen.
            ClearMailContent();
            List<Mail> mails = LocalUserData.GetInstance().mails;
            if (mails.Count < 1)
                return;
            // The first mail is selected by default, which also marks it read.
            OnClickMailItem(null, null, "0");
            // The toggle is set only if ReFreshMails has already stored row 0.
            if (mailGoDic.ContainsKey(0))
            {
                UIToggle uiItemWrap = mailGoDic[0].transform.GetComponent(typeof(UIToggle)) as UIToggle;
                uiItemWrap.value = true;
            }
        }

        public override void OnDeactive()
        {
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMaillistSelect] -= OnClickMailItem;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMaillgetGift] -= OnGetGift;
            GUIEventMgr.EventMailRefeshUI -= NewMailReFreshUI;
            base.OnDeactive();
        }

        void NewMailReFreshUI()
        {
            updateMailList();
            // page still holds the index from before the rebuild, so the same position is
            // reselected even if the list has changed.
            if (mailGoDic.ContainsKey(page))
            {
                UIToggle uiItemWrap = mailGoDic[page].transform.GetComponent(typeof(UIToggle)) as UIToggle;
                uiItemWrap.value = true;
            }
            ReFresh();
        }

        void OnClickMailItem(GameObject go, UnityEngine.Object obj, string command)
        {
            // The command is the mail's index in LocalUserData.mails, set as EventMsg on each row.
            page = int.Parse(command);
            updateMailContent(page);
            Mail data = LocalUserData.GetInstance().mails[page];
            // Only the first open of a mail sends readMail and updates the count. Later opens just
            // show the mail.
            if (data.mail.isread == 0)
            {
                data.mail.isread = 1;
                UpdateNew(mailGoDic[page], false);
                MailStatusSync(page);
                UpdateCount();
            }
            // An Event_ReceiveMail is sent on every selection, whether the mail was read or not.
            Event_ReceiveMail evt = new Event_ReceiveMail();
            IEventFactory.GetInstance().SendEvent(evt);
        }

        private void OnGetGift(GameObject go, UnityEngine.Object obj, string command)
        {
            // The command is the mail index set on the gift button by EnableGetGiftBtn.
            int mailIndex = int.Parse(command);
            // Both reply branches unblock the screen.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSgetGift sendGetGift = new CTSgetGift();
            sendGetGift.MailIndex = mailIndex;
            SocketClient.ShareInstance().SendMsg(sendGetGift, (JsonObject jd) => {
                STCgetGift stcGetGift = new STCgetGift();
                stcGetGift.Parse(jd);
                UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                if (stcGetGift.code == ErrorCode.OK)
                {
                    Mail data = LocalUserData.GetInstance().mails[mailIndex];
                    UICommonUtil.ForwardGetGiftFrame(data.mail);
                    // got is set locally so that updateMailContent keeps the button hidden,
                    // whatever gets holds.
                    data.got = true;
                    EnableGetGiftBtn(false);
                }
                else
                {
                    EventSystem.Instance().DispatchEvent("nethint", stcGetGift.code);
                }
            });
        }

        public void updateMailList()
        {
            // The grid and mailGoDic are both emptied before rows are added again, so old rows do
            // not remain.
            ClearGrid();
            List<Mail> mails = LocalUserData.GetInstance().mails;
            mailGoDic.Clear();
            for (int i = 0; i < mails.Count; i++)
            {
                // The index is what readMail and getGift name the mail by.
                mails[i].index = i;
                AddItem("UI/Prefab/Layer_Background/Intelligence/Mail.prefab", mails[i], ReFreshMails, true);
            }
            UpdateCount();
            CenterListerCamera();
        }

        void ReFreshMails(GridContentUserData userData, GameObject go_mail)
        {
            Mail mailData = (Mail)userData;
            // Each row records itself here as it is built.
            mailGoDic[mailData.index] = go_mail;
            go_mail.transform.FindChild("GameObject/name").gameObject.GetComponent<UILabel>().text = mailData.mail.title;
            go_mail.transform.FindChild("GameObject/content").gameObject.GetComponent<UILabel>().text = mailData.mail.sender;
            // Unread rows show the tag and the dark underlay.
            UpdateNew(go_mail, mailData.mail.isread == 0);
            // EventMsg holds the index as text, and OnClickMailItem turns it back into a number
            // with int.Parse.
            go_mail.GetComponent<BtnMonoHandler>().EventMsg = string.Empty + mailData.index;
            go_mail.GetComponent<BtnMonoHandler>().eventID = GUIFrameEventID.eMaillistSelect;
        }

        void UpdateNew(GameObject go, bool b)
        {
            go.transform.FindChild("GameObject/Tag").gameObject.SetActive(b);
            go.transform.FindChild("GameObject/under_black").gameObject.GetComponent<UISprite>().enabled = b;
        }

        void ClearMailContent()
        {
            GetRoot().transform.Find("right/background").gameObject.SetActive(false);
            EnableGetGiftBtn(false);
        }

        /// <summary>
        /// index defaults to -1 and is written to the button only when b is true.
        /// </summary>
        void EnableGetGiftBtn(bool b, int index = -1)
        {
            root.transform.FindChild("right/GetGiftButton").gameObject.SetActive(b);
            if (b)
            {
                root.transform.FindChild("right/GetGiftButton").gameObject.GetComponent<BtnMonoHandler>().EventMsg = index.ToString();
            }
        }

        void updateMailContent(int index)
        {
            // The details panel is activated only if it is not already active.
            if (!GetRoot().transform.Find("right/background").gameObject.activeInHierarchy)
                GetRoot().transform.Find("right/background").gameObject.SetActive(true);
            Mail mailData = LocalUserData.GetInstance().mails[index];
            root.transform.FindChild("right/background/title").gameObject.GetComponent<UILabel>().text = mailData.mail.title;
            root.transform.FindChild("right/background/sender").gameObject.GetComponent<UILabel>().text = mailData.mail.sender;
            root.transform.FindChild("right/background/content").gameObject.GetComponent<UILabel>().text = mailData.mail.contents;
            // A mail with a gift not yet got, here or before (gets), offers the gift button.
            bool hasGift = mailData.mail.id1 > 0 || mailData.mail.id2 > 0 || mailData.mail.id3 > 0 || mailData.mail.id4 > 0;
            EnableGetGiftBtn(hasGift && !mailData.got && mailData.mail.gets == 0, index);
        }

        void UpdateCount()
        {
            int mail_unread_count = 0;
            foreach (Mail data in LocalUserData.GetInstance().mails)
            {
                if (data.mail.isread == 0)
                    mail_unread_count++;
            }
            // Shown as unread over total, so 2 unread out of 5 mails reads 2/5.
            root.transform.FindChild("left/num").gameObject.GetComponent<UILabel>().text = mail_unread_count.ToString() + "/" + LocalUserData.GetInstance().mails.Count.ToString();
        }

        void MailStatusSync(int index)
        {
            CTSreadMail sendReadMail = new CTSreadMail();
            sendReadMail.MailIndex = index;
            // Sent with no reply handler; the local isread is already 1 at this point.
            SocketClient.ShareInstance().SendMsg(sendReadMail);
        }

        #region TabContentFrameBase implementation
        /// <summary>
        /// The tab base frame is not stored.
        /// </summary>
        public void SetTabBaseFrame(GUIFrame frame)
        {
        }

        public void SetWidget(TabWidgets aWidget)
        {
            tabWidget = aWidget;
        }

        /// <summary>
        /// Forwards to the tab widget given through SetWidget. Until one is set, nothing happens.
        /// </summary>
        public void ReFresh()
        {
            if (tabWidget != null)
            {
                tabWidget.ReFreshSomething();
            }
        }
        #endregion
    }
}
