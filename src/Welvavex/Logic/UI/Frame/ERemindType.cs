namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The red points (reminders) of the screens; RemindJudge holds a judge for each one that the
	/// open screens registered.
	/// </summary>
	public enum ERemindType
	{
		eNone = 0,
		eHome,
		eHomeArmy,
		eHomeBag,
		eHomeGuard,
		eHomeQuest,
		eHomeDailyQuest,
		eMail,
		eSign,
		eOprationActivity,
		eSocialHome,
		eSocialPower,
		eApplyForFriend,
		eMailFrame,
		eIntelligenceFrame,
		eRoleList,
		eRoleLevelUp,
		eRoleEvolve,
		eSoul2Hero,
		eForm,
		eWellfareRewardDay,
		eWellfareStarServer,
		eShowActPic1,
		eShowActPic2,
		eShowActPic3,
		eShowActPic4,
		eShowActPic5,
		eArrivalBattle,
	}
}
