/*
 * Tells the server that a tutorial step has ended and keeps the step the server returns. GuideEnd
 * blocks the screen while it waits and unblocks it in the reply handler. On OK it stores the
 * server's NextStep in LocalUserData; any other code goes to the "nethint" event. ParallelGuideEnd
 * only blocks the screen and logs its step.
 */
using ZensaRix.NetWork;
using ZensaRix.Event;
using Welvavex.Logic.Util;
using SimpleJson;
using Welvavex.Logic.UI;
using Welvavex.Logic.UData;
using ZensaRix.Util;

namespace Welvavex.Logic.NetWork
{
    public class HomeHandler{
        public static void GuideEnd(int guideId)
        {
            // Blocks input before the send; the reply delegate below lifts the same eDelayCard
            // block.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            int guideStep = guideId;
            LoggerFactory.GetInstance().LogMsg("cts.GuideStep : " + guideStep);
            CTSguideEnd ctsData = new CTSguideEnd();
            ctsData.GuideStep = guideStep;
            SocketClient.ShareInstance().SendMsg(ctsData,
                        delegate (JsonObject jd)
                        {
                            STCguideEnd stcData = new STCguideEnd();
                            stcData.Parse(jd);
                            // The block is lifted before the code is checked, so both success and
                            // failure replies release the screen.
                            UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                            if (stcData.code == ErrorCode.OK)
                            {
                                // The client stores the step the server returns, not guideId plus
                                // one, so the server decides which step comes next.
                                LocalUserData.GetInstance().SetGuideId(stcData.NextStep);
                                Logger.LogMsg("stc.NextStep : " + stcData.NextStep);
                            }
                            else
                            {
                                // Any code other than OK is passed to the "nethint" handler, and
                                // the local guide id is left unchanged.
                                EventSystem.Instance().DispatchEvent("nethint", stcData.code);
                            }
                        });
        }

        public static void ParallelGuideEnd(int guideId)
        {
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            int guideStep = guideId;
            LoggerFactory.GetInstance().LogMsg("cts.ParallelGuideStep : " + guideStep);

        }
    }
}
