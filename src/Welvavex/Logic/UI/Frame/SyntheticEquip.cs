/*
 * Runs the equipment synthesis screen as one state of the equipment state manager, working along a
 * recipe chain held in curData and nextData. Start takes both from the control frame when it holds
 * them, otherwise derives them from the current equipment. It then shows the synthesis panel,
 * hands the data to SyntheticEquipMono and subscribes five GUI handlers, which End removes.
 * EquipSyntheticBtn moves to a deeper recipe or to an ingredient's drop list, EquipReturnSynthetic
 * and BackState move back, and EquipSynthetic sends the combine request through SendMessage. A
 * successful combine either leaves the frame or advances the chain and refreshes.
 */
using ZensaRix.UI;
using ZensaRix.MLan;
using ZensaRix.Util;
using  Welvavex.Logic.UData;
using UnityEngine;
using ZensaRix.Db;
using Welvavex.Logic.Frame;
using ZensaRix.Event;
using Welvavex.Logic.Util;
using Welvavex.Logic.PlayerPackage;
using ZensaRix.NetWork;
using SimpleJson;

namespace Welvavex.Logic.UI.Frame
{
	public class SyntheticEquip : EquipStateBase 
	{
		UnityEngine.Animation  ani;
		UnityEngine.Animation  curAni;
		GameObject root;
		SyntheticEquipMono syntheticMono;
		/// <summary>
		/// Drop stages cached by DropEnable for the id held in cardDropId.
		/// </summary>
		System.Collections.Generic.List<stage_info.stage_info_data> cardDropList;
		//掉落信息对应的碎片id
		int cardDropId = 0;
		/// <summary>
		/// The recipe pair shown by the panel. Both are filled from GetNextData, and curData is
		/// taken from nextData's whole field.
		/// </summary>
		EquipData curData;
		EquipData nextData;
		private EIDType id_type;
		/// <summary>
		/// Applied to root by CallAnim when the panel tween ends. End clears it.
		/// </summary>
		private bool isShowUI = true;
	
		public SyntheticEquip(){
			mState = EquipBranchState.ESynthetic;
		}
		public override void Start(){
			isShowUI = true;
			ControlEqiupFrame frame=ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as ControlEqiupFrame;
			if (frame == null)
			{
				Logger.LogMsg("cef");
				return;
			}
			if (frame.controlEquipment == null)
			{
				Logger.LogMsg("cef control");
				return;
			}
			// The control frame's saved pair is used only when both halves are set. Otherwise the
			// pair is rebuilt from the current equipment's whole field.
			if((null != frame.controlEquipment.curData) && null != frame.controlEquipment.nextData){
				nextData = frame.controlEquipment.nextData;
				curData = frame.controlEquipment.curData;
			}else{
				if (LocalUserData.GetInstance().mPlayerPackageData == null)
				{
					Logger.LogMsg("mPlayerPackageData");
					return;
				}
				if (EquipStateManager.Inst().equipData == null)
				{
					Logger.LogMsg("mPlayerPackageData");
					return;
				}
				if (EquipStateManager.Inst().equipData.equip_Info == null)
				{
					Logger.LogMsg("mPlayerPackageData");
					return;
				}
				nextData = LocalUserData.GetInstance().mPlayerPackageData.GetNextData(EquipStateManager.Inst().equipData.equip_Info.whole);
				curData = LocalUserData.GetInstance().mPlayerPackageData.GetNextData(nextData.equip_Info.whole);
			}
			// Each check below logs and returns before the handlers are subscribed, so an early
			// exit leaves the state listening to no GUI events.
			if (EquipStateManager.Inst().GetRoot() == null)
			{
				Logger.LogMsg("GetRoot");
				return;
			}
			if (EquipStateManager.Inst().GetRoot().transform.FindChild("synthesis") == null )
			{
				Logger.LogMsg("synthesis");
				return;
			}
			root = EquipStateManager.Inst().GetRoot().transform.FindChild("synthesis").gameObject;
			if (root == null)
			{
				Logger.LogMsg("root");
				return;
			}
			syntheticMono = root.GetComponent<SyntheticEquipMono>();
			root.SetActive(true);
			curAni = root.GetComponent<UnityEngine.Animation>();
			if (curAni == null)
			{
				Logger.LogMsg("curAni");
				return;
			}
			if (root.GetComponent<QuickCallAnim>() == null)
			{
				Logger.LogMsg("CallAnim");
				return;
			}
			root.GetComponent<QuickCallAnim>().pQuickTweenEvent = CallAnim;
			ani = EquipStateManager.Inst().mainAnimation;
			if (ani == null)
			{
				Logger.LogMsg("ani");
				return;
			}
			EquipStateManager.Inst().PlayAnim(curAni , 1);
			Refresh();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipSyntheticBtn] +=EquipSyntheticBtn;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipReturnSynthetic] +=EquipReturnSynthetic;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSyntheticNewEquip] +=EquipSynthetic;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGoToGetCard] += GoToGetCard;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSyntheticEquipReturn] +=BackState;
		}
		public override void End(){
			isShowUI = false;
			// While the manager is switching states, the panel is hidden at once via CallAnim.
			// Otherwise curAni is played with -1, as Start played it with 1.
			if(EquipStateManager.Inst().isChange){
				CallAnim();
			} 
			else
			{
				EquipStateManager.Inst().PlayAnim(curAni, -1);
			}
			curAni = null;
			id_type = EIDType.eNone;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipSyntheticBtn] -=EquipSyntheticBtn;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipReturnSynthetic] -=EquipReturnSynthetic;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSyntheticNewEquip] -=EquipSynthetic;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGoToGetCard] -= GoToGetCard;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSyntheticEquipReturn] -=BackState;
		}
		public void CallAnim(){
			root.gameObject.SetActive(isShowUI);
		}
		/// <summary>
		/// Refresh hides Equip_Icon0 when nextData is the item the current equipment's whole field
		/// points at. In that case Back leaves the screen; otherwise it steps back one recipe with
		/// the same command.
		/// </summary>
		public void BackState(GameObject btnGo,Object obj,string command)
		{
			if(!root.transform.FindChild("Equip_Icon0").gameObject.active)//如果合成按钮处丁台，则直接返回界面
			{
				// With a non-default control type, the panel is hidden and the manager moves to
				// the recommendation list state. The default type goes through BackStateUI
				// instead.
				if(default(EControlFrameType) != EquipStateManager.Inst().controlType)
				{
					root.gameObject.SetActive(false);
					EquipStateManager.Inst().curState = EquipBranchState.None;	
					EquipStateManager.Inst().ChangeState(EquipBranchState.EReCommnetWearEquip);
				}
				else
				{
					EquipStateManager.Inst().BackStateUI();
				}
			}
			else
			{
				EquipReturnSynthetic(null,null,command);
			}
		}
		/// <summary>
		/// Saves the attribute frame's page, frame type and formation type, and marks the control
		/// frame as in synthesis, before GoToDropStageBattle navigates with the command.
		/// </summary>
		private void GoToGetCard(GameObject go,object obj,string command)
		{
			TabCardEquipAttr frame=ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip) as TabCardEquipAttr;
			frame.cardEquipment.page = frame.Page;
			frame.cardEquipment.frameType = frame.FrameType;
			frame.cardEquipment.curformationType = LocalUserData.GetInstance().curFormationtype;
			ControlEqiupFrame controlFrame=ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as ControlEqiupFrame;
			controlFrame.controlEquipment.curState = EquipBranchState.ESynthetic;
			DropInfoUtil.GetInstance().GoToDropStageBattle(command);
		}
		public void EquipSynthetic(GameObject btnGo,Object obj,string command)
		{
			// The level check applies only when the control type is eFromAttr; any other type
			// sends the request directly.
			if (EControlFrameType.eFromAttr != EquipStateManager.Inst().controlType)
			{
				SendMessage();
				return;
			}
			var frame=ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip) as IFrameWithEquipInfo;
			RoleData roleData=frame.GetRoleData();
			
			// A required level above the role's level asks for confirmation, and only OK sends.
			// For example, use_level 30 with a level 25 role shows the box, while 30 with 30 sends
			// at once.
			if (nextData.equip_Info.use_level>roleData.cardListData.level)
			{
				MessageBox.Show(MLangMgr.Inst().GetText(70411), EMsgBoxType.eOkAndCancelBtn, ()=>{
					SendMessage();
				},null);
				return;
		 	}
			SendMessage();
		}
		
		/// <summary>
		/// Builds a CTScombineEqpt for nextData with one recipe cell from debris2 and num2, one
		/// owned equipment matching debris1, and one prop cell from debris3 and num3. When
		/// syntheticMono.error() returns false, only a tip is shown.
		/// </summary>
		private void SendMessage()
		{
			if(syntheticMono.error())
			{
				// The screen stays blocked until the response arrives or the equipment lookup
				// finds nothing; both paths unblock it.
				UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
				CTScombineEqpt data = new CTScombineEqpt();
				cellMap map = new cellMap();
				data.EqptID = nextData.equip_List.id;
				map.id = nextData.equip_Info.debris2;
				map.num = nextData.equip_Info.num2;
				data.Recipes.Add(map);
				EquipData equip_Data = null;
				// The current equipment is used as the debris1 ingredient when the control type is
				// non-default and its id matches. Otherwise the first owned piece with that id is
				// used, and having none ends the request.
				if(default(EControlFrameType) != EquipStateManager.Inst().controlType && 
				   EquipStateManager.Inst().equipData.equip_Info.id == nextData.equip_Info.debris1)
				{
					equip_Data = EquipStateManager.Inst().equipData;
				}
				else
				{
					System.Collections.Generic.List<Welvavex.Logic.UData.EquipData> dataList = LocalUserData.GetInstance().mPlayerPackageData.GetEquipNumById(nextData.equip_Info.debris1,true,EquipGTypeUse.eAllType);
					if( dataList.Count <= 0){
						UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
						return;						
					}
					equip_Data = dataList[0];
				}
				// Fresh is called before equipNet.id is read, since that id goes into the request.
				equip_Data.Fresh();
				data.Eqpts.Add(equip_Data.equipNet.id);
				cellMap map2 = new cellMap();
				map2.id = nextData.equip_Info.debris3;
				map2.num = nextData.equip_Info.num3;
				data.Props.Add(map2);
				SocketClient.ShareInstance().SendMsg (data, (JsonObject jd) => {
					UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
					STCcombineEqpt check = new STCcombineEqpt();
					check.Parse(jd);
					if (check.code == ErrorCode.OK) {
						SyntheticSuccessFrame frame=ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSyntheticSuccessFrame) as SyntheticSuccessFrame;
						// The success frame shows the item that the consumed equipment's whole
						// field points at.
						frame.data = LocalUserData.GetInstance().mPlayerPackageData.GetNextData(equip_Data.equip_Info.whole);
						Event_RemoveItem eventData = new Event_RemoveItem(EPlayerPackageType.eEquipment,0);
						IEventFactory.GetInstance().SendEvent(eventData);
						//如果穿着当前装备，退回属性界面
						if(EquipStateManager.Inst().equipData.equip_Info.whole == nextData.equip_List.id)
						{
							// The control frame's saved equipment and pair are cleared and its
							// cached state removed. A later Start then rebuilds the pair from the
							// current equipment instead of this chain.
							ControlEqiupFrame cframe=ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as ControlEqiupFrame;
							cframe.controlEquipment.equipdata = null;
							cframe.controlEquipment.curData = null;
							cframe.controlEquipment.nextData = null;
							FrameRecover.Inst().RemoveCaChe(GUIFrameID.eControlEquipFrame);
							ZensaRix.UI.GUIFrameMgrFactory.GetInstance().BackFrame();
						}
						else//不穿着当前装备，刷新合成界面
						{
							// The chain advances one step: nextData becomes what the old
							// nextData's whole points at, and curData becomes what the new
							// nextData's whole points at.
							nextData = LocalUserData.GetInstance().mPlayerPackageData.GetNextData(nextData.equip_Info.whole);
							curData = LocalUserData.GetInstance().mPlayerPackageData.GetNextData(nextData.equip_Info.whole);
							Refresh();
						}
						//打开合成成功界面
						ZensaRix.UI.GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eSyntheticSuccessFrame);
					} else {
						// A failed code is broadcast as a nethint event, and the frame is closed.
						EventSystem.Instance().DispatchEvent("nethint", check.code);

						ZensaRix.UI.GUIFrameMgrFactory.GetInstance().BackFrame();
					}

				});
			}else{
				MessageBox.Show(MLangMgr.Inst().GetText(70321),EMsgBoxType.eTips,null);
			}
		}
		/// <summary>
		/// Shows the success frame modally without setting its data, so it shows whatever
		/// SendMessage last assigned.
		/// </summary>
		public void EquipFrame(GameObject btnGo,Object obj,string command)
		{
			SyntheticSuccessFrame frame=ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eSyntheticSuccessFrame) as SyntheticSuccessFrame;
			ZensaRix.UI.GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.eSyntheticSuccessFrame);
		}
		
		/// <summary>
		/// The command is an id classified by GetIdType. Equipment ids open a deeper recipe or,
		/// when there is no debris1 ingredient, the drop list. Drawing and material ids show their
		/// blueprint tag and drop list. A non-default control type ignores equipment ids.
		/// </summary>
		public void EquipSyntheticBtn(GameObject btnGo,Object obj,string command)
		{	
			int id=int.Parse(command);
			id_type = Formula_cs.GetIdType(id);
			if(id_type == EIDType.eIDTypeEquipment){
				if (default(EControlFrameType) != EquipStateManager.Inst().controlType)
				{
					return;
				}
				nextData = LocalUserData.GetInstance().mPlayerPackageData.GetNextData(id);
				if(null == nextData)
				{
					return;
				}
				curData = LocalUserData.GetInstance().mPlayerPackageData.GetNextData(nextData.equip_Info.whole);
				if (null == curData)
				{
					return;
				}
				// When debris1 is 0 there is no equipment ingredient to open, so the drop list for
				// id is shown instead.
				if(0 == nextData.equip_Info.debris1){
					RefreshDrop(id);
					syntheticMono.OnlyRefTagUI(curData,nextData);
				}else{
					ControlEqiupFrame frame=ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as ControlEqiupFrame;
					if(null != frame && null != frame.controlEquipment){
						frame.controlEquipment.curData = curData;
						frame.controlEquipment.nextData = nextData;
						// Saving the pair in the control frame lets Start restore this recipe when
						// the state is entered again.
						frame.controlEquipment.curState = EquipBranchState.ESynthetic;
						Refresh();
					}
				}
			}else if(id_type == EIDType.eDrawings){
				if(root != null&&
				   root.transform.FindChild("Equip_Icon1/tag").gameObject!=null)
				{
					root.transform.FindChild("Equip_Icon1/tag").gameObject.SetActive (true);
					// Drawings use the blueprint for debris2 and materials the blueprint for
					// debris3, matching the recipe and prop cells that SendMessage sends.
					syntheticMono.OnlyRefTagUI(nextData,equipment_blueprint_info.GetDataById(nextData.equip_Info.debris2));
					RefreshDrop(id);
				}
			}else if(id_type == EIDType.eMaterial){
				syntheticMono.OnlyRefTagUI(nextData,equipment_blueprint_info.GetDataById(nextData.equip_Info.debris3));
				RefreshDrop(id);
			}
		}
		
		public void EquipReturnSynthetic(GameObject btnGo,Object obj,string command)
		{	
			// Reloads the pair for the command's id, hides the ingredient tag and returns the
			// panel to the synthesis view. If the package data or the id yields nothing, curData
			// is left as it was.
			int id=int.Parse(command);
			id_type = EIDType.eNone;
			if (null != LocalUserData.GetInstance().mPlayerPackageData)
			{
				Logger.LogMsg("EquipReturnSynthetic 1");
				nextData = LocalUserData.GetInstance().mPlayerPackageData.GetNextData(id);
				if (nextData != null && null != nextData.equip_Info)
				{
					Logger.LogMsg("EquipReturnSynthetic 2");
					curData = LocalUserData.GetInstance().mPlayerPackageData.GetNextData(nextData.equip_Info.whole);
				}
			}
			if(root != null &&
			   root.transform.FindChild("Equip_Icon1/tag") != null){
				Logger.LogMsg("EquipReturnSynthetic 3");
				root.transform.FindChild("Equip_Icon1/tag").gameObject.SetActive (false);
			}
			Refresh();
		}
		/// <summary>
		/// First switches to the synthesis view. Equip_Icon0 is hidden exactly when the equipped
		/// item's whole field equals nextData's list id, which BackState reads to decide between
		/// leaving and stepping back.
		/// </summary>
		private void Refresh(){
			SetStateAction(true);
			if(EquipStateManager.Inst().equipData.equip_Info.whole == nextData.equip_List.id)
			{
				root.transform.FindChild("Equip_Icon0").gameObject.SetActive(false);
			}
			else
			{
				root.transform.FindChild("Equip_Icon0").gameObject.SetActive(true);
			}
			syntheticMono.curdata = curData;
			syntheticMono.nextData = nextData;
			syntheticMono.Refersh();
		}
		
		/// <summary>
		/// Exactly one of get_list and synthetic is active at a time.
		/// </summary>
		private void SetStateAction(bool isSynthetic)
		{
			root.transform.FindChild("get_list").gameObject.SetActive(!isSynthetic);
			root.transform.FindChild("synthetic").gameObject.SetActive(isSynthetic);
		}
		
		/// <summary>
		/// Shows the drop view for id. Equip_Icon0 is forced visible so that BackState steps back
		/// to the recipe instead of leaving. With no drop stage, the Show part is hidden.
		/// </summary>
		private void RefreshDrop(int id){
			if(null != root.transform.FindChild("get_list")){
				root.transform.FindChild("Equip_Icon0").gameObject.SetActive(true);
				SetStateAction(false);
				if(DropEnable(id))
				{
					DropInfoUtil.GetInstance().InitDropInfo(root.transform.FindChild("get_list").gameObject,id);
				}else
				{
					root.transform.FindChild("get_list/Show").gameObject.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Caches the stage list for one id. Two calls with 5 query once, and a following call with
		/// 7 queries again. Returns true only when at least one stage is found, and a null result
		/// is queried again on the next call.
		/// </summary>
		private bool DropEnable(int cardId)
		{
			if(null == cardDropList || cardDropId != cardId)
			{
				System.Collections.Generic.Dictionary<string,string> args = new System.Collections.Generic.Dictionary<string,string>();
				args.Add("id" , "int");
				cardDropList = Formula_cs.GetStageDropItemInfo(cardId, args);
				cardDropId = cardId;
			}
			
			if(null == cardDropList || 0 >= cardDropList.Count){
				return false;
			}
			
			return true;
		}
	}
}
