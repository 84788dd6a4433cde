/*
 * Runs the pre-battle screen for a PVE stage. It shows the player's battle team, lists friend
 * reinforcements whose showcase card is not already in the team, works out which team skills the
 * cards can form, and sends the start request. OnActive subscribes the event handlers and loads
 * the screen: the team goes into formDic, formDic filters foreList into reinforce, and both feed
 * the team-skill slots. Picking a reinforcement or a skill writes into the BattleData singleton,
 * which the start path later reads. OnDeactive removes every handler that OnActive added.
 */
using System;
using System.Collections.Generic;
namespace Welvavex.Logic.UI.Frame
{
    using ZensaRix.Event;
    using ZensaRix.MLan;
    using ZensaRix.NetWork;
    using ZensaRix.Util;
    using Welvavex.Logic.UData;
    using Welvavex.Logic.Util;
    using SimpleJson;

    /// <summary>
    /// Callers fill stageListData and foreList before the frame activates. Handlers registered in
    /// OnActive drive all later changes.
    /// </summary>
    public class PveBattleBeforeFrame : ListFrameBase
    {
		/// <summary>
		/// Format string for a team slot, filled with the role's page, so page 2 becomes
		/// "Grid/Grid2/CardBack/background/cardPos".
		/// </summary>
		private const string GRIDPATH = "Grid/Grid{0}/CardBack/background/cardPos";
        /// <summary>
        /// OnActive reads pve_form from this to choose how to load. PveStar takes the stage id and
        /// map id from it for the start request.
        /// </summary>
        public StageListData stageListData = new StageListData();
        /// <summary>
        /// Friends offered as reinforcements. LoadReinForce does nothing when this is null or
        /// empty, and OnCloseFrame sets it to null.
        /// </summary>
        public List<playerFriend> foreList = new List<playerFriend>();
        /// <summary>
        /// Reinforcement grid items keyed by friend player_id, used to move the selection
        /// highlight. It is filled with Dictionary.Add, which throws if two entries share a
        /// player_id.
        /// </summary>
        private Dictionary<string, UnityEngine.GameObject> objList = new Dictionary<string, UnityEngine.GameObject>();
        /// <summary>
        /// Battle team keyed by page. Its count decides whether team skills show and which
        /// SelfFight branch runs. Only LoadCardList and JumpPveBeforeFrame rebuild it.
        /// </summary>
        protected Dictionary<int, Welvavex.Logic.UData.RoleData> formDic = new Dictionary<int, Welvavex.Logic.UData.RoleData>();
        /// <summary>
        /// Reinforcement candidates, indexed by the grid items' dataIndex, so its order is the
        /// order on screen.
        /// </summary>
        private List<ReinforceData> reinforce = new List<ReinforceData>();
        /// <summary>
        /// Set only when ShowReinforceList auto-selects the first candidate. OnPveStartFight reads
        /// it to decide whether a reinforcement id goes to the server.
        /// </summary>
        private bool hasRein = false;//是否选择了援军

		/// <summary>
		/// Distinct show-hand values, which double as passive skill ids. Entry j fills skill slot
		/// j+1, and team_skill_rds holds the matching card set at the same index.
		/// </summary>
		private List<int> team_skill_ids = new List<int>();
		private List<Dictionary<int,RoleData>> team_skill_rds = new List<Dictionary<int, RoleData>>();

		/// <summary>
		/// Size of a full hand. A team of four plus one reinforcement also reaches this count.
		/// </summary>
		private const int MaxCardCount = 5;
        public PveBattleBeforeFrame(int id)
            : base(id)
        {
        }

        public override bool IsNeedShowBg()
        {
            return true;
        }

        public override void OnInitOnce()
        {
            this.framePrefabFile = "UI/Prefab/Layer_Background/EditReinforceForm.prefab";
            base.OnInitOnce();
        }

        public override bool IsCustomOpenCloseAnimation()
        {
            return true;
        }

        public override void OnActive()
        {
            base.OnActive();
            // The handlers go into a static table with +=. A second activation without OnDeactive
            // would register them twice, so each one has a matching -= in OnDeactive.
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eClosePveBattleBefore] += new ZensaRix.UI.GUIEventMgr.EventFunction(this.OnCloseFrame);
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eChangeFormation] += new ZensaRix.UI.GUIEventMgr.EventFunction(this.OnChangeFormation);
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eReinforceOk] += new ZensaRix.UI.GUIEventMgr.EventFunction(this.OnSelectReinforceOK);
			ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eChangeTeamSkill]+=ChangeTeamSkill;
           
            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.ePveStartFight] += new ZensaRix.UI.GUIEventMgr.EventFunction(this.OnPveStartFight);

            ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.ePveSelfFight] += new ZensaRix.UI.GUIEventMgr.EventFunction(this.OnPveSelfFight);
            // This check runs after the subscriptions, so the handlers stay registered even when
            // loading is skipped here.
            if (this.stageListData == null)
            {
                Logger.LogWarning("Error: stageListData is null");
                return;
            }
            FormationType formIndex = (FormationType)this.stageListData.stageInfoData.pve_form;//关卡引导编队索引
            // For stages that use the ePveDef formation, LoadFrame is handed to
            // IsFirstOpenFormation as a callback instead of being called directly.
            if (formIndex == FormationType.ePveDef)
            {
                Formula_cs.IsFirstOpenFormation(FormationType.ePveDef, new ZensaRix.Util.Void_Void(this.LoadFrame));//首次编队
            }
            else
            {
                this.LoadFrame();
            }
        }

        /// <summary>
        /// The order matters. LoadCardList fills formDic, LoadReinForce uses formDic to drop
        /// friends whose card is already in the team, and GetTeamSkill needs both formDic and
        /// reinforce.
        /// </summary>
        private void LoadFrame()
        {
            this.LoadCardList();
            LoadReinForce();
			GetTeamSkill();
        }


        /// <summary>
        /// Navigates back, drops the friend list and clears BattleData's reinforcement, so the next
        /// opening starts with no friend selected.
        /// </summary>
        private void OnCloseFrame(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().BackFrame();
			foreList=null;
            BattleData.GetInstance().ClearReinforceData();//清除记录
        }

        /// <summary>
        /// Turns off the attribute button on the formation frame, if it exists, before forwarding
        /// to it.
        /// </summary>
        private void OnChangeFormation(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
        {
            Welvavex.Logic.UI.Frame.ChangeFormFrame frame = ZensaRix.UI.GUIFrameMgrFactory.GetInstance().GetFrame((int)ZensaRix.UI.GUIFrameID.eChangeFormArmy) as Welvavex.Logic.UI.Frame.ChangeFormFrame;
            if (frame != null)
            {
                frame.isNeedShowAttrBtn = false;
            }
            ZensaRix.UI.GUIFrameMgrFactory.GetInstance().ForwardFrame((int)ZensaRix.UI.GUIFrameID.eChangeFormArmy, true, null);
        }

        /// <summary>
        /// Rebuilds formDic from the current battle team and draws each card into its page's grid
        /// slot. Roles that are null or have no cardListData are skipped. Finally it writes the
        /// player's force for FormationType.eMax into the fighting-capacity label.
        /// </summary>
        private void LoadCardList()
        {
            if (null == this.GetRoot())
            {
				ZensaRix.Util.Logger.LogWarning("Error:getroot() is null");
                return;
            }
				//加载队伍
				List<Welvavex.Logic.UData.RoleData> rdList = Welvavex.Logic.UData.Formula_cs.GetBattleTeam();
				if (rdList == null)
				{
					ZensaRix.Util.Logger.LogWarning("Error:rdList is null");
					return;
				}

				if( null == rdList )
				{
					Logger.Assert( !( null == rdList ), GetType().ToString() + " rdDic is null!!!" );
					return ;
				}
				formDic.Clear();
				for( int k = 0, rdCount = rdList.Count; k < rdCount; k++ )
				{
					RoleData rd = rdList[ k ];
					if( rd == null || rd.cardListData == null )
					{
						continue;
					}
					// When two roles share a page, the later role replaces the earlier one and a
					// warning is logged.
					if(formDic.ContainsKey(rd.page))
					{
						Logger.LogWarning(" duplicat rd.page:"+rd.page);
						formDic[rd.page] = rd;
					}
					else
					{
						formDic.Add( rd.page, rd );
					}

					UnityEngine.Transform parent = this.GetRoot().transform.FindChild( string.Format(GRIDPATH, rd.page) );
					if( null == parent )
					{
						// A role whose slot is not found still stays in formDic. It counts toward
						// team skills and fight checks but is not drawn.
						continue;
					}

					UnityEngine.GameObject card = UICommonUtil.MakeCard( rd, parent.gameObject, true );
					UnityEngine.BoxCollider card_bc = card.GetComponent<UnityEngine.BoxCollider>();
					// With its collider disabled the card cannot be clicked, and the status label
					// is blanked, so the card is display only.
					card_bc.enabled = false;

					var img =card.transform.FindChild("title/status").gameObject.GetComponent<UILabel>();
					img.text = string.Empty;

				}
			this.GetRoot().transform.FindChild("fighting_capacity/value").GetComponent<UILabel>().text = LocalUserData.GetInstance().GetPlayerShowForce( FormationType.eMax ).ToString();
        }



		/// <summary>
		/// Filters friends against the team. A friend is left out when their show card has the same
		/// suits and number as any team card. For example, a friend showing suits 2, number 11 is
		/// dropped if a team card is suits 2, number 11. With an empty formDic every friend is
		/// kept.
		/// </summary>
		private void LoadReinForce()
		{
			if( null != this.foreList && 0 < foreList.Count)
			{
				reinforce.Clear();
				bool teamHas = false;
				foreach(var pFriend in foreList)
				{
					teamHas = false;
					foreach(var team in formDic)
					{
						var cardInfo = Welvavex.Logic.UData.Formula_cs.GetCardInfo(pFriend.show_card_id);
                        if( team.Value.cardInfoData.suits == cardInfo.suits && team.Value.cardInfoData.number == cardInfo.number ){
                            teamHas = true;
                            break;
                        }
					}
				    // When foreList is empty, reinforce keeps its old contents and the grid is not
				    // rebuilt.
				    if( !teamHas )
				    {
                        reinforce.Add( Formula_cs.GetReinforceDataByFriendInfo( pFriend ) );
                    }
				}
				ShowReinforceList();
			}
		}

		/// <summary>
		/// Rebuilds the reinforcement grid with one item per candidate, using the candidate's index
		/// as dataIndex. It then auto-selects the first candidate.
		/// </summary>
		private void ShowReinforceList()
		{

			objList.Clear();
			ClearGrid();
			for( int i = 0, reinfoceCount = reinforce.Count; i < reinfoceCount; i++ )
			{
				GridContentUserData rciud = new GridContentUserData();
				rciud.dataIndex = i;
				this.AddItem("UI/Prefab/Icon/White_Prefab.prefab", rciud, AddReinfoceCallBack, true);
			}

			// The first candidate is stored in BattleData and marked as chosen. Only its item
			// keeps its highlight children active; the highlight loop covers whatever items
			// objList holds at this point.
			if(0<reinforce.Count)
			{
                SetReinforceData(reinforce[0].pFriend);
                this.hasRein = true;
                foreach(var kv in objList)
                {
                    var selectEffect = kv.Value.transform.FindChild("Card_selectEffect");
                    // The RemindMono is removed from every item's select effect, so only the
                    // SetActive calls below control the highlight.
                    UnityEngine.Object.Destroy( selectEffect.GetComponent<RemindMono>() );
                    bool selected = kv.Key ==reinforce[0].pFriend.player_id;
                    for( int s = 0, scount = selectEffect.childCount; s < scount; s++ )
                    {
                        selectEffect.GetChild( s ).gameObject.SetActive( selected );
                    }
                }
            }
			this.gridGo.Reposition();
			CenterListerCamera();
		}

        /// <summary>
        /// Fills one grid item from reinforce[dataIndex]: name, career state, suit sprite, card
        /// number, portrait, force, level and stars.
        /// </summary>
        private void AddReinfoceCallBack(GridContentUserData userData, UnityEngine.GameObject itemGo)
        {
            itemGo.transform.localScale = new UnityEngine.Vector3(0.75f, 0.75f, 0);
            ReinforceData rif = this.reinforce[userData.dataIndex];
            if (rif == null)
            {
                ZensaRix.Util.Logger.LogWarning("Error:ReinforceData is null");
                return;
            }

            // Registers the item under the friend's player_id so later selections can find it for
            // highlighting.
            this.objList.Add(rif.pFriend.player_id, itemGo);
            BtnMonoHandler bmh = itemGo.GetComponent<BtnMonoHandler>();
            if( null == bmh )
            {
                bmh = itemGo.AddComponent<BtnMonoHandler>();
            }
            // Clicking raises eReinforceOk with the player_id as the message. OnSelectReinforceOK,
            // subscribed to that event, looks the command up as a player id.
            bmh.eventID = ZensaRix.UI.GUIFrameEventID.eReinforceOk;
            bmh.EventMsg = rif.pFriend.player_id;
            cardIcon ci = itemGo.GetComponent(typeof( cardIcon )) as cardIcon;
            ci.army_name.text = rif.pFriend.player_name;

            EquipUnderHandler eundh = itemGo.GetComponent(typeof(EquipUnderHandler)) as EquipUnderHandler;
            if (null != eundh)
            {
                eundh.SetState( rif.heroInfo.soldiers_career );
            }

            int id = rif.showCardInfo.suits;
            ci.suit_icon_Up.spriteName = CardUtils.ConvertSuits4id(id);
            ci.suitnum_level_Num.text = Formula_cs.ConvertCardNumber(rif.showCardInfo.number);
            ci.Portrait.textureFileName = "UI/Textures/Potrait/" + rif.heroInfo.icon_name + "_L";
            ci.fight_text.text = rif.pFriend.show_force.ToString();
            ci.title_level_Num.text = rif.pFriend.show_card_level.ToString();
            ci.status.gameObject.SetActive(false);
			
			int star = rif.pFriend.star;
			string index = string.Empty;
			
			// Hides stars from the top down. For star 3, i runs 0 and 1 and hides star5 and star4.
			// Star 5 or more hides none.
			for(int i = 0; i < 5 - star; i ++)
			{
				index = (5-i).ToString();
				UnityEngine.Transform tf = itemGo.transform.FindChild("Card/star" + index);
				if (null != tf)
				{
					tf.gameObject.SetActive(false);
				}
			}
			  
			(itemGo.transform.Find("Card").GetComponent(typeof(CardAttrAttachPicMono)) as CardAttrAttachPicMono).SetInfo(
				rif.pFriend.show_card_level,
				rif.pFriend.star,
                rif.pFriend.quality,
				0,
				rif.pFriend.grade);

        }

        /// <summary>
        /// 获得在reinforce中的对象
        /// </summary>
        /// <param name="playid"></param>
        /// <returns></returns>
        private ReinforceData GetReinDateBUPlayId(string playid)
        {
             // Linear search of reinforce by player_id. It returns null when the list is empty or
             // has no match, but logs a warning only for the empty case.
             if (this.reinforce == null || 0 >= reinforce.Count)
            {
                  ZensaRix.Util.Logger.LogWarning("Error:reinforce is null");
                 return null;
            }
			for (int i = 0, selfInfoCount = reinforce.Count; i < selfInfoCount; i++)
            {
				if(reinforce[i].pFriend.player_id == playid)
				{
					return reinforce[i];
				}
            }
			return null;
        }

		/// <summary>
		/// The command is the clicked friend's player_id. An unknown id logs a warning and changes
		/// nothing.
		/// </summary>
		private void OnSelectReinforceOK(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			ReinforceData rdata = GetReinDateBUPlayId(command);
			if( null == rdata )
			{
                ZensaRix.Util.Logger.LogWarning("Error:rein is null;command=" + command);
                return;
			}
            foreach(var kv in objList)
            {
                var selectEffect = kv.Value.transform.FindChild("Card_selectEffect");
                bool selected = kv.Key == rdata.pFriend.player_id;
                for( int i = 0, count = selectEffect.childCount; i < count; i++ )
                {
                    selectEffect.GetChild( i ).gameObject.SetActive( selected );
                }
            }
            // The choice is stored first, and then the team-skill slots are recomputed, because
            // the reinforcement card can change which hands are possible.
            SetReinforceData( rdata.pFriend );
            GetTeamSkill();

		}
		
		
		
		/// <summary>
		/// Stores the friend and its RoleData in BattleData. It does so only when the friend is one
		/// of the current candidates; otherwise it logs a warning and leaves BattleData as it was.
		/// </summary>
		private void SetReinforceData(playerFriend play)
		{
			if( null == play )
			{
				Logger.LogWarning("Error: play is null" );
				return ;
			}
			RoleData rd = play == null ? null : Formula_cs.GetRoleDataByPlayerFriend( play );
			ReinforceData rein = GetReinDateBUPlayId( play.player_id );
			if( null == rein )
			{
				Logger.LogWarning("Error: data is null,play.player_id=" + play.player_id );
				return ;
			}
			BattleData.GetInstance().SetReinforceData(rein, rd);
		}

		/// <summary>
		/// Rebuilds formDic the same way as LoadCardList but draws nothing. It then starts the
		/// fight through SelfFight with no confirmation box.
		/// </summary>
		public void JumpPveBeforeFrame()
        {
            List<Welvavex.Logic.UData.RoleData> rdList = Welvavex.Logic.UData.Formula_cs.GetBattleTeam();
			if(rdList == null)
			{
				Logger.LogWarning("Error:rdList is null");
				return;
			}
			if (null == rdList)
			{
				Logger.Assert(!(null == rdList), GetType().ToString() + " rdDic is null!!!");
				return;
			}
			formDic.Clear();
			for (int k = 0, rdCount = rdList.Count; k < rdCount; k++)
			{
				RoleData rd = rdList[k];
				if (rd == null || rd.cardListData == null)
				{
					continue;
				}
				if(formDic.ContainsKey(rd.page))
				{
					Logger.LogWarning(" duplicat rd.page:"+rd.page);
					formDic[rd.page] = rd;
				}
				else
				{
					formDic.Add(rd.page, rd);
				}
				
			}
			SelfFight(false);
        }


		/// <summary>
		/// Fills lists with each distinct hand the cards can form and rd_lists with the card set
		/// behind each hand, at the same index.
		/// </summary>
		private void GetShowHands(List<int> lists,List<Dictionary<int,RoleData>> rd_lists)
		{
			lists.Clear ();
			rd_lists.Clear ();
			Welvavex.Logic.UData.EShowHand showHand;
			int rd_index1 = 0;
			Dictionary<int,RoleData> numberedCards  = new Dictionary<int, RoleData>();
			Dictionary<int,RoleData> cardsByPage  = new Dictionary<int, RoleData>();
			foreach( var rd in formDic )
			{
				// numberedCards renumbers the cards 1..n so the leave-one-out loop below can skip each card
				// by key; cardsByPage keeps the team page as key, with 6 standing for the reinforcement.
				numberedCards.Add (++rd_index1,rd.Value);
				cardsByPage.Add(rd.Key,rd.Value);
			}

			// When BattleData holds a friend card equal by suits and number to a team card, that
			// reinforcement is cleared and not counted.
			if(Welvavex.Logic.UData.BattleData.GetInstance().friendArmyRoleData!=null)
			{
				int suits = Welvavex.Logic.UData.BattleData.GetInstance().friendArmyRoleData.cardInfoData.suits;
				int number = Welvavex.Logic.UData.BattleData.GetInstance().friendArmyRoleData.cardInfoData.number;
                bool notInTeam = true;
				foreach( var rd in formDic )
				{
                    if( rd.Value.cardInfoData.suits == suits && rd.Value.cardInfoData.number == number ){
                        notInTeam = false;
                        break;
                    }
				}
                if( notInTeam )
				{
					// Reinforcement key in numberedCards follows the team cards when the team is short, so a
					// four-card team yields keys 1..5; with a full team it takes key 6, which
					// pushes numberedCards past five and into the leave-one-out branch.
					if(numberedCards.Count < 5)
					{
						numberedCards.Add (++rd_index1,Welvavex.Logic.UData.BattleData.GetInstance().friendArmyRoleData);
						cardsByPage.Add (6,Welvavex.Logic.UData.BattleData.GetInstance().friendArmyRoleData);
					}
					else
					{
						numberedCards.Add (6,Welvavex.Logic.UData.BattleData.GetInstance().friendArmyRoleData);


					}
				}
				else
				{
					Welvavex.Logic.UData.BattleData.GetInstance().ClearReinforceData();
				}
			}
			// With at most five cards there is one hand. Its card set is copied from cardsByPage,
			// so its keys are pages.
			if(numberedCards.Count <= 5)
			{
				UtilForFrame.AddCards(numberedCards);
				showHand = Formula_cs.CalculateShowHand( numberedCards, null);
				lists.Add ((int)showHand);
				Dictionary<int,RoleData> value = new Dictionary<int, RoleData>();
				value.Clear ();
				foreach(var rd in cardsByPage)
				{
					value.Add (rd.Key,rd.Value);
				}
				rd_lists.Add( value);
				return;
			}else
			{
				Dictionary<int,RoleData> fD = new Dictionary<int, RoleData>();
				// Six cards means a full team plus the reinforcement under key 6, and each pass
				// leaves one key out. The first pass, i = 6, drops the reinforcement, so the
				// team's own hand is always the first entry. Passes i = 5 to 1 swap out one team
				// card each.
				for(int i = numberedCards.Count; i >= 1;i--)
				{
					fD.Clear ();
					foreach(var rd in numberedCards)
					{
						if(rd.Key!=i)
						{
							fD.Add (rd.Key,rd.Value);
						}
					}
					showHand = Formula_cs.CalculateShowHand(fD, null);
					// A hand found again is skipped, so each value appears once, in the order it
					// was found.
					if(!lists.Contains((int)showHand))
					{
						lists.Add ((int)showHand);
						Dictionary<int,RoleData> value = new Dictionary<int, RoleData>();
						value.Clear ();
						foreach(var rd in fD)
						{
							value.Add (rd.Key,rd.Value);
						}
						rd_lists.Add( value);
					}
				}
			}

		}

		/// <summary>
		/// Shows the skill area only if the team plus a possible reinforcement reaches five cards.
		/// With four team cards it is shown when at least one candidate exists, even if none is
		/// selected.
		/// </summary>
		private void GetTeamSkill()
		{
			bool showskill;
				if(reinforce.Count != 0)
				{
					showskill = formDic.Count+1 >=MaxCardCount;
				}else{
					showskill = formDic.Count >=MaxCardCount;
				}
				UICommonUtil.ShowGameObject( GetRoot(), "Skill/label_Explain1", showskill );
				UICommonUtil.ShowGameObject( GetRoot(), "Skill/skill_label", showskill );
				UICommonUtil.ShowGameObject( GetRoot(), "Skill/patterns", showskill );
				UICommonUtil.ShowGameObject( GetRoot(), "Skill/Skill1/Card_selectEffect02", showskill );
				 
				UICommonUtil.ShowGameObject( GetRoot(), "Skill/Unpatterns", !showskill );
				UICommonUtil.ShowGameObject( GetRoot(), "Skill/Skill1" ,!showskill);
				UICommonUtil.ShowGameObject( GetRoot(), "Skill/Skill1/lock", !showskill );
				UICommonUtil.ShowGameObject( GetRoot(), "Skill/label_Explain2", !showskill );
			// When no hand is possible, the stored team skill is set to -1 and the slots are left
			// unfilled.
			if(!showskill)
			{
				BattleData.GetInstance().PlayerTeamSkillID = -1;
				return;
			}
			GetShowHands(team_skill_ids,team_skill_rds);

			int index = 0;
			if(team_skill_ids != null && team_skill_ids.Count >= 0)
			{
				int count = team_skill_ids.Count;
				// Only the first three hands get slots, and unused slots are hidden. The slot
				// whose active skill already matches BattleData's PlayerTeamSkillID becomes the
				// preselected index; otherwise slot 0 is used.
				for(int j =0;j<3;j++)
				{
					if(j < count)
					{
						int team_id = team_skill_ids[j];
						GetRoot().transform.Find( "Skill/Skill"+(j+1).ToString() ).gameObject.SetActive( true );
						GetRoot().transform.FindChild( "Skill/skill_name"+(j+1).ToString() ).gameObject.SetActive( true );
						if(  GetRoot().transform.FindChild( "Skill/Skill"+(j+1).ToString()+"/Skill_Icon" ) != null)
						{
							// The hand value is used as a passive skill id, which maps to the
							// active skill shown in the slot.
							int teamid = Formula_cs.GetPassiveSkillByID(team_id).skill_active_id;
							if(teamid == BattleData.GetInstance().PlayerTeamSkillID)
							{
								index = j;
							}
							GetRoot().transform.FindChild( "Skill/Skill"+(j+1).ToString()+"/Skill_Icon" ).gameObject.GetComponent<UITextureWrap>().textureFileName = "UI/Textures/SkillIcon/" + Formula_cs.GetActiveSkillByID_WithOutNeg(teamid).skill_icon;
							GetRoot().transform.FindChild( "Skill/skill_name"+(j+1).ToString()  ).GetComponent<UILabel>().text = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID_WithOutNeg(teamid).skill_name);
						}
						
					}else
					{
						GetRoot().transform.Find( "Skill/Skill"+(j+1).ToString() ).gameObject.SetActive( false );
						GetRoot().transform.FindChild( "Skill/skill_name"+(j+1).ToString()).gameObject.GetComponent<UILabel>().text = string.Empty;
					}
				}
				// When more than one hand is available and the feature has not been clicked
				// before, the tutorial assistant is shown and the first click is reported to the
				// server.
				if (count > 1 && LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.ePokerSkill))
				{
					int msgId = Formula_cs.GetFeatureUnlockTutorialMsg(EHomeFeature.ePokerSkill);
					UICommonUtil.ShowAssistant(msgId, true, true);
					UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.ePokerSkill);
				}

					ShowTeamSkill(index,false);
			}
		}

		/// <summary>
		/// The command is parsed with int.Parse as a slot index, so non-numeric text throws.
		/// Choosing a slot through this handler also shows the skill-name tip box.
		/// </summary>
		public void ChangeTeamSkill(UnityEngine.GameObject go, UnityEngine.Object obj, string command)
		{
			int index = int.Parse(command);
			if(BattleData.GetInstance().PlayerTeamSkillID==index)
			{
				return;
			}
			ShowTeamSkill(index,true);
		}

		/// <summary>
		/// Makes slot index the active team skill. It maps the hand to its passive skill, then to
		/// the active skill, and stores that id in BattleData as PlayerTeamSkillID.
		/// </summary>
		private void ShowTeamSkill(int index=0,bool show_skill_name=false)
		{
			if(team_skill_ids.Count <= index)
			{
				ZensaRix.Util.Logger.LogWarning("error! team_skill_ids["+index+"] out of range!");
				return;
			}
			int skill_id  = team_skill_ids[index];
			// The stored id is the active skill id, not the hand value kept in team_skill_ids.
			int id = Formula_cs.GetPassiveSkillByID(skill_id).skill_active_id;
			BattleData.GetInstance().PlayerTeamSkillID = id;
			int textid = Formula_cs.TeamSkillID2ShowHandTextID(id);
			GetRoot().transform.FindChild("Skill/patterns").GetComponent<UILabel>().text = MLangMgr.Inst().GetText(textid);
			var currentSkillInfo = Formula_cs.GetActiveSkillByID_WithOutNeg(id);
			var currentSkillExtend =  Formula_cs.GetSkillActiveInfoData_Extend_Team(currentSkillInfo);
			Formula_cs.FreshTeamSkillATK(ref currentSkillExtend,LocalUserData.GetInstance().curFormationtype);
			// The description is formatted twice: first with the skill's own data, then with the
			// extended team data, whose attack values are refreshed for the current formation
			// type.
			var currentDescr = MLangMgr.Inst().GetTextById(currentSkillInfo.skill_des , currentSkillInfo);
			currentDescr = MLangMgr.Inst().GetTextById(currentDescr,currentSkillExtend);
			GetRoot().transform.FindChild("Skill/skill_label").GetComponent<UILabel>().text = currentDescr;
			
			// All three highlights are cleared before slot index+1 is lit, so only one slot is
			// marked.
			ClearSkillEffect();
			GetRoot().transform.Find( "Skill/Skill"+(index+1).ToString()+"/Card_selectEffect02" ).gameObject.SetActive( true );
			if(show_skill_name)
			{
				MessageBox.Show(MLangMgr.Inst().GetTextById(21121, new string[]{ MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID_WithOutNeg(id).skill_name) }), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
			}
              
		}
		private void ClearSkillEffect()
		{
			GetRoot().transform.Find( "Skill/Skill1/Card_selectEffect02" ).gameObject.SetActive( false );
			GetRoot().transform.Find( "Skill/Skill2/Card_selectEffect02" ).gameObject.SetActive( false );
			GetRoot().transform.Find( "Skill/Skill3/Card_selectEffect02" ).gameObject.SetActive( false );
		}
        //开战
		public void OnPveStartFight(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
		{
			// Sends the chosen friend's id only when a reinforcement was auto-selected and
			// BattleData still holds relief-troop info. Otherwise BattleData's reinforcement is
			// cleared and an empty id is sent.
			string playerId = string.Empty;
			if(hasRein && Welvavex.Logic.UData.BattleData.GetInstance().reliefTroopPlayerInfo != null)
			{
				playerId = Welvavex.Logic.UData.BattleData.GetInstance().reliefTroopPlayerInfo.pFriend.player_id;
			}else
			{
				Welvavex.Logic.UData.BattleData.GetInstance().ClearReinforceData();
			}
			PveStar(playerId);
		}
  	
        //无援军，开战
		public void OnPveSelfFight(UnityEngine.GameObject btnGo, UnityEngine.Object obj, string command)
		{
			// The true flag makes SelfFight ask for confirmation before starting without a
			// reinforcement.
			SelfFight(true);
		}

        ////无援军，开战
		private void SelfFight(bool showTipMsg)
		{
			// Five team cards form the team's own hand and skill. The confirmation box names that
			// skill; OK starts without reinforcement, and Cancel goes to OnPveStartFight instead.
			// Four cards cannot form a hand alone, so the skill becomes -1. Other counts clear the
			// reinforcement and start directly.
			if(formDic.Count == MaxCardCount)
			{
				int skill_Id = Formula_cs.GetPassiveSkillByID((int)Formula_cs.CalculateShowHand( formDic, null)).skill_active_id;
				string name = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID_WithOutNeg(skill_Id).skill_name);
				if(showTipMsg)
				{
					     MessageBox.Show(MLangMgr.Inst().GetTextById(910578, new string[]{ name }),EMsgBoxType.eOkAndCancelBtn,()=>{
				              Welvavex.Logic.UData.BattleData.GetInstance().PlayerTeamSkillID = skill_Id;
				              Welvavex.Logic.UData.BattleData.GetInstance().ClearReinforceData();
				              PveStar();
				          },()=>{
				              OnPveStartFight(null, null, string.Empty);
				          },string.Empty,string.Empty,true);
				}
				
				else
				{
					Welvavex.Logic.UData.BattleData.GetInstance().PlayerTeamSkillID = skill_Id;
					PveStar();
				}

			}else if(formDic.Count == MaxCardCount-1)
			{

					if(showTipMsg)
				{

					MessageBox.Show(MLangMgr.Inst().GetText(910579),EMsgBoxType.eOkAndCancelBtn,()=>{
						Welvavex.Logic.UData.BattleData.GetInstance().PlayerTeamSkillID = -1;
						Welvavex.Logic.UData.BattleData.GetInstance().ClearReinforceData();
						PveStar();
					},()=>{
						OnPveStartFight(null, null, string.Empty);
					},string.Empty,string.Empty,true);
				}else
				{
					Welvavex.Logic.UData.BattleData.GetInstance().PlayerTeamSkillID = -1;
					PveStar();
				}
			}
			else
			{
				Welvavex.Logic.UData.BattleData.GetInstance().ClearReinforceData();
				PveStar();
			}


		}

		/// <summary>
		/// Needs at least one team card. Then, depending on login state and stage type, it either
		/// dispatches "battle" locally, does nothing, or sends the start request with playid as the
		/// reinforcement id.
		/// </summary>
		private void PveStar(string playid = "")
		{
			
			// An empty team shows message 70313 and stops before any request.
			if (0 >= this.formDic.Count)
			{

				MessageBox.Show(MLangMgr.Inst().GetText(70313), EMsgBoxType.eTips, null, null, string.Empty, string.Empty, false);
				return;
			}
			if (null == this.stageListData)
			{
				ZensaRix.Util.Logger.LogWarning("Error:stageListData is null");
				return;
			}
			int ctsStageID = this.stageListData.stageInfoData.id;

            if (LocalUserData.GetInstance().IsFirstClickFeature(EHomeFeature.eReinforcements))
            {
                UICommonUtil.NoticeServerFirstClickNewFeature(EHomeFeature.eReinforcements);
            }

			// In the eNative login state the battle event is dispatched locally and no request is
			// sent.
			if(LocalUserData.GetInstance().CurUserLogionState == EUserLoginState.eNative)
			{
				ZensaRix.Event.EventSystem.Instance().DispatchEvent("battle", null);
			}
			else
			{
				// Activity PVE stages return here without sending a request or dispatching the
				// battle event.
				if(Welvavex.Logic.UData.BattleData.GetInstance().stageType == ELevelType.ePveActivity)
				{
					return;
				}
				else
				{
					UIUtil.BlockScreenForWaiting(true,EEvent_WaitingBlockState.eDelayCard);
					CTSpveStart cts_pstart = new CTSpveStart();
					cts_pstart.MapID = this.stageListData.pveStageListData.map_id;
					cts_pstart.StageID = ctsStageID;
					cts_pstart.ReinforceID = playid;
					// ctsStageID is captured before sending, so the reply handler reports the
					// stage that was requested.
					SocketClient.ShareInstance().SendMsg(cts_pstart, delegate(JsonObject jd)
					{
						STCpveStart s_c_pstart = new STCpveStart();
						s_c_pstart.Parse(jd);
						// On OK the screen block is lifted, the reply is applied and
						// Event_PveStart is sent with the stage id.
						if (s_c_pstart.code == ErrorCode.OK)
						{
							UIUtil.BlockScreenForWaiting(false,EEvent_WaitingBlockState.eDelayCard);
							SwitchToPVE( s_c_pstart);
							
							Welvavex.Logic.Util.Event_PveStart evt_pve_start = new Welvavex.Logic.Util.Event_PveStart();
							evt_pve_start.stage_id = ctsStageID;
							IEventFactory.GetInstance().SendEvent(evt_pve_start);
						}
						else
						{
							// Any other code goes out as a "nethint" event carrying the error
							// code.
							ZensaRix.Event.EventSystem.Instance().DispatchEvent("nethint", s_c_pstart.code);
						}
					}
					);
				}
			}
		}
		
		/// <summary>
		/// Applies the server's formation data before dispatching "battle", then stores the reply's
		/// drop items in BattleData.
		/// </summary>
		void SwitchToPVE(STCpveStart stc)
		{

			LocalUserData.GetInstance().UpDataFormData(stc.Forms);

			ZensaRix.Event.EventSystem.Instance().DispatchEvent("battle", null);
            Welvavex.Logic.UData.BattleData.GetInstance().SetDropItem_BeforeBattle(stc.Items);
			Logger.LogMsg ("goto_battle!!!!");
		}

        /// <summary>
        /// Removing with a new delegate works because delegates compare equal when their target and
        /// method match.
        /// </summary>
        public override void OnDeactive()
        {
			ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eClosePveBattleBefore] -= new ZensaRix.UI.GUIEventMgr.EventFunction(this.OnCloseFrame);
			ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eChangeFormation] -= new ZensaRix.UI.GUIEventMgr.EventFunction(this.OnChangeFormation);
			ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eReinforceOk] -= new ZensaRix.UI.GUIEventMgr.EventFunction(this.OnSelectReinforceOK);
			ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.eChangeTeamSkill]-=ChangeTeamSkill;
			ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.ePveStartFight] -= new ZensaRix.UI.GUIEventMgr.EventFunction(this.OnPveStartFight);


			ZensaRix.UI.GUIEventMgr.funcs[(int)ZensaRix.UI.GUIFrameEventID.ePveSelfFight] -= new ZensaRix.UI.GUIEventMgr.EventFunction(this.OnPveSelfFight);
            base.OnDeactive();
        }

		/// <summary>
		/// Routes the hardware back button through OnCloseFrame, so it also drops the friend list
		/// and clears the reinforcement.
		/// </summary>
		public override void CloseByAndroidBackBtn()
		{
			base.CloseByAndroidBackBtn();
			this.OnCloseFrame(null, null, string.Empty);
		}
    }
    
    
}
