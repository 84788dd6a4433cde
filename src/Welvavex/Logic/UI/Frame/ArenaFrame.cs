/*
 * Runs the arena screen: it shows the player's rank, remaining attempts and cooldown, and up to
 * three opponents with their card icons. OnActive subscribes handlers to GUIEventMgr slots and to
 * the arena cooldown timer, then requests the opponent list for the current rank; OnDeactive
 * removes the same handlers. Server replies are parsed, stored in LocalUserData, and either
 * redrawn through ReRankData, RefTimes and SquareCardLoadFinish or used to forward to another
 * frame; a failed reply dispatches "nethint" with its code. All UI lookups go through GetPath, so
 * OnLoadAsset must have set the root before anything can be drawn.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using ZensaRix.UI;
using ZensaRix.Util;
using ZensaRix.NetWork;
using UnityEngine;
using ZensaRix.Res;
using Welvavex.Logic.UData;
using ZensaRix.MLan;
using ZensaRix.Event;
using Welvavex.Logic.Util;
using ZensaRix.Db;
using Welvavex.Logic.NetWork;


namespace Welvavex.Logic.UI.Frame
{
    public class ArenaFrame : GUIFrameDefaultImpl
    {
        /// <summary>
        /// Number of opponent panels, "opponent1" to "opponent3", that SquareCardLoadFinish fills;
        /// entries in arenalist past this count are not shown.
        /// </summary>
        public const int maxArena = 3;

		/// <summary>
		/// TimeCountDown component found on "Arematext/Arena_time"; RefTimes looks it up again on
		/// every call.
		/// </summary>
		private TimeCountDown backtiem;
		/// <summary>
		/// SquareCard prefab asset; the first ReRankData loads it and calls AddRef once, and later
		/// redraws reuse it.
		/// </summary>
		private AssetRef goRef;
		/// <summary>
		/// OnShowRecord, OnShowShop, ShowInstructions and ShowRankList do nothing while this is
		/// true and set it to true before acting; this class never sets it back to false.
		/// </summary>
		public bool independentControl;  //公用控制器

		/// <summary>
		/// StartFight reads this as a position in arenalist through GetDataPath.
		/// </summary>
		public int selectedIndex = -1; //-1 是没有选中的值


		/// <summary>
		/// Sent as the Refresh field: 1 when ReArenaList gets a non-null obj from a button event, 0
		/// when called with a null obj as OnActive does.
		/// </summary>
		private int iRefreshtype;

        public ArenaFrame(int id)
            : base(id)
        {
        }

        public override bool IsNeedShowBg()
        {
			return true;
        }

        /// <summary>
        /// The initial ReArenaList call passes a null obj, so refresh type 0 is sent together with
        /// the player's current rank as text; its reply redraws the screen through ReRankData.
        /// RefTimes is hooked to the cooldown timer so each timer callback updates the countdown
        /// display.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormAnchorChallenge] += RankChallenge;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] += CloseRankFrame;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormAnchorInstructions] += ShowInstructions;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormRank] += ShowRankList;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormRefAnchor] += ReArenaList;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eShowArenaShop] += OnShowShop;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eArenaRecord] += OnShowRecord;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eResetCooling] += ResetCoolingTimeBox;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSetDefFormation] += OnSetDefFormation;
			GUIEventMgr.EventRefreshUICB += ReRankData;

			ArenaTime time = LocalUserData.GetInstance().m_arenaRankTime;
			time.timeCb += RefTimes;
			ReArenaList(null,null,LocalUserData.GetInstance().m_arenaRank.rank.ToString());
        }



		/// <summary>
		/// Each handler added in OnActive is removed here; a handler left subscribed would keep
		/// calling into this frame after it is deactivated.
		/// </summary>
		public override void OnDeactive()
		{
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormAnchorChallenge] -= RankChallenge;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] -= CloseRankFrame;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormRank] -= ShowRankList;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormAnchorInstructions] -= ShowInstructions;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFormRefAnchor] -= ReArenaList;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eShowArenaShop] -= OnShowShop;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eArenaRecord] -= OnShowRecord;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eResetCooling] -= ResetCoolingTimeBox;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eSetDefFormation] -= OnSetDefFormation;
			GUIEventMgr.EventRefreshUICB -= ReRankData;
			ArenaTime time = LocalUserData.GetInstance().m_arenaRankTime;
			time.timeCb -= RefTimes;

			base.OnDeactive();
		}

        public override void OnLoadAsset()
        {
            base.OnLoadAsset();
			// The prefab loads synchronously, so the root is set by the time this returns.
			OnLoadFinished("",IResFact.Inst().LoadAssetImmediately("UI/Prefab/Layer_Background/Arena.prefab"));
		}




		public void OnLoadFinished(string name, AssetRef ass)
		{
			GameObject frame = InstantiateFrame(ass.Asset);
			SetRoot(frame);
		}
		
		/// <summary>
		/// Returns null both before the root is set and when the child path is missing, which is
		/// why every caller checks for null.
		/// </summary>
		private Transform GetPath(string path)
		{
			if (GetRoot() == null)
			{
				return null;
			}
			return GetRoot().transform.FindChild(path);
		}



        /// <summary>
        /// The wait block is lifted at the top of the reply before the code is checked, so it
        /// clears on both success and failure; on success the history is stored before the record
        /// frame opens.
        /// </summary>
        public void OnShowRecord(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (!independentControl)
            {
                independentControl = true;
				
                CTSgetFightHistory msg = new CTSgetFightHistory();
				UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
				SocketClient.ShareInstance().SendMsg(msg, (JsonObject jd) => {
					UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                    STCgetFightHistory getFH = new STCgetFightHistory();
                    getFH.Parse(jd);
                    if (getFH.code == ErrorCode.OK)
                    {
						LocalUserData.GetInstance().RefArenaRecor(getFH.History);
						GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eChallengeRecord);
                    }
                    else
                    {
						ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", getFH.code);
                    }
                });


            }
        }

        /// <summary>
        /// When arenshop has no entry for key 4 the data is requested through arenaHandler;
        /// otherwise an Event_ArenaDataChanged with the same arguments is raised.
        /// </summary>
        public void OnShowShop(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            if (!independentControl)
            {
                independentControl = true;
				if(!LocalUserData.GetInstance().arenshop.ContainsKey(4))
				{
					arenaHandler.ShowRankList(0,4);
				}
				else
				{
					IEventFactory.GetInstance().SendEvent(new Event_ArenaDataChanged(0,4));
				}
            }
        }

		/// <summary>
		/// The argument is a zero-based position in arenalist.Values, not a time; callers keep it
		/// below arenalist.Count.
		/// </summary>
		private playerArenaRank GetDataPath(int time)
		{
			return LocalUserData.GetInstance().arenalist.Values[time].m_playerArenaRank;
		}



		/// <summary>
		/// With the VIP feature open, a confirm box shows the ResetCost from arena config 1, and
		/// confirming runs ResetCooling and then ResetCoolingTime. Without it, a message is shown
		/// only when VIPLevelLimit returns true for "arena_cd"; otherwise nothing happens.
		/// </summary>
		public void ResetCoolingTimeBox(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			if(VIPData.GetInstance().IsOpenFun(EHomeFeature.eCleanArenaCD))
			{
			int cost = Formula_cs.GetArenaConfig(1).ResetCost;
			string str = MLangMgr.Inst().GetTextById(70182,new string[]{cost.ToString()});
			string content =MLangMgr.Inst().GetTextById(910638,new string[]{cost.ToString() , MLangMgr.Inst().GetText(9002)});
			UICommonUtil.ShowMessageBoxJP(str,content, ()=>{ResetCooling();}, true);
			}
			else
			{
				string vipLevelLimit = string.Empty;
				if( VIPData.GetInstance().VIPLevelLimit("arena_cd", ref vipLevelLimit))
				{
					string functionName = MLangMgr.Inst().GetText(101167);
					string content = MLangMgr.Inst().GetTextById(101160,new string[]{vipLevelLimit , functionName});
					MessageBox.Show(content);
				}
			}
		}
		
		/// <summary>
		/// On success the local cooldown timer is stopped before RefTimes, so the redraw sees the
		/// stopped timer.
		/// </summary>
		public void ResetCoolingTime()
		{		
			CTSresetFightValidTime  sg = new CTSresetFightValidTime();
			SocketClient.ShareInstance().SendMsg(sg, (JsonObject jd) => {
                    STCresetFightValidTime res = new STCresetFightValidTime();
                    res.Parse(jd);
                    if (res.code == ErrorCode.OK)
                    {
						LocalUserData.GetInstance().m_arenaRankTime.StopTime();
						RefTimes();
                    }
                    else
                    {
			            ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", res.code);
                    }
			});
		}

		/// <summary>
		/// isSHow true means no cooldown: the refresh button shows, and the countdown, battle text
		/// and reset button are hidden; false inverts those. The remaining-count labels are always
		/// made visible.
		/// </summary>
		public void ShowTime(bool isSHow)
		{
			Transform obj = GetPath("Arematext/RemainTime");
			if (null != obj)
			{
				obj.gameObject.SetActive(true);
			}
			obj = GetPath("Arematext/lable");
			if (null != obj)
			{
				obj.gameObject.SetActive(true);
			}
			obj = GetPath("Arematext/Arena_residue_degree");
			if (null != obj)
			{
				obj.gameObject.SetActive(true);
			}
			obj = GetPath("Btn_refresh");
			if (null != obj)
			{
				obj.gameObject.SetActive(isSHow);
			}

			obj = GetPath("Arematext/Arena_battle_txt");
			if (null != obj)
			{
				obj.gameObject.SetActive(! isSHow);
			}

			obj = GetPath("Arematext/Arena_time");
			if (null != obj)
			{
				obj.gameObject.SetActive(! isSHow);
			}

			// The reset button can only appear while the countdown is showing.
			ShowHidenReset(! isSHow);
		}


		private void ShowHidenReset(bool isshow)
		{
			// Both branches set b to true, so the button's visibility follows isshow alone.
			bool b = false;
			if(VIPData.GetInstance().IsOpenFun(EHomeFeature.eCleanArenaCD))
			{
				b = true;
			}
			else
			{
				b = true;
			}
			Transform obj = GetPath("Btn_reset");
			if (null != obj)
			{
				obj.gameObject.SetActive(isshow && b);
			}
		}

		/// <summary>
		/// Returns early if the root, the Arena_time node or its TimeCountDown is missing. While
		/// timelength is positive the countdown runs in display mode with the time rounded to whole
		/// seconds, for example 12.6 becomes (int)13.1 = 13; otherwise the idle layout shows and
		/// the component is disabled.
		/// </summary>
		public void RefTimes()
		{
			GameObject root = GetRoot();
			if (!Logger.Assert(null != root, "error! GetRoot() == null"))
			{
				return;
			}
			if (!Logger.Assert(null != root.transform.FindChild("Arematext/Arena_time"), "Arematext/Arena_time is not find"))
			{
				return;
			}
			backtiem = root.transform.FindChild("Arematext/Arena_time").GetComponent(typeof(TimeCountDown)) as TimeCountDown;
			if (!Logger.Assert(null != backtiem, "TimeCountDown is lose"))
			{
				return;
			}

			// Remaining attempts, clamped at 0 below; for example totalTimes 5 and usedTimes 7
			// give -2, which is shown as 0.
			int residue = LocalUserData.GetInstance().m_arenaRank.totalTimes - LocalUserData.GetInstance().m_arenaRank.usedTimes;
			if(0 < LocalUserData.GetInstance().m_arenaRankTime.timelength)
			{
				backtiem.isUpdata = false;
				backtiem.enabled = true;
				ShowTime(false);
				backtiem.ShowTime((int)(LocalUserData.GetInstance().m_arenaRankTime.timelength + 0.5f));
			}
			else
			{
				ShowTime(true);
				backtiem.enabled = false;
			}
				
			if(0 > residue)
			{
				residue = 0;
			}
			Transform obj = GetPath("Arematext/RemainTime");
			if (null != obj)
			{
				UILabel residue_degree = obj.GetComponent(typeof(UILabel)) as UILabel;
				residue_degree.text = residue.ToString();
			}
			obj = GetPath("Arematext/lable");
			if (null != obj)
			{
				UILabel lable = obj.GetComponent(typeof(UILabel)) as UILabel;
				// The denominator shown is the fixed text "/5", not totalTimes.
				lable.text = "/" + 5;
			}
		}



		/// <summary>
		/// Opens the high-history frame first when newMr is 1, toggles the "First" badge for rank
		/// 1, then redraws counts, rank and opponents.
		/// </summary>
		public void ReRankData()
		{
			if(1 == LocalUserData.GetInstance().m_arenaHistory.newMr)
			{
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eHighHistory);
			}
			if (1 == LocalUserData.GetInstance().m_arenaRank.rank)
			{
				if (null != GetPath("First"))
				{
					GetPath("First").gameObject.SetActive(true);
				}
			}
			else
			{
				if (null != GetPath("First"))
				{
					GetPath("First").gameObject.SetActive(false);
				}
			}
			if(null != LocalUserData.GetInstance().m_arenaRank)
			{
				RefTimes();
				if (null != GetPath("Arematext/rank_num"))
				{
					UILabel rank_num = GetPath("Arematext/rank_num").GetComponent(typeof(UILabel)) as UILabel;
					rank_num.text = LocalUserData.GetInstance().m_arenaRank.rank.ToString();
				}
				if (null != GetPath("Btn_refresh"))
				{
					BtnMonoHandler handler = GetPath("Btn_refresh").GetComponent(typeof(BtnMonoHandler)) as BtnMonoHandler;
					// The refresh button carries the current rank as its message, so clicking it
					// sends that rank as ReArenaList's command.
					handler.EventMsg = LocalUserData.GetInstance().m_arenaRank.rank.ToString();
				}
			}

			// On the first call the prefab is loaded and passed in; later calls pass null because
			// goRef already holds it.
			if(null == goRef)
			{
				SquareCardLoadFinish("",IResFact.Inst().LoadAssetImmediately("UI/Prefab/Icon/SquareCard.prefab"));
			}
			else
			{
				SquareCardLoadFinish("",null);
			}
		}

		/// <summary>
		/// Slot i uses node "opponent"+(i+1). It is filled and shown when i is below the arenalist
		/// count and hidden otherwise; with 2 entries, opponent1 and opponent2 show and opponent3
		/// is hidden.
		/// </summary>
		private void SquareCardLoadFinish(string name, AssetRef ass)
		{
			if(null == goRef)
			{
				goRef = ass;
				goRef.AddRef();
			}
			Transform player;
			int iCount = LocalUserData.GetInstance().arenalist.Count;
			for(int i=0; i<maxArena; ++i)
			{
				int j = i + 1;
				if (i < iCount)
				{
					player = GetPath("opponent" + j.ToString());
					if (null != player)
					{
						player.gameObject.SetActive(true);
					}
					player = GetPath("opponent" + j + "/level");
					if (null != player)
					{
						player.GetComponent<UILabel>().text = GetDataPath(i).level.ToString();
					}
					player = GetPath("opponent" + j + "/name");
					if (null != player)
					{
						UILabel m_player_name = player.GetComponent(typeof(UILabel)) as UILabel;
						m_player_name.text = GetDataPath(i).playerName;
					}
					player = GetPath("opponent" + j + "/rank/fight_text");
					if (null != player)
					{
						player.GetComponent<UILabel>().text = GetDataPath(i).rank;
					}
					player = GetPath("opponent" + j + "/fighting/fight_text");
					if (null != player)
					{
						player.GetComponent<UILabel>().text = GetDataPath(i).force;
					}
					player = GetPath("opponent" + j + "/Btn_Fight");
					if (null != player)
					{
						// The fight button's message is the slot index, which RankChallenge parses
						// into selectArenaIndex.
						player.GetComponent<BtnMonoHandler>().EventMsg = i.ToString();
					}
					ShowArenaHeadportrait(GetDataPath(i), i);
				}
				else
				{
					player = GetPath("opponent" + j.ToString());
					if (null != player)
					{
						player.gameObject.SetActive(false);
					}
				}
			}
		}
		
		
		/// <summary>
		/// NPC forms are used when present and non-empty, otherwise the player's cards. Five icon
		/// slots exist and those at or past the list length are hidden; with 3 cards, Icon1 to
		/// Icon3 show and Icon4 and Icon5 hide.
		/// </summary>
		public void ShowArenaHeadportrait(playerArenaRank pArena, int j)
		{
			bool bNPC = false;
			int ilen = 0;
			int i = 0;
			if(null != GetDataPath(j).npcForms && 0 < GetDataPath(j).npcForms.Count)
			{
				bNPC = true;
				ilen = GetDataPath(j).npcForms.Count;
			}
			else
			{
				ilen = pArena.cards.Count;
			}
			for (; i < 5; ++i)
			{
				
				int k = i + 1;
				Transform m_squareCard = GetPath("opponent" + (j + 1) + "/Icon" + k + "/SquareCard");
				if (null == m_squareCard)
				{
					continue;
				}
				GameObject m_SquareCard = m_squareCard.gameObject;
				
				// Activated first so a slot hidden on an earlier draw comes back when it now has a
				// card.
				m_SquareCard.SetActive(true);
				if (i >= ilen)
				{
					m_SquareCard.SetActive(false);
				}
				else 
				{
					int quality = 0;
					int role = 0;
					int card_id = 0;
					int grade = 0;
					quality = bNPC == true ? GetDataPath(j).npcForms[i].quality : GetDataPath(j).cards[i].quality;
					grade = bNPC == true ? GetDataPath(j).npcForms[i].grade : GetDataPath(j).cards[i].grade;
					card_id = bNPC == true ? GetDataPath(j).npcForms[i].card_id : GetDataPath(j).cards[i].card_id;
					// Role is always 1 here and is passed to both SetInfo and ShowCardStart.
					role = 1;
					
					m_SquareCard.GetComponent<CardAttrAttachPicMono>().SetInfo(UITag.x1_0, role, quality, 0,grade);
					all_cards_info.all_cards_info_data m_card_info = Formula_cs.GetAllCardsInfoById(card_id);
					(m_SquareCard.transform.FindChild("suit_num").GetComponent<UILabel>()).text = Formula_cs.ConvertCardNumber(m_card_info.num);
					(m_SquareCard.transform.FindChild("suit").GetComponent<UISprite>()).spriteName = CardUtils.ConvertSuits4id(m_card_info.suits);
					(m_SquareCard.transform.FindChild("Icon").GetComponent<UISprite>()).spriteName = Formula_cs.GetRoleInfo(m_card_info.hero_id).icon_name+"_L";
					UtilForFrame.ShowCardStart(m_SquareCard,role);
					// Resets the position and scale under the icon slot on every draw.
					m_SquareCard.transform.localPosition = Vector3.zero;
					m_SquareCard.transform.localScale = Vector3.one;
				}
			}
		}




		/// <summary>
		/// Uses the defence formation type from arena config 1, then opens the change-formation
		/// frame through IsFirstOpenFormation's callback.
		/// </summary>
		public void OnSetDefFormation(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			arena_config_info.arena_config_info_data data = Formula_cs.GetArenaConfig(1);
			if(data == null)
			{
				Logger.LogWarning("Error: data is null arena_config_info_data not fount id;id=1");
				return;
			}
			LocalUserData.GetInstance().curFormationtype = (FormationType)data.arena_def_form;
			
			Formula_cs.IsFirstOpenFormation(LocalUserData.GetInstance().curFormationtype,()=>{ 
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eChangeFormArmy, true); 
			});
		}



		/// <summary>
		/// command must parse as an int, because int.Parse throws otherwise; on success the list is
		/// stored with type 1 and the screen is redrawn.
		/// </summary>
		public void ReArenaList(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			CTSrefreshViableList msg = new CTSrefreshViableList();
			if (null != obj)
			{
				iRefreshtype = 1;
			}
			else
			{
				iRefreshtype = 0;
			}
			msg.Rank = int.Parse(command);
			msg.Refresh = iRefreshtype;
			SocketClient.ShareInstance().SendMsg(msg, (JsonObject jd) => {
                    STCrefreshViableList res = new STCrefreshViableList();
                    res.Parse(jd);
                    if (res.code == ErrorCode.OK)
                    {
						LocalUserData.GetInstance().RefreshArenaList( res.NewList , 1);
						ReRankData();
                    }
                    else
                    {
			            ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", res.code);
                    }
			});
		}
		public void ShowInstructions(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			if (!independentControl)
			{
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eRankListHelp);
				independentControl = true;
			}
		}

		/// <summary>
		/// While the cooldown runs, the reset prompt is shown instead of a challenge. Otherwise the
		/// attack formation type is set, and the change-formation frame opens only if it exists and
		/// command parses as the opponent index.
		/// </summary>
		public void RankChallenge(GameObject go, UnityEngine.Object obj, string command)
		{
			if(0 < LocalUserData.GetInstance().m_arenaRankTime.timelength)
			{
				ResetCoolingTimeBox(null, null, string.Empty);
			}
			else
			{
				arena_config_info.arena_config_info_data data = Formula_cs.GetArenaConfig(1);
				if(data == null)
				{
					Logger.LogWarning("Error: data is null arena_config_info_data not fount id;id=1");
					return;
				}
				LocalUserData.GetInstance().curFormationtype = (FormationType)data.arena_atk_form;
				ChangeFormFrame f = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeFormArmy) as ChangeFormFrame;
				int idx = -1;
				if (null != f && int.TryParse(command, out idx))
				{
					f.selectArenaIndex = idx;
					Formula_cs.IsFirstOpenFormation(LocalUserData.GetInstance().curFormationtype,()=>{ 
						GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eChangeFormArmy, true); 
					});
				}
			}
		}


		public void ResetCooling()
		{
			ResetCoolingTime ();
		}

		public void NoResetColling()
		{
			return;
		}

		/// <summary>
		/// Clears earlier PvP state, then loads either the NPC forms or the player's cards,
		/// building, formation and equipment buffers. It then fills BattleData for an arena PvP
		/// attack and dispatches "battle".
		/// </summary>
		private void StartFight()
		{

			playerArenaRank pArena = GetDataPath(selectedIndex);
			if(null != pArena.npcForms && 0 < pArena.npcForms.Count)
			{
				LocalUserData.GetInstance().ClearPvpInfo();
				LocalUserData.GetInstance().UpDataFormData(pArena.npcForms);
			}
			else
			{
				LocalUserData.GetInstance().ClearPvpInfo();
				LocalUserData.GetInstance().NetPvpRoleDta(pArena.cards);
				LocalUserData.GetInstance().NewPvpBuilding(pArena.building);
				LocalUserData.GetInstance().NetPvpFormData(pArena.form);		
				BattleData.GetInstance().NetPvpRoleProBuffer(pArena.eqptsBuf);		
			}

			BattleData.GetInstance().mMapString = "Battle_Scene_02";
			BattleData.GetInstance().goalType = EGoal.eAttack;
			BattleData.GetInstance().CurStageMapID = 0;
			BattleData.GetInstance().stageType = ELevelType.ePvpArena;
			BattleData.GetInstance().newExp = 0;
			BattleData.GetInstance().newGold = 0;
			BattleData.GetInstance().arenaRank = LocalUserData.GetInstance().m_arenaRank.rank;
			BattleData.GetInstance().PvpPlayerID = pArena.playerID;
			UICommonUtil.LOSE_HOME = UICommonUtil.ELose2Home.eHomeShowArena;
			
			ZensaRix.Event.EventSystem.Instance().DispatchEvent("battle", null);
		}




		/// <summary>
		/// On success the list is stored with type 2 before the rank list frame opens; the wait
		/// block is lifted before the code is checked.
		/// </summary>
		public void ShowRankList(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			if (!independentControl)
			{
				independentControl = true;
				CTSgetRankList msg = new CTSgetRankList();
				UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
				SocketClient.ShareInstance().SendMsg(msg, (JsonObject jd) => {
					STCgetRankList res = new STCgetRankList();
					UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
					res.Parse(jd);
					if (res.code == ZensaRix.NetWork.ErrorCode.OK)
					{
						Welvavex.Logic.UData.LocalUserData.GetInstance().RefreshArenaList( res.List, 2);
						GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eRankList);
					}
					else
					{
						ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", res.code);
					}
				});
            }
		}

		public void CloseRankFrame(GameObject btnGo, UnityEngine.Object obj, string command)
		{
			GUIFrameMgrFactory.GetInstance().BackFrame();
		}

		public override bool IsCustomOpenCloseAnimation()
		{
			return true;
		}

       
		/// <summary>
		/// The hardware back button follows the same path as the frame's back button.
		/// </summary>
		public override void CloseByAndroidBackBtn()
		{
			base.CloseByAndroidBackBtn();
			CloseRankFrame(null, null, "");
		}
    }
}
