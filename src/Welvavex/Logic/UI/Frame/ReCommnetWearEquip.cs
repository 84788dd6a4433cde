/*
 * Shows a scrollable list of equipment recommended for the role on the equip-attribute frame, as
 * one state of the equipment state manager. Start fills the up and down lists through
 * GetRecommentEquip, loads two item prefabs, shows the hero_list panel, subscribes four GUI event
 * handlers and draws the up list. Refresh rebuilds the grid after a timer and ends it with a
 * toggle item whose message names the other list. OtherEquip swaps lists and records the shown one
 * in type, which ReplaceEquip uses to resolve an index. End must follow Start so it can remove the
 * handlers, destroy the items and release both prefabs.
 */
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.UI;
using ZensaRix.Time;
using ZensaRix.MLan;
using Welvavex.Logic.UData;
using ZensaRix.Res;
using Welvavex.Logic.Frame;
using ZensaRix.Db;

namespace Welvavex.Logic.UI.Frame
{
	public class ReCommnetWearEquip : EquipStateBase 
	{
		UnityEngine.Animation ani;
		UnityEngine.Animation curAni;
		GameObject root;
		AssetRef assetR;
		AssetRef btnAssetR;
		/// <summary>
		/// The list currently on screen. OtherEquip sets it, and ReplaceEquip reads it to choose
		/// between up and down, so it must match the last Refresh.
		/// </summary>
		private ChangeType type;
		/// <summary>
		/// The visibility that CallAnim applies to root when the panel tween finishes. End sets it
		/// to false before hiding the panel.
		/// </summary>
		private bool isShowUI = true;
		string heroitem = "UI/Prefab/Layer_Background/Equip_Icon.prefab";
		string btnitem = "UI/Prefab/Layer_Background/Equip_Icon_Other.prefab";
		
		/// <summary>
		/// Recommendation lists filled by GetRecommentEquip. Button messages hold positions in
		/// these lists, so the lists must stay unchanged while their items are shown.
		/// </summary>
		List<EquipRecommentData> up = new List<EquipRecommentData>();
		List<EquipRecommentData> down = new List<EquipRecommentData>();
		
		/// <summary>
		/// Every object instantiated into the grid, including the trailing toggle item, kept so
		/// that Refresh and End can destroy them.
		/// </summary>
		List<UnityEngine.GameObject> goList = new List<UnityEngine.GameObject>();
		
		public ReCommnetWearEquip(){
			mState = EquipBranchState.EReCommnetWearEquip;
		}
		public override void Start(){
			// The lists and type live on the instance, so each entry into the state resets them
			// before refilling.
			up.Clear();
			down.Clear();
			isShowUI = true;
			type = ChangeType.EUp;
			var temp = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip) as IFrameWithEquipInfo;
			RoleData roleData=temp.GetRoleData();
			if (roleData==null)
			{
				Logger.LogWarning("RoleData is null");
			}
			else
			{

				
				Welvavex.Logic.UData.LocalUserData.GetInstance().mPlayerPackageData.GetRecommentEquip(EquipStateManager.Inst().equipData,roleData,ref up,ref down,false);
			}
			
			// Loaded synchronously so that the deferred build in Refresh can instantiate from
			// them. End releases both.
			assetR = IResFact.Inst().LoadAssetImmediately(heroitem,true);
			btnAssetR=IResFact.Inst().LoadAssetImmediately(btnitem,true);
			root = EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list").gameObject;
			root.SetActive(true);
			curAni = root.GetComponent<Animation>();
			// When the panel tween ends it calls CallAnim, which shows or hides root according to
			// isShowUI.
			root.GetComponent<QuickCallAnim>().pQuickTweenEvent = CallAnim;
			ani = EquipStateManager.Inst().mainAnimation;
			EquipStateManager.Inst().PlayAnim(curAni , 1);
			// Each += here has a matching -= in End. Entering the state twice without End would
			// run every handler twice per event.
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipReplaceEquip] +=ReplaceEquip;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipSyntheticBtn] +=EquipSynthetic;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOtherEquip] +=OtherEquip;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGoToGetCard] +=GoToGetCard;//前往掉落
			// With no recommendations at all, only the background text is shown and no grid items
			// are built.
			if(0>= up.Count && 0 >= down.Count){
				EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list/background/text").gameObject.SetActive(true);
			}else{
				EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list/background/text").gameObject.SetActive(false);
			Refresh(up,true);
			}
		}
		public override void End(){
			isShowUI = false;
			// While the manager is switching states, the panel is hidden at once through CallAnim
			// instead of playing curAni with -1, as Start played it with 1.
			if(EquipStateManager.Inst().isChange){
				CallAnim();
			}
			else
			{
				EquipStateManager.Inst().PlayAnim(curAni, -1);
			}
			curAni = null;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipSyntheticBtn] -=EquipSynthetic;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipReplaceEquip] -=ReplaceEquip;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eOtherEquip] -=OtherEquip;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eGoToGetCard] -=GoToGetCard;
			// Clears the grid and puts it back at its origin, so the next Start begins from there.
			if(0<goList.Count){
				for(int i=0,count=goList.Count; i<count; ++i)
				{
					Object.Destroy(goList[i]);
				}
				EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list/HeroList/Grid").localPosition = Vector3.zero;
				goList.Clear();
			}
			// Nulling these makes any Refresh timer that is still pending return without building
			// items.
			if (btnAssetR != null)
			{
				btnAssetR.Release();
				btnAssetR = null;
			}
			if (assetR != null)
			{
				assetR.Release();
				assetR = null;
			}
		}
		
		private void GoToGetCard(GameObject go,object obj,string command)
		{
			DropInfoUtil.GetInstance().GoToDropStageBattle(command);
		}
		
		
		
		public void CallAnim(){
			root.gameObject.SetActive(isShowUI);
		}
		
		/// <summary>
		/// Destroys the current grid items, then builds one item per entry after a timer, followed
		/// by the toggle item. isUpEquip chooses which toggle variant is shown.
		/// </summary>
		private void Refresh(List<EquipRecommentData> RecommentData, bool isUpEquip)
		{
			if(0<goList.Count){
				for(int i=0,count=goList.Count; i<count; ++i)
				{
					Object.Destroy(goList[i]);
				}
				EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list/HeroList/Grid").localPosition = Vector3.zero;
				goList.Clear();
			}
			GameObject title=root.transform.FindChild("Title").gameObject;
			title.SetActive(true);
			title.GetComponent<UILabel>().text=MLangMgr.Inst().GetText(910768);
				int id=0;
			// The build runs in the timer callback, so it uses the list contents and asset refs as
			// they are when the timer fires, not as they were when Refresh was called.
			TimerFactory.GetInstance().CreateAndStart(100,new Void_Void(()=>
			{
				if(null == assetR || null == btnAssetR)
				{
					return;
				}
				Transform transRoot= EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list/HeroList/Grid");
				for(int i=0 ,count=RecommentData.Count; i<count; ++i)
				{
					GameObject go = GameObject.Instantiate(assetR.Asset,Vector3.zero, Quaternion.identity)as GameObject;
					go.transform.parent = transRoot;
					go.transform.localPosition = Vector3.zero;
					go.transform.localScale = Vector3.one;
					// Dragging an item drags the grid it sits in.
					go.transform.GetComponent<UIDragObject>().target = transRoot;
					goList.Add(go);
					
					// If the recommendation's cardId is one of the player's roles, the use label
					// shows that role's name through text 70327.
					if(LocalUserData.GetInstance().roleDatasDic.ContainsKey(RecommentData[i].cardId))
					{
						go.transform.FindChild("use").gameObject.SetActive(true);
					go.transform.FindChild("use").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextById(70327,new string[] { MLangMgr.Inst().GetText(LocalUserData.GetInstance().roleDatasDic[RecommentData[i].cardId].roleHeroInfo.role_name) });
				}
					go.transform.FindChild("Icon").gameObject.SetActive(true);
					go.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = RecommentData[i].equipData.equip_Info.skill_icon;
					go.transform.FindChild("equip_name").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(RecommentData[i].equipData.equip_Info.name);
					go.transform.FindChild("under").GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality)RecommentData[i].equipData.equip_Info.quality);
					go.transform.FindChild("square").GetComponent<BgUISpriteHelper>().SetQuality((Welvavex.Logic.Role.CoDef.EQuality)RecommentData[i].equipData.equip_Info.quality);
					// Picks this entry's action button. i is the entry's position in
					// RecommentData, which ReplaceEquip later parses back as an index.
					GetWearEquipType(RecommentData[i],go,i);
					
					// Attribute rows are named Pro1, Pro2 and so on. With two keys, the rows Pro1
					// and Pro2 are filled in dictionary enumeration order.
					int j = 1;
					foreach(string key in RecommentData[i].attributeValue.Keys)
					{
						go.transform.FindChild("Pro" + j).gameObject.SetActive(true);
						go.transform.FindChild("Pro" + j + "/label").GetComponent<UILabel>().text = MLangMgr.Inst().GetTextByAlias(key);
						go.transform.FindChild("Pro" + j + "/change").GetComponent<UILabel>().text = RecommentData[i].attributeValue[key].ToString();
						// A change of zero counts as an increase and shows the up arrow; only
						// negative values show the down arrow.
						if(0 <= RecommentData[i].attributeValue[key])
						{
							go.transform.FindChild("Pro" + j + "/up").gameObject.SetActive(true);
						}
						else
						{
							go.transform.FindChild("Pro" + j + "/down").gameObject.SetActive(true);
						}
						j ++;
					}
				}
				GameObject btnGo= GameObject.Instantiate(btnAssetR.Asset,Vector3.zero, Quaternion.identity)as GameObject;
				btnGo.transform.parent = transRoot;
				btnGo.transform.localPosition = Vector3.zero;
				btnGo.transform.localScale = Vector3.one;
				goList.Add(btnGo);
				GameObject btn=btnGo.transform.FindChild("Btn").gameObject;
				// The toggle on the up list carries EDown and the toggle on the down list carries
				// EUp, so it always names the list not being shown.
				if(isUpEquip){
					btnGo.transform.FindChild("textEquip").gameObject.SetActive(true);
					btn.transform.FindChild("closeR").gameObject.SetActive(true);
					btn.GetComponent<BtnMonoHandler>().EventMsg =((int)(ChangeType.EDown)).ToString();
				}
				else
				{
					btnGo.transform.FindChild("return").gameObject.SetActive(true);
					btn.transform.FindChild("closeL").gameObject.SetActive(true);
					btn.GetComponent<BtnMonoHandler>().EventMsg =((int)(ChangeType.EUp)).ToString();
				}
				// Reposition lays out the children that were just added to the grid.
				if(null!=EquipStateManager.Inst().GetRoot()){
					EquipStateManager.Inst().GetRoot().transform.FindChild("hero_list/HeroList/Grid").GetComponent<UIGrid>().Reposition();
				}
			}),out id);
		}
		
		/// <summary>
		/// Activates the child button that matches the entry's type and stores what its handler
		/// needs in EventMsg. For wear and replace that is the list index, for synthesis the
		/// equipment list id, and for drops the stage and map.
		/// </summary>
		public void GetWearEquipType(EquipRecommentData heroData,GameObject go,int idenx)
		{
			GameObject btnObj = null;
			switch(heroData.type)
			{
				case HeroWearEquipType.eLeveUp:
				{
					go.transform.FindChild("text").gameObject.SetActive(true);
				}break;
				case HeroWearEquipType.eHeroWear://更换
				{
					btnObj = go.transform.FindChild("Btn_replace").gameObject;
					btnObj.SetActive(true);
					btnObj.GetComponent<BtnMonoHandler>().EventMsg = idenx.ToString();
				}break;
				case HeroWearEquipType.eSynthetic://合成替换
				{
					btnObj = go.transform.FindChild("Btn_Synthetic").gameObject;
					btnObj.SetActive(true);
					btnObj.GetComponent<BtnMonoHandler>().EventMsg = heroData.equipData.equip_List.id.ToString();
				}break;
				case HeroWearEquipType.eHeroReplace://替换装备
				{
					btnObj = go.transform.FindChild("Btn_use").gameObject;
					btnObj.SetActive(true);
					btnObj.GetComponent<BtnMonoHandler>().EventMsg = idenx.ToString();
				}break;
				case HeroWearEquipType.eDropEquip://掉落
				{	
					btnObj = go.transform.FindChild("Btn_Drop").gameObject;
					btnObj.SetActive(true);
					stage_info.stage_info_data dropInfoData = stage_info.GetDataById(heroData.equipData.equip_Info.drop_stage);
					// The message is the stage id and the map id joined by a slash; for example,
					// stage 12 on map 3 gives 12/3, which GoToGetCard passes on unchanged.
					btnObj.GetComponent<BtnMonoHandler>().EventMsg = dropInfoData.id.ToString()+"/"+dropInfoData.map_id.ToString() ;
				}break;
				// An unknown type asserts and leaves the item with no action button.
				default:
					{
						Logger.Assert(false, "error! type is not correct" + heroData.type);
					}break;	
			}
		}
	
		public void EquipSynthetic(GameObject btnGo,Object obj,string command)
		{
			EquipStateManager.Inst().ChangeState(EquipBranchState.ESynthetic);
		}
		/// <summary>
		/// Only the command 1 selects the up list; any other number selects down, and a non-numeric
		/// command makes int.Parse throw. type is set before Refresh so that ReplaceEquip indexes
		/// the list that was drawn.
		/// </summary>
		public void OtherEquip(GameObject btnGo,Object obj,string command)
		{
			int index=int.Parse(command);
			if(index==1){
				type =ChangeType.EUp;
				Refresh(up,true);
			}else
			{
				type =ChangeType.EDown;
				Refresh(down,false);
			}
		}
		/// <summary>
		/// The parsed index is only meaningful for the list selected by type. An index past the end
		/// of that list throws.
		/// </summary>
		public void ReplaceEquip(GameObject btnGo,Object obj,string command)
		{
			int idenx=int.Parse(command);
			EquipRecommentData recommentData = new EquipRecommentData();
			
			if(type==ChangeType.EUp)
			{
				recommentData = up[idenx];
			}
			else
			{
				recommentData = down[idenx];
			}
			
			EquipTools.GetInstance().TakeOnEquip(recommentData.equipData,-1);
		}
	}
}
