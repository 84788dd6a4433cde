/*
 * Builds the activity list screen from the player's activity data, highlights one row and opens
 * the content frame for the selected activity. OnActive subscribes the back, row-click and
 * activity-validity handlers, caches a recovery entry, and then OnGetEnd fills the grid and
 * selects the row at firstIndex. OnDeactive removes the same handlers. Each row is stored in
 * listGameobj under its data-list index, and that same index serves as the click command, the tab
 * index and the highlight key. Activity entries are read from LocalUserData on every lookup, so a
 * refresh picks up changed data without rebuilding the grid.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Res;
using ZensaRix.MLan;
using ZensaRix.UI;
using ZensaRix.Res;
using ZensaRix.Util;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using ZensaRix.Event;
using Welvavex.Logic.Frame;
using Welvavex.Logic.UData;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
	/// <summary>
	/// List frame whose grid rows are activities; OnLoadAsset loads the frame prefab itself, while
	/// framePrefabFile names the scroll list prefab.
	/// </summary>
	public class GameActivityFrame : ListFrameBase
	{
		/// <summary>
		/// Data index of the row to select when the frame next shows; ShowFirstTab consumes it and
		/// sets it back to 0, so a caller must set it before each opening that should start on
		/// another row.
		/// </summary>
		public int firstIndex = 0;
		// Rows of the activity list that other screens open on.
		public enum EGameActivityFrameIndex { Friends = 0 }
		
		/// <summary>
		/// Recovery record handed to FrameRecover in OnActive, carrying the starting row index.
		/// </summary>
		private GameActivityData gameActivity = new GameActivityData(); 
		private AssetRef frameAsset;
		private CommonList commonList;
		private CommonTab commonTab;

		/// <summary>
		/// Row objects keyed by data index; they are added as the grid refreshes each row and
		/// cleared whenever ShowListItems rebuilds the list.
		/// </summary>
		private Dictionary<int, UnityEngine.GameObject> listGameobj = new Dictionary<int, UnityEngine.GameObject>();

		private string activityPrefabRoot;
		private string prefabPath;
		public GameActivityFrame(int id)
			: base(id)
		{
			// Both prefab paths hang off activityPrefabRoot, and ShowListItems builds the row
			// prefab path from it as well.
			activityPrefabRoot = "UI/Prefab/Layer_Background/Activity/ActivityFrame/Prefab";
			prefabPath = activityPrefabRoot + "/ActivityFrame.prefab";
			framePrefabFile = activityPrefabRoot + "/ActivityListScroll.prefab";
		}

		public override bool IsNeedShowBg()
		{
			return true; 
		}
		#region  GUIFrame virtual functions

		/// <summary>
		/// When the top frame is an ActivityContentFrame, its own open/close animation is turned
		/// off before leaving, and the recovery cache entry is dropped so this screen is not
		/// restored later.
		/// </summary>
		public virtual void FormBack(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
		{
			ActivityContentFrame content = GUIFrameMgrFactory.GetInstance().GetFrame(GUIFrameMgrFactory.GetInstance().GetTopFrame()) as ActivityContentFrame;

			if (content != null)
			{
				content.IsOwnOpenCloseAnimation = false;
			}

			FrameRecover.Inst().RemoveCaChe(GUIFrameID.eGameActivityFrame);

			GUIFrameMgrFactory.GetInstance().BackFrame();
		}
		public override void OnInitOnce()
		{
			base.OnInitOnce();
		}

		public override void OnActive()
		{
			base.OnActive();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormBack] += FormBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eActivityListItemClick] += OnListItemClick;

			IEventFactory.GetInstance().RegisterEvent((int)EEventID.UpdateActValid, OnUpdateActValid);

			// The recovery entry is cached only outside stage loading, and it records the row that
			// will be selected.
			if (!StageMgr.Inst().IsLoading())
			{
				gameActivity.activeid = firstIndex;
				FrameRecover.Inst().CacheFrame(GUIFrameID.eGameActivityFrame, gameActivity);
			}

			// Rows are rebuilt and the first tab selected on every activation, so the list
			// reflects current data each time the frame shows.
			OnGetEnd();
		}
		/// <summary>
		/// Removes exactly the handlers OnActive added; otherwise the shared handler lists would
		/// keep calling this frame after it is hidden, and the next activation would add a second
		/// copy.
		/// </summary>
		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormBack] -= FormBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eActivityListItemClick] -= OnListItemClick;

			IEventFactory.GetInstance().UnregisterEvent((int)EEventID.UpdateActValid, OnUpdateActValid);


			if (commonTab != null)
			{
				commonTab.Clear();
			}

			base.OnDeactive();
		}
		/// <summary>
		/// Loads the frame prefab synchronously and passes it straight to OnLoadFinished, so the
		/// root exists once this returns.
		/// </summary>
		public override void OnLoadAsset()
		{
			base.OnLoadAsset();
			OnLoadFinished(string.Empty, IResFact.Inst().LoadAssetImmediately(prefabPath));
		}
		/// <summary>
		/// Takes a reference on the asset, which OnRelease releases again, then instantiates the
		/// frame and sets it as the root.
		/// </summary>
		void OnLoadFinished(string name, AssetRef asset)
		{
			frameAsset = asset;
			frameAsset.AddRef();
			UnityEngine.GameObject go = InstantiateFrame(asset.Asset);
			SetRoot(go);
		}
		
		/// <summary>
		/// Checks the list object and the frame root, then rebuilds the rows and the selection
		/// through OnGetEnd.
		/// </summary>
		void OnLoadListScrollFinish(UnityEngine.GameObject listGo)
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

			OnGetEnd();
		}

		/// <summary>
		/// Drops the reference taken in OnLoadFinished; the field is nulled so a second release is
		/// skipped.
		/// </summary>
		public override void OnRelease()
		{
			base.OnRelease();
			if (frameAsset != null)
			{
				frameAsset.Release();
				frameAsset = null;
			}
		}

		#endregion

		void OnGetEnd()
		{
			ShowListItems();
			ShowFirstTab();
		}
		/// <summary>
		/// Rebuilds the grid from the activity list. Crystal refill and eDott entries are never
		/// shown, and eWuBian shows only while its double-drop event is open. Each shown entry
		/// keeps its data index, so with entries 0 to 3 and entry 1 skipped, the rows carry 0, 2
		/// and 3.
		/// </summary>
		void ShowListItems()
		{
			ClearGrid();
			int count = GetActivityDataListCount();
			ActivityInfo info = null;
			listGameobj.Clear();
			for (int i = 0; i < count; i++)
			{
				info = GetActivityData(i);
				if (info == null)
				{
					continue;
				}
				if (info.info.act_type == (int)EActivityType.eCrystalRefill)
				{
					continue;
				}
				if (info.info.act_type == (int)EActivityType.eDott)
				{
					continue;
				}
				if (info.info.act_type == (int)EActivityType.eWuBian && !Formula_cs.DoubleOpening((int)TabType.ExpPveDoubleDrop))
				{
					continue;
				}
				ActivityData activityData = new ActivityData();
				activityData.info = info;
				activityData.i = i;
				
				AddItem(activityPrefabRoot + "/ActivityItem.prefab", activityData, OnReFreshActivity, true);
				if (commonTab == null)
				{
					commonTab = new CommonTab();
				}
				// Tabs are registered under the data index, the same value the click command
				// carries, so tab and row indices agree even when entries are skipped.
				commonTab.SetTabData(i, new TabParam(new OnTabSelectedCb(OnSelectListItem)));
			}
			CenterListerCamera();
	
		}
		public void OnReFreshActivity(GridContentUserData userData, UnityEngine.GameObject go)
		{
			ActivityData activityData = userData as ActivityData;
			FreshListItem(go, activityData.info, activityData.i);
			// Rows are kept by data index, so skipped activities leave no row out of step.
			listGameobj[activityData.i] = go;
		}

		/// <summary>
		/// Re-applies row contents to the existing rows without rebuilding the grid; does nothing
		/// before any row has been recorded.
		/// </summary>
		private void FreshListItems() {
			if (null == listGameobj ||0 >= listGameobj.Count)
			{
				return;
			}

			int count = GetActivityDataListCount();
			ActivityInfo info = null;
			for (int i = 0; i < count; i++)
			{
				info = GetActivityData(i);
				if (info == null) {
					continue;
				}

				// A data entry without a row is only warned about and left unrefreshed.
				if (!listGameobj.ContainsKey(i))
				{
					Logger.LogWarning("ensure listGameobj add item logic running well!");
				}
				else
				{
					UnityEngine.GameObject itemGo = listGameobj[i];
					FreshListItem (itemGo, info, i);	
				}

			}
		}

		void FreshListItem(UnityEngine.GameObject itemGo, ActivityInfo info, int i)
		{
			if (null == itemGo || null == info)
			{
				Logger.Assert(null != itemGo, " FreshListItem ItemGo is Null!");
				Logger.Assert(!(null == info), " FreshListItem Item info is Null!");
				return;
			}

			// Fixed data positions get extra marks: index 0 shows the general double-drop badge
			// and index 1 the gold one, each while its event is open, and index 5 lights the
			// effect until the tower feature is first clicked.
			if (i + 1 == 1)
			{
                itemGo.transform.FindChild("item/Double").gameObject.SetActive(Formula_cs.DoubleOpening((int)TabType.GenPveDoubleDrop));
			}
			if (i + 1 == 2)
			{
				itemGo.transform.FindChild("item/Double").gameObject.SetActive(Formula_cs.DoubleOpening((int)TabType.GoldPveDoubleDrop));
			}

			if (i + 1 == 6 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eDefendTower))
			{
				itemGo.transform.FindChild("UI_Effect001").gameObject.SetActive(true);
			}

			UILabel label = (itemGo.transform.FindChild("item/text").GetComponent(typeof(UILabel)) as UILabel);
			if (null != label)
			{
				label.text = MLangMgr.Inst().GetText(info.info.name);
			}
			

			BtnMonoHandler handle = (itemGo.GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler);
			Logger.Assert(null != handle, " ItemGo not found BtnMonoHandler! Wrong prefab ActivityItem.prefab ");
			// The click command is the data index as text; for example, the row for entry 3 sends
			// "3", which OnListItemClick parses back.
			handle.EventMsg = i.ToString();
			UnityEngine.Transform check = itemGo.transform.FindChild("item/bk_Check");
			if (null != check)
			{
				// The check mark shows only on the row whose index equals firstIndex.
				check.gameObject.SetActive(i == firstIndex);
			}

			UITextureWrap label1 = (itemGo.transform.FindChild("item/item_bg").GetComponent(typeof(UITextureWrap)) as UITextureWrap);
			if (null != label1)
			{
				// The background texture loads synchronously from the activity's pic1 name plus
				// the png extension.
				label1.isAsyncLoad = false;
				label1.textureFileName = info.info.pic1 + ".png";
			}
		}
		/// <summary>
		/// Selects the starting row: sets the tab index, highlights that row, opens its content and
		/// then resets firstIndex to 0.
		/// </summary>
		public void ShowFirstTab()
		{
			if (commonTab == null)
			{
				Logger.Assert(false, " CommonTab is Null!");
				return;
			}

			commonTab.mCurTabIndex = firstIndex;
			SetItemStage(commonTab.mCurTabIndex);
			OnSelectListItem(true);			
			firstIndex = 0;
		}
        //选中某一项后的回调
		bool OnSelectListItem(bool selected)
		{
			// Tab callback. Deselection hides the current tab's content; selection sets the title
			// to the activity's name and shows its content frame.
			if (!selected)
			{
				ShowContent(commonTab.mCurTabIndex, false);
				return false;
			}
			
			if (commonTab == null || GetActivityData(commonTab.mCurTabIndex) == null)
			{
				Logger.Assert(false, " OnSelectedListItem Null! ");
				return false;
			}

			UILabel label = (GetRoot().transform.FindChild("title").GetComponent(typeof(UILabel)) as UILabel);

			label.text = MLangMgr.Inst().GetText(GetActivityData(commonTab.mCurTabIndex).info.name);

			ActivityContent.GetInstance().ShowContentFrame(GetActivityData(commonTab.mCurTabIndex).info.id, true);

			return true;
			
		}
		void ShowContent(int index, bool show = true)
		{
			ActivityInfo activityData = GetActivityData(index);

			if (activityData == null)
			{
				Logger.Assert(false, " activityData is Null! ");
				return;
			}
			int id = activityData.info.id;

			ActivityContent.GetInstance().ShowContentFrame(id,show);		
		}
		/// <summary>
		/// Returns the entry at index, or null after an assert when the list is null or empty, or
		/// when index is at or past its end.
		/// </summary>
		private ActivityInfo GetActivityData(int index)
		{
			if (null == LocalUserData.GetInstance().GameActInstance.ActivityDataList
            || 0 >= LocalUserData.GetInstance().GameActInstance.ActivityDataList.Count
            || index >= LocalUserData.GetInstance().GameActInstance.ActivityDataList.Count)
			{ 
				Logger.Assert(false, " activityDataList null!" + (null ==  LocalUserData.GetInstance().GameActInstance.ActivityDataList ? string.Empty : LocalUserData.GetInstance().GameActInstance.ActivityDataList.Count.ToString()) 
                    + "index:" + index.ToString());
				return null;
			}

			return LocalUserData.GetInstance().GameActInstance.ActivityDataList[index];
		}

		/// <summary>
		/// A null list counts as 0, so loops over it run no iterations.
		/// </summary>
		int GetActivityDataListCount()
		{
			return (null == LocalUserData.GetInstance().GameActInstance.ActivityDataList ? 0 : LocalUserData.GetInstance().GameActInstance.ActivityDataList.Count);
		}

		/// <summary>
		/// On a validity update, refreshes row contents and re-applies the highlight for the
		/// current tab without rebuilding the grid.
		/// </summary>
		void OnUpdateActValid(EventDataBase eData)
		{
			FreshListItems();
			if (commonTab != null)
			{
				SetItemStage(commonTab.mCurTabIndex);
			}

		}
		/// <summary>
		/// Handles a row click whose command is the data index. A first click on the tower or
		/// treasure activity starts an assistant dialogue whose end callback reports that click to
		/// the server. Clicking the row that is already selected stops after that; any other row
		/// moves the highlight and changes the tab.
		/// </summary>
		void OnListItemClick(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
		{
			int index = -1;
			Int32.TryParse(command, out index);
			ActivityInfo actInfo = GetActivityData(index);
			if (index == -1 || index >= GetActivityDataListCount())
			{
				Logger.Assert(false, " OnListItemClick command wrong! ");
				return;
			}


			if (actInfo.info.act_type == (int)EActivityType.eDott && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eDefendTower))
			{
                int iMsg = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eDefendTower);
				UICommonUtil.ShowAssistant(iMsg, true, false);
				Welvavex.Logic.Story.DialogueSystemEventMgr.onAssistantDialogueEndCB = OnDTAssistantDialogueEndCB;
			}
			if (actInfo.info.act_type == (int)EActivityType.eRobTreasure && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eGoForRes))
			{
                int iMsg = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.eGoForRes);
				UICommonUtil.ShowAssistant(iMsg, true, false);
				Welvavex.Logic.Story.DialogueSystemEventMgr.onAssistantDialogueEndCB = OnResAssistantDialogueEndCB;
			}
			
			if (index == commonTab.mCurTabIndex)
			{
				return;
			}
			
			SetItemStage(index);
			commonTab.ChangeTab(index);
		}

		/// <summary>
		/// Only the row keyed by index shows its check mark; rows without a check child are
		/// skipped.
		/// </summary>
		void SetItemStage(int index)
		{
			foreach (KeyValuePair<int, UnityEngine.GameObject> row in listGameobj)
			{
				UnityEngine.Transform check = row.Value.transform.FindChild("item/bk_Check");
				if (null != check)
				{
					check.gameObject.SetActive(row.Key == index);
				}
			}
		}
		
		/// <summary>
		/// Clears the static end callback so it runs only once, then reports the first tower click
		/// if it is still marked as unclicked.
		/// </summary>
		private void OnDTAssistantDialogueEndCB()
		{
			//置空
			Welvavex.Logic.Story.DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
			
			if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eDefendTower))
			{
				UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eDefendTower);
			}
		}

		/// <summary>
		/// Does the same as OnDTAssistantDialogueEndCB, but for the resource feature.
		/// </summary>
		private void OnResAssistantDialogueEndCB()
		{
			//置空
			Welvavex.Logic.Story.DialogueSystemEventMgr.onAssistantDialogueEndCB = null;
			
			if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eGoForRes))
			{
				UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eGoForRes);
			}
		}

		public override int GetOccupiedDepth()
		{
			return 2;
		}

		/// <summary>
		/// The Android back button takes the same path as the on-screen back button.
		/// </summary>
		public override void CloseByAndroidBackBtn()
		{
			base.CloseByAndroidBackBtn();
			FormBack(null, null, string.Empty);
		}

		#region prvateDataType
		/// <summary>
		/// Grid user data pairing an activity with its index in the data list; that index, not the
		/// row position, keys rows, tabs and clicks.
		/// </summary>
		public class ActivityData : GridContentUserData
		{
			public ActivityInfo info;
			public int i;
		}
		#endregion
	}
}
