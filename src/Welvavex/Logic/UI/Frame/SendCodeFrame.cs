/*
 * Loads the invitation-code dialog prefab asynchronously and sets the frame's root once it
 * arrives. While the frame is active it listens for send and close button events. Sending reads
 * the typed code, blocks the screen, sends a request, and the reply callback unblocks the screen
 * and then shows a success tip or passes the error on.
 */
using System;
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Res;
using ZensaRix.Util;
using ZensaRix.Db;
using Welvavex.Logic.UData;
using ZensaRix.NetWork;
using ZensaRix.MLan;
using SimpleJson;
using ZensaRix.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.Stage;
namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Dialog for redeeming an invitation code with the server.
    /// </summary>
    public class SendCodeFrame : GUIFrameDefaultImpl
    {
        public SendCodeFrame(int id)
            : base(id)
        {

        }
        public override void OnInitOnce()
        {
            base.OnInitOnce( );
           
        }
        public override void OnActive()
        {
            base.OnActive();
            
            // These handlers are removed again in OnDeactive; an extra add without a matching
            // removal would make each click run the handler twice.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSendCodeJP] += OnSendCode;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSendCodeFrame] += OnCloseSendCodeFrame;
        }
        public override void OnDeactive()
        {
           
            GUIEventMgr.funcs[(int)GUIFrameEventID.eSendCodeJP] -= OnSendCode;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eCloseSendCodeFrame] -= OnCloseSendCodeFrame;
            
            base.OnDeactive();
        }
        private void OnSendCode(GameObject go, UnityEngine.Object obj, string command)
        {

            // The code comes from the input's label text, and only an exactly empty string is
            // rejected, so text made only of spaces is still sent.
            string code = GetRoot().transform.Find("input/Label").gameObject.GetComponent<UILabel>().text;
            // An empty code shows a hint and sends nothing.
            if (code.Equals(string.Empty))
            {
                MessageBox.Show(MLangMgr.Inst().GetText(901040), EMsgBoxType.eTips);
                return;
            }
            //锁住屏幕，等待c2s，s2c消息通信完毕

            UI.UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);

            CTSgiftInvitationReward sender = new CTSgiftInvitationReward();
            sender.InvitationCode = code;
            SocketClient.ShareInstance().SendMsg(sender, (JsonObject jd) =>
            {
                STCgiftInvitationReward msg = new STCgiftInvitationReward();
                msg.Parse(jd);                
                // The block is lifted before the result code is checked, so the screen is released
                // on both successful and failed replies.
                UI.UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);

                if (msg.code == ErrorCode.OK)
                {
                    MessageBox.Show(MLangMgr.Inst().GetText(901042), EMsgBoxType.eTips);
                }
                else
                {
                    // When the request fails, the error code goes out on the "nethint" event for
                    // others to show.
                    EventSystem.Instance().DispatchEvent("nethint", msg.code);
                }
            });
            
        }
        private void OnCloseSendCodeFrame(GameObject go, UnityEngine.Object obj, string command)
        {
            // Closing returns to the previous frame through the frame manager instead of
            // deactivating this frame by id.
            GUIFrameMgrFactory.GetInstance().BackFrame();
        }
         public override void OnLoadAsset( )
        {
            base.OnLoadAsset();
            // The callback is named by string, so the method must keep the name OnLoadFinished.
            IResFact.Inst().LoadAssetAsync(DefaultPrefabPth + "Layer_Background/Invitation_code.prefab", this, "OnLoadFinished", true, ELoadAsyncChannel.eLightPatch);
        }
        void OnLoadFinished(string name, AssetRef asset)
        {
            GameObject go = InstantiateFrame(asset.Asset);
            // GetRoot in OnSendCode depends on this having run, since the root exists only after
            // the load finishes.
            SetRoot(go);
        }

        public override void OnRelease( )
        {
            base.OnRelease( );
        }

    }
}
