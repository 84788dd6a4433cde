/*
 * Routes a click on one of the strengthening-guide entries to the screen it points at.
 * OnClickAction turns the command string into an EChanStrong value and asks ChangeStrongData
 * whether the player may go there and which frame id to use. If the move is refused, it shows the
 * returned tip and stops. Otherwise it closes the strong content frame and picks a destination by
 * type: opening a frame, going to a map, showing a rank list, or opening the activity frame on a
 * set tab. For the default case the frame is opened with a load callback, OnLoadedFinishFrame,
 * which then picks the tab on the equipment list frame.
 */
using System;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Stage;
using ZensaRix.Event;
using ZensaRix.Util;

public class WelfareUIUtil
{
    /// <summary>
    /// Shared instance, created on the first call to Inst and kept for the rest of the run.
    /// </summary>
    static WelfareUIUtil _instan;

    public WelfareUIUtil()
    {
    }

    /// <summary>
    /// Returns the shared instance, creating it on first use; the public constructor still allows
    /// separate instances.
    /// </summary>
    public static WelfareUIUtil Inst()
    {
        if (_instan == null)
        {
            _instan = new WelfareUIUtil();
        }
        return _instan;
    }

    
    public void OnClickAction(UnityEngine.GameObject go, System.Object obj, string command)
    {
        int v;
        // The command must be integer text, e.g. "3" becomes (EChanStrong)3; any integer casts,
        // and values with no case below fall to the default branch. Non-numeric text asserts and
        // returns with nothing shown.
        if (!int.TryParse(command, out v))
        {
            Logger.Assert(false, "Error:ClickMyChangStrongGo command convert to int error." + "command=" + command);
            return;
        }
        EChanStrong type = (EChanStrong)v;
        string strTips = "";
        int nFrameID_Forward = 0;

        // Returns false when the move is not allowed, with strTips holding the reason; on success
        // nFrameID_Forward holds the target frame, which some cases below use and others ignore.
        bool canMove = ChangeStrongData.GetInstance().ClickForwardFrame(type, out nFrameID_Forward, out strTips);
        if (!canMove)
        {
            // A refusal with a non-blank tip is shown in an OK-only box; a blank tip only asserts,
            // so the click appears to do nothing.
            if (!string.IsNullOrEmpty(strTips.Trim()))
            {
                Welvavex.Logic.UI.Frame.MessageBox.Show(strTips,
                    Welvavex.Logic.UI.Frame.EMsgBoxType.eOkBtn);
            }
            else
            {
                Logger.Assert(false, "Error:ClickMyChangStrongGo luanid=" + 0);
            }

            return;
        }

        // The content frame is closed for every allowed type before the switch, including cases
        // that later stop on a null frame.
        GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStrongContentFrame, true);


        switch (type)
        {
            case EChanStrong.ePay:
            case EChanStrong.eVIP:
                GUIFrameMgrFactory.GetInstance().Active(nFrameID_Forward);
                break;
            case EChanStrong.eGeneral:
                UICommonUtil.GoToMap(0, EStageDifficulty.eNormal);
                break;
            case EChanStrong.eElite:
                // Difficulty is set to hard before GoToMap so the map screen opens on hard at the
                // latest map.
                IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eHard);
                UICommonUtil.GoToMap(IGameMapFactory.GetInstance().GetLatestMap(), EStageDifficulty.eHard);
                break;
            case EChanStrong.eLuckyShop:
                 Welvavex.Logic.NetWork.arenaHandler.ShowRankList(0, 1);
                break;
            case EChanStrong.eResources:
                // Resources opens the map view at the current position index of the PvP map type.
                StageHome.GetInstance().ShowHome2Map(IGameMapFactory.GetInstance().GetCurMapPosIdxByMapType(EMapType.ePvpMap), EStageDifficulty.eNormal, EFrom.eStrong);
                break;
            case EChanStrong.eArmy:
                GameActivityFrame gameActivityFrame = GUIFrameMgrFactory.GetInstance()
                    .GetFrame((int)GUIFrameID.eGameActivityFrame) as GameActivityFrame;

                if (gameActivityFrame == null)
                {
                    Logger.Assert(false, "Error: GameActivityFrame is null");
                    break;
                }
                // firstIndex is set before ForwardFrame so the activity frame opens on index 2;
                // the rune case below uses index 1 and the frame id returned by ChangeStrongData
                // instead of the fixed id.
                gameActivityFrame.firstIndex = 2;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGameActivityFrame, false);
                break;
            case EChanStrong.eRune:
                GameActivityFrame frame = GUIFrameMgrFactory.GetInstance()
                    .GetFrame(nFrameID_Forward) as GameActivityFrame;
                if (frame == null)
                {
                    Logger.Assert(false, "Error: GameActivityFrame is null");
                    break;
                }
                frame.firstIndex = 1;
                GUIFrameMgrFactory.GetInstance().ForwardFrame(nFrameID_Forward, false);
                break;
            default:
                // An id of 0 means there is no target frame, so nothing opens; otherwise the tab
                // is chosen in the callback once the frame has loaded.
                if (nFrameID_Forward != 0)
                    GUIFrameMgrFactory.GetInstance().ForwardFrame(nFrameID_Forward, false, () => { OnLoadedFinishFrame(type); });
                break;
        }
    }

    /// <summary>
    /// Runs after the forwarded frame has loaded, so GetFrame can find it: eFragment sets the
    /// equipment list tab to 3, eEquip to 2, and any other type does nothing.
    /// </summary>
    void OnLoadedFinishFrame(EChanStrong type)
    {
        switch (type)
        {
            case EChanStrong.eFragment:
                EquipListFrame frame = GUIFrameMgrFactory.GetInstance()
                    .GetFrame((int)GUIFrameID.eEquipListFrame) as EquipListFrame;
                if (frame != null)
                    frame.treaTab = 3;

                break;
            case EChanStrong.eEquip:
                EquipListFrame frame1 = GUIFrameMgrFactory.GetInstance()
                  .GetFrame((int)GUIFrameID.eEquipListFrame) as EquipListFrame;

                if (frame1 != null)
                    frame1.treaTab = 2;
                break;
        }
    }
}
