using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.CoDef;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The blood bars on the battle's hero buttons: each bar's foreground is kept by side, legion
	/// and role, and ScaleBlood shrinks it to the part of the hp left.
	/// </summary>
	public class TeamBlood
	{
		static TeamBlood instance = null;

		Dictionary<string, GameObject> bloodGos = new Dictionary<string, GameObject>();

		public static TeamBlood GetInstance()
		{
			if (null == instance)
			{
				instance = new TeamBlood();
			}
			return instance;
		}

		public void SetTeamBloodGo(EPlayerSide side, int legionId, int roleId, GameObject bloodFore)
		{
			bloodGos[Key(side, legionId, roleId)] = bloodFore;
		}

		public void ScaleBlood(EPlayerSide side, int legionId, int roleId, float curHp, float totalHp)
		{
			GameObject go;
			if (!bloodGos.TryGetValue(Key(side, legionId, roleId), out go) || null == go)
			{
				return;
			}
			float rate = totalHp > 0f ? Mathf.Clamp01(curHp / totalHp) : 0f;
			Vector3 scale = go.transform.localScale;
			go.transform.localScale = new Vector3(rate, scale.y, scale.z);
		}

		static string Key(EPlayerSide side, int legionId, int roleId)
		{
			return (int)side + "_" + legionId + "_" + roleId;
		}
	}
}
