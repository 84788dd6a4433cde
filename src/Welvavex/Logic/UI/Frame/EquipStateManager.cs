/*
 * A branch-state machine for the equipment control screen. EquipStateManager is a lazily created
 * singleton that holds the root object, the main animation and the equipment data, which every
 * branch state reads. ChangeState builds a fresh state object through GetState, ends the previous
 * one and starts the new one. Asking for the current state again switches it off. EquipStrengthen
 * shows the "update" panel, sends single strengthen requests and refreshes both level cards on
 * success. Its End undoes every subscription and either hides the panel at once or plays its
 * animation in reverse.
 */
using System;
using UnityEngine;
using ZensaRix.UI;
using ZensaRix.Res;
using ZensaRix.Event;
using Welvavex.Logic.UData;
using SimpleJson;

using Welvavex.Logic.Util;
using ZensaRix.Db;
using ZensaRix.NetWork;
using ZensaRix.Time;
using ZensaRix.Util;
using ZensaRix.MLan;


namespace Welvavex.Logic.UI.Frame
{
    /// <summary>
    /// Subclasses do their UI and handler setup in Start and undo it in End. mState records which
    /// branch the subclass represents and stays eMax unless a constructor sets it.
    /// </summary>
    abstract public class EquipStateBase
    {
        protected ControlEqiupFrame frame;
        abstract public void Start();
        abstract public void End();

        protected EquipBranchState mState = EquipBranchState.eMax;
    }
    public class EquipStateManager
    {
        public Animation mainAnimation;
        private EquipStateBase stateObj;
        public EquipMainstate equipMain;
        public GameObject root;
        public EquipData equipData;
        public EquipBranchState curState;
        public bool isChange = false;
        public bool isOneClicke = true;
        public EControlFrameType controlType = EControlFrameType.eNone;
         
        private static EquipStateManager instance = null;
        public static EquipStateManager Inst()
        {
            if (instance == null)
            {
                instance = new EquipStateManager();
            }
            return instance;
        }

        /// <summary>
        /// Call this before any state starts, because EquipStrengthen.Start reads root and
        /// mainAnimation through the manager.
        /// </summary>
        public void SetEquipMainState(EquipMainstate main, GameObject rootGo,Animation maimAin)
        {
            equipMain = main;
            root = rootGo;
            mainAnimation = maimAin;
        }

        /// <summary>
        /// Returns a new instance on each call. Any value not listed, such as None or eMax, yields
        /// null.
        /// </summary>
        public EquipStateBase GetState(EquipBranchState aState)
        {
            EquipStateBase temp = null;
            switch (aState)
            {
                //强化
                case EquipBranchState.EStrengthening:
                    temp = new EquipStrengthen();
                    break;
                case EquipBranchState.EFindPeopleWear:
                    temp = new FindPeopleWearEquip();
                    break;
                case EquipBranchState.EReCommnetWearEquip:
                    temp = new ReCommnetWearEquip();
                    break;
                case EquipBranchState.ESynthetic:
                    temp = new SyntheticEquip();
                    break;
            }
            return temp;
        }
        public void SetRoot(GameObject root)
        {
            this.root = root;
        }
        public GameObject GetRoot()
        {
            Logger.Assert(null!=root,"equip root gameobject is null");
            return root;
        }
        /// <summary>
        /// Ends the active state and clears the shared references, so the next screen must call
        /// SetEquipMainState and set equipData again. curState is not changed here.
        /// </summary>
        public void ShutDown()
        {
            if (stateObj != null)
            {
                stateObj.End();
            }
            stateObj = null;
            equipMain = EquipMainstate.ENone;
            root = null;
            equipData = null;
            mainAnimation = null;
            
        }
        
        /// <summary>
        /// Unlike ShutDown, this keeps the shared references and only resets curState to None, so
        /// the next ChangeState for any branch starts a new state.
        /// </summary>
        public void BackStateUI()
        {
                if (stateObj != null)
                {
                    stateObj.End();
                    stateObj = null;
                    curState = EquipBranchState.None;
                }
        }
        //控制动画播放速度
        public void PlayAnim(Animation curAni,int speed)
        {
            if (null == mainAnimation || null== curAni)
            {
                Logger.Assert(false, "error! strengthen equip play animation is null");
                return;
            }
            //快的情况下设置时间
            if (speed == -1)
			{
                mainAnimation["equipcontrol3_2"].time = mainAnimation["equipcontrol3_2"].length;
                curAni["equipcontrol3_1"].time = curAni["equipcontrol3_1"].length;
			}
            mainAnimation["equipcontrol3_2"].speed = speed;
            curAni["equipcontrol3_1"].speed = speed;
            if (!isChange)
            {
                mainAnimation.Play("equipcontrol3_2");
            }
			curAni.Play("equipcontrol3_1");
        }
        /// <summary>
        /// 处理状态转换
        /// </summary>
        public void ChangeState(EquipBranchState aState)
        {
            // For example, with curState Strengthening and a live state, calling
            // ChangeState(Strengthening) ends it and sets None. This makes a repeated request act
            // as a toggle.
            if (curState!=aState)
            {
                curState = aState;
            }
            else
            {
                if (stateObj != null)
                {
                    stateObj.End();
                    stateObj = null;
                    curState = EquipBranchState.None;
                    return;
                }
            }
            //第一次
            if (stateObj == null)
            {
                stateObj = GetState(aState);
                stateObj.Start();
                return;
            }
            // eMax closes the active state without starting another. curState is left as eMax.
            if (EquipBranchState.eMax == aState)
            {
                stateObj.End();
                stateObj = null;
                return;
            }
            // isChange stays true across the swap. The ending state then hides its panel at once
            // through CallAnim instead of reversing its animation, and the new state's PlayAnim
            // call skips the main clip.
            isChange = true;
            stateObj.End();
            stateObj = GetState(aState);
            stateObj.Start();
            isChange = false;
        }
    }

    public class EquipStrengthen : EquipStateBase
    {
        Animation ani;
        Animation curAni;
        GameObject root;
        public EquipData mEData { get { return eData; } set { eData = value; } }
        public EquipData eData;
        EquipLevelUpMono levelUpMono;
        EquipLevelUpMono leveMono;
        /// <summary>
        /// CallAnim reads this flag. It is true after Start and false after End, so the animation
        /// callback shows or hides the panel to match.
        /// </summary>
        bool isShowUI = true;
        public EquipStrengthen()
        {
            mState = EquipBranchState.EStrengthening;
        }
        /// <summary>
        /// 强化一次
        /// </summary>
        void StrengthenOnce(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            // The screen stays blocked until the server replies. The callback unblocks it before
            // parsing, so failures also release it.
            UIUtil.BlockScreenForWaiting(true, EEvent_WaitingBlockState.eDelayCard);
            CTSrefineEquipment ct = new CTSrefineEquipment();
            ct.EqptID = eData.equipNet.id;
            SocketClient.ShareInstance().SendMsg(ct, (SimpleJson.JsonObject jd) =>
            {
            UIUtil.BlockScreenForWaiting(false, EEvent_WaitingBlockState.eDelayCard);
                STCrefineEquipment strsData = new STCrefineEquipment();
                strsData.Parse(jd);
                //成功
                if (strsData.code ==  ErrorCode.OK)
                {
                    // Passes 1 to Formula_cs.GetNextEquipData, whereas the backpack refresh event
                    // passes 0.
                    ReFresh(1);
                    PlayEffect();
                }
                else
                {
                    // Failure codes go out as a "nethint" event and the cards keep their current
                    // data.
                    EventSystem.Instance().DispatchEvent("nethint", strsData.code);
                }

            });
            
        }
        void PlayEffect()
        {
            // 动画效果
          EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/FX_robtreasureframe001_effect.prefab", Vector3.zero, 0, (GameObject go_levelup_effect) =>
          {
              // The effect is placed on the icon of the main card (leveMono). If that path is
              // missing or no effect object comes back, it is not reparented.
              var parent = leveMono.gameObject.transform.FindChild("info/Equip_Icon/Icon");
              if (parent == null)
              {
                  return;
              }
              if (go_levelup_effect == null)
              {
                  return;
              }

              go_levelup_effect.transform.parent = parent;
              go_levelup_effect.transform.localPosition = new Vector3(0f, 0, 0);
              go_levelup_effect.SetRedererQAndLayer(leveMono.gameObject.layer);
              go_levelup_effect.transform.localScale = Vector3.one;
          });

        }
       
        //刷新卡片
        public void ReFresh(int lv)
        {
            Logger.LogMsg("eData level : " + eData.equip_List.level);
            // Only levelUpMono is checked. leveMono is assumed set by Start.
            if (null == levelUpMono)
            {
                Logger.Assert(false, this.GetType().ToString() + "  EquipCardMono is null!");
                return;
            }
            // Only this state's eData is replaced. The manager's equipData keeps the value read in
            // Start.
            eData = Formula_cs.GetNextEquipData(eData, lv);
            levelUpMono.data = eData;
            levelUpMono.RefreshCard();
            leveMono.data = eData;
            leveMono.RefreshCard();
        }

        public void BackState(GameObject btnGo, UnityEngine.Object obj, string command)
        {
            EquipStateManager.Inst().BackStateUI();
        }

        public override void Start()
        {
            isShowUI = true;
            // Expects root children "update" and "main". "update" must carry Animation,
            // QuickCallAnim and EquipLevelUpMono components.
            root = EquipStateManager.Inst().GetRoot().transform.FindChild("update").gameObject;
            root.SetActive(true);
            curAni = root.GetComponent<Animation>();
            // Lets QuickCallAnim call CallAnim, which sets panel visibility from isShowUI.
            root.GetComponent<QuickCallAnim>().pQuickTweenEvent = CallAnim;
            ani = EquipStateManager.Inst().mainAnimation;
            EquipStateManager.Inst().PlayAnim(curAni,1);
            leveMono = EquipStateManager.Inst().GetRoot().transform.FindChild("main").GetComponent<EquipLevelUpMono>();
           
            // The data comes from the manager, so equipData must be set before ChangeState starts
            // this state.
            eData = EquipStateManager.Inst().equipData;
            levelUpMono = root.GetComponent<EquipLevelUpMono>();
            // All three subscriptions are removed in End.
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormBackLast] += BackState;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipStrengthenOnce] += StrengthenOnce;
            GUIEventMgr.EventRefBackPackUI += RefEquipUi;
            levelUpMono.data = eData;
            levelUpMono.RefreshCard();
        }
        public void CallAnim()
        {
            root.gameObject.SetActive(isShowUI);
        }
        public void RefEquipUi()
        {
            ReFresh(0);
            // The control frame is used without a null check after its data is refreshed. It
            // receives the updated eData before its own ReFresh.
            ControlEqiupFrame frame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as ControlEqiupFrame;
            frame.mEData = eData;
            frame.ReFresh();
        }


        /// <summary>
        /// Sets isShowUI false first so that both the immediate CallAnim and a later animation
        /// callback hide the panel.
        /// </summary>
        public override void End()
        {
            isShowUI = false;
            if (EquipStateManager.Inst().isChange)
            {
                CallAnim();
            }

            else
            {
                EquipStateManager.Inst().PlayAnim(curAni, -1);
            }
            // Clears curAni and levelUpMono only. leveMono and eData remain from this instance.
            curAni = null;
            levelUpMono = null;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eFormBackLast] -= BackState;
            GUIEventMgr.funcs[(int)GUIFrameEventID.eEquipStrengthenOnce] -= StrengthenOnce;
            GUIEventMgr.EventRefBackPackUI -= RefEquipUi;
        }
    }

}
