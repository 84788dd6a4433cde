/*
 * Shows one of four shared message frames chosen by EMsgBoxType, reusing the frame if the GUI
 * frame manager already holds it and building it otherwise. Each path sets the message text,
 * stores any button callbacks on the frame, and asks the manager to show the frame only when it is
 * not already active. Custom button captions are written inside a delegate handed to that show
 * call. ShowByActive is a narrower variant for the OK-only box that flags it for forwarding and
 * uses ForwardFrame instead of ShowModal.
 */
using System;
using ZensaRix.UI;
using ZensaRix.Util;
using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
    public class MessageBox
    {
        public delegate void OnClickMsgBtnCB();

        /// <summary>
        /// Empty noStr or okStr keep the frame's existing captions. Only the eOkAndCancelBtn case
        /// reads noCb, noStr and closeFrame, and a type that matches no case does nothing.
        /// </summary>
        public static void Show(string msg, EMsgBoxType type = EMsgBoxType.eOkBtn, OnClickMsgBtnCB okCb = null, OnClickMsgBtnCB noCb = null, string noStr = "", string okStr = "", bool closeFrame = false)
        {
            int frameID = 0;
            switch (type)
            {
                case EMsgBoxType.eOkBtn:
                    {
                        frameID = (int)GUIFrameID.eMessageBoxFrame;
                        MessageBoxFrame msgbox = GUIFrameMgrFactory.GetInstance().GetFrame(frameID) as MessageBoxFrame;
                        // A null from GetFrame, or a frame of another class that the as cast turns
                        // into null, leads to building a new auto-scaled frame.
                        if (msgbox == null)
                        {
                            msgbox = GUIFrameMgrFactory.GetInstance().BuildFrame<MessageBoxFrame>(frameID, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                        }
                        msgbox.SetText(msg);
                        // Assigned on every call, so a null okCb clears any callback left by an
                        // earlier message.
                        msgbox.onMessageOKCB = okCb;
                        // When the box is already showing, the text and callback are replaced in
                        // place, but the caption delegate is never handed over, so okStr is
                        // ignored.
                        if (!msgbox.IsActive())
                        {
                            GUIFrameMgrFactory.GetInstance().ShowModal(frameID, delegate
                            {
                                if (string.IsNullOrEmpty(okStr) == false)
                                {
                                    // The path is relative to the frame root; the OK caption label
                                    // sits under the OKbtn child.
                                    UILabel label = (msgbox.GetRoot().transform.FindChild("OKbtn/general_confirm").GetComponent(typeof(UILabel)) as UILabel);
                                    label.text = okStr;
                                }
                            });
                        }
                    }
                    break;
                case EMsgBoxType.eOkAndCancelBtn:
                    {
                        frameID = (int)GUIFrameID.eDetermineFrame;
                        DetermineFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(frameID) as DetermineFrame;
                        if (frame == null)
                        {
                            frame = GUIFrameMgrFactory.GetInstance().BuildFrame<DetermineFrame>(frameID, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                        }
                        frame.SetText(msg);
                        frame.onDetermineFrameYesCB = okCb;
                        frame.onDetermineFrameNoCB = noCb;
                        if (!frame.IsActive())
                        {
                            // Unlike the OK-only box, this frame is shown through Active rather
                            // than ShowModal.
                            GUIFrameMgrFactory.GetInstance().Active(frameID, delegate
                            {
                                // When closeFrame is true, SetBtnEventID is called on the frame
                                // before either caption is changed.
                                if (closeFrame == true)
                                {
                                    frame.SetBtnEventID();
                                }
                                if (string.IsNullOrEmpty(noStr) == false)
                                {
                                    UILabel label = (frame.GetRoot().transform.FindChild("Cancelbtn/Label").GetComponent(typeof(UILabel)) as UILabel);
                                    label.text = noStr;
                                }
                                if (string.IsNullOrEmpty(okStr) == false)
                                {
                                    UILabel label = (frame.GetRoot().transform.FindChild("OKbtn/Label").GetComponent(typeof(UILabel)) as UILabel);
                                    label.text = okStr;
                                }
                            });
                        }
                    }
                    break;
                // Both tip cases take only the message; any callbacks or captions passed in are
                // not used.
                case EMsgBoxType.eTips:
                    {
                        frameID = (int)GUIFrameID.eScreenTipsFrame;
                        ScreenTipsFrame tipsFrame = GUIFrameMgrFactory.GetInstance().GetFrame(frameID) as ScreenTipsFrame;
                        if (tipsFrame == null)
                        {
                            tipsFrame = GUIFrameMgrFactory.GetInstance().BuildFrame<ScreenTipsFrame>(frameID, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                        }
                        tipsFrame.SetText(msg);
                        if (!tipsFrame.IsActive())
                        {
                            GUIFrameMgrFactory.GetInstance().ShowModal(frameID);
                        }
                    }
                    break;
                case EMsgBoxType.eFlashTips:
                    {
                        frameID = (int)GUIFrameID.eFlashTipsFrame;
                        FlashScreenTipsFrame tipsFrame = GUIFrameMgrFactory.GetInstance().GetFrame(frameID) as FlashScreenTipsFrame;
                        if (tipsFrame == null)
                        {
                            tipsFrame = GUIFrameMgrFactory.GetInstance().BuildFrame<FlashScreenTipsFrame>(frameID, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                        }
                        tipsFrame.SetText(msg);
                        if (!tipsFrame.IsActive())
                        {
                            GUIFrameMgrFactory.GetInstance().ShowModal(frameID);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Only eOkBtn is handled; any other type reaches Logger.Assert(false, ...) and no frame is
        /// shown.
        /// </summary>
        public static void ShowByActive(string msg, EMsgBoxType type = EMsgBoxType.eOkBtn, OnClickMsgBtnCB okCb = null, OnClickMsgBtnCB noCb = null)
        {
            int frameID = 0;
            switch (type)
            {
                case EMsgBoxType.eOkBtn:
                    {
                        frameID = (int)GUIFrameID.eMessageBoxFrame;
                        MessageBoxFrame msgbox = GUIFrameMgrFactory.GetInstance().GetFrame(frameID) as MessageBoxFrame;
                        if (msgbox == null)
                        {
                            msgbox = GUIFrameMgrFactory.GetInstance().BuildFrame<MessageBoxFrame>(frameID, GUIAssetType.EResoType.EGAT_AUTO_SCALE);
                        }
                        msgbox.SetText(msg);
                        msgbox.onMessageOKCB = okCb;
                        // isUseForward is set to true here and nothing in this class resets it, so
                        // it stays true if Show later reuses the same frame.
                        msgbox.isUseForward = true;
                        if (!msgbox.IsActive())
                        {
                            // This path has no caption delegate, so OK-button text cannot be
                            // changed here.
                            GUIFrameMgrFactory.GetInstance().ForwardFrame(frameID);
                        }
                    }
                    break;
                default:
                    {
                        Logger.Assert(false, " ShowByActive Only Deal the Type : eOkBtn!");
                    }
                    break;
            }
        }
    }
}
