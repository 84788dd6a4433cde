/*
 * Shows the second-level entries of a strengthen category as a grid and, when one is tapped, sends
 * the player to the screen that entry names. Its list field is set from outside before activation
 * or reload. LoadScrollRes turns each entry into a grid item whose button carries the entry's
 * function id. OnClickGoto converts that id to EChanStrong and asks ChangeStrongData whether the
 * jump is allowed and which frame id to use. It then closes the strengthen screens and opens the
 * target, either directly or through setup specific to that case. For some targets, a callback
 * adjusts the opened frame's tab after it has loaded.
 */
using System;
using System.Collections.Generic;
using ZensaRix.UI;
using ZensaRix.Db;
using static ZensaRix.Db.strengthen;
using ZensaRix.Util;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using Welvavex.Logic.Stage;
using Welvavex.Logic.NetWork;
using Welvavex.Logic.Scene;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.UI.Frame
{
	public class ChangeStrongContentFrame : ListFrameBase
	{
		/// <summary>
		/// Must be non-null before OnActive or a direct LoadScrollRes call, because both iterate
		/// it. ChangeStrongFrame.OnClickFirstMenu sets it before either happens.
		/// </summary>
		public List<strengthen_data> list;

		public ChangeStrongContentFrame (int id) : base(id)
		{
		}

		public override void OnInitOnce ()
		{
			this.framePrefabFile = "UI/Prefab/Layer_Background/Strengthen/StrengthenContent.prefab";
			base.OnInitOnce ();
		}

		public override void OnActive ()
		{
			base.OnActive ();
			GUIEventMgr.funcs [GUIFrameEventID.eStrengGoto.GetHashCode ()] += this.OnClickGoto;
			LoadScrollRes ();
		}
	
		public override void OnDeactive ()
		{
			base.OnDeactive ();
			GUIEventMgr.funcs [GUIFrameEventID.eStrengGoto.GetHashCode ()] -= this.OnClickGoto;
		}

		public void LoadScrollRes ()
		{					
			// The grid is cleared first, so reloading for another category replaces the items
			// rather than appending to them.
			this.ClearGrid ();         
			foreach (strengthen_data data in list) {		
				// Only the four fields the item view needs are copied from each entry.
				StrengthenContentData contentData = new StrengthenContentData ();   		 
				contentData.function = data.function;	               
				contentData.function_explain = data.function_explain;	          
				contentData.function_icon = data.function_icon;   
				contentData.function_name = data.function_name;			
				this.AddItem ("UI/Prefab/Layer_Background/Strengthen/Strengthen_themeright.prefab", contentData, this.ReFreshStrengRight, true);          
			}		     
			this.CenterListerCamera ();
		}

		private void ReFreshStrengRight (GridContentUserData userData, UnityEngine.GameObject card)
		{
			StrengthenContentData contentData = (StrengthenContentData)userData;		
			// function_name and function_explain are localization text ids, resolved into text
			// when the item is drawn.
			card.transform.FindChild ("GameObject/name").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst().GetText(contentData.function_name);
			card.transform.FindChild ("GameObject/content").gameObject.GetComponent<UILabel> ().text = MLangMgr.Inst().GetText(contentData.function_explain);
			card.transform.FindChild ("GameObject/icon").gameObject.GetComponent<UISprite> ().spriteName = contentData.function_icon;
			// Each item is drawn at 90 percent size in x and y, with z unchanged.
			card.transform.localScale = new UnityEngine.Vector3 (0.9f, 0.9f, 1f);
			// The function id written here is the form OnClickGoto parses from the eStrengGoto
			// command.
			card.transform.FindChild ("BannerBtn1").gameObject.GetComponent<BtnMonoHandler> ().EventMsg = contentData.function.ToString ();
			(card.transform.parent.parent.GetComponent (typeof(UIGrid)) as UIGrid).Reposition ();
		}

		public void OnClickGoto (UnityEngine.GameObject go, System.Object obj, string command)
		{
			int eChanStrong;
			// A non-numeric command asserts and stops. Any integer is cast to EChanStrong,
			// including one with no named member.
			if (!int.TryParse(command,out eChanStrong))
			{
				Logger.Assert(false,"Error:ClickMyChangStrongGo command convert to int error.command="+command);
				return;
			}
			ClickMyChangStrongGo((EChanStrong)eChanStrong);
		}
		/// <summary>
		/// Clicks my chang strong go.
		/// </summary>
		/// <param name="echan">Echan.</param>
		private void ClickMyChangStrongGo(EChanStrong echan)
		{				
			string err;
			int luanid;
			//跳需要跳到的地方
			bool canForward = ChangeStrongData.GetInstance().ClickForwardFrame(echan,out luanid,out err);
			// ClickForwardFrame fills luanid with a frame id and err with a message. When the jump
			// is refused, err is shown in an OK box if it has visible text; otherwise the code
			// asserts.
			if (!canForward)
			{
				if (!string.IsNullOrEmpty(err.Trim()))
				{					
					MessageBox.Show(err, EMsgBoxType.eOkBtn, null, null);
				}
				else
				{
					Logger.Assert(false, "Error:ClickMyChangStrongGo luanid=0");
				}
				return;
			}
			// The back step and the closing of this content frame both happen before any target is
			// opened, so the target appears with the strengthen screens already dismissed.
			GUIFrameMgrFactory.GetInstance().BackFrame ();
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.eStrongContentFrame,true);
			switch (echan) {
			case EChanStrong.eFormation:   //提升队伍战力
				UICommonUtil.army_or_form = 2;
				ChangeFormFrame frm1 = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeFormArmy) as ChangeFormFrame;
				if(null != frm1)
				{
					// These fields are set only when the frame exists, but the forward below
					// happens either way.
					frm1.isEditChange = true;
					LocalUserData.GetInstance().curFormationtype = FormationType.ePveAct;
				}
				//显示点击框 
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eChangeFormArmy,true);
				break;
			case EChanStrong.ePay:	//增加元宝储备
			case EChanStrong.eVIP:	//提升VIP等级
				// Pay and VIP share one path: the frame id returned by ClickForwardFrame is
				// activated directly.
				GUIFrameMgrFactory.GetInstance().Active(luanid);
				break;
			case EChanStrong.eGeneral:	//获得普通关卡的战利品
				// Normal-stage rewards open map 0 on normal difficulty.
				UICommonUtil.GoToMap(0,EStageDifficulty.eNormal);
				break;
			case EChanStrong.eElite: // 获得精英关卡的战利品
				// Difficulty is set to hard before the latest map is looked up, and that map is
				// then opened on hard.
				IGameMapFactory.GetInstance().SetCurMapDifficulty(EStageDifficulty.eHard);
				UICommonUtil.GoToMap(IGameMapFactory.GetInstance().GetLatestMap(), EStageDifficulty.eHard);
				break;
			case EChanStrong.eLuckyShop:				
				arenaHandler.ShowRankList(0, (int)ShopType.eFateShop);
				break;
			case EChanStrong.eResources:
				// Opens the map at the PvP map's position index on normal difficulty, marked as
				// coming from this screen.
				StageHome.GetInstance().ShowHome2Map(IGameMapFactory.GetInstance().GetCurMapPosIdxByMapType(EMapType.ePvpMap), EStageDifficulty.eNormal, EFrom.eStrong);
				break;
			case EChanStrong.eArmy:
				GameActivityFrame frm2 = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGameActivityFrame) as GameActivityFrame;
				if(frm2 == null)
				{
					Logger.Assert(false, "Error: GameActivityFrame is null");
					return;
				}
				// Unlike eRune and eExpBattle below, this case uses the fixed GameActivityFrame id
				// rather than luanid and sets firstIndex to 2.
				frm2.firstIndex = 2;
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGameActivityFrame);
				break;
			case EChanStrong.eRune:
				// eRune and eExpBattle take the same steps: fetch the frame named by luanid, set
				// firstIndex to 1 and forward to it. A missing frame asserts and returns.
				GameActivityFrame frm3 = GUIFrameMgrFactory.GetInstance().GetFrame(luanid) as GameActivityFrame;
				if(frm3 == null)
				{
					Logger.Assert(false, "Error: GameActivityFrame is null");
					return;
				}
				frm3.firstIndex = 1;
				GUIFrameMgrFactory.GetInstance().ForwardFrame(luanid);
				break;
			case EChanStrong.eExpBattle:
				GameActivityFrame frm = GUIFrameMgrFactory.GetInstance().GetFrame(luanid) as GameActivityFrame;
				if(frm == null)
				{
					Logger.Assert(false, "Error: GameActivityFrame is null");
					return;
				}
				frm.firstIndex = 1;
				GUIFrameMgrFactory.GetInstance().ForwardFrame(luanid);
				break;
			// Any other case forwards to luanid and, once that frame has loaded, lets
			// OnLoadedFinishFrame adjust it. A luanid of 0 opens nothing.
			default:
				//显示frame
				if (luanid != 0)
				{						
					GUIFrameMgrFactory.GetInstance().ForwardFrame(luanid, true, delegate()
					{						
							//需要置顶的frame
							OnLoadedFinishFrame(echan);														
					});
				}
				break;
			}			
		}
		/// <summary>
		/// Raises the loaded finish frame event.
		/// </summary>
		private void OnLoadedFinishFrame(EChanStrong echan)
		{			
			// Only eFragment and eEquip adjust the opened frame, by setting the equip list's tab.
			// Every other case does nothing.
			switch (echan) {			
			case EChanStrong.eFragment:	//寻找神兵碎片
				EquipListFrame frm1 = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eEquipListFrame) as EquipListFrame;
				if(frm1 != null)
				{
					frm1.treaTab = (int)EquipListFrmType.ePieceTabe;
				}
				break;						
			case EChanStrong.eEquip:	//获取神兵				
				EquipListFrame frm2 = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eEquipListFrame) as EquipListFrame;
				if(frm2 != null)
				{
					frm2.treaTab = (int)EquipListFrmType.eActivedTabe;
				}
				break;																		
			}			
		}

		/// <summary>
		/// Closs the by android back btn.
		/// </summary>
		public override void CloseByAndroidBackBtn ()
		{
			base.CloseByAndroidBackBtn();
			// After the base handling, the back press is passed on to the parent strengthen frame,
			// whose handler closes this frame and steps back. That frame must exist for the cast
			// result to be used.
			ChangeStrongFrame frm = (ChangeStrongFrame) GUIFrameMgrFactory.GetInstance ().GetFrame ((int)GUIFrameID.eStrongFrameId);
			frm.CloseByAndroidBackBtn ();
		}

		/// <summary>
		/// Grid item payload. The three int fields are ids, and function_icon is a sprite name.
		/// </summary>
		private class StrengthenContentData : GridContentUserData
		{		
			public int function_explain;
			public int function_name;
			public string function_icon;
			public int function;
		}
	}
}
