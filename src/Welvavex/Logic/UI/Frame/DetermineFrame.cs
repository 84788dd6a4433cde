/*
 * A yes/no confirmation dialog whose text and outcome callbacks are supplied by the caller through
 * SetText and the two public callback fields. The prefab loads synchronously in OnLoadAsset.
 * OnActive subscribes to the message box yes, no and close events, applies the cached text and
 * sends Event_DetemineActive. Yes and no both deactivate the frame before invoking their callback,
 * while close deactivates without calling either.
 */
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Res;
using Welvavex.Logic.Util;
using ZensaRix.Event;

namespace Welvavex.Logic.UI.Frame
{
    public class DetermineFrame : GUIFrameDefaultImpl  
    {
        /// <summary>
        /// Invoked after the frame is deactivated. They are not cleared afterwards, so a later
        /// showing reuses them unless the caller replaces them.
        /// </summary>
        public MessageBox.OnClickMsgBtnCB onDetermineFrameYesCB = null;
        public MessageBox.OnClickMsgBtnCB onDetermineFrameNoCB = null;

        /// <summary>
        /// Keeps the text given to SetText so it can be applied once the root exists, whether the
        /// text arrives before or after activation.
        /// </summary>
        string cacheString = string.Empty;

        public DetermineFrame(int id) : base(id)
        {
        }

        public override void OnActive()
        {
            base.OnActive();

            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessageBoxYes] += new GUIEventMgr.EventFunction(OnDetermineFrameYes);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessageBoxNo] += new GUIEventMgr.EventFunction(OnDetermineFrameNo);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += new GUIEventMgr.EventFunction(OnCloseFrame);

            OnShow();

            Event_DetemineActive evt_net = new Event_DetemineActive();
            IEventFactory.GetInstance().SendEvent(evt_net);
        }

        public override void OnDeactive()
        {
            base.OnDeactive();

            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessageBoxYes] -= new GUIEventMgr.EventFunction(OnDetermineFrameYes);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eMessageBoxNo] -= new GUIEventMgr.EventFunction(OnDetermineFrameNo);
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] -= new GUIEventMgr.EventFunction(OnCloseFrame);

        }

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
            AssetRef ar = IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Determine.prefab", true);

            OnLoadFinished("Determine", ar);
        }

        private void OnLoadFinished(string name, AssetRef asset)
        {
            asset.AddRef();

            GameObject go = InstantiateFrame(asset.Asset);

            SetRoot(go);
        }

        void OnCloseFrame(GameObject go, Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive(GetID(), true);
        }

        void OnDetermineFrameYes(GameObject go, Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive(GetID(), true);

            if (onDetermineFrameYesCB != null)
            {
                onDetermineFrameYesCB();
            }
        }

        void OnDetermineFrameNo(GameObject go, Object obj, string command)
        {
            GUIFrameMgrFactory.GetInstance().Deactive(GetID(), true);

            if (onDetermineFrameNoCB != null)
            {
                onDetermineFrameNoCB();
            }
        }

        /// <summary>
        /// Points both the root's button and the closebtn's button at eFrame_Back, an event this
        /// frame does not subscribe to. Returns early while the root is not yet loaded.
        /// </summary>
        public void SetBtnEventID()
        {
            GameObject go_root = GetRoot();
            if (null == go_root)
                return;

            BtnMonoHandler root_handler = go_root.GetComponent<BtnMonoHandler>();
            root_handler.eventID = GUIFrameEventID.eFrame_Back;

            BtnMonoHandler close_handler = go_root.transform.Find("closebtn").GetComponent<BtnMonoHandler>();
            close_handler.eventID = GUIFrameEventID.eFrame_Back;
        }

        public void SetText(string aStr)
        {
            cacheString = aStr;

            if (null != root)
            {
                OnShow();
            }
        }

        void OnShow()
        {
            // Without a root there is no label yet; OnActive calls this again to apply the cached
            // text.
            if (null == root)
                return;

            // An empty cached string leaves the label's existing text unchanged.
            if (!string.IsNullOrEmpty(cacheString))
            {
                UILabel label_text = root.transform.FindChild("Label_in").gameObject.GetComponent(typeof(UILabel)) as UILabel;
                if (null != label_text)
                {
                    label_text.text = cacheString;
                }
            }
        }

        public override void CloseByAndroidBackBtn()
        {
            OnDetermineFrameNo(null, null, string.Empty);
        }
        //相当于点击了否
    }
}
