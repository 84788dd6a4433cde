/*
 * Shows the stages of one time-limited activity as a list and opens the stage info screen when a
 * stage is clicked. The caller sets ActivityId before activation. OnActive then fills the header
 * with the name, description and remaining attempts through FreshFrame, and builds one row per
 * stage through ShowListItem. Each row's button carries its stage id, which OnItemClicked uses to
 * look up the stage, check the player's level and forward to ActStageInfoFrame. All stage and
 * activity data come from LocalUserData's activity instance.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Res;
using ZensaRix.MLan;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.Frame;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.UData;
using ZensaRix.Util;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// Recovery record holding the activity id; OnItemClicked sets it before moving on to the stage
	/// info screen.
	/// </summary>
	public class TimeLimitBattleData : FrameRecData
	{
		public int activeid = 0;
	}
	/// <summary>
	/// List frame for a single activity's stages; derived frames can reach mActivityId and the
	/// prefab root as protected members.
	/// </summary>
	public class TimeLimitBattleBaseFrame : ListFrameBase
	{
		private TimeLimitBattleData timeLimitData = new TimeLimitBattleData(); 
		private string prefabPath = string.Empty;
		private AssetRef frameAsset;
		private CommonList commonList;
		protected int mActivityId;
		protected string TimeLimitBattlePrefabRoot = "UI/Prefab/Layer_Background/Activity/TimeLimitBattle/";

		public TimeLimitBattleBaseFrame(int id) : base(id)
		{
			// The same prefab path serves as the base frame file and as the file OnLoadAsset
			// loads.
			framePrefabFile = prefabPath = TimeLimitBattlePrefabRoot + "TimeLimitInstance.prefab";

		}

		#region	public override functions
		public override bool IsNeedShowBg()
		{
			return true;
		}

		public override void OnInitOnce()
		{
			base.OnInitOnce();
		}

		/// <summary>
		/// Handlers are added on each activation and removed in OnDeactive; the header and the rows
		/// both read the current ActivityId.
		/// </summary>
		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormBack] += FormBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOnActivityStageItemClick] += OnItemClicked;

			FreshFrame();

			ShowListItem();
		}

		public override void OnDeactive()
		{
			base.OnDeactive();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormBack] -= FormBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOnActivityStageItemClick] -= OnItemClicked;

		}
		/// <summary>
		/// The load is synchronous, so the root exists before OnActive fills the labels.
		/// </summary>
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(prefabPath));
		}
		void OnLoadFinished(string name, AssetRef asset)
		{
			frameAsset = asset;
			// The reference taken here is released in OnRelease.
			frameAsset.AddRef();
			UnityEngine.GameObject go = InstantiateFrame(asset.Asset);
			SetRoot(go);
		}
		void OnLoadListFinish(UnityEngine.GameObject listGo)
		{
			if (null == listGo)
			{
				Logger.Assert(false, " OnLoadListScroll:listGo is null!");
				return;
			}
			if (null == GetRoot())
			{
				Logger.Assert(false, " Frame GetRoot() is Null! ");
				return;
			}

		}
		
		/// <summary>
		/// Releases the asset reference and any CommonList made by InitCommonList, nulling both so
		/// a repeat call skips them.
		/// </summary>
		public override void OnRelease()
		{
			base.OnRelease();
			if (frameAsset != null)
			{
				frameAsset.Release();
				frameAsset = null;
			}
			if (commonList!=null)
			{
				commonList.Release();
				commonList = null;
			}
		}
		#endregion
		/// <summary>
		/// Rebuilds the grid from the activity's stage list, one row per stage in list order, each
		/// tagged with its list position.
		/// </summary>
		private void ShowListItem()
		{
			List<StageActivityInfo> stageList = LocalUserData.GetInstance().GameActInstance.GetActListById(ActivityId);

			ClearGrid();
			StageActivityInfo info;
			for (int i = 0, count = stageList.Count; i < count; i++)
			{
				info = stageList[i];
				StageActivityData stageActivityData = new StageActivityData();
				stageActivityData.info = info;
				stageActivityData.i = i;

				AddItem(TimeLimitBattlePrefabRoot + "TimeLimitInstanceCell.prefab", stageActivityData, OnReFreshActivity,true);
			}
			CenterListerCamera();
		}
		
		public void OnReFreshActivity(GridContentUserData userData, UnityEngine.GameObject go)
		{
			StageActivityData stageActivityData = userData as StageActivityData;

			FreshItem(go, stageActivityData.info, stageActivityData.i);
		}
		
		/// <summary>
		/// Fills the header from ActivityDataDic, which must hold ActivityId.
		/// </summary>
		private void FreshFrame()
		{
			if (null == GetRoot())
			{
				Logger.Assert(false, " GetRoot is Null!! ");
				return ;
			}

            UILabel label = (GetRoot().transform.FindChild("text/Instance_name").GetComponent(typeof(UILabel)) as UILabel);
			label.text = MLangMgr.Inst().GetText(LocalUserData.GetInstance().GameActInstance.ActivityDataDic[ActivityId].info.name);

			label = (GetRoot().transform.FindChild("text/Instance_explain").GetComponent(typeof(UILabel)) as UILabel);
			label.text = GetStageActivityDesc(ActivityId);

			label = (GetRoot().transform.FindChild("text/left_time_num").GetComponent(typeof(UILabel)) as UILabel);
			int leftHits = 0;
			int totalHits = 0;
			LocalUserData.GetInstance().GameActInstance.GetActLimitById(ActivityId, out totalHits, out leftHits);

			// A totalHits of -1 hides the remaining-attempts number and its caption; otherwise the
			// label shows left over total, so 3 left of 5 prints "3/5".
			if (totalHits == -1)
			{
				GetRoot().transform.FindChild("text/left_time_num").gameObject.SetActive(false);
				GetRoot().transform.FindChild("text/left_time_text").gameObject.SetActive(false);
			}
			else
			{
				GetRoot().transform.FindChild("text/left_time_num").gameObject.SetActive(true);
				GetRoot().transform.FindChild("text/left_time_text").gameObject.SetActive(true);
				label = (GetRoot().transform.FindChild("text/left_time_num").GetComponent(typeof(UILabel)) as UILabel);
				label.text = leftHits.ToString() + "/" + totalHits.ToString();
			}

		}

		/// <summary>
		/// Compares the activity's act_type with each stage's activity_id and returns the
		/// description of the first match in dictionary order. Returns empty when nothing matches
		/// or the dictionary is null or empty.
		/// </summary>
		string GetStageActivityDesc(int activity)
		{

			int act_id = LocalUserData.GetInstance().GameActInstance.ActivityDataDic[activity].info.act_type;


			Dictionary<int,StageActivityInfo>  dicInfo = LocalUserData.GetInstance().GameActInstance.StageActivityDataDic;
			if (dicInfo == null || 0 >= dicInfo.Count)
			{
				Logger.Assert(false, "Error:LocalUserData.GetInstance ().GameActInstance.StageActivityDataDic is null");
				return string.Empty;
			}

			foreach (KeyValuePair<int,StageActivityInfo> item in dicInfo)
			{
				if (item.Value == null)
				{
					continue;
				}

				if (act_id == item.Value.stageInfoData.activity_id)
				{

					return MLangMgr.Inst().GetText(item.Value.stageInfoData.description);
				}
					
				
			}
			return string.Empty;
		}
		/// <summary>
		/// Fills one stage row with the name and icon, and sets its button to raise the stage-click
		/// event with the stage id.
		/// </summary>
		void FreshItem(UnityEngine.GameObject itemGo, StageActivityInfo info, int i)
		{
			if (null == itemGo)
			{
				Logger.Assert(false, " FreshItem ItemGo is Null! ");
				return;
			}
			
			if (info == null)
			{
				Logger.Assert(false, " FreshItem StageActivityInfo is Null! ");
				return;
			}
			
			UILabel label = (itemGo.transform.FindChild("item_name").GetComponent(typeof(UILabel)) as UILabel);
			label.text = MLangMgr.Inst().GetText(info.stageInfoData.name);

			UISprite icon = (itemGo.transform.FindChild("icon").GetComponent(typeof(UISprite)) as UISprite);

			if (null != icon)
			{
				icon.spriteName = info.stageInfoData.pic;
			}
			
			BtnMonoHandler handle = (itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler);
			handle.eventID = GUIFrameEventID.eOnActivityStageItemClick;
			handle.EventMsg = info.stageInfoData.stage_id.ToString();
			
			int act_id = LocalUserData.GetInstance().GameActInstance.ActivityDataDic[ActivityId].info.act_type;
			
			// eWuBian rows show the stage's energy in the lvnum group; rows for other activities
			// show the required level instead.
			if (act_id == (int)EActivityType.eWuBian)
			{
				itemGo.transform.FindChild("lvnum").gameObject.SetActive(true);
				itemGo.transform.FindChild("lv").gameObject.SetActive(false);
				itemGo.transform.FindChild("text").gameObject.SetActive(false);

				label = (itemGo.transform.FindChild("lvnum/lv").GetComponent(typeof(UILabel)) as UILabel);
				label.text = info.stageInfoData.energy.ToString();
			}
			else
			{
				itemGo.transform.FindChild("lvnum").gameObject.SetActive(false);
				itemGo.transform.FindChild("lv").gameObject.SetActive(true);
				itemGo.transform.FindChild("text").gameObject.SetActive(true);

				label = (itemGo.transform.FindChild("lv").GetComponent(typeof(UILabel)) as UILabel);
				label.text = info.stageInfoData.level.ToString();
			}

			label = (itemGo.transform.FindChild("Button/fighting").GetComponent(typeof(UILabel)) as UILabel);

			// The stage's enemy power is rounded through MathUtil.RoundUp and inserted into a
			// localized text.
			string power = MathUtil.RoundUp(ref info.stageInfoData.enemy_power, 2).ToString();

			label.text = MLangMgr.Inst().GetTextById(910812, new string[]{power});
		}
		
		/// <summary>
		/// Asserts that the stage id is present, then indexes the dictionary, so an unknown id ends
		/// in the dictionary's missing-key exception.
		/// </summary>
		StageActivityInfo GetActivityStageInfo(int stageId)
		{
			Logger.Assert(LocalUserData.GetInstance().GameActInstance.StageActivityDataDic.ContainsKey(stageId),
			              " not found StageActivityInfo for Stageid:" + stageId.ToString());
			return LocalUserData.GetInstance().GameActInstance.StageActivityDataDic[stageId];
		}
		
		/// <summary>
		/// The command is the stage id that FreshItem wrote into the button.
		/// </summary>
		private void OnItemClicked(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
		{
			int stageId = -1;
			Int32.TryParse(command, out stageId);
			if (stageId == -1)
			{
				Logger.Assert(false, " OnItemClicked: Int32.TryParseFailed:" + command);
				return;
			}

			StageActivityInfo stageActivityInfo = GetActivityStageInfo(stageId);

			// A player below the stage level gets a message showing the required level and stays
			// on this screen.
			if (LocalUserData.GetInstance().userListData.level < stageActivityInfo.stageInfoData.level)
			{
				MessageBox.Show(MLangMgr.Inst().GetTextByAlias("feature_unlock_msg", new string[]{stageActivityInfo.stageInfoData.level.ToString()}));
				return;
			}

			ActStageInfoFrame frame = (GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eActStageInfo) as ActStageInfoFrame);
			if(null == frame)
			{
				Logger.Assert(false," ActStageInfoFrame is Null! Can't Start Battle!");
				return ;
			}
			// The activity and the stage are handed to the info frame before ForwardFrame opens
			// it.
			frame.ActivityId = ActivityId;
			frame.stageListData = stageActivityInfo;

			timeLimitData.activeid = ActivityId;
			GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eActStageInfo);
		}

		/// <summary>
		/// Creates the CommonList once from the scroll and cell prefabs and their anchor paths;
		/// OnRelease releases it.
		/// </summary>
		private void InitCommonList()
		{
			if (commonList == null)
			{
				commonList = new CommonList(TimeLimitBattlePrefabRoot + "TimeLimitInstanceScroll.prefab",
				                            TimeLimitBattlePrefabRoot + "TimeLimitInstanceCell.prefab",
				                            "Anchor/View Camera","Anchor/Offset","content/TopLeft","content/BottomRight");
			}
		}

		#region  GUIFrame virtual functions
		public virtual void FormBack(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}

		
		/// <summary>
		/// Restores from the frame recovery cache, then returns to the bottom of the frame stack.
		/// </summary>
		public virtual void BackBottom(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
		{
			Welvavex.Logic.Frame.FrameRecover.Inst().BackCache();
			
			GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
		}
		#endregion
		
		
		#region HelperFunc
		
		/// <summary>
		/// The opener sets this before activation; FreshFrame, ShowListItem, FreshItem and
		/// OnItemClicked all read it.
		/// </summary>
		public int ActivityId
		{
			get { return mActivityId;}
			set{mActivityId = value;}
		}
		#endregion HelperFunc
		
		
		public override int GetOccupiedDepth()
		{
			return 2;
		}

		/// <summary>
		/// The Android back button goes through FormBack, like the on-screen back button.
		/// </summary>
		public override void CloseByAndroidBackBtn()
		{
			base.CloseByAndroidBackBtn();
			FormBack(null, null, string.Empty);
		}


		/// <summary>
		/// Grid user data carrying a stage and its position in the stage list.
		/// </summary>
		public class StageActivityData : GridContentUserData
		{
			public StageActivityInfo info;
			public int i;
		}
	}
}
