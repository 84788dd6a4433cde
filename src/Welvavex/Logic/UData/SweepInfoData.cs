using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.NetWork;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UData
{
    /// <summary>
    /// The rewards of the last sweep (MapHandler.QuickStage), one entry per sweep, for the sweep
    /// settlement frame.
    /// </summary>
    public class SweepInfoData
    {
        private static SweepInfoData instance = null;

        public List<sweepInfo> sweepList = new List<sweepInfo>();

        public static SweepInfoData GetInstance()
        {
            if (instance == null)
            {
                instance = new SweepInfoData();
            }
            return instance;
        }

        /// <summary>
        /// Keeps the sweeps' rewards and the stage's tries used (the reply's times), and tells the
        /// stage frame to open the settlement (Event_SweepSettlenebtDataChanged with true; a
        /// failed sweep sends false).
        /// </summary>
        public void UpSweepInfo(List<sweepInfo> itemList, int times)
        {
            sweepList = itemList;
            StageListData stage;
            if (LocalUserData.GetInstance().myPveStages.TryGetValue(LocalUserData.GetInstance().currentStageid, out stage))
            {
                stage.pveStageListData.times = times;
            }
            IEventFactory.GetInstance().SendEvent(new Event_SweepSettlenebtDataChanged(true));
        }

        public void ShutDown()
        {
            instance = null;
        }
    }
}
