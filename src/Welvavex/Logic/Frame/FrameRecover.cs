/*
 * Keeps a record of the UI frames that were open so they can be reopened in the same order later.
 * CacheFrame appends a frame id to frameStack and stores its FrameRecData in id_data, and the home
 * frame always sits at position 0. StartRecover marks every cached entry as needing recovery.
 * ShowFrameRecover reopens the last cached frame. After that, each eAfterFrameActive notice for a
 * stacked frame runs the callback of the entry just after it. Each per-frame callback configures
 * its frame from the cached data, forwards to it, and clears the entry's flag so it is restored
 * only once.
 */
using System.Collections.Generic;
using ZensaRix.UI;

namespace Welvavex.Logic.Frame
{
    public class FrameRecover
    {
        /// <summary>
        /// Recovery callback per frame id. Register fills it and ignores repeats, so the first
        /// callback for an id wins.
        /// </summary>
        private Dictionary<int, FrameRecCB> id_cb = new Dictionary<int, FrameRecCB>();
        /// <summary>
        /// Cached data per frame id. The keys always match the ids in frameStack, because every add
        /// and remove touches both collections.
        /// </summary>
        public Dictionary<int, FrameRecData> id_data = new Dictionary<int, FrameRecData>();
        /// <summary>
        /// Frame ids in the order they were first cached. The order decides which frame
        /// ShowFrameRecoverNext opens next.
        /// </summary>
        private List<int> frameStack = new List<int>();
        /// <summary>
        /// Shared home entry. Start and BackCache put this same instance back in, so flags set on
        /// it persist across resets.
        /// </summary>
        private FrameRecData homeData = new FrameRecData();

        private static FrameRecover inst = null;

        /// <summary>
        /// Creates the single instance on first call and returns that same instance afterwards.
        /// </summary>
        public static FrameRecover Inst()
        {
            if (inst == null)
            {
                inst = new FrameRecover();
            }
            return inst;
        }

        /// <summary>
        /// Must run before any recovery. It fills the callback table, seeds the stack with the home
        /// frame, and subscribes ShowFrameRecoverNext to GUI notices.
        /// </summary>
        public void Start()
        {
            Register(GUIFrameID.eEquipListFrame, ProcEquipFrame);
            Register(GUIFrameID.eControlDrawings, ControlDrawingsFrame);
            Register(GUIFrameID.eCardAttrWithEquip, TabCardEquip);
            Register(GUIFrameID.eCardListFrame, RoleList);
            Register(GUIFrameID.eStageHomeFrame, StageHomeFrame);
            Register(GUIFrameID.eTimeLimitBattleFrame, TimeLimitBattle);
            Register(GUIFrameID.eGameActivityFrame, RecoverGameActivity);
            Register(GUIFrameID.eWorldBossEntryFrame, WorldBossEntryFrame);
            Register(GUIFrameID.eWorldBossFrame, WorldBossFrame);
            Register(GUIFrameID.eDailyQuestFrame, OnDailyQuestFrame);
            Register(GUIFrameID.eControlEquipFrame, ControlEquipFrame);
            frameStack.Add((int)GUIFrameID.eStageHomeFrame);
            id_data.Add((int)GUIFrameID.eStageHomeFrame, homeData);
            ZensaRix.Event.IEventFactory.GetInstance().RegisterEvent(Welvavex.Logic.Util.Event_GuiNotice.EVENT_ID, ShowFrameRecoverNext);
        }

        /// <summary>
        /// Empties all tables and unsubscribes, so a later Start starts from an empty state.
        /// </summary>
        public void ShutDown()
        {
            id_cb.Clear();
            id_data.Clear();
            frameStack.Clear();
            ZensaRix.Event.IEventFactory.GetInstance().UnregisterEvent(Welvavex.Logic.Util.Event_GuiNotice.EVENT_ID, ShowFrameRecoverNext);
        }

        /// <summary>
        /// A frame cached again gets its data replaced but keeps its old stack position. A new id
        /// is appended after the existing entries.
        /// </summary>
        public void CacheFrame(GUIFrameID id, FrameRecData data)
        {
            if (id_data.ContainsKey((int)id))
            {
                id_data[(int)id] = data;
                return;
            }
            frameStack.Add((int)id);
            id_data.Add((int)id, data);
        }

        /// <summary>
        /// Trims everything between the home entry at index 0 and the given frame. For stack [home,
        /// A, B, C] and id C, index is 3. Iterations 1 and 2 each remove the element at index 1 (A,
        /// then B), leaving [home, C]. Ids that are absent leave the stack unchanged.
        /// </summary>
        public void RemoveCaCheAtId(GUIFrameID id)
        {
            if (frameStack.Contains((int)id))
            {
                int index = frameStack.IndexOf((int)id);
                for (int i = 1; i < index; i++)
                {
                    id_data.Remove(frameStack[1]);
                    frameStack.RemoveAt(1);
                }
            }
        }

        /// <summary>
        /// Flags every cached entry, including home, for recovery, and sets LOSE_HOME so the home
        /// flow knows to show the recovery.
        /// </summary>
        public void StartRecover()
        {
            foreach (int key in id_data.Keys)
            {
                id_data[key].IsNeedRecover = true;
            }
            Welvavex.Logic.UI.Frame.UICommonUtil.LOSE_HOME = Welvavex.Logic.UI.Frame.UICommonUtil.ELose2Home.eHomeShowRecover;
        }

        /// <summary>
        /// Resets the stack and data to just the home entry, reusing homeData.
        /// </summary>
        public void BackCache()
        {
            frameStack.Clear();
            id_data.Clear();
            frameStack.Clear();
            frameStack.Add((int)GUIFrameID.eStageHomeFrame);
            id_data.Add((int)GUIFrameID.eStageHomeFrame, homeData);
        }

        /// <summary>
        /// Drops one frame from both the stack and the data. Frames after it move down one place,
        /// which changes which frame follows which during recovery.
        /// </summary>
        public void RemoveCaChe(GUIFrameID id)
        {
            if (!id_data.ContainsKey((int)id))
            {
                return;
            }
            frameStack.Remove((int)id);
            id_data.Remove((int)id);
        }

        private void Register(GUIFrameID frameId, FrameRecCB cb)
        {
            if (id_cb.ContainsKey((int)frameId))
            {
                return;
            }
            id_cb.Add((int)frameId, cb);
        }

        /// <summary>
        /// Drives recovery one step at a time. Once frame X reports eAfterFrameActive, the callback
        /// for the entry after X in frameStack runs. For [home, A, B], activating home restores A,
        /// and A's activation then restores B. A frame that is last or absent ends the chain.
        /// </summary>
        public void ShowFrameRecoverNext(ZensaRix.Event.EventDataBase data)
        {
            Welvavex.Logic.Util.Event_GuiNotice notice = data as Welvavex.Logic.Util.Event_GuiNotice;
            if (notice == null)
            {
                return;
            }
            if (notice.noticeType == Welvavex.Logic.Util.EGuiNoticeType.eAfterFrameActive)
            {
                int frameId = notice.frameId;
                if (frameStack.Contains(frameId))
                {
                    int nextIndex = frameStack.IndexOf(frameId) + 1;
                    if (nextIndex < frameStack.Count)
                    {
                        int nextId = frameStack[nextIndex];
                        id_cb[nextId](id_data[nextId]);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the callback of the last cached frame. It returns false for an empty stack or an id
        /// with no registered callback, and otherwise returns what the callback returns.
        /// </summary>
        public bool ShowFrameRecover()
        {
            if (0 >= frameStack.Count)
            {
                return false;
            }
            int topId = frameStack[frameStack.Count - 1];
            if (!id_cb.ContainsKey(topId))
            {
                ZensaRix.Util.Logger.Assert(false, "error! invalid para = " + topId);
                return false;
            }
            return id_cb[topId](id_data[topId]);
        }

        /// <summary>
        /// Each callback below follows the same pattern. It acts only while IsNeedRecover is set,
        /// clears the flag, and returns true. When the flag is already clear it returns false
        /// without doing anything.
        /// </summary>
        private bool StageHomeFrame(FrameRecData frameData)
        {
            if (frameData.IsNeedRecover)
            {
                // Resets the stack to home alone before clearing the flag. Because homeData is the
                // instance reinserted here, the clear lands on the live home entry.
                BackCache();
                GUIFrameMgrFactory.GetInstance().Bottom4FrameStack(false);
                frameData.IsNeedRecover = false;
                return true;
            }
            return frameData.IsNeedRecover;
        }

        private bool OnDailyQuestFrame(FrameRecData frameData)
        {
            if (frameData.IsNeedRecover)
            {
                // When the quest frame is already active, its list is refreshed in place instead
                // of forwarding to it again.
                if (!GUIFrameMgrFactory.GetInstance().IsActive((int)GUIFrameID.eDailyQuestFrame, false))
                {
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eDailyQuestFrame, false, null);
                }
                else
                {
                    Welvavex.Logic.UI.Frame.DailyQuestFrame questFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eDailyQuestFrame) as Welvavex.Logic.UI.Frame.DailyQuestFrame;
                    questFrame.UpdateDailyQuestList();
                }
                frameData.IsNeedRecover = false;
                return true;
            }
            return frameData.IsNeedRecover;
        }

        private bool ProcEquipFrame(FrameRecData frameData)
        {
            if (frameData.IsNeedRecover)
            {
                // Reads the cached entry by the equip list id, which is the same entry this
                // callback is invoked with.
                Welvavex.Logic.UI.Frame.EquipFrameData equipData = id_data[(int)GUIFrameID.eEquipListFrame] as Welvavex.Logic.UI.Frame.EquipFrameData;
                Welvavex.Logic.UI.Frame.EquipListFrame listFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eEquipListFrame) as Welvavex.Logic.UI.Frame.EquipListFrame;
                listFrame.mListState = Welvavex.Logic.UI.Frame.EEquipListState.eOnlyForShow;
                listFrame.mPosFilter = -1;
                listFrame.mEquipTab = null;
                listFrame.treaTab = equipData.tab;
                // Setting this flag on the cached data tells the equip frame to apply the saved
                // tab.
                equipData.isNeedSetTab = true;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eEquipListFrame, false, null);
                frameData.IsNeedRecover = false;
                return true;
            }
            return frameData.IsNeedRecover;
        }

        private bool TabCardEquip(FrameRecData frameData)
        {
            if (frameData.IsNeedRecover)
            {
                Welvavex.Logic.UI.Frame.TabCardEquipAttr attrFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardAttrWithEquip) as Welvavex.Logic.UI.Frame.TabCardEquipAttr;
                Welvavex.Logic.UI.Frame.CardEquipment cardData = frameData as Welvavex.Logic.UI.Frame.CardEquipment;
                attrFrame.Page = cardData.page;
                attrFrame.ContentType = cardData.tab;
                attrFrame.FrameType = cardData.frameType;
                Welvavex.Logic.UData.LocalUserData.GetInstance().curFormationtype = cardData.curformationType;
                // The frame's fields and the formation type are restored in every case. Forwarding
                // is skipped while the player is in one of the listed guides. The second guide
                // counts only when the latest PVE stage id equals the unlock level of feature
                // record 80. The flag is cleared either way.
                int unlockLevel = ZensaRix.Db.feature_unlock_info.GetDataById(80).unlock_level;
                int guideId = Welvavex.Logic.UData.LocalUserData.GetInstance().userListData.guide_id;
                bool inGuide = guideId == Welvavex.Logic.NewbieGuide.Guide_NewFeatureHardLevelFly.GUIDE_ID
                    || (guideId == Welvavex.Logic.NewbieGuide.Guide_Task4CallHero.GUIDE_ID && Welvavex.Logic.Scene.IGameMapFactory.GetInstance().GetLatestPveStage().stageInfoData.id == unlockLevel)
                    || guideId == Welvavex.Logic.NewbieGuide.Guide_NewFeatureDiamondGachaFly.GUIDE_ID;
                if (!inGuide)
                {
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCardAttrWithEquip, true, null);
                }
                frameData.IsNeedRecover = false;
                return true;
            }
            return frameData.IsNeedRecover;
        }

        private bool RoleList(FrameRecData frameData)
        {
            if (frameData.IsNeedRecover)
            {
                Welvavex.Logic.UI.Frame.RecoverRoleData roleData = frameData as Welvavex.Logic.UI.Frame.RecoverRoleData;
                Welvavex.Logic.UI.Frame.UICommonUtil.army_or_form = 1;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eCardListFrame, true, null);
                Welvavex.Logic.UI.Frame.RoleListFrame roleListFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardListFrame) as Welvavex.Logic.UI.Frame.RoleListFrame;
                // For tabs 2 and 3, the drop-info frame is also opened on top of the list, set to
                // the saved id.
                if (roleData.tab == 3 || roleData.tab == 2)
                {
                    Welvavex.Logic.UI.Frame.CardDropInfoFrame dropFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eCardDropInfoFrame) as Welvavex.Logic.UI.Frame.CardDropInfoFrame;
                    dropFrame.SetDropInfo(roleData.id);
                    GUIFrameMgrFactory.GetInstance().Active((int)GUIFrameID.eCardDropInfoFrame, null);
                }
                frameData.IsNeedRecover = false;
                return true;
            }
            return frameData.IsNeedRecover;
        }

        private bool TimeLimitBattle(FrameRecData frameData)
        {
            if (frameData.IsNeedRecover)
            {
                Welvavex.Logic.UI.Frame.TimeLimitBattleData battleData = frameData as Welvavex.Logic.UI.Frame.TimeLimitBattleData;
                Welvavex.Logic.UI.Frame.TimeLimitBattleBaseFrame battleFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eTimeLimitBattleFrame) as Welvavex.Logic.UI.Frame.TimeLimitBattleBaseFrame;
                // The activity id has to be set on the frame before forwarding, so the frame opens
                // on that activity.
                battleFrame.ActivityId = battleData.activeid;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eTimeLimitBattleFrame, true, null);
                frameData.IsNeedRecover = false;
                return true;
            }
            return frameData.IsNeedRecover;
        }

        public bool RecoverGameActivity(FrameRecData frameData)
        {
            Welvavex.Logic.UI.Frame.GameActivityData activityData = frameData as Welvavex.Logic.UI.Frame.GameActivityData;
            if (frameData.IsNeedRecover)
            {
                Welvavex.Logic.UI.Frame.GameActivityFrame activityFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eGameActivityFrame) as Welvavex.Logic.UI.Frame.GameActivityFrame;
                // Sets the saved activity index before forwarding, so the activity frame opens on
                // it.
                activityFrame.firstIndex = activityData.activeid;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eGameActivityFrame, false, null);
                frameData.IsNeedRecover = false;
                return true;
            }
            return frameData.IsNeedRecover;
        }

        public bool WorldBossEntryFrame(FrameRecData frameData)
        {
            if (frameData.IsNeedRecover)
            {
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eWorldBossEntryFrame, false, null);
                frameData.IsNeedRecover = false;
                return true;
            }
            return frameData.IsNeedRecover;
        }

        public bool WorldBossFrame(FrameRecData frameData)
        {
            if (frameData.IsNeedRecover)
            {
                // When IsKiller is set the boss frame is not reopened, but the entry still counts
                // as recovered.
                if (!Welvavex.Logic.UData.LocalUserData.GetInstance().GameActInstance.IsKiller)
                {
                    GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eWorldBossFrame, true, null);
                }
                frameData.IsNeedRecover = false;
                return true;
            }
            return frameData.IsNeedRecover;
        }

        public bool ControlEquipFrame(FrameRecData frameData)
        {
            if (frameData.IsNeedRecover)
            {
                // The equip data goes both to the shared EquipStateManager and to the frame. The
                // saved state is applied in the forward-completion callback, after the frame is
                // active. A state of 0 leaves the manager's state as it is.
                Welvavex.Logic.UI.Frame.ControlEquipment ce = frameData as Welvavex.Logic.UI.Frame.ControlEquipment;
                Welvavex.Logic.UI.Frame.EquipStateManager.Inst().equipData = ce.equipdata;
                Welvavex.Logic.UI.Frame.ControlEqiupFrame controlFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlEquipFrame) as Welvavex.Logic.UI.Frame.ControlEqiupFrame;
                controlFrame.mEData = ce.equipdata;
                controlFrame.controlType = Welvavex.Logic.UI.Frame.EquipStateManager.Inst().controlType;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eControlEquipFrame, false, () =>
                {
                    if (ce.curState != 0)
                    {
                        Welvavex.Logic.UI.Frame.EquipStateManager.Inst().ChangeState(ce.curState);
                    }
                });
                frameData.IsNeedRecover = false;
                return true;
            }
            return frameData.IsNeedRecover;
        }

        public bool ControlDrawingsFrame(FrameRecData frameData)
        {
            if (frameData.IsNeedRecover)
            {
                // After the drawings frame becomes active, the state manager is switched to
                // ESynthetic. The state change runs in the forward-completion callback, once the
                // frame is active.
                Welvavex.Logic.UData.DrawingsData drawingsData = frameData as Welvavex.Logic.UData.DrawingsData;
                Welvavex.Logic.UI.Frame.EquipStateManager.Inst().equipData = drawingsData.desEquipdata;
                Welvavex.Logic.UI.Frame.ControlDrawings drawingsFrame = GUIFrameMgrFactory.GetInstance().GetFrame((int)GUIFrameID.eControlDrawings) as Welvavex.Logic.UI.Frame.ControlDrawings;
                drawingsFrame.mEData = drawingsData;
                GUIFrameMgrFactory.GetInstance().ForwardFrame((int)GUIFrameID.eControlDrawings, false, () =>
                {
                    Welvavex.Logic.UI.Frame.EquipStateManager.Inst().ChangeState(Welvavex.Logic.UI.Frame.EquipBranchState.ESynthetic);
                });
                frameData.IsNeedRecover = false;
                return true;
            }
            return frameData.IsNeedRecover;
        }

        /// <summary>
        /// A callback returns true when it restored its frame during that call.
        /// </summary>
        private delegate bool FrameRecCB(FrameRecData param);
    }

    /// <summary>
    /// Base type for cached frame state. Callbacks cast it with as to the subtype they expect for
    /// their frame.
    /// </summary>
    public class FrameRecData
    {
        public bool IsNeedRecover;
    }
}
