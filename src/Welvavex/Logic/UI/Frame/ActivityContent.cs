using ZensaRix.UI;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Shows, beside the activity list of GameActivityFrame, the content page of the selected
	/// activity: the tower page for the tower (act_type 6), the PvP-map page for the resource raid
	/// (act_type 7) and the stage page for the instance activities.
	/// </summary>
	public class ActivityContent
	{
		static ActivityContent instance = null;

		public static ActivityContent GetInstance()
		{
			if (null == instance)
			{
				instance = new ActivityContent();
			}
			return instance;
		}

		public void ShowContentFrame(int activityId, bool show)
		{
			ActivityInfo info;
			if (null == LocalUserData.GetInstance().GameActInstance.ActivityDataDic
				|| !LocalUserData.GetInstance().GameActInstance.ActivityDataDic.TryGetValue(activityId, out info))
			{
				return;
			}
			int frameId = GetContentFrameId(info.info.act_type);
			if (!show)
			{
				GUIFrameMgrFactory.GetInstance().Deactive(frameId);
				return;
			}
			ActivityContentFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame(frameId) as ActivityContentFrame;
			if (null == frame)
			{
				return;
			}
			frame.activityId = activityId;
			GUIFrameMgrFactory.GetInstance().Active(frameId);
		}

		int GetContentFrameId(int actType)
		{
			switch ((EActivityType)actType)
			{
				case EActivityType.eDott:
					return (int)GUIFrameID.eAct_DottFrame;
				case EActivityType.eRobTreasure:
					return (int)GUIFrameID.eActivTackFrame;
				default:
					return (int)GUIFrameID.eActivityBattleFrame;
			}
		}
	}
}
