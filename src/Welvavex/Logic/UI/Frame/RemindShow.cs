using UnityEngine;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Puts a red point on a button's RemindRoot: the count of the type's judge goes to the
	/// RemindMono there (0 hides it). With showNum false the count itself is not shown.
	/// </summary>
	public class RemindShow
	{
		static RemindShow instance = null;

		public static RemindShow GetInstance()
		{
			if (null == instance)
			{
				instance = new RemindShow();
			}
			return instance;
		}

		public void UpdateRemind(ERemindType type, IRemindParam param, GameObject remindRoot, bool showNum = true)
		{
			Show(RemindJudge.GetInstance().Judge(type, param), remindRoot, showNum);
		}

		public void HideRemind(ERemindType type, IRemindParam param, GameObject remindRoot, bool showNum = true)
		{
			Show(0, remindRoot, showNum);
		}

		void Show(int count, GameObject remindRoot, bool showNum)
		{
			if (null == remindRoot)
			{
				return;
			}
			RemindMono mono = remindRoot.GetComponent<RemindMono>();
			if (null == mono)
			{
				mono = remindRoot.AddComponent<RemindMono>();
			}
			mono.Hidden(count);
			if (!showNum && null != mono.numberLable)
			{
				mono.numberLable.enabled = false;
			}
		}
	}
}
