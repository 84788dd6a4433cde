using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Db;
using ZensaRix.MLan;
using ZensaRix.UI;
using Welvavex.Logic.UData;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// The "where to get it" list of the item panels: the PvE stages that drop an item, each a
	/// button carrying its stage id. An opened stage's button sends GUI event 343, which the panels
	/// answer with GoToDropStageBattle; a stage not yet opened sends 535, the lock tip.
	/// </summary>
	public class DropInfoUtil
	{
		const int EVENT_GO_TO_STAGE = 343;
		const int EVENT_STAGE_LOCKED = 535;

		static DropInfoUtil instance = null;

		public static DropInfoUtil GetInstance()
		{
			if (null == instance)
			{
				instance = new DropInfoUtil();
			}
			return instance;
		}

		// Fills Show/item1, item2 ... under root, one row per stage: its name and its button.
		public void InitDropInfo(GameObject root, int itemId)
		{
			Dictionary<string, string> columns = new Dictionary<string, string>();
			columns.Add("id", "int");
			List<stage_info.stage_info_data> stages = Formula_cs.GetStageDropItemInfo(itemId, columns);
			Transform show = root.transform.Find("Show");
			if (null == show || null == stages)
			{
				return;
			}
			show.gameObject.SetActive(true);
			for (int i = 0; i < stages.Count; ++i)
			{
				stage_info.stage_info_data stage = Formula_cs.GetPveStageInfoDataByID(stages[i].id);
				Transform item = show.Find("item" + (i + 1));
				if (null == stage || null == item)
				{
					continue;
				}
				item.gameObject.SetActive(true);
				UILabel name = item.Find("name").GetComponent<UILabel>();
				if (null != name)
				{
					name.text = MLangMgr.Inst().GetText(stage.name);
				}
				BtnMonoHandler btn = item.GetComponent<BtnMonoHandler>();
				if (null == btn)
				{
					btn = item.gameObject.AddComponent<BtnMonoHandler>();
				}
				bool opened = LocalUserData.GetInstance().myPveStages.ContainsKey(stage.id);
				btn.eventID = (GUIFrameEventID)(opened ? EVENT_GO_TO_STAGE : EVENT_STAGE_LOCKED);
				btn.EventMsg = stage.id.ToString();
			}
		}

		// Opens the map of the stage whose id is the command, with that stage selected.
		public void GoToDropStageBattle(string command)
		{
			int stageId = 0;
			if (!Int32.TryParse(command, out stageId))
			{
				return;
			}
			stage_info.stage_info_data stage = Formula_cs.GetPveStageInfoDataByID(stageId);
			if (null == stage)
			{
				return;
			}
			UICommonUtil.GoToMapLevel(stageId, stage.map_id, (EStageDifficulty)stage.difficulty);
		}
	}
}
