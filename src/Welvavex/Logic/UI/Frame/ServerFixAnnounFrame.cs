/*
 * Shows a modal maintenance notice whose text is GateServerConnector's serverMsg. The title
 * depends on whether the network is reachable and a message exists. The OK button's event id comes
 * from ServerFixAnnounFrameData, and the click arrives in OnClickOk, which calls the
 * caller-supplied onOkBtnClick. mData has to be assigned before activation for the content and
 * button to be filled.
 */
using System;
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Event;
using ZensaRix.Util;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Supplies the notice text and the event id that the OK button raises.
    /// </summary>
    public class ServerFixAnnounFrameData
    {

        public string GetAnnounContent()
        {
            return GateServerConnector.GetInstance().serverMsg;
        }

        public GUIFrameEventID GetFixPathType()
        {
            // This id matches the one ServerFixAnnounFrame subscribes to in OnActive, so the OK
            // button reaches OnClickOk.
            return GUIFrameEventID.eOnClickSystemFixAnnounOk;
        }
    }

    public class ServerFixAnnounFrame : CommonFrame
    {
        /// <summary>
        /// Set by whoever opens the frame; if it is null, OK does nothing here.
        /// </summary>
        public Void_Void onOkBtnClick;

        public ServerFixAnnounFrameData mData
        {
            get { return data; }
            set { data = value; }
        }
        private ServerFixAnnounFrameData data;

        private string contentGoPath = "main/textRoot/text";
        private string okBtnGoPath = "btn";

        public ServerFixAnnounFrame(int id) : base(id)
        {
            prefabPath = "UI/Prefab/Layer_Background/SystemInfo.prefab";
        }

        void OnClickOk(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (onOkBtnClick != null)
            {
                onOkBtnClick();
            }
        }

        public override void OnActive()
        {
            base.OnActive();
            // Subscribed before ShowAnnounInfo assigns the button's event id, and removed again in
            // OnDeactive.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickSystemFixAnnounOk] += OnClickOk;
            ShowAnnounInfo();
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            GUIEventMgr.funcs[(int)GUIFrameEventID.eOnClickSystemFixAnnounOk] -= OnClickOk;
        }

        protected override void OnLoadFinished(string name, ZensaRix.Res.AssetRef asset)
        {
            base.OnLoadFinished(name, asset);
        }

        public override void OnRelease()
        {
            base.OnRelease();
        }

        /// <summary>
        /// The title uses text 910930 only when the network is reachable and serverMsg is
        /// non-empty; both other cases show the ANNOUNCE string. The button label is set to the OK
        /// string. The content and the button's event id are filled only when mData is set.
        /// </summary>
        private void ShowAnnounInfo()
        {
            if (null == GetRoot())
            {
                return;
            }

            GameObject root = GetRoot();
            UILabel title = UtilForFrame.GetComponentX(root, "title", typeof(UILabel)) as UILabel;
            if (null != title)
            {
                if (GateServerConnector.GetInstance().NetReachable() && !string.IsNullOrEmpty(GateServerConnector.GetInstance().serverMsg))
                {
                    title.text = MLangMgr.Inst().GetText(910930);
                }
                else if (!GateServerConnector.GetInstance().NetReachable() && !string.IsNullOrEmpty(GateServerConnector.GetInstance().serverMsg))
                {
                    title.text = MLangMgr.Inst().GetInterErrStr(InterErrStrId.ANNOUNCE);
                }
                else
                {
                    title.text = MLangMgr.Inst().GetInterErrStr(InterErrStrId.ANNOUNCE);
                }
            }

            UILabel btnTxt = UtilForFrame.GetComponentX(root, "btn/text", typeof(UILabel)) as UILabel;
            if (null != btnTxt)
            {
                btnTxt.text = MLangMgr.Inst().GetInterErrStr(InterErrStrId.MESSAGE_BOX_OK);
            }

            UILabel content = UtilForFrame.GetComponentX(root, contentGoPath, typeof(UILabel)) as UILabel;
            if (null != mData)
            {
                content.text = mData.GetAnnounContent();
                BtnMonoHandler btn = UtilForFrame.GetComponentX(root, okBtnGoPath, typeof(BtnMonoHandler)) as BtnMonoHandler;
                btn.eventID = mData.GetFixPathType();
            }
        }
    }
}
