/*
 * Shows the game announcements held by GameNoticeData as a scrollable list with a content pane. On
 * activation each item gets its list position as dataIndex and a row. The first item is then shown
 * and its row's toggle set. Clicking a row raises eOnClickAnnounListItem with that index as text,
 * and OnClickListItem parses it and shows the matching item. An item with a content URL shows a
 * picture; otherwise its text is shown. OnDeactive clears UICommonUtil.hasNotice and removes the
 * event handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Util;
using ZensaRix.Res;
using ZensaRix.Event;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UI;
using Welvavex.Logic.Util;



namespace Welvavex.Logic.UI.Frame
{
    public class GameAnnounFrame : ListFrameBase
    {
        /// <summary>
        /// Read from GameNoticeData on every access; nothing is cached in this frame.
        /// </summary>
        public List<GameAnnounItemData> listData
        {
            get { return GameNoticeData.GetInstance().GetListData(); }
        }
        private UIDraggableCamera scrollRootCamera;
        public string listItemPath = "UI/Prefab/Layer_Background/ActivityReward/GameNote/ActivityGameNoteInfo_Item.prefab";
        private string contentGoPath = "right/ContentPanel/Text/text";

        /// <summary>
        /// Index of the announcement currently shown; -1 until ActiveAnnounInfo sets it to 0.
        /// </summary>
        public int curNoticeIndex = -1;

        public GameAnnounFrame(int id) : base(id)
        {
        }

        public override bool IsNeedShowBg()
        {
            return true;
        }

        public override void OnInitOnce()
        {
            framePrefabFile = "UI/Prefab/Layer_Background/ActivityReward/GameNote/ActivityGameNoteInfo.prefab";
            base.OnInitOnce();
        }

        /// <summary>
        /// command is the row's dataIndex as text, so "3" shows listData[3]. Int32.TryParse writes
        /// 0 when parsing fails, so only the literal "-1" reaches the -1 check, and text such as
        /// "abc" selects item 0. Clicking the item already shown returns without redrawing.
        /// </summary>
        private void OnClickListItem(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (string.IsNullOrEmpty(command))
            {
                Logger.Assert(false, string.Empty);
                return;
            }

            int tempId = -1; //下标
            Int32.TryParse(command, out tempId);
            if (tempId == -1)
            {
                Logger.Assert(false, "tempId false");
                return;
            }

            if (tempId == curNoticeIndex)
            {
                return;
            }

            curNoticeIndex = tempId;

            GameAnnounItemData iData = listData[curNoticeIndex];
            SetContentInfo(iData);
        }

        public virtual void BackBottom(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
        
        public override void OnActive()
        {
            base.OnActive();
            // eFormBack routes to BackBottom, which returns to the previous frame.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormBack] += BackBottom;            
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickAnnounListItem] += OnClickListItem;
            
            ActiveAnnounInfo();        
        }

        /// <summary>
        /// Deactivates this frame through the manager by its own id and always returns true.
        /// </summary>
        private bool CloseAnnounceFrame()
        {
            GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eGameAnnounceFrame, true);
            return true;
        }

        public override void OnDeactive()
        {
            // The notice flag is cleared whenever the frame closes, however it was closed.
            UICommonUtil.hasNotice = false;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormBack] -= BackBottom;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickAnnounListItem] -= OnClickListItem;
            base.OnDeactive();
        }

        /// <summary>
        /// dataIndex is written before AddItem so FreshGameNoteListItem can put it into each row's
        /// EventMsg. The first item is then shown, which throws ArgumentOutOfRangeException if the
        /// list is empty. It returns false only when there is no root.
        /// </summary>
        private bool ActiveAnnounInfo()
        {
            if (null == GetRoot())
            {
                return false;
            }

            //生成listItem
            for (int index = 0, maxI = listData.Count; index < maxI; index ++)
            {
                listData[index].dataIndex = index;
                AddItem(listItemPath, listData[index], FreshGameNoteListItem);
            }
            CenterListerCamera();

            List<GameAnnounItemData> tempList = listData;
            GameAnnounItemData iData = tempList[0];
            curNoticeIndex = 0;
            string timeStr = iData.GetServerTime();
            long time = 1;
            long.TryParse(timeStr, out time);
            SetContentInfo(iData);
            return true;
        }

        private void SetContentInfo(GameAnnounItemData iData)
        {
            GameObject root = GetRoot();
            string content = iData.GetContent();
            string contentUrl = iData.GetContentUrl();
            // noPictureUrl is true when there is no picture URL, and then the text
            // panel is shown.
            bool noPictureUrl = string.IsNullOrEmpty(contentUrl);

            root.transform.FindChild("right/ContentPanel").gameObject.SetActive(noPictureUrl);
            root.transform.FindChild("right/picture").gameObject.SetActive(!noPictureUrl);
            if (!noPictureUrl)
            {
                UITextureWrap noticeText = root.transform.FindChild("right/picture").GetComponent(typeof(UITextureWrap)) as UITextureWrap;
                if(noticeText != null)
                {
                    noticeText.isAsyncLoad = false;
                    noticeText.textureFileName = contentUrl;
                }
            }
            else
            {
                UILabel noticeText = UtilForFrame.GetComponentX(root, contentGoPath, typeof(UILabel)) as UILabel;
                noticeText.text = content;
            }            
        }

        /// <summary>
        /// Makes a row raise eOnClickAnnounListItem with its dataIndex and fills its title text and
        /// title texture. It turns on the toggle of row 0 to match the item ActiveAnnounInfo shows
        /// first, then repositions the grid two levels up.
        /// </summary>
        public void FreshGameNoteListItem(GridContentUserData userData, GameObject itemGo)
        {
            GameAnnounItemData iData = userData as GameAnnounItemData;

            BtnMonoHandler itemMono = itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
            itemMono.eventID = GUIFrameEventID.eOnClickAnnounListItem;
            itemMono.EventMsg = iData.dataIndex.ToString();

            UILabel itemTitle = itemGo.GetComponentInChildren(typeof(UILabel)) as UILabel;
            itemTitle.text = iData.GetTitle();


            UITextureWrap itemTitleTexture = itemGo.GetComponentInChildren(typeof(UITextureWrap)) as UITextureWrap;
            itemTitleTexture.isAsyncLoad = false;
            itemTitleTexture.textureFileName = iData.GetTitleUrl();
            

            

            UIDragCamera itemCheckBox = itemGo.GetComponent(typeof(UIDragCamera)) as UIDragCamera;
            Logger.Assert(null != itemCheckBox, GetType().ToString() + " item_drag is null!!!");
            // Lets dragging on an item scroll the list camera; UIGridContent has taken it off the row.
            if (null != itemCheckBox) itemCheckBox.draggableCamera = scrollRootCamera;
            UIToggle itemCheckBox2 = itemGo.GetComponent(typeof(UIToggle)) as UIToggle;
            Logger.Assert(null != itemCheckBox2, GetType().ToString() + " checkBox is null!!!");
            if (iData.dataIndex == 0)
            {
                itemCheckBox2.value = true;
            }
            ((itemGo.transform.parent.parent.GetComponent(typeof(UIGrid))) as UIGrid).Reposition();
            //解决倒着从滑着进入时贴图splite不显示问题
            itemGo.transform.FindChild("item/bk").GetComponent<UITextureWrap>().StartCoroutine(ResetPostion(itemGo.transform.FindChild("item/bk")));
        }

        /// <summary>
        /// Waits 0.3 seconds, then puts the bk transform back at its local origin; a transform that
        /// was destroyed meanwhile compares equal to null and is skipped.
        /// </summary>
        private System.Collections.IEnumerator ResetPostion(Transform tTexture)
        {
            yield return new WaitForSeconds(0.3f);
            if (tTexture != null)
            {
                tTexture.localPosition = Vector3.zero;
            }  
        }
    }
}
