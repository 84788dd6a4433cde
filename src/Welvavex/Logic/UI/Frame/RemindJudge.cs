/*
 * Red-point types are mapped to count functions in one dictionary on a lazily created singleton.
 * Each screen calls its paired Register and UnRegister methods, so the map holds only the judges
 * of screens that are open. Judge looks up the type and calls its function with the parameter
 * object the screen passed in. Many judges cast that parameter to a specific parameter class, so
 * the caller must pass the matching kind. Registering a type again replaces its earlier judge.
 */
using System.Collections.Generic;
using Welvavex.Logic.PlayerPackage;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	public delegate int RemindJudgeFunc(IRemindParam param);

	/// <summary>
	/// Decides the red points: each screen registers, while it is open, the judges of the red
	/// points it shows, and RemindShow asks the judge of a type for its count (0 = no red point).
	/// A type with no judge registered shows none.
	/// </summary>
	public class RemindJudge
	{
		/// <summary>
		/// Created on the first GetInstance call and kept for the rest of the run.
		/// </summary>
		static RemindJudge instance = null;

		Dictionary<ERemindType, RemindJudgeFunc> judges = new Dictionary<ERemindType, RemindJudgeFunc>();

		public static RemindJudge GetInstance()
		{
			if (null == instance)
			{
				instance = new RemindJudge();
			}
			return instance;
		}

		public int Judge(ERemindType type, IRemindParam param)
		{
			RemindJudgeFunc judge;
			if (!judges.TryGetValue(type, out judge))
			{
				return 0;
			}
			return judge(param);
		}

		void Register(ERemindType type, RemindJudgeFunc judge)
		{
			// The indexer assignment overwrites any judge already stored for the type, so
			// registering twice does not throw and the newer function wins.
			judges[type] = judge;
		}

		void UnRegister(params ERemindType[] types)
		{
			foreach (ERemindType type in types)
			{
				// Removing a type that is not in the map does nothing, so unregistering twice is
				// harmless.
				judges.Remove(type);
			}
		}

		#region register
		public void RegisterRemindJudge_Home()
		{
			Register(ERemindType.eHome, HomeArmyRemind);
			Register(ERemindType.eHomeArmy, HomeArmyRemind);
			// Formulas that return bool are turned into 0 or 1, while DailyMissionDone already
			// returns a count.
			Register(ERemindType.eHomeQuest, (p) => Formula_cs.MissionDone() ? 1 : 0);
			Register(ERemindType.eHomeDailyQuest, (p) => Formula_cs.DailyMissionDone());
			Register(ERemindType.eMail, (p) => Formula_cs.HasNewMail() ? 1 : 0);
			Register(ERemindType.eSign, (p) => Formula_cs.SignRemind() ? 1 : 0);
		}

		public void UnRegisterRemindJudge_Home()
		{
			UnRegister(ERemindType.eHome, ERemindType.eHomeArmy, ERemindType.eHomeQuest,
				ERemindType.eHomeDailyQuest, ERemindType.eMail, ERemindType.eSign);
		}

		// The count of friends' energy gifts waiting, as the home screen heard it.
		public void RegisterRemindJudge_SocialHome()
		{
			Register(ERemindType.eSocialHome, SocialPowerNum);
		}

		public void UnRegisterRemindJudge_SocialHome()
		{
			UnRegister(ERemindType.eSocialHome);
		}

		public void RegisterRemindJudge_Social()
		{
			// The count is the number of pending friend applications, so the red point can show
			// that number.
			Register(ERemindType.eApplyForFriend, (p) => SocialData.Get().applyingFriend.Count);
			Register(ERemindType.eSocialPower, SocialPowerNum);
		}

		public void UnRegisterRemindJudge_Social()
		{
			UnRegister(ERemindType.eApplyForFriend, ERemindType.eSocialPower);
		}

		public void RegisterRemindJudge_Mail()
		{
			Register(ERemindType.eMailFrame, (p) => Formula_cs.HasNewMail() ? 1 : 0);
			Register(ERemindType.eIntelligenceFrame, (p) => Formula_cs.HasNewIntelligence() ? 1 : 0);
		}

		public void UnRegisterRemindJudge_Mail()
		{
			UnRegister(ERemindType.eMailFrame, ERemindType.eIntelligenceFrame);
		}

		// eSoul2Hero is shown only on the soul cards that can already be summoned.
		public void RegisterRemindJudge_RoleList()
		{
			// The four per-hero checks are added up and then collapsed to 1. A hero that can both
			// level up and evolve (1 + 1 = 2) still shows one point. Each of the four checks casts
			// param to RoleRemindParam.
			Register(ERemindType.eRoleList, (p) => RoleLevelRemind(p) + EvolveRemind(p) + SkillLevelRemind(p) + EquipUp(p) > 0 ? 1 : 0);
			Register(ERemindType.eSoul2Hero, (p) => 1);
		}

		public void UnRegisterRemindJudge_RoleList()
		{
			UnRegister(ERemindType.eRoleList, ERemindType.eSoul2Hero);
		}

		public void RegisterRemindJudge_Attr()
		{
			Register(ERemindType.eRoleLevelUp, RoleLevelRemind);
			Register(ERemindType.eRoleEvolve, EvolveRemind);
		}

		// The welfare tabs: a reward that can be claimed now.
		public void RegisterRemindJudge_Wellfare()
		{
			Register(ERemindType.eWellfareRewardDay, (p) => WelfareAwardData.Inst().HasDealRewardday(((WelfRemindParam)p).tabIndex) ? 1 : 0);
			// One lambda serves every activity tab. Which tab is checked comes from the tabIndex
			// of the WelfRemindParam the caller passes.
			RemindJudgeFunc activity = (p) => WelfareAwardData.Inst().HasDealActivityType(((WelfRemindParam)p).tabIndex) ? 1 : 0;
			Register(ERemindType.eWellfareStarServer, activity);
			Register(ERemindType.eShowActPic1, activity);
			Register(ERemindType.eShowActPic2, activity);
			Register(ERemindType.eShowActPic3, activity);
			Register(ERemindType.eShowActPic4, activity);
			Register(ERemindType.eShowActPic5, activity);
			Register(ERemindType.eArrivalBattle, activity);
		}

		public void UnRegisterRemindJudge_Wellfare()
		{
			UnRegister(ERemindType.eWellfareRewardDay, ERemindType.eWellfareStarServer, ERemindType.eShowActPic1,
				ERemindType.eShowActPic2, ERemindType.eShowActPic3, ERemindType.eShowActPic4,
				ERemindType.eShowActPic5, ERemindType.eArrivalBattle);
		}

		public void UnRegisterHeroPos()
		{
			UnRegister(ERemindType.eForm);
		}
		#endregion

		#region judges
		// 英雄: any hero that can level up, evolve, grow a star or add soldiers.
		public int HomeArmyRemind(IRemindParam param)
		{
			// The checks short-circuit, so later ones run only while the earlier ones return 0.
			if (0 < Formula_cs.LevelUpRemind_Home(param) || 0 < Formula_cs.EvolveRemind_Home(param)
				|| 0 < Formula_cs.GrowStarRemind_Home(param) || 0 < Formula_cs.AddSoliderRemind_Home(param))
			{
				return 1;
			}
			return 0;
		}

		public int RoleLevelRemind(IRemindParam param)
		{
			// param must be a RoleRemindParam. A null rd gives 0 instead of calling the formula.
			RoleData rd = ((RoleRemindParam)param).rd;
			return null != rd && ELogicErrorCode.eSucceed == Formula_cs.CardEnableLevelUp(rd) ? 1 : 0;
		}

		public int EvolveRemind(IRemindParam param)
		{
			RoleData rd = ((RoleRemindParam)param).rd;
			return null != rd && Formula_cs.CardCoundBeEvolved(rd) ? 1 : 0;
		}

		// The hero skill level is raised by adding soldiers.
		public int SkillLevelRemind(IRemindParam param)
		{
			RoleData rd = ((RoleRemindParam)param).rd;
			return null != rd && ELogicErrorCode.eSucceed == Formula_cs.CardEnableAddSoldier(rd) ? 1 : 0;
		}

		// An empty equipment slot (1 to 6) for which the bag holds a piece the hero can wear.
		public int EquipUp(IRemindParam param)
		{
			RoleData rd = ((RoleRemindParam)param).rd;
			if (null == rd || null == rd.cardListData)
			{
				return 0;
			}
			// The list starts with all six slots, and the slot of each worn item is removed, so
			// only the empty slots remain. For example, items in slots 2 and 5 leave 1, 3, 4 and
			// 6. A position that is not in the list is ignored by Remove.
			List<int> emptyPos = new List<int> { 1, 2, 3, 4, 5, 6 };
			IPlayerPackage equips = Formula_cs.GetPlayerPackageByFormIdx(rd.cardListData.id, EPlayerPackageType.eEquipment);
			if (null != equips && null != equips.GetPlayerPackageList())
			{
				foreach (IPackageItem item in equips.GetPlayerPackageList())
				{
					EquipData data = null == item ? null : item.GetData() as EquipData;
					if (null != data && null != data.equip_Info)
					{
						emptyPos.Remove(data.equip_Info.pos);
					}
				}
			}
			foreach (int pos in emptyPos)
			{
				// Each empty slot number is cast to EequipType to ask the bag for matching pieces
				// at the hero's level. The first slot with any match returns 1.
				if (0 < LocalUserData.GetInstance().mPlayerPackageData.GetSomeEquipTypeAll((EequipType)pos, -1, true, rd.cardListData.level).Count)
				{
					return 1;
				}
			}
			return 0;
		}

		int SocialPowerNum(IRemindParam param)
		{
			SocialPowerRemindParam p = param as SocialPowerRemindParam;
			// Because of the as cast, a null or different parameter falls back to the count stored
			// in SocialData. A SocialPowerRemindParam supplies its own receive_num.
			return null == p ? SocialData.Get().receivePowerCount : p.receive_num;
		}
		#endregion
	}
}
