/*
 * Declares plain data carriers: an activity wrapper holding one activityInfo, a grid cell pairing
 * a server mission with its client config row, and an empty parameter class.
 */
using ZensaRix.MLan;
using ZensaRix.NetWork;
using ZensaRix.Db;

namespace Welvavex.Logic.UData
{
    public class WelfAcvitityData
    {

        public WelfAcvitityData()
        {
        }

        public activityInfo activityData { get; set; }
    }

    public class ActivityQuestData : GridContentUserData
    {

        public actMission serverData = null;
        public operation_activity_client_info.operation_activity_client_info_data localData = null;
       
    }

    #region ==============专属活动客户端
    public class ActionParam
    {
        public ActionParam() { }
    }
    #endregion
}
