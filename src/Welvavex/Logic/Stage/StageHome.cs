/*
 * Drives the home stage: loads the home scene, switches between the 3D home view and the scrolling
 * chapter maps, and routes taps on home buildings to UI frames. Scene objects and cameras are
 * looked up lazily through the scene's ResInterface and cached until Destroy or Shutdown clears
 * them. Real start-up runs from the preload callback in OnPreload, which sets up the timer, UI,
 * audio and map-change callback that the later transitions depend on. Each move between home and
 * map hides the swap behind a timed cloud animation, and UpdateScene keeps the active camera and
 * pan component matched to the current map type.
 */
using UnityEngine;
using System;
using ZensaRix.Event;
using ZensaRix.Db;
using ZensaRix.MLan;
using ZensaRix.UI;
using ZensaRix.Util;
using ZensaRix.Time;
using Welvavex.Logic.Audio.Mgr;
using Welvavex.Logic.UI;
using Welvavex.Logic.UI.Frame;
using Welvavex.Logic.Util;
using Welvavex.Logic.Scene;
using Welvavex.Logic.UData;
using Welvavex.Logic.Frame;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.NewbieGuide;
using ZensaRix.Res;

namespace Welvavex.Logic.Stage
{
	public class StageHome:StageBase
	{
		public enum EBuildColor
		{
			eColor,
			eBlack
		}
		
		public StageHome(int id):base(id)
		{
			selfCameraName = "MainCamera_Home";
		}

		public delegate void OnSelectLevel(GameObject go);
		public event OnSelectLevel onSelectLevel;
		
		private int timerID = -1;
		/// <summary>
		/// Set by OnTimerForHome2Map to the map just shown; a value above zero makes Start reopen
		/// that map instead of the home view.
		/// </summary>
		private int mShowMapId = 0;	//<当显示章节界面的时候以此地图为最后一个地图
		public int showMapIDWhenEnter
		{
			get
			{
				return mShowMapId;
			}
			set
			{
				mShowMapId = value;
			}
		}
		
		private GameObject _rootGo = null;
		private GameObject _mainCamera_Home = null;
		private GameObject _homeRoot = null;
		private GameObject _home_LD = null;
		private GameObject _home_LD_Programming = null;
		private GameObject _chapter_line = null;
		private GameObject _chapter_lineElite = null;
		private Camera _homeCam = null;
		private Camera _mapCam = null;
		private GameObject _cloudObj = null;
		private PanWithMultiLayerSky _mapPanComp = null;
		private PanWithAnimation _homePanComp = null;
		private ResInterface _resInter = null;
		private SocialData socialData;
		private EMapType lastMapType = EMapType.eNone;
		private int home2Mapid = 0;
		
		/// <summary>
		/// Like the other lazy accessors here, this caches the object on its first successful
		/// lookup and returns null while ResInterface is missing, so a failed lookup is retried on
		/// the next access.
		/// </summary>
		public GameObject homeRoot
		{
			get
			{
				if(null == _homeRoot && null != resInter)
				{
					_homeRoot = resInter.GetGo("HomeRoot");
				}
				return _homeRoot;
			}
		}
		
		public GameObject chapter_line
		{
			get
			{
				if(null == _chapter_line && null != resInter)
				{
					_chapter_line = resInter.GetGo("chapter_line");
				}
				return _chapter_line;
			}
		}
		
		public GameObject chapter_lineElite
		{
			get
			{
				if(null == _chapter_lineElite && null != resInter)
				{
					_chapter_lineElite = resInter.GetGo("chapter_lineElite");
				}
				return _chapter_lineElite;
			}
		}
		
		public GameObject mainCamera_Home
		{
			get
			{
				if(null == _mainCamera_Home && null != resInter)
				{
					_mainCamera_Home = resInter.GetGo("MainCamera_Home");
				}
				return _mainCamera_Home;
			}
		}
		
		public GameObject home_LD
		{
			get
			{
				if(null == _home_LD && null != resInter)
				{
					_home_LD = resInter.GetGo("Home_LD");
				}
				return _home_LD;
			}
		}
		
		public GameObject home_LD_Programming
		{
			get
			{
				if(null == _home_LD_Programming && null != resInter)
				{
					_home_LD_Programming = resInter.GetGo("Home_LD_Programing");
				}
				return _home_LD_Programming;
			}
		}
		
		public Camera homeCam
		{
			get
			{
				// The home camera sits four levels under Home_LD_Programing; homePanComp and
				// GetMainCameraRootGo rely on this nesting.
				if(null == _homeCam && null != home_LD_Programming)
				{
					Transform homeCameraTran = home_LD_Programming.transform.Find("CameraAnimRoot/WatchBuildingAnim/SubAnim/MainCamera");
					if(null != homeCameraTran)
					{
						_homeCam = homeCameraTran.GetComponent<Camera>();
					}
				}
				return _homeCam;
			}
		}
		
		public Camera mapCam
		{
			get
			{
				// The map camera is the child named Camera under MainCamera_Home, so its parent is
				// MainCamera_Home itself.
				if(null == _mapCam && null != mainCamera_Home)
				{
					Transform mapCameraTran = mainCamera_Home.transform.Find("Camera");
					if(null != mapCameraTran)
					{
						_mapCam = mapCameraTran.GetComponent<Camera>();
					}
				}
				return _mapCam;
			}
		}
		
		public GameObject cloudObj
		{
			get
			{
				if(null == _cloudObj && null != resInter)
				{
					_cloudObj = resInter.GetGo("UICloud");
				}
				return _cloudObj;
			}
		}
		
		public PanWithMultiLayerSky mapPanComp
		{
			get
			{
				if(null == _mapPanComp && null != mainCamera_Home)
				{
					object compObj = mainCamera_Home.GetComponent(typeof(PanWithMultiLayerSky));
					_mapPanComp = compObj as PanWithMultiLayerSky;
				}
				return _mapPanComp;
			}
		}
		
		public PanWithAnimation homePanComp
		{
			get
			{
				if(null == _homePanComp && null != homeCam)
				{
					// parent.parent climbs from MainCamera past SubAnim to WatchBuildingAnim,
					// where the pan component is expected to be.
					_homePanComp = homeCam.transform.parent.parent.GetComponent<PanWithAnimation>();
				}
				return _homePanComp;
			}
		}
		
		public ResInterface resInter
		{
			get
			{
				// GameObject.Find only sees active objects, so this stays null until the
				// ResInterface object is active in the loaded scene.
				if(null == _resInter)
				{
					GameObject sceneGo = GameObject.Find("ResInterface");
					if(null != sceneGo)
					{
						_resInter = sceneGo.GetComponent<ResInterface>();
					}
				}
				return _resInter;
			}
		}
		
		private GameObject rootGo
		{
			get
			{
				if(null == _rootGo && null != resInter)
				{
					_rootGo = resInter.GetGo("HomeRoot");
				}
				return _rootGo;
			}
		}
		
		public override void Shutdown ()
		{
			// Clears every cached scene reference and the per-session state so a new session
			// starts from empty caches and the default map type.
			_rootGo			 	= null;
			_homeRoot			= null;
			_mainCamera_Home 	= null;
			_home_LD			= null;
			_home_LD_Programming= null;
			_homeCam 			= null;
			_mapCam 			= null;
			_mapPanComp 		= null;
			_homePanComp 		= null;
			_cloudObj 			= null;
			mShowMapId 			= 0;
			socialData 			= null;
			lastMapType 		= EMapType.eNone;
			home2Mapid 			= 0;
			mapUtilInstance		= null;
			timer				= null;
			
			lastMapType = EMapType.eNone;
			UnloadScene();
			base.Shutdown();
		}
		
		private void UnloadScene()
		{
			// Loading a separate level replaces the home scene, after which unused assets can be
			// released.
			Application.LoadLevel("Use4Shutdown");
			Resources.UnloadUnusedAssets();
		}
		
		private static StageHome instance = null;
		public static StageHome GetInstance()
		{
			// Lazily created singleton that always uses stage id 3.
			if(instance == null)
				instance = new StageHome(3);
			return instance;
		}
		
		public static StageParam CreateStageParam()
		{
			return new StageHomeParam();
		}
		
		public override void OnPreload()
		{
			// The scene-load callback is the real entry point: it drops isStartFlag for one
			// Start(null) call and then restores it.
			LoadMgrFact.Inst().AddRes(ELoaderType.eLoadScene, "Home", delegate(string str, object obj)
			{
				isStartFlag = false;
				Start(null);
				isStartFlag = true;
			}, string.Empty);
		}

	    public override bool IsNeedShowLoadUI()
	    {
	        return true;
	    } 
		
		/// <summary>
		/// While true, Start returns at once, so calls made by the normal stage flow do nothing and
		/// only the preload callback runs the setup.
		/// </summary>
		private bool isStartFlag = true;
		public override void Start(StageParam param)
		{
			if(isStartFlag)
			{
				return;	//< 正常启动流程
			}
			// Resetting lastMapType forces the first UpdateScene to pick a camera even if the map
			// type matches the one from the last session.
			lastMapType = EMapType.eNone;
			GUIFrameMgrFactory.GetInstance().EnableUIInput(true, EUIRootType.eAllRoot);
			cloudObj.SetActive(false);
			// The timer must be set here before any cloud, click or map transition is used, since
			// they all create timers on it.
			timer = ZensaRix.Time.TimerFactory.GetInstance();
			
			AudioMgr.GetInstance().Play( "bgm_home", 0.6f, true );
			GUIFrameFact.Build_HomeUI();
			socialData = SocialData.Get();
			socialData.init();
			ShareEntryPro();
			EffectPlayCenter.GetInstance().RegisterForBattle();

			EventSystem.Instance().RegistEventListener("battle", Play);
			
			ResetPVPCount.GetInstance();
			//设置地图切换回调,切换地图时候就是更新摄像机的类型
			IGameMapFactory.GetInstance().SetMapChangeCB(OnMapChanged);
			FreshCurMapIdx_Diff();
			// A stored map id means the player is returning from battle, so the map view is
			// reopened rather than the home view.
			if(showMapIDWhenEnter > 0)
			{
				OnMapChanged(-1, showMapIDWhenEnter, true);
				// In the eHomeShowBattleInfo case the redirect flag is cleared first and the
				// battle's stage is reopened with its info panel; otherwise the map list opens
				// without the cloud animation because EFrom.eBattle is passed.
				if(UICommonUtil.LOSE_HOME == UICommonUtil.ELose2Home.eHomeShowBattleInfo)
				{
                    UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eNone;
                    ShowHome2Map_SelectedOneStage(BattleData.GetInstance().StageID, showMapIDWhenEnter, IGameMapFactory.GetInstance().GetCurMapDifficulty());
				}
				else
				{
					ShowHome2Map(showMapIDWhenEnter, IGameMapFactory.GetInstance().GetCurMapDifficulty(), EFrom.eBattle);
				}		
			}
			else
			{
				// Home path: show the home frame, select map 0, then honour any pending LOSE_HOME
				// redirect.
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStageHomeFrame, true);
				IGameMapFactory.GetInstance().SetCurMap(0);
				SwitchFrame();
			}

			base.Start (param);
		}	
		
		/// <summary>
		/// Unregisters battle effects, audio and the battle listener, drops the cached cameras and
		/// home root, and hands finCB to the frame manager so it runs when the home UI has been
		/// torn down.
		/// </summary>
		public override void Destroy (Void_Void finCB)
		{
			EffectPlayCenter.GetInstance().UnregisterForBattle();
			AudioMgr.GetInstance().Stop();
			EventSystem.Instance().UnregistEventListener("battle", Play);
			
			_homeRoot = null;
			_homeCam = null;
			_mapCam = null;
			
			GUIFrameMgrFactory.GetInstance().destroyFrameFinCB = finCB;
			GUIFrameFact.Destroy_HomeUI();
			base.Destroy(null);
		}
		
		#region CAMERA

		private ITimer timer;
		/// <summary>
		/// Plays the cloud animation backwards from its end at speed 2.5, then forwards from the
		/// start once the 620 delay passes, and hides the cloud after 1500; the screen stays
		/// blocked for input until then. Callers switch the map at 520, while the clouds cover the
		/// screen.
		/// </summary>
		private void PlayCloudAnim()
		{
			//特殊
			UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eNotCard);
			
			cloudObj.SetActive(true);
			Camera cloudCamera = GameObject.Find("UICloud/Camera").GetComponent<Camera>();
			cloudCamera.enabled = true;
			cloudCamera.depth = 100.0f;
			
			Animation cloudAnim = GameObject.Find("UICloud/Anchor/Panel/UICloudEffect").GetComponent<Animation>();
			cloudAnim.wrapMode = WrapMode.Once;
		
			foreach(AnimationState animState in cloudAnim)
			{
				animState.speed = -2.5f;
				animState.time = animState.length;
			}
			cloudAnim.Play();
			timer.Create(620, delegate()
			             {
				foreach(AnimationState animState in cloudAnim)
				{
					animState.speed = 2.5f;
					animState.time = 0;
				}
				cloudAnim.Play();
			},out timerID,false,false,false);
			timer.Start(timerID);
			
			timer.Create(1500, delegate()
			{
				cloudCamera.enabled = false;
				cloudObj.SetActive(false);
				//特殊
				UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
			},out timerID,false,false,false);
			timer.Start(timerID);
		}
		
		/// <summary>
		/// Refreshing the scene first means the returned camera always matches the current map
		/// type, even if the type changed without a callback.
		/// </summary>
		public override Camera GetMainCamera()
		{
			// 更新摄像机状态
			UpdateScene();
			return base.GetMainCamera();
		}	
		
		public override GameObject GetMainCameraRootGo()
		{
			Camera mainCam = GetMainCamera();
			// The home camera is nested two levels deeper than the map camera, so its root is the
			// grandparent instead of the parent.
			if(IGameMapFactory.GetInstance().GetCurMapType() == EMapType.eHomeMap)
			{
				return mainCam.transform.parent.parent.gameObject;
			}
			else
			{
				return mainCam.transform.parent.gameObject;
			}
		}
		
		/// <summary>
		/// Home maps use the animated home pan, PVE and PVP maps share the multi-layer sky pan, and
		/// any other type returns null.
		/// </summary>
		public MonoBehaviour GetPanComponent(EMapType type)
		{			
			MonoBehaviour panComp = null;
			switch(type)
			{
			case EMapType.eHomeMap:
				panComp = homePanComp;
				break;
			case EMapType.ePveMap:
			case EMapType.ePvpMap:
				panComp = mapPanComp;
				break;
			default:
				break;
			}
			return panComp;
		}
		#endregion

		#region GameAnnounce
		private void ShareEntryPro()
		{
			// The listener is registered before the request so the entry-init event cannot arrive
			// unheard; when the request is not sent the listener is removed again.
			UICommonUtil.hasNotice = false;
			IEventFactory.GetInstance().RegisterEvent(EventID.EID_GAMENOTICE_ENTRY_INIT, ShowGameAnnounceFrame);
			bool result = IGameNetFactory.GetInstance().FreshListOutOfEntry();
			if(!result)
			{
				IEventFactory.GetInstance().UnregisterEvent(EventID.EID_GAMENOTICE_ENTRY_INIT, ShowGameAnnounceFrame);
			}
		}
		
		private void ShowGameAnnounceFrame(EventDataBase eData)
		{
			Logger.LogMsg(" Unregister ShowGameAnnounceFrame!!! ");
			// The handler removes itself, so it runs once for each request.
			IEventFactory.GetInstance().UnregisterEvent(EventID.EID_GAMENOTICE_ENTRY_INIT, ShowGameAnnounceFrame);
			// The announcement opens only when notice data exists and the guide_id is greater than
			// 300; otherwise the notice flag is cleared.
			if(GameNoticeData.GetInstance().HasNoticeData() && LocalUserData.GetInstance().userListData.guide_id > 300)
			{
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGameAnnounceFrame, false);
			}
			else
			{
				UICommonUtil.hasNotice = false;
			}
		}
		#endregion
		
		#region Frame
		/// <summary>
		/// Opens the frame named by the pending LOSE_HOME value and resets it to eNone so the
		/// redirect happens once; any other value, eNone included, is only logged.
		/// </summary>
		private void SwitchFrame()
		{
			switch(UICommonUtil.LOSE_HOME)
			{
			case UICommonUtil.ELose2Home.eHomeShowArena:
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eArenaFrame, false, null);
                UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eNone;
				break;
				
			case UICommonUtil.ELose2Home.eHomeShowDott:
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDottFrame, false, null);
                UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eNone;
				break;
				
			case UICommonUtil.ELose2Home.eHomeShowActivity:
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGameActivityFrame, false, null);
                UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eNone;
				break;
				
			case UICommonUtil.ELose2Home.eHomeChangeFormArmy:
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eChangeFormArmy, false, null);
                UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eNone;
				break;
				
			case UICommonUtil.ELose2Home.eHomeBag:			// 进背包
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePropFrame, false, null);
                UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eNone;
				break;
				
			case UICommonUtil.ELose2Home.eHomeChangeStrong:			// 进强化面板
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStrongFrameId, false, null);
                UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eNone;
				break;
				
			case UICommonUtil.ELose2Home.eHeroCall:
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGachaFrame, false, null);
                UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eNone;
				break;

			case UICommonUtil.ELose2Home.eHome2CardList:			// 进卡牌界面
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCardListFrame, false, null);
                UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eNone;
				break;
			default:
				Logger.LogMsg(" Switch Frame type not found:" + UICommonUtil.LOSE_HOME.ToString());
				break;
			}
		}
		#endregion
		
		#region Map
		/// <summary>
		/// Whenever the map pan component exists it scrolls to curMapId after the scene update; the
		/// lastMapId and PanMovePage arguments are not read.
		/// </summary>
		private void OnMapChanged(int lastMapId, int curMapId, bool PanMovePage)
		{	
			UpdateScene();
			
			if(null != mapPanComp)
			{
				mapPanComp.PanMovePage(curMapId, true);
			}
		}
		
		/// <summary>
		/// This overload only brings the camera and map crossing state up to date, without
		/// scrolling.
		/// </summary>
		private void OnMapChanged(int lastMapId, int curMapId)
		{
			UpdateScene();
		}
		#region scene
		/// <summary>
		/// When the map type is unchanged only the map crossing state is refreshed; otherwise the
		/// scene camera is swapped and the page-scroll handler is removed for the home map or added
		/// for map types.
		/// </summary>
		private void UpdateScene()
		{
			EMapType curMapType = IGameMapFactory.GetInstance().GetCurMapType();
			if(curMapType == lastMapType)
			{
				if(null != mapPanComp)
				{
					RefreshMap();
				}
				return;	//<　类型相同摄像机就一样
			}
			
			FreshHomeSceneCamera(curMapType);
			
			if(IGameMapFactory.GetInstance().GetCurMapType() == EMapType.eHomeMap)
			{
				if(null != mapPanComp)
				{
					mapPanComp.onPageScroll -= OnPageScroll;
				}
			}
			else 
			{
				if(null != mapPanComp)
				{
					mapPanComp.onPageScroll += OnPageScroll;
					RefreshMap();
				}
			}
			// Recorded last, so the next call with the same type takes the early return.
			lastMapType = curMapType;
		}

		#endregion
		
		#region change scene camera
		/// <summary>
		/// Exactly one of the two setups is active: the home map enables the Home_LD objects and
		/// uses homeCam, while any other type enables HomeRoot and MainCamera_Home and uses mapCam;
		/// listeners are then told the new type.
		/// </summary>
		public void FreshHomeSceneCamera(EMapType curMapType)
		{
			Camera curMapCam = null;
			if(curMapType == EMapType.eHomeMap)
			{
				resInter.ActiveGo("HomeRoot", false); 
				resInter.ActiveGo("MainCamera_Home", false);
				resInter.ActiveGo("Home_LD", true);
				resInter.ActiveGo("Home_LD_Programing", true);
				curMapCam = homeCam;
			}
			else
			{
				resInter.ActiveGo("HomeRoot", true); 
				resInter.ActiveGo("MainCamera_Home", true);
				resInter.ActiveGo("Home_LD", false);
				resInter.ActiveGo("Home_LD_Programing", false);
				curMapCam = mapCam;
			}
			SetMainCamera(curMapCam);
			IEventFactory.GetInstance().SendEvent(new Event_SettingHomeSceneCamera(curMapType));
		}
		
		/// <summary>
		/// Passes the same flag to the pan, scale and rotate camera components by name.
		/// </summary>
		public void EnableCameraControl(bool flag)
		{
			EnableComponent("PanCamera", flag);
			EnableComponent("ScaleCamera", flag);
			EnableComponent("RotCamera", flag);
		}
		
		/// <summary>
		/// Reads the base mainCamera field directly, so unlike GetMainCamera this does not refresh
		/// the scene first; nothing happens if there is no camera or no RPG_Camera on it.
		/// </summary>
		public void EnableRPGCamera(ELockHandler eh, bool isLock)
		{
			if(null == mainCamera)
			{
				return;
			}
			object compObj = mainCamera.GetComponent(typeof(RPG_Camera));
			RPG_Camera comp = compObj as RPG_Camera;
			if(null != comp)
			{
				comp.LockCamera(eh, isLock);
			}
		}

		#endregion
		#endregion
		
		#region Input
		protected override void InputCallBack( InputAction inAct )
		{
			
			// Dialogues are hidden on every input action before it is handled; only single-point
			// clicks go on to building selection.
			EventSystem.Instance().DispatchEvent("hideDialogues", null);
			switch(inAct.id)
			{
			case InputActionID.IA_ONEPOINT_CLICK:
				{
					IA_OnePointClick ifi = inAct as IA_OnePointClick;
					ClickHomeBuildings(ifi.pos);
				}
				break;
			}
		}	
		/// <summary>
		/// Listener for the "battle" event registered in Start; it moves to the battle stage.
		/// </summary>
		void Play(EventBase be)
		{
			NextStage(EStageType.eStageBattle);
		}
		
		/// <summary>
		/// Set for a 1300 timer delay after each accepted click so rapid taps are ignored.
		/// </summary>
		bool clickFlag = false;
		bool ClickHomeBuildings(Vector2 screenPos)
		{
			if(GUIFrameMgrFactory.GetInstance().IsBusyActiving())
			{
				return false;
			}
			
			if(clickFlag)
			{
				return false;
			}
			// The cooldown starts before the camera-moving and guide checks, so a click rejected
			// by them still starts the delay.
			clickFlag = true;
			timer.Create(1300,delegate(){clickFlag = false;},out timerID,false,false,false);
			timer.Start(timerID);
			if(mapPanComp.cameraMoveing)
			{
				return false;
			}
			// 新手指引强制点击
			if(NewbieCommon.FORBID_TOUCH_LEVEL)
			{
				return false;
			}
			// The ray is tested only against the "selectable" layer, out to a distance of 10000.
			int mask = 1 << LayerMask.NameToLayer("selectable");
			RaycastHit hit;
			Camera mainCam = GetMainCamera();
			if(null == mainCam)
			{
				Logger.Assert(false, " StageHome mainCamera is Null! ");
				return false;
			}
			Ray ray = mainCam.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0));
			if(!Physics.Raycast(ray, out hit, 10000.0f, mask))
			{
				return false;
			}
			
			// name is assigned inside each tested condition, so it holds the string of the branch
			// that matched or of the last one tested.
			string name = string.Empty;
			feature_unlock_info.feature_unlock_info_data unlockData = null;
			bool bUpdateFrameData = false;
			
			// Each feature building checks the main feature status first, then the unlock rule;
			// only an unlocked feature opens its frame and sets bUpdateFrameData.
			if(hit.transform.gameObject.name.Equals(name = "FaithTower"))
			{
				if(!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eTower, true))
				{
					return false;
				}
				bool isUnlock = false;
				feature_unlock_info.feature_unlock_info_data unlockDataTemp = Formula_cs.IsFeatureUnlock(EHomeFeature.eHomeTower, out isUnlock);
				unlockData = unlockDataTemp;
				if(isUnlock)
				{ 
					if(!UICommonUtil.UnlockNewFeature(EHomeFeature.eDefendTower, true))
					    return false;
					if(!LocalUserData.GetInstance().GameActInstance.EnableOpenDott())
					{
						MessageBox.Show((MLangMgr.Inst().GetText(70158)+ " " +(LocalUserData.GetInstance().GameActInstance.GetCurDottStageId()).ToString()), EMsgBoxType.eTips);
						return false;
					}
						
					bUpdateFrameData = true;
					DottFrame frame = (GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eDottFrame)) as DottFrame;
					// The Dott frame is given a fixed ActivityId before it opens, so it starts in
					// the tower mode and not for an activity.
					frame.ActivityId = 99999999;
					GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDottFrame, true);
				}
			}
			else if(hit.transform.gameObject.name.Equals(name = "Arena"))
			{
				if(!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eArena, true))
				{
					return false;
				}
				bool isUnlock = false;
				feature_unlock_info.feature_unlock_info_data unlockDataTemp = Formula_cs.IsFeatureUnlock(EHomeFeature.eHomeArena, out isUnlock);
				unlockData = unlockDataTemp;
				if(isUnlock)
				{
					if(LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeArena))
					{
						HomeFrame homeFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
						homeFrame.ClearNewFeatureHalo();
					}
					bUpdateFrameData = true;
					GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eArenaFrame, false, null);
				}
			}
			else if(hit.transform.gameObject.name.Equals(name = "coin"))
			{
				if(!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eRes, true))
				{
					return false;
				}
				bool isUnlock = false;
				feature_unlock_info.feature_unlock_info_data unlockDataTemp = Formula_cs.IsFeatureUnlock(EHomeFeature.eHomeRes, out isUnlock);
				unlockData = unlockDataTemp;
				if(isUnlock)
				{
					if(LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eHomeRes))
					{
						HomeFrame homeFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eStageHomeFrame) as HomeFrame;
						homeFrame.ClearNewFeatureHalo();
					}
					bUpdateFrameData = true;
					// The coin building opens the map view at the PVP map's position index, with
					// normal difficulty and the cloud transition.
					ShowHome2Map(IGameMapFactory.GetInstance().GetCurMapPosIdxByMapType(EMapType.ePvpMap), EStageDifficulty.eNormal, EFrom.eHome);
				}
			}
			else if(hit.transform.gameObject.name.Equals(name = "WorldBoss"))
			{
				if(!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eBoss, true))
				{
					return false;
				}
				bool isUnlock = false;
				feature_unlock_info.feature_unlock_info_data unlockDataTemp = Formula_cs.IsFeatureUnlock(EHomeFeature.eWorldBoss, out isUnlock);
				unlockData = unlockDataTemp;
				if(isUnlock)
				{
					bUpdateFrameData = true;
					GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eWorldBossEntryFrame, false);
				}
			}
			else if(hit.transform.gameObject.name.Equals(name = "NewMap"))
			{
				if(!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eMap, true))
				{
					return false;
				}
				bUpdateFrameData = true;
				ShowHome2Map();
			}
			else if(hit.transform.gameObject.name.Equals(name = "Summon"))
			{
				if(!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eGacha, true))
				{
					return false;
				}
				bUpdateFrameData = true;
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGachaFrame, false);
			}
			else if(hit.transform.gameObject.name.Contains(name = "guanqia"))//选择关卡
			{
				bUpdateFrameData = true;
				if(onSelectLevel!=null)
				{
					onSelectLevel(hit.transform.gameObject);
				}
			}
			else if(hit.transform.gameObject.name.Contains(name = "flag_unlock_feature"))
			{
				bUpdateFrameData = true;
				string text = MLangMgr.Inst().GetTextById(60003, new string[] { hit.transform.gameObject.GetComponent<NewFeatureMono>().feature_name });
				MessageBox.Show(text, EMsgBoxType.eOkBtn);
			}
			else  if(hit.transform.gameObject.name.Contains(name = "Guild"))
			{
				if(!LocalUserData.GetInstance().GetMainFeatureStatus(EMainFeature.eGuild, true))
				{
					return false;
				}
				bool isUnlock = false;
				feature_unlock_info.feature_unlock_info_data unlockDataTemp = Formula_cs.IsFeatureUnlock(EHomeFeature.eGuild, out isUnlock);
				unlockData = unlockDataTemp;
				bUpdateFrameData = true;
				// The guild shows its unlock text whether or not the feature is unlocked.
				MessageBox.Show(MLangMgr.Inst().GetText(unlockData.msg), EMsgBoxType.eTips);
			}
			if(!name.Equals(string.Empty))
			{
				// Listeners are told which building name was tapped.
				Event_Click3DBuilding event_unlockFeature = new Event_Click3DBuilding();
				event_unlockFeature.build_name = name;
				IEventFactory.GetInstance().SendEvent(event_unlockFeature);
			}
			
			// A locked feature leaves bUpdateFrameData false, so its unlock message is shown; for
			// example tapping a locked Arena shows the arena's unlock data.
			if(!bUpdateFrameData)
			{
				UICommonUtil.ShowFeatureUnlockMsg(unlockData);
			}
			return true;
		}
		
		/// <summary>
		/// mapid 0 means the latest map; coming from battle skips the cloud animation and switches
		/// at once, any other origin switches 520 into the cloud animation.
		/// </summary>
		public void ShowHome2Map(int mapid = 0,  EStageDifficulty mapDiff = EStageDifficulty.eNormal, EFrom from=EFrom.eHome)
		{
			home2Mapid = mapid;
			GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
			
			switch(from)
			{
			case EFrom.eBattle:
				OnTimerForHome2Map(mapDiff);
				break;
			default:
				PlayCloudAnim();
				timer.Create(520, delegate()
				{
					OnTimerForHome2Map(mapDiff);
				},out timerID,false,false,false);
				timer.Start(timerID);
				break;
			}
		}

		private void OnTimerForHome2Map(EStageDifficulty mapDiff)
		{
			IGameMapFactory.GetInstance().SetCurMapDifficulty(mapDiff);
			// For example home2Mapid 0 with a latest map of 5 opens map 5, while home2Mapid 3
			// opens map 3.
			int mapId = (home2Mapid == 0 ? IGameMapFactory.GetInstance().GetLatestMap() : home2Mapid);
			IGameMapFactory.GetInstance().SetCurMap(mapId);
			if(null != mapPanComp)
			{
				mapPanComp.PanMovePage(mapId, true);
			}
			// The PVP map opens its own selection frame, and every other map type opens the common
			// map selection frame.
			if(IGameMapFactory.GetInstance().GetCurMapType() == EMapType.ePvpMap)
			{
				//因为指引中指向了竞技场按钮，直接打开竞技场按钮界面
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eSelectPvpMapFrame, true);
			} 
			else 
			{
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eSelectMapFrame, true);
			}
			
			// Remembered so that a return from battle reopens this same map.
			showMapIDWhenEnter = mapId;
		}
		
		/// <summary>
		/// Used when returning from a lost battle: after the clouds it opens the map with its chest
		/// box hidden and then the info panel for stageId, whose close callback clears the
		/// equipped-card cache and starts frame recovery.
		/// </summary>
		public void ShowHome2Map_SelectedOneStage(int stageId,  int mapid, EStageDifficulty mapDiff = EStageDifficulty.eNormal)
		{
			PlayCloudAnim();
			timer.Create(520, delegate()
			{
				GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
				GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStageHomeFrame, true);
				
				IGameMapFactory.GetInstance().SetCurMapDifficulty(mapDiff);
				IGameMapFactory.GetInstance().SetCurMap(mapid);
				mapPanComp.PanMovePage(mapid, true);

				SelectMapFrame frame = (SelectMapFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSelectMapFrame);
				frame.show_box = false;
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eSelectMapFrame, true);
				// The info panel is skipped only when the player is on guide Guide_Fight1_3 and
				// the latest PVE stage id is 1103.
				if(LocalUserData.GetInstance().userListData.guide_id != Guide_Fight1_3.GUIDE_ID || IGameMapFactory.GetInstance().GetLatestPveStage().stageInfoData.id != 1103)
				{
					PveStageInfoFrame stageInfoFrame = (PveStageInfoFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePveStageInfoFrame);
					stageInfoFrame.curStageId = stageId;
					stageInfoFrame.curMapId = mapid;
					GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.ePveStageInfoFrame, false, delegate()
					                                              {
						// 人物属性中缓存了装备者的详细信息，当其没有装备，需要清理对应的缓存。
						FrameRecover.Inst().RemoveCaCheAtId(GUIFrameID.eCardAttrWithEquip);
						FrameRecover.Inst().StartRecover();
					});				
				}
			},out timerID,false,false,false);
			timer.Start(timerID);
		}

		/// <summary>
		/// Same cloud-covered switch as ShowHome2Map but to an explicit map id, with the home frame
		/// deactivated first.
		/// </summary>
		public void ShowHomeMapFalg(int mapId, EStageDifficulty mapDiff = EStageDifficulty.eNormal)
		{
			GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
			PlayCloudAnim();
			timer.Create(520, delegate()
			{
				GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStageHomeFrame, true);
				IGameMapFactory.GetInstance().SetCurMapDifficulty(mapDiff);
				IGameMapFactory.GetInstance().SetCurMap(mapId);

				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eSelectMapFrame, true);
				mapPanComp.PanMovePage(mapId, true);
			},out timerID,false,false,false);
			timer.Start(timerID);
		}
		
		public void ShowMap2Home()
		{
			PlayCloudAnim();
			timer.Create(520,OnTimerForMap2Home,out timerID,false,false,false);
			timer.Start(timerID);
		}
		
		/// <summary>
		/// Map 0 is the home map; selecting it lets the map-change callback swap the camera back to
		/// the home view.
		/// </summary>
		private void OnTimerForMap2Home()
		{
			GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(true);
			IGameMapFactory.GetInstance().SetCurMap(0);
			GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eStageHomeFrame, true);
		}
		
		public GameObject GetMapRootGo()
		{
			return rootGo;
		}
		
		// 同时改变 IGameMapFactory 的索引
		public bool OnPageScroll(int desSceneIdx, int curSceneIdx)
		{
			if(null == mapPanComp)
			{
				return false;
			}
			IGameMapFactory.GetInstance().SetCurMap(desSceneIdx);
			RefreshMap();
			return true;
		}
		
		/// <summary>
		/// The enum value is passed as an int, so eColor gives 0 and eBlack gives 1, to every
		/// ChangeMeshTexture under the building.
		/// </summary>
		public void ChangeBuildingColor(GameObject buildGo, EBuildColor color)
		{
			int toColor = (int)color;
			Component[] comps = buildGo.transform.GetComponentsInChildren(typeof(ChangeMeshTexture));
			for(int i = 0; i < comps.Length; ++i)
			{
				(comps[i] as ChangeMeshTexture).ChangeColor(toColor);
			}
		}
		
		/// <summary>
		/// On the home map only page 0 can be crossed; on any other map page 0 is closed and pages
		/// 1 to 19 open up to the latest map, so with latest map 3 pages 1 to 3 open and 4 to 19
		/// stay closed.
		/// </summary>
		private void RefreshMap()
		{
			int latesMapId = IGameMapFactory.GetInstance().GetLatestMap();
			
			if(IGameMapFactory.GetInstance().GetCurMap() == 0)
			{ 
				mapPanComp.SetCanCross(0, true);
				for(int i = 1; i <= 19; ++i)
				{
					mapPanComp.SetCanCross(i, false);
				}
			}
			else
			{
				mapPanComp.SetCanCross(0, false);
				for(int i = 1; i <= 19; ++i)
				{
					mapPanComp.SetCanCross(i, (latesMapId >= i ? true : false));
				}
			}
		}

	    /// <summary>
	    /// Creates the shared GameMapCommonUtil on first use and passes the call on to it.
	    /// </summary>
	    public void FreshCurMapIdx_Diff()
	    {
			if(mapUtilInstance == null)
			{
				mapUtilInstance = GameMapCommonUtil.GetInstance();
			}
		    mapUtilInstance.FreshCurMapIdx_Diff();
	    }
		
		private GameMapCommonUtil mapUtilInstance = null;
		
		/// <summary>
		/// On resume the marquee frame is deactivated if it is showing.
		/// </summary>
		public override void OnApplicationPause ( bool aPause )
		{
			if(!aPause)
			{
				if(GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eMarqueeFrame, false))
				{
					GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eMarqueeFrame, true);
				}
			}
		}

		/// <summary>
		/// Losing focus is treated as a pause and regaining it as a resume.
		/// </summary>
		public override void OnApplicationFocus (bool focus)
		{
			OnApplicationPause(!focus);
		}
		#endregion
	}
}
