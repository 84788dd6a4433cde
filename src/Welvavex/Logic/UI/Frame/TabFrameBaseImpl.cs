/*
 * Runs a tabbed hero detail frame whose tabs share one selected hero, the index `page` into a role
 * list that `mRoleSrcList` picks by `frameType`. `OnInitOnce` builds four tabs a single time.
 * `OnActive` attaches handlers to global GUI events, and `OnDeactive` detaches them. Arrow
 * commands move `page` over non-null roles, update the arrow buttons and sync the current tab's
 * `RoleAttribBaseFrame`. They also reload the 3D model from an asset bundle and cache
 * `cardEquipment` in `FrameRecover`. `MyWidgets` and `MyTabChange` are empty implementations
 * plugged into the tab system when `contentType` is 0.
 */
using System.Collections.Generic;
using ZensaRix.Res;
using ZensaRix.UI;
using Welvavex.Logic.UData;
using Welvavex.Logic.UI.MonoHandler;
using Welvavex.Logic.UI;
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.MLan;
using Welvavex.Logic.Frame;

namespace Welvavex.Logic.UI.Frame
{
    public class TabFrameBaseImpl : TabFrameBase
    {	
		/// <summary>
		/// Index of the shown hero in `mRoleSrcList`. Every view, including the model, labels and
		/// the tab content, reads the hero through this index.
		/// </summary>
		protected int page = 0;
		protected int contentType = 0;
		protected int frameType = 0; 
		/// <summary>
		/// The one model instance on display. It is created in `Onload3DFinish` and destroyed only
		/// through `ClearHero`.
		/// </summary>
		private GameObject hero ;
		/// <summary>
		/// Bundle most recently requested for the model. It is unloaded before the next load and on
		/// deactivation, so at most one hero bundle stays loaded by this frame.
		/// </summary>
		private string bundleName = null;
		public List<RoleData> roleSrcList;
		protected GameObject last3DroleObject;
		protected Transform last3DObjparent;

		/// <summary>
		/// Alias keys for the tab captions. `OnInitOnce` uses them out of array order, for example
		/// the tab with id 1 gets `tabStrId[1]` and id 5 gets `tabStrId[0]`.
		/// </summary>
		protected string[] tabStrId = new string[]{
			"general_status",
			"general_levelup",
			"legion_rank",
			"hero_background"
		};

        public GameObject effect_quality;

		public CardEquipment cardEquipment = new CardEquipment();
		
        public TabFrameBaseImpl(int _id) : base(_id)
        {
			prefabFileName = "UI/Prefab/Layer_Background/NewOperateCard.prefab";
        }

		public int Page
		{
			get{return page;}
			set{page = value;}
		}

		public int ContentType
		{
			get{return contentType;}
			set{contentType = value;}
		}

		public int FrameType
		{
			get{return frameType;}
			// Mirrors the value into `cardEquipment` so that the state cached in `FrameRecover`
			// carries the same frame type.
			set{frameType = value; cardEquipment.frameType = value;}
		}

		public List<RoleData> mRoleSrcList
		{
			// Picks the source list by rule. Types 2 and 3 always use `sortedSouList`, whatever
			// was assigned. Otherwise an assigned, non-empty list is used only when `frameType` is
			// not 0, so type 0 always falls back to `sortedRoleList`.
			get
			{
				if(frameType == 2 || frameType == 3)
				{
					return LocalUserData.GetInstance().sortedSouList;
				}
				if(null != roleSrcList && roleSrcList.Count > 0 && frameType != 0)
				{
					return roleSrcList;
				}
				else
				{
					return LocalUserData.GetInstance().sortedRoleList;
				}
			}
			set
			{
                Logger.LogWarning(value.Count.ToString());
				foreach(RoleData rd in value)
				{
                    Logger.LogWarning("rd : " + rd.page.ToString());
				}
				// Assigning requires a non-null list, because its `Count` is read above before
				// storing.
				roleSrcList = value;
			}
		}

		/// <summary>
		/// Returns the role at `index`, clamped down to the last entry. If that slot is null, it
		/// returns the first non-null role instead. For example, with [A, null] and index 5, the
		/// index clamps to 1, the slot is null, and A is returned.
		/// </summary>
		public RoleData GetRoleListRoleData(int index)
		{
			if(0 > index)
			{
				Logger.Assert(false, " GetRoleListRoleData index is Wrong! index :" + index.ToString());
				return null;
			}
			if(null == mRoleSrcList || 0 >= mRoleSrcList.Count)
			{
				Logger.Assert(false, " GetRoleListRoleData srcList has nothing!");
				// Gives subclasses a chance to fill the list. The base `ReFreshSrcList` does
				// nothing.
				ReFreshSrcList();
			}
			while(index >= mRoleSrcList.Count)
            {
                index--;
            }
            RoleData rd = mRoleSrcList[index];
            if(null == rd)
            {
                for(int i = 0; i < mRoleSrcList.Count; i++)
                {
                    if(null != mRoleSrcList[i])
                    {
                        rd = mRoleSrcList[i];
                        break;
                    }
                }
            }
            return rd;
		}

        public override void OnInitOnce()
        {
            base.OnInitOnce();
            // Tabs, widgets and the tab-change hook are set up only for content type 0. The remind
            // registration below runs in every case.
            if (contentType == 0)
            {
                AddTab(1, GUIFrameID.eLevelUpFrame, MLangMgr.Inst().GetTextByAlias(tabStrId[1]));
                AddTab(5, GUIFrameID.eSoulDroppedNewFrame, MLangMgr.Inst().GetTextByAlias(tabStrId[0]));
                AddTab(3, GUIFrameID.eSkillLevelupFrame, MLangMgr.Inst().GetTextByAlias(tabStrId[2]));
                AddTab(2, GUIFrameID.eHeroBackGround, MLangMgr.Inst().GetTextByAlias(tabStrId[3]));

                TabWidgetFact.GetInstance().Widgets = new MyWidgets();
                tabTagMgr.SetIChangeTab(new MyTabChange(GUIFrameID.eTabFrameBaseImple));
            }
            RemindJudge.GetInstance().RegisterRemindJudge_Attr();
        }

        public override void OnActive()
        {
            base.OnActive();
            // Each `+=` here is paired with a `-=` in `OnDeactive`, so repeated activation cycles
            // do not stack duplicate handlers.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] += OnBack;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] += OnClose;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Arrow] += OnArrow;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] += UICommonUtil.OnBuyGold;
			GUIEventMgr.EventRefreshUIAfterBuyCB += RefreshRes;
			// Paging needs at least two roles, so a single-hero list disables both arrows.
			// `ReFreshPage` below then refines each arrow separately.
			if(mRoleSrcList.Count < 2)
			{
				EnableArrow(false);
			}
			else
			{
				EnableArrow(true);
			}
			// Switches to the tab before refreshing the model and the page buttons, so that
			// `ReFreshTabContent` pushes the current page to the new tab's frame.
			ChangeTab(ContentType);
			RefreshSoldierInfo();
			ReFreshPage(Page,mRoleSrcList);
			ShowLock();
			GetRoot().transform.FindChild("Tab/BannerBtn2").gameObject.SetActive(true);
		}

		public override void OnDeactive()
		{
			// Unloads the bundle and destroys the model before the handlers are detached and the
			// base deactivates.
			DownloadManager.Instance.UnloadBundle(bundleName);
			ClearHero();
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Back] -= OnBack;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Close] -= OnClose;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eFrame_Arrow] -= OnArrow;
			GUIEventMgr.funcs[(int)GUIFrameEventID.eHomeBuyGold] -= UICommonUtil.OnBuyGold;
			GUIEventMgr.EventRefreshUIAfterBuyCB -= RefreshRes;
			base.OnDeactive();
		}

		public override void OnRelease()
		{
			base.OnRelease();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
		}
		
		private void ShowLock()
		{
			// Only the grow-star banner gets a lock icon, and only while that feature is still
			// locked. Passing false asks `UnlockNewFeature` not to raise its own prompt, unlike
			// the true passed in `ChangeTab`.
			if(!UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroGrowStar, false))
			{
				ShowLock("Tab/BannerBtn4/lock", true);
			}
		}
		
		private void  ShowLock(string lock_name, bool b)
		{
			GetRoot().transform.Find(lock_name).gameObject.GetComponent<UISprite>().enabled = b;
		}
		
		public TabContentBase CurTab
		{
			get
			{
				return curTab;
			}
		}

        protected override void ChangeTab(int _index)
        {
            //检查功能在出现天下后开放
            if (_index == 3)
            {
                // If the feature is locked, this returns before `cardEquipment.tab` and the base
                // switch, so the current tab stays unchanged.
                if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eSkillLvUp, true))
                {
                    return;
                }
            }
            else if (_index == 4)
            {
                if (!UICommonUtil.UnlockNewFeature(EHomeFeature.eHeroGrowStar, true))
                {
                    return;
                }
            }
			cardEquipment.tab = _index;
            base.ChangeTab(_index);
        }

		protected virtual void ReFreshSrcList(){}

		public void RefreshSoldierInfo()
		{
			Show3DRole();
			updataUI_Hero();
		}

		protected override void ReFreshTabContent()
        {
			// The cast assumes every tab frame derives from `RoleAttribBaseFrame`.
			RoleAttribBaseFrame frame = (RoleAttribBaseFrame)curTab.GetFrame();
            if (null == frame) return;
			
			// Sets the page before the base refresh so the tab content renders the current hero.
			// `SetTabBaseFrame` afterwards gives the tab a reference back to this frame.
			frame.Page = page;
			
			base.ReFreshTabContent();
			
			frame.SetTabBaseFrame(this);
			
			DisenableSoldierInfo();
			if(frame.mFreshSoldierPlus)
			{
				UpdateSoldierPlus();
			}
        }

        void OnBack(GameObject go, UnityEngine.Object obj, string command)
        {
            if (null == curTab)
            {
                Logger.LogWarning("TabContentBase is Null");
                return;
            }
            RoleAttribBaseFrame frame = (RoleAttribBaseFrame)curTab.GetFrame();
            if (null == frame)
            {
                Logger.LogWarning("RoleAttribBaseFrame is Null");
                return;
            }
            frame.OnBack();
            
			// Drops both recovery entries, including the one `OnArrow` caches, so neither frame is
			// restored after leaving.
			FrameRecover.Inst().RemoveCaChe(GUIFrameID.eTabFrameBaseImple);
			FrameRecover.Inst().RemoveCaChe(GUIFrameID.eCardAttrWithEquip);
            GUIFrameMgrFactory.GetInstance().BackFrame();
			// `SHOW_DAILY_QUESTS` is a one-shot flag. It opens the daily quest frame once and is
			// then cleared, here and in `OnClose`.
			if(HomeFrame.SHOW_DAILY_QUESTS)
			{
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDailyQuestFrame, false, null);
				HomeFrame.SHOW_DAILY_QUESTS = false;
			}
			//Frame实例持久时，需要改重置上层frame
			if(GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eChangeFormArmy,false))
			{
				ChangeFormFrame changeFormFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eChangeFormArmy) as ChangeFormFrame;
				if(null == changeFormFrame)
				{
					Logger.LogWarning("ChangeFormFrame is Null");
					return;
				}
				changeFormFrame.ReFreshNeedUpDataCard();
			}
        }
		void OnClose(GameObject go, UnityEngine.Object obj, string command)
        {
			RoleAttribBaseFrame frame = (RoleAttribBaseFrame)curTab.GetFrame();
			if(null != frame)
			{
				frame.OnClose();
			}

			// `OnClose` restores the cache through `BackCache` and collapses the frame stack,
			// while `OnBack` clears specific cache entries and pops a single frame.
			FrameRecover.Inst().BackCache();
            GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
			if(HomeFrame.SHOW_DAILY_QUESTS)
			{
				GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDailyQuestFrame, false, null);
				HomeFrame.SHOW_DAILY_QUESTS = false;
			}
        }

		private void EnableArrow(bool b)
		{
			UIButton right = GetRoot().transform.FindChild("AnchorR/right").gameObject.GetComponent(typeof(UIButton)) as UIButton;
			UIButton left = GetRoot().transform.FindChild("AnchorL/left").gameObject.GetComponent(typeof(UIButton)) as UIButton;
			right.isEnabled = b;
			left.isEnabled = b;
		}
		
		protected virtual void OnArrow(GameObject go, UnityEngine.Object obj, string command)
		{
			if(command.Equals("left"))
			{
				// `GetNextPage` updates `page` in place and leaves it unchanged at either end of
				// the list.
				GetNextPage(ref page, true ,mRoleSrcList);
			}
			else if(command.Equals("right"))
			{
				GetNextPage(ref page, false ,mRoleSrcList);
			}
			ReFreshPage(page,mRoleSrcList);
			RoleAttribBaseFrame frame = (RoleAttribBaseFrame)curTab.GetFrame();
			frame.Page = page;
			frame.ChangePage();
			ReFreshContent();
			RefreshSoldierInfo();
			// Stores the new page in `cardEquipment` and caches it under `eCardAttrWithEquip`, so
			// `FrameRecover` keeps the selection while the frame is open.
			cardEquipment.page = page;
			FrameRecover.Inst().CacheFrame(GUIFrameID.eCardAttrWithEquip, cardEquipment);
		}
		
		public virtual void ReFreshPage(int aPage, List<RoleData> rdList)
		{
			// Decides each arrow on its own by trying one step in that direction on a copy of
			// `aPage`. With 3 non-null roles and page 0, the left arrow is disabled because 0 >=
			// `old_page`. A right step reaches 1, so the right arrow is enabled.
			int old_page = aPage;

			GetNextPage(ref aPage ,true, rdList);

            if (0 >= old_page || aPage == old_page)
            {
				EnableArrowBtn(false,true);
            }
            else
            {
                EnableArrowBtn(true, true);
				// Restores the start position before the rightward probe, because the leftward
				// probe moved the copy.
				aPage = old_page;
            }
			GetNextPage(ref aPage ,false, rdList);
			if(rdList.Count-1 <= old_page || aPage == old_page)
			{
				EnableArrowBtn(false,false);
			}
			else
			{
				EnableArrowBtn(true, false);
				aPage = old_page;
			}
		}

		public void EnableArrowBtn(bool enable, bool left)
		{
			if(left)
			{
				UtilForFrame.EnableButtonGo(enable, GetRoot(), "AnchorL/left");
			}
			else
			{
				UtilForFrame.EnableButtonGo(enable, GetRoot(), "AnchorR/right");
			}
		}
		
		/// <summary>
		/// Moves one step at a time in the given direction and skips null slots. If it runs past
		/// either end, it restores the start value. For example, with [A, null, C] and page 0 going
		/// right, the steps are 1 (null) and then 2, so the result is 2. Going right again gives 3,
		/// which is past the end, so the value returns to 2.
		/// </summary>
		public void GetNextPage(ref int aPage, bool toLeft, List<RoleData> rdList)
        {
            int old_page = aPage;
            int flag = 1;
            if (toLeft)
            {
                flag = -1;
            }
            do
            {
				aPage += flag;
				if(aPage > rdList.Count-1)
				{
					aPage = old_page;
					break;
				}
				if(0 > aPage)
				{
					aPage = old_page;
					break;
				}
            }while(null == rdList[aPage]);
        }
		
		//目前只有培养中的材料用这个刷新,可以再根据需要进行改动
		public void UpdateSoldierPlus()
		{
			RoleData rd = GetRoleListRoleData(Page);
           // Heroes at maximum quality and grade have no next step, so the bonus display is
           // hidden.
           if(Formula_cs.CardQualityNGradeMax(rd))
			{
				DisenableSoldierInfo();
				return;
			}
			int level = rd.cardListData.quality;
			int grade = rd.cardListData.grade;
			// `level` and `grade` are local copies advanced by `Evolve`, so the role's own card
			// data stays unchanged.
			Formula_cs.Evolve(ref level, ref grade);
            float attack_old = Formula_cs.GetRoleCommonAttack(rd.roleArmyInfo, rd.cardInfoData, rd.cardListData);
			float attack_new = Formula_cs.GetRoleCommonAttack(rd.roleArmyInfo, rd.cardInfoData, rd.cardListData);
			string attack = (attack_new - attack_old).ToString();
			
            // Health gain is element 0 of the property result at the evolved quality and grade,
            // minus the current `am_hp`.
            int health = Formula_cs.GetRolePropertyResult(rd.cardInfoData.id,rd.roleArmyInfo.id,rd.cardListData.level,level,grade,rd.cardListData.star)[0] - rd.cardListData.am_hp;
			string health_s = health.ToString();
			EnableSoldierInfo(attack,health_s);
		}
		
		public void DisenableSoldierInfo()
		{
		}
		
		public void EnableSoldierInfo(string attack, string health)
		{
		}
		
		public void Show3DRole()
		{
			// Skips loading when there is no role or it lacks hero info, so the previous model, if
			// any, stays on screen.
			if(null == GetRoleListRoleData(page) || null == GetRoleListRoleData(page).roleHeroInfo)
			{
				return;
			}
			string n = GetRoleListRoleData(page).roleHeroInfo.avatar_name;	
			ShowHero(n);
		}
		
		public void PlayStarAnim(int starNum)
		{
			GameObject root = GetRoot();
			// `starNum` selects the child by name, for example 3 finds `Stars/star3`.
			Animation anim = root.transform.FindChild("Stars/star"+starNum).GetComponent(typeof(Animation)) as Animation;
			anim.Play("starFly_NewOperateCard");
		}
		
		public override void OnLoadAssetFinished(string name, AssetRef asset)
		{
			base.OnLoadAssetFinished(name, asset);
			// Clears any assigned list once assets finish loading, so `mRoleSrcList` falls back to
			// `LocalUserData` lists until a list is assigned again.
			roleSrcList = null;
		}

		public void updataUI_Hero()
		{
			GameObject rt = GetRoot();
			if(null == rt)
			{
                return;
			}
			RoleData rd = GetRoleListRoleData(page);
			if(null == rd)
			{
				return;
			}

			GetRoot().transform.FindChild("CharacterInfo/suit_num").gameObject.GetComponent<UILabel>().text = Formula_cs.ConvertCardNumber(rd.cardInfoData.number);
            int roleSuits = rd.cardInfoData.suits;
            GetRoot().transform.FindChild("CharacterInfo/suit_icon").gameObject.GetComponent<UISprite>().spriteName = CardUtils.ConvertSuits4id(roleSuits);
			
			GameObject HeroInfo = rt.transform.FindChild("heroShow/NameJP").gameObject;
            HeroInfo.SetActive(true);
			HeroInfo.transform.FindChild("hero_name").gameObject.GetComponent<UILabel>().text = (MLangMgr.Inst().GetText(rd.roleHeroInfo.role_name));
            HeroInfo.transform.FindChild("hero_title").gameObject.GetComponent<UILabel>().text = (MLangMgr.Inst().GetText(rd.roleHeroInfo.title));
			

			// The name color follows card quality, and the title label keeps its own color.
			Color c = Formula_cs.GetRoleNameColor(rd.cardListData.quality);
			//根据英雄品阶修改显示颜色
            HeroInfo.transform.FindChild("hero_name").gameObject.GetComponent<UILabel>().color = c;
		}

		public static void ShowSkillInfo(PressParaBase para)
		{
			PopUpSkillFrame skillFrame = (PopUpSkillFrame)GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.ePopUpSkillFrame);
			// The parameter is set on the popup before it is shown, so the popup has it when it
			// opens.
			skillFrame.para = para;
            GUIFrameMgrFactory.GetInstance().ShowModal((int)GUIFrameID.ePopUpSkillFrame, null);
		}
		public static void CloseSkillInfoWin(PressParaBase para = null)
		{
			GUIFrameMgrFactory.GetInstance().Deactive((int)GUIFrameID.ePopUpSkillFrame, true, null);
		}
       
        //武将属性属于单个武将的属性，空值检验参考底层和框架
        public void UpdateUI_Soldier()
        {
            // Guards the page index against the list size before the lookup.
            if (page >= mRoleSrcList.Count)
            {
                Logger.Assert(false, "big mistake!!!!! RoleAttr UpdateUI_Soldier");
                return;
            }
            RoleData roleData = GetRoleListRoleData(Page);
            root.transform.FindChild("Property/ArmyType/value").gameObject.GetComponent<UILabel>().text = MLangMgr.Inst().GetText(roleData.roleArmyInfo.role_name); //兵种
            root.transform.FindChild("Property/ArmyNum/value").gameObject.GetComponent<UILabel>().text = roleData.cardListData.member_num.ToString();//带兵数
            int val =(int) Formula_cs.GetCombatPower_Soldier(roleData.cardListData, roleData.roleArmyInfo);
			root.transform.FindChild("Property/ArmyForce/value").gameObject.GetComponent<UILabel>().text = val.ToString();
        }

        private void Onload3DFinish(string str, object obj)
        {
			// The bundle may finish after the frame's root is gone, and then the model is
			// discarded unused.
			if(GetRoot() == null)
			{
                return;
			}
            GameObject imagePos = GetRoot().transform.FindChild("heroShow/mode").gameObject;
            Quaternion q = Quaternion.identity;
            // Turns the model mount 135 degrees about the vertical axis. The model itself is
            // placed with identity rotation under it.
            q.eulerAngles = new Vector3(0, 135, 0);
            imagePos.transform.localRotation = q;

            // Destroys any earlier model first, so a fast page change never leaves two heroes
            // mounted.
            ClearHero();
            hero = LGameObject.Instantiate(obj as UnityEngine.Object) as GameObject;
            NavMeshAgent nav = hero.GetComponent<NavMeshAgent>();
            if (nav != null)
            {
                // The menu copy has no navigation agent, which keeps it fixed at its mount point.
                GameObject.Destroy(nav);
            }
			hero.transform.parent = imagePos.transform;
			hero.transform.localPosition = Vector3.zero;
			hero.transform.localRotation = Quaternion.identity;
            hero.AddComponent("RoleAnimationMonoHandler");
            hero.SetRedererQAndLayer(GetLayerIndex());
            hero.SetActive(true);            
            Transform t = hero.transform.FindChild("Root");
            if (t != null)
            {
                AnimationWrap wrap = t.GetComponent(typeof(AnimationWrap)) as AnimationWrap;
                if (wrap != null)
                {
                    wrap.playWithIgnoreEffect = true;
                }
            }
            AttackPlayer attackPlayer = hero.GetComponent(typeof(AttackPlayer)) as AttackPlayer;
            if (null != attackPlayer)
                attackPlayer.IgnoreAnimRootAnimEvent = true;
            RoleData roleData = GetRoleListRoleData(page);
            // Scale is uniform from hero data, for example 0.8 gives (0.8, 0.8, 0.8).
            float val = roleData.roleHeroInfo.scale_factor_menu;
            hero.transform.localScale = new Vector3(val, val, val);

            hero.SetRedererQAndLayer(GetLayerIndex());
            hero.AddComponent("RoleAnimationMonoHandler");
            
            EffectPlayCenter.GetInstance().PlayAudio(roleData.roleHeroInfo.line_rush, 1f, true);
        }

		private void ClearHero()
		{
            if (hero != null)
            {
				GameObject.Destroy(hero);
				hero = null;
				// Releases assets left unused by the destroyed model, only when a model was
				// actually removed.
				Resources.UnloadUnusedAssets();
            }
		}
		
		private void ShowHero(string name)
		{
			DownloadManager.Instance.UnloadBundle(bundleName);
			ClearHero();
			bundleName = name;
            // Names without the `_3D` suffix are rebuilt from their second underscore-separated
            // part, so "a_b" becomes "CH_b_3D". Such names need at least one underscore.
            if (!bundleName.EndsWith("_3D"))
            {
                string[] strs = bundleName.Split('_');
                bundleName = "CH_" + strs[1] + "_3D";
            }
			DownloadManager.Instance.LoadBundle(name, bundleName, Onload3DFinish);
		}
		
		public void RefreshRes()
		{
			// Goes through the widgets that `OnInitOnce` installs when `contentType` is 0.
			// `MyWidgets.ReFreshSomething` does nothing and reports true.
			TabWidgetFact.GetInstance().Widgets.ReFreshSomething();
		}

		public int GetSelectedFormId()
        {
            // Form ids are one-based, so page 0 gives id 1.
            return Page + 1;
        }

		public override void CloseByAndroidBackBtn()
		{
			// The Android back button follows the same path as the on-screen back button. `OnBack`
			// does not read its arguments, so nulls are passed.
			OnBack(null, null, string.Empty);
		}
	}

    public class MyWidgets : TabWidgets
    {
        public string CommonDetailsStr = string.Empty;

        public MyWidgets()
        {
        }

        public override void ReFreshAll()
        {
        }

        public override bool ReFreshSomething()
        {
            return true;
        }
    }

    public class MyTabChange : ITabChange
    {
        GUIFrameID tabFrameId = GUIFrameID.eNone;

        MyTabChange()
        {

        }
        public MyTabChange(GUIFrameID mTrabFrameId)
        {
            tabFrameId = mTrabFrameId;
        }

        public void OnReOrderTag(int _id, UnityEngine.GameObject _tabGo) { }

        /// <summary>
        /// Answers true for every tab switch without checking either tab object.
        /// </summary>
        public bool OnChangeTab(UnityEngine.GameObject lastGo, UnityEngine.GameObject newGo)
        {
			
            return true;
        }

        void UpdateRemind()
        {
        }
    }
}
