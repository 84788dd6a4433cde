/*
 * Runs a hero's active skill in battle. SkillBase either searches targets and starts the damage
 * calculator and play center, or, in the older path, checks targets, marks the shared static skill
 * state running, spends energy and shows a splash, which leads through a buffer timer to
 * CloseUpTarget and the overridable ProcessSkill; CloseUpTargetOver then returns the camera and
 * resets the state. AffectTools builds effect records from SkillCommonData, the per-cast data, and
 * SkillTools finds a centre point among units. The skill state and its event are static, so all
 * instances share one state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Welvavex.Logic.Role;
using Welvavex.Logic.Skill.Impl;
using ZensaRix.Db;
using Welvavex.Logic.Util;
using ZensaRix.Event;
using ZensaRix.Time;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.UData;
using Welvavex.Logic.Audio.Mgr;
using ZensaRix.Util;
using Welvavex.Logic.Audio;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Stage;
using ZensaRix.Res;
using ZensaRix.MLan;
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.Skill
{
    /// <summary>
    /// Base for active skills: subclasses override ProcessSkill, CloseUpTarget and the
    /// hit-animation hooks, and heroSkill must be set through UseSkillEnable before any caster
    /// animation helper runs, since those read heroSkill.actor.
    /// </summary>
    public class SkillBase
    {
        public int id;
        /// <summary>
        /// Per-cast data read by Start_2_0; it must be set before that call, because the target
        /// search reads its skill row, side and heroLegion.
        /// </summary>
        public SkillCommonData commonData;

        private const string cameraCloseUpLoc = @"CameraRoot/CameraLoc";
        private const string cameraCloseUpAnimName = @"SkillCloseUp1";
        /// <summary>
        /// End key passed to the camera close-up in CloseUpTeam; OnCloseUpEnd does nothing when
        /// this key comes back.
        /// </summary>
        private const string teamDieKey = @"PlaySkill";
        /// <summary>
        /// When the camera reports this key, OnCloseUpEnd shows the splash again.
        /// </summary>
        private const string showTimeOver = @"ShowTimeOVer";

        //计算相关
        private SkillDamageCal cal;
        //表演
        private SkillPlayCenter playCenter;
        /// <summary>
        /// Timer ids start at -1 as the no-timer marker, and the target and damage-calculator lists
        /// start empty rather than null.
        /// </summary>
        public SkillBase()
        {           
            bufferTimerId = -1;
            coolDownId = -1;
            targetActorList = new List<ITargetActor>();
            skillTimerId1 = -1;
            recCameraLoc = Vector3.zero;
            recCameraRot = Quaternion.identity;
            damageCalRecList = new List<SkillDamageCal>();
        }
        //技能状态
        public static ESkillState state = ESkillState.eNone;
        public static event OnChangeSkillState onChangeSkillState;
        public delegate void OnChangeSkillState(SkillBase skill, ESkillState aState);

        public delegate void Void_ITargetActor(ITargetActor actor);
        /// <summary>
        /// Set by SetCoolDownCb and called by CoolDownOk with the casting actor, or with null while
        /// no heroSkill has been stored yet.
        /// </summary>
        public Void_ITargetActor coolDownCb;
        //冷却时间
        protected int coolDownId;
        //技能释放中心
        protected GameObject skillCenterGo;
        //技能数据
        protected skill_active_info_data_Extend skillData;

        //目标
        protected List<ITargetActor> targetActorList;


        protected int skillTimerId1;
        protected int loop_index;
        protected int loop_count;

        //CloseUp Camera Record
        protected Vector3 recCameraLoc;
        protected Quaternion recCameraRot;
        //damage cal list
        private List<SkillDamageCal> damageCalRecList;

        protected SkillDamageCal damageCal;

        //技能用事件
        protected Event_HeroSkill heroSkill;
        //受击动画
        protected List<NcAutoDestruct> ncs = new List<NcAutoDestruct>();

        //缩放比例
        private Vector3 origin_scale = Vector3.zero;

        //表演延迟计时器
        private int bufferTimerId = -1;

        //相机对象
        private FollowTargetCamera ftc;

        /// <summary>
        /// Searches targets from commonData and stores them as the current target list. It then
        /// builds the play center before the damage calculator, because the calculator takes the
        /// play center as an argument, and starts both.
        /// </summary>
        public void Start_2_0()
        {
            // 获取所有目标

            SearchData searchData = new SearchData();
            searchData.condition = commonData.data.skill_target_condition;
            searchData.count = commonData.data.skill_target_num;
            searchData.HeroObj = commonData.heroLegion;
            // skill_target 1 aims at the caster's own side; any other value aims at the opposite
            // side, e.g. side 0 gives GetAnotherSide() = 1.
            searchData.side = (commonData.data.skill_target == 1 ? commonData.side : commonData.GetAnotherSide());
            searchData.range = commonData.data.skill_atk_range;
            searchData.type = commonData.data.skill_unit;


            // The same list object is stored on commonData and handed to the calculator.
            List<object> allTargetList = BattleSearchFilter.GetInstance().Search(searchData);
            commonData.curModelTargetList = allTargetList;


            playCenter = new SkillPlayCenter(commonData);
            cal = new SkillDamageCal(commonData, playCenter,allTargetList);

            playCenter.Start();
            cal.Start();
        }

        /// <summary>
        /// Stops and drops only the damage calculator; the play center is left until Clear.
        /// </summary>
        public void Stop_2_0()
        {
            if (cal != null)
            {
                cal.StopAll();
                cal = null;
            }
        }

        /// <summary>
        /// Clears both helpers but keeps their references; the null checks let this run before or
        /// after Stop_2_0.
        /// </summary>
        public void Clear()
        {
            if (playCenter != null)
            {
                playCenter.Clear();
            }
            
            if (cal != null)
            {
                cal.Clear();
            }
        }

        #region 表演相关变量
        public skill_active_info_data_Extend SkillData
        {
            get
            {
                return skillData;
            }
        }
        public Event_HeroSkill HeroSkill
        {
            get
            {
                return heroSkill;
            }
        }
        #endregion


        #region 基础方法
        /// <summary>
        /// Looks up the active-skill row for a skill id at a given hero star level.
        /// </summary>
        public static skill_active_info_data_Extend GetSkillData(int skillId, int heroStar)
        {
            return Formula_cs.GetActiveSkillByIDAndStar(skillId, heroStar);
        }

        /// <summary>
        /// Turns the percentage column into a factor, e.g. speed_enhance 150 gives 1.5; skillData
        /// must already be set by Init.
        /// </summary>
        public float GetSpeedEnhance()
        {
            return (skillData.speed_enhance / 100.0f);
        }

        public float GetDefEnhance()
        {
            return 0;
        }

        public float GetAtkEnhance()
        {
            return 0;
        }
        /// <summary>
        /// 设置比使
        /// </summary>
        /// <param name="aData"></param>
        public void Init(skill_active_info_data_Extend aData)
        {
            skillData = aData;
            // The assert comes after the store, so a null row is still kept, and IsEqual and
            // CanUseSkill then return false.
            Logger.Assert(null != skillData, " skill_active_info_data_Extend is Null!");
        }

        /// <summary>
        /// 释放技能标ID验证
        /// </summary>
        /// <param name="skillId"></param>
        /// <returns></returns>
        public virtual bool IsEqual(int skillId)
        {
            if (null == skillData)
            {
                return false;
            }
            if (skillData.id == skillId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Multiplies the particle scale by the skill's attack range over 5, e.g. range 10 doubles
        /// it and range 2.5 halves it. The factor applies to the current scale, so calling this
        /// twice on one effect applies it twice. UpdateNow runs only when the scaler is enabled.
        /// </summary>
        public void ScaleEffect(GameObject effect)
        {
            ParticleScaler ps = effect.GetComponent(typeof(ParticleScaler)) as ParticleScaler;
            if (null != ps && null != skillData)
            {
                ps.particleScale *= skillData.skill_atk_range / 5f;

                if (ps.enabled)
                {
                    ps.UpdateNow();
                }
            }
        }

        /// <summary>
        /// 单体溅射附着
        /// </summary>
        /// <param name="effect"></param>
        /// <param name="targetGo"></param>
        public void AttachBuffToHero(GameObject effect, GameObject targetGo)
        {
            if (null == effect || null == targetGo)
            {
                return;
            }
            // Parenting to the target makes the effect move with it and be destroyed along with
            // it.
            effect.transform.parent = targetGo.transform;
        }

        #region 技能使用
        /// <summary>
        /// 是否可以使用技能
        /// </summary>
        /// <returns></returns>
        public virtual bool CanUseSkill(ITargetActor skillUser)
        {
            if (null == skillData)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the shared static state and then raises the event with the new value; with no
        /// subscribers only the field changes.
        /// </summary>
        public static void ChangeSkillState(SkillBase aSkill, ESkillState aState)
        {
            state = aState;
            if (null != onChangeSkillState)
            {
                onChangeSkillState(aSkill, state);
            }
        }
        #endregion

        public virtual void EndUseSkill()
        {

        }

        #region 技能冷却
        public virtual void SetCoolDownCb(Void_ITargetActor aCoolDownOkCb)
        {
            coolDownCb = aCoolDownOkCb;
        }

        /// <summary>
        /// heroSkill is null until UseSkillEnable runs, and in that case the callback receives a
        /// null actor.
        /// </summary>
        public virtual void CoolDownOk()
        {
            if (null != coolDownCb)
            {
                coolDownCb(null != heroSkill ? heroSkill.actor : null);
            }
        }

        #endregion

        /// <summary>
        /// Stores the event as heroSkill. SkillEnable ends up true only when the actor is alive and
        /// the filter leaves at least one target; every other path returns with it false. The cast
        /// throws if data is not an Event_HeroSkill.
        /// </summary>
        public virtual void UseSkillEnable(EventDataBase data)
        {
            heroSkill = (Event_HeroSkill)data;
            // 在技能使用以前，将此标志设为false，这样使得在AI过程中，不会在次出发技能使用。
            heroSkill.SkillEnable = false;

            if (null == heroSkill.actor || heroSkill.actor.IsAlive() != true)
            {
                return;
            }
            // 会影响技能伤害值的目标范围。
           SkillSearchTargetsFilter.GetInstance().Filter(skillData, ref targetActorList, heroSkill);
            if (null == targetActorList || 0 >= targetActorList.Count)
            {
                return;
            }

            heroSkill.SkillEnable = true;
        }

        /// <summary>
        /// Older cast entry. After the enable check it shows the button effect, puts the caster in
        /// idle, marks the state running, spends energy, stops battle sound effects, sends the
        /// skill-begin event and shows the splash, which carries the chain onward.
        /// </summary>
        public virtual void UseSkill(EventDataBase data)
        {
            //技能可用设置
            UseSkillEnable(data);

            if (false == heroSkill.SkillEnable)
            {
                Logger.LogMsg(" enable Use Skill False! ");
                // 改变技能的状态
                SkillBase.ChangeSkillState(this,ESkillState.eNoSkillTarget);
                return;
            }

            loop_count = skillData.skill_duration / 1;

            heroSkill.radius = skillData.skill_atk_range;

            //添加UI Mask

            GameObject btnGo = heroSkill.ep.btnGo;
            // btnGo is checked again inside the callback before the effect is parented to the
            // button and reset to the local origin at unit scale.
            if (null != btnGo)
            {
                Vector3 pos = heroSkill.ep.btnGo.transform.position;
 
                EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/FX_UI_skill002.prefab", pos, 0, delegate(GameObject go)
                {
                    if (null != btnGo)
                    {
                        go.transform.parent = btnGo.transform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                    }
                });
            }
            //技能准备伤害优化，将标志改成施法中
            this.Pause();
            this.PlayRoleSkillAnimationClip("idle", true, false);
            //将此标志在技能表演之前就切换成技能施法中的标志。
            SkillBase.ChangeSkillState(this,ESkillState.eRunning);

            //量1个战斗结束后只要使用一次须，使用须会影响AI逻辑
            BattleData.GetInstance().UseEnergy(heroSkill.hero_side, heroSkill.HeroLegion.GetLegiondId());
            SoundMgr.GetInstance().StopBattleSE();
            Event_SkillBegin ev = new Event_SkillBegin();
            IEventFactory.GetInstance().SendEvent(ev);

            ShowSplash();
        }

        //显得
        public void ShowSplash()
        {
            GameObject go = null;
            if (heroSkill.hero_side == EPlayerSide.ePlayerA)
            {
                go = EffectPlayCenter.GetInstance().PlayUIEffect("UI/Effect/splash_test.prefab");
            }
            else
            {
                go = EffectPlayCenter.GetInstance().PlayUIEffect("UI/Effect/splash_test02.prefab");
            }

            if (null == go)
            {
                Logger.Assert(false, "load Splash Failed!!! curPlayerSide  : " + heroSkill.hero_side);
            }

            UITextureWrap texturewrap = go.transform.Find("root/PanelMid/Texture").GetComponent("UITextureWrap") as UITextureWrap;
            texturewrap.textureFileName = UtilForFrame.GetRoleHeadIconByBasicAvatar(heroSkill.roleData.roleHeroInfo.icon_name, UtilForFrame.EHeadIconSize.eLarge);

            UILabel uillabel = go.transform.Find("root/PanelFg/skill_txt").GetComponent("UILabel") as UILabel;
            // The name comes from the hero's skill_id2 row, while the short text comes from this
            // skill's own data.
            uillabel.text = MLangMgr.Inst().GetText(Formula_cs.GetActiveSkillByID(heroSkill.roleData.roleHeroInfo.skill_id2).skill_name);
            UILabel uilabel2 = go.transform.Find("root/PanelFg/skill_short").GetComponent("UILabel") as UILabel;
            uilabel2.text = MLangMgr.Inst().GetText(this.skillData.skill_des_short);

            this.OnSplashCb();
        }
        /// <summary>
        /// Plays the voice line and marker effect, then waits on a buffer timer of 100 before
        /// moving on to ProcessPrepareSkillEffect.
        /// </summary>
        public void OnSplashCb(NcAutoDestruct nc_splash = null)
        {
            SHowKill();
            this.BufferTime(ProcessPrepareSkillEffect,100);
        }
        /// <summary>
        /// Plays the hero's skill voice line and spawns a side-specific marker 10 units above the
        /// actor. Once the marker is loaded, a one-off timer of 1000 destroys it, and the eGo check
        /// covers an effect already destroyed by then.
        /// </summary>
        private void SHowKill()
        {
            SoundMgr.GetInstance().Play(heroSkill.roleData.roleHeroInfo.line_skill, 1f, false, true);

            GameObject roleGo = heroSkill.actor.GetGameObject();
            if (null != roleGo )
            {
                string pathkill = "Effect/FX_BATTLE_ting.prefab";
                if (heroSkill.hero_side == EPlayerSide.ePlayerB)
                {
                    pathkill = "Effect/FX_BATTLE_ting_enemy.prefab";
                }
                EffectPlayCenter.GetInstance().PlaySceneEffect(pathkill, heroSkill.actor.GetGameObject().transform.position + new Vector3(0, 10, 0), 0, delegate(GameObject eGo)
                {
                    int effectDelTimer = -1;
                    TimerFactory.GetInstance().CreateAndStart(1000, delegate
                    {
                        if (null != eGo)
                        {
                            GameObject.Destroy(eGo);
                        }
                    }, out effectDelTimer, false, true, true);
                });

            }
        }
        //准备技能特性
        public virtual void ProcessPrepareSkillEffect()
        {
            // Base preparation goes straight to the close-up step; an override can add steps
            // before calling it.
            CloseUpTarget();
        }

        /// <summary>
        /// Runs CloseUpTarget only while the buffer timer is still pending, and removes that timer
        /// first so the timer does not run the step a second time. If the timer is not running, the
        /// call is ignored.
        /// </summary>
        private void OnSkillAnimPlayEnd()
        {
            if (TimerFactory.GetInstance().IsRunning(bufferTimerId))
            {
                TimerFactory.GetInstance().Remove(bufferTimerId);
            }
            else
            {
                return;
            }
            CloseUpTarget();
        }
        /// <summary>
        /// Returns the caster to idle and starts the skill output; in the base flow, this is the
        /// only route to ProcessSkill.
        /// </summary>
        public virtual void CloseUpTarget()
        {
            //回到原始站点
            this.PlayRoleSkillAnimationClip("idle", true, false);

            this.ProcessSkill();
        }
        /// <summary>
        /// 开始技能技能输出
        /// </summary>
        public virtual void ProcessSkill()
        {

        }
        //启动技能时间轴
        public void StartSkillOverTimer(float lifeTime)
        {
            // Ends the skill at once by resetting the state and sending the end event.
            OnCloseBackOver(string.Empty);
        }
        /// <summary>
        /// Returns the camera, or ends the skill directly when there is no camera. It then shows
        /// the flags and buildings again and stops the targets' hit animations.
        /// </summary>
        public virtual void CloseUpTargetOver()
        {
            ResetTimeScale();
            StageBattleFactory.GetCurStageBattle().HiddenAllFlag(false);
            StageBattleFactory.GetCurStageBattle().HideBuilding(false);

            this.EndProcessSkillAttackAnim();
        }
        /// <summary>
        /// ftc is only set by GetFollowTargetCamera, so without an earlier CloseUpTeam the skill
        /// ends at once. Otherwise the camera eases back over 0.5 and OnCloseBackOver fires when
        /// that finishes.
        /// </summary>
        public void ResetTimeScale()
        {
            if (null != ftc)
            {
                ftc.CloseUpBack(0.5f, OnCloseBackOver, string.Empty, true);
            }
            else 
            {
                OnCloseBackOver(string.Empty);
            }
        }

        /// <summary>
        /// Last step of the chain: the state goes back to eNone and a skill-end event is sent to
        /// listeners.
        /// </summary>
        protected void OnCloseBackOver(string key)
        {
            SkillBase.ChangeSkillState(this,ESkillState.eNone);

            Event_SkillEnd ev = new Event_SkillEnd();
            IEventFactory.GetInstance().SendEvent(ev);
        }
        #endregion

        /// <summary>
        /// Only one buffer timer id is kept, so a second call before the first timer fires leaves
        /// the first timer out of reach of OnSkillAnimPlayEnd.
        /// </summary>
        public void BufferTime(Void_Void cb, int bufferTime = 500)
        {
            TimerFactory.GetInstance().Create(bufferTime, cb, out bufferTimerId, false, true, true);
            TimerFactory.GetInstance().Start(bufferTimerId);
        }

        #region 游戏内场景切换
        public void Pause()
        {
        }
        #endregion
        /// <summary>
        /// 记录cal 类，在技能结束位置需要clear
        /// </summary>
        /// <param name="aDamageCal"></param>
        public void RecordDamageCal(SkillDamageCal aDamageCal)
        {
            // Duplicates are ignored, so each calculator is recorded only once.
            if (!damageCalRecList.Contains(aDamageCal))
            {
                damageCalRecList.Add(aDamageCal);
            }
        } 
        public void ClearNCsList()
        {
            ncs.Clear();
        }

        public void AddNCAnimation(NcAutoDestruct nc)
        {
            ncs.Add(nc);
        }
        /// <summary>
        /// Name:ClearNCAnimation(NcAutoDestruct nc)
        /// Function:协程清理特效，须重载函数（parent）
        /// </summary>
        /// <param name="nc"></param>
        public virtual void ClearNCAnimation(NcAutoDestruct nc)
        {
            // Removing an effect that is not in the list leaves the list unchanged.
            if (null != ncs && 0 != ncs.Count)
            {
                ncs.Remove(nc);
            }
        }

        #region 表演相关
        public void ShakeCamera()
        {
            EffectPlayCenter.GetInstance().CameraShake(string.Empty);
        }
        #endregion
        /// <summary>
        /// 使技能能发出声音
        /// </summary>
        public void PlaySoundEffect()
        {
            // Plays the skill's sound resource at a fixed volume of 0.8.
            SoundMgr.GetInstance().Play(this.skillData.se_res_name, 0.8f, false, false);
        }
        //动画播放
        private void PlayRoleSkillAttackAnim(string name, Void_Void onSkillAnimEnd, bool loop = false, bool blend = false)
        {
            if (null == heroSkill.actor || false == heroSkill.actor.IsAlive())
            {
                return;
            }
            GameObject target = heroSkill.actor.GetGameObject();
            if (null == target)
            {
                return;
            }

            AttackPlayer onAnimationEvent = (target.GetComponent(typeof(AttackPlayer))) as AttackPlayer;
            float animTime = 0;
            if (null != onAnimationEvent)
            {
                animTime = onAnimationEvent.skillAnimTime;
                onAnimationEvent.onAnimEventCb = onSkillAnimEnd;
            }
            PlayRoleSkillAnimationClip(name, loop, blend, animTime);
        }

        /// <summary>
        /// Shared guard for all caster animation: a dead or missing actor, or a missing game
        /// object, makes the call do nothing. Clips play on the Root node.
        /// </summary>
        private void PlayRoleSkillAnimationClip(string name, bool loop = false, bool blend = false, float animTime = 0)
        {
            if (null == heroSkill.actor || false == heroSkill.actor.IsAlive())
            {
                return;
            }
            GameObject target = heroSkill.actor.GetGameObject();
            if (null == target)
            {
                return;
            }

            EffectPlayCenter.GetInstance().Play3DRoleAnim(target, name, loop, blend, animTime, "Root");
        }

        /// <summary>
        /// Mode 1 records the current scale and enlarges it by 1.5, e.g. (1,1,1) becomes
        /// (1.5,1.5,1.5). Mode 2 restores the recorded scale, so it relies on an earlier mode 1.
        /// Mode 0 and any other value do nothing.
        /// </summary>
        private void RoleZoom(int zoom_in = 0)
        {
            if (0 == zoom_in)
            {
                return;
            }
            if (null == heroSkill.actor || false == heroSkill.actor.IsAlive())
            {
                return;
            }
            GameObject target = heroSkill.actor.GetGameObject();
            if (null == target)
            {
                return;
            }
            if (1 == zoom_in)
            {
                origin_scale = target.transform.localScale;
                target.transform.localScale = origin_scale * 1.5f;
            }
            else if (2 == zoom_in)
            {
                target.transform.localScale = origin_scale;
            }
        }

        /// <summary>
        /// 声音摄像机相关 需要在章节作用范围内重写
        /// </summary>
        public virtual void CameraAndSound()
        {
            PlaySoundEffect();
        }

        /// <summary>
        /// 子技需要重写(parent必须重写 ，son可选)
        /// </summary>
        /// <param name="effectGo"></param>
        public virtual SortedList GetShakeCameraTime(GameObject effectGo)
        {
            if (null == effectGo)
            {
                Logger.Assert(false, " GetShakeCameraTime EffectGameObject is Null! ");
                return null;
            }
            Component[] coms = effectGo.GetComponents(typeof(EventSender));
            if (null == coms || 0 >= coms.Length)
            {
                return null;
            }

            SortedList shakeList = new SortedList();

            EventSender es = null;

            for (int i = 0, temp = coms.Length; i < temp; i++)
            {
                es = coms[i] as EventSender;
                if (null == es)
                {
                    continue;
                }
                if (0 == es.eventId)
                {
                    //此处需要注意，SortList类不能添加Key相同的值
                    if (shakeList.ContainsKey(es.delay))
                    {
                        // A repeated delay overwrites its entry with the same value, so only one
                        // entry remains.
                        shakeList[es.delay] = es.delay;
                    }
                    else
                    {
                        shakeList.Add(es.delay, es.delay);
                    }
                }
            }
            return shakeList;
        }

        /// <summary>
        /// anim timer 
        /// </summary>
        /// <param name="shakeList"></param>
        public virtual void StartEffectAttackTimer(SortedList shakeList)
        {
            if (null == shakeList || 0 >= shakeList.Count)
            {
                Logger.Assert(false, " shake EffectAttackTimer None!! ");
                return;
            }
            float cur_delayTime = -1;
            float delayTime = 0;
            int timerId = -1;
            int per_checkTime = 500;
            for (int i = 0, temp = shakeList.Count; i < temp; i++)
            {
                delayTime = float.Parse(shakeList.GetByIndex(i).ToString());
                // cur_delayTime starts at -1, so the first delay is always scheduled. Each timer
                // fires after its own delay, e.g. delays 0 and 800 give timers
                // at 0 and 800.
                if (cur_delayTime != -1 && ((delayTime - cur_delayTime) < per_checkTime))
                {
                    continue;
                }
                // Timer ids are overwritten on each pass and not kept, so these timers cannot be
                // cancelled from this class.
                TimerFactory.GetInstance().CreateAndStart((int)delayTime, ProcessSkillAttackAnim, out timerId, false, true, true);
                cur_delayTime = delayTime;
            }
        }


        /// <summary>
        /// 子技伤害处理（如果需要重写，父类请调用）
        /// </summary>
        public virtual void ProcessSkillAttackAnim()
        {
            if (null == targetActorList || 0 >= targetActorList.Count)
            {
                return;
            }

            for (int i = 0, temp = targetActorList.Count; i < temp; i++)
            {
                if (null == targetActorList[i])
                {
                    continue;
                }
                if (targetActorList[i].IsAlive()
                    && targetActorList[i].GetProperty().isHero
                    && null != skillData
                    && skillData.IsSpcSkillEffectType(ESkillEffectType.eDamage))
                {
                    targetActorList[i].PlaySkillBeHitAnim(true, ESkillEffectType.eDamage);
                }
            }
        }

        /// <summary>
        /// Plays the given eType hit animation when the skill has either the damage or the debuff
        /// effect type; the two branches do the same thing.
        /// </summary>
        public virtual void ProcessSkillAttackAnim(ESkillEffectType eType)
        {
            if (null == targetActorList || 0 >= targetActorList.Count)
            {
                return;
            }

            for (int i = 0, temp = targetActorList.Count; i < temp; i++)
            {
                if (null == targetActorList[i])
                {
                    continue;
                }
                if (targetActorList[i].IsAlive()
                    && targetActorList[i].GetProperty().isHero
                    && null != skillData)
                {
                    if (skillData.IsSpcSkillEffectType(ESkillEffectType.eDamage))
                    {
                        targetActorList[i].PlaySkillBeHitAnim(true, eType);
                    }
                    else if (skillData.IsSpcSkillEffectType(ESkillEffectType.eDeBuff))
                    {
                        
                        targetActorList[i].PlaySkillBeHitAnim(true, eType);
                    }
                }
            }

        }

        /// <summary>
        /// Stops the hit animation (false, eMix) on every living hero target; CloseUpTargetOver
        /// calls this at the end of the skill.
        /// </summary>
        public virtual void EndProcessSkillAttackAnim()
        {
            if (null == targetActorList || 0 >= targetActorList.Count)
            {
                return;
            }

            for (int i = 0, temp = targetActorList.Count; i < temp; i++)
            {
                if (null == targetActorList[i])
                {
                    continue;
                }
                if (targetActorList[i].IsAlive()
                    && targetActorList[i].GetProperty().isHero)
                {
                    targetActorList[i].PlaySkillBeHitAnim(false, ESkillEffectType.eMix);
                }
            }
        }

		/// <summary>
		/// Fetches the camera component and caches it in ftc, which ResetTimeScale later reads.
		/// </summary>
		public FollowTargetCamera GetFollowTargetCamera()
		{
			ftc = (StageBattleFactory.GetCurStageBattle().GetCameraParentComp(typeof(FollowTargetCamera))) as FollowTargetCamera;
			return ftc;
		}

		/// <summary>
		/// Name:CloseUpTeam_Anim(GameObject flagGo)
		/// Function:显示英雄大头时的挂载摄像机动画
		/// </summary>
		/// <param name="flagGo"></param>
		public int CloseUpTeam_Anim(GameObject flagGo)
		{
			// Plays the close-up animation on the flag's CameraRoot/CameraLoc child and returns
			// whatever id CameraAnimMgr.Play gives back.
			GameObject go = flagGo.transform.FindChild(cameraCloseUpLoc).gameObject;
			Logger.Assert(null != go, "Hero's CameraRoot is Missed!");	

			return CameraAnimMgr.GetInstance().Play(go, cameraCloseUpAnimName);
		}

        /// <summary>
        /// 显示英雄大头
        /// </summary>
        /// <param name="flagGo"></param>
        public void CloseUpTeam(GameObject flagGo, bool newCloseUp = false, float duration = 2.0f, bool aFaceToFace = false, float hScale = 1f )
        {
            GetFollowTargetCamera();

            //clouse up camera 关闭时候的动作
            if (null != ftc)
            {
                // When no camera is found nothing happens and no end callback fires. With
                // teamDieKey as the end key, OnCloseUpEnd ignores the completion.
                ftc.CloseUp(flagGo, OnCloseUpEnd, teamDieKey, duration, hScale, newCloseUp, aFaceToFace);
            }
        }

        public void OnCloseUpEnd(string endKey)
        {
            // End keys other than the two constants are ignored.
            switch (endKey)
            {
                case teamDieKey:
                    break;
                case showTimeOver:
                    {
                        ShowSplash();
                    }
                    break;
            }
        }
    }

    #region 技能用工具类
    /// <summary>
    /// Static builders of AffectData records; each passes the caster, an optional property block,
    /// the skill row and an effect-type code.
    /// </summary>
    public class AffectTools
    {
        #region 创建效果
        /// <summary>
        /// 技能产生效果
        /// </summary>
        /// <param name="data"></param>        
        /// <param name="affectType">技能效果类型 EAffectType</param>
        /// <param name="receivers">表演传过层</param>
        /// <returns></returns>
        public static AffectData CreateSkillAffect(SkillCommonData data, int affectType, List<object> receivers)
        {
            //默认英雄后面跑过来的
            if (null == receivers || 0 >= receivers.Count)
            {
                Logger.LogWarning(" receiver is Null! ");
                return null;
            }

            if (!SkillCommonData.EnableCreate(data))
            {
                Logger.LogWarning(" data error!!!! ");
                return null;
            }

            AffectData myAffect = null;
            switch ((EAffectType)affectType)
            {
                // Only the attack, heal and property-up builders are given the receiver list.
                case EAffectType.eAttack: 
                    myAffect = GetAffect_DirectDamage(data, receivers); 
                    break;

                case EAffectType.eHeal: 
                    myAffect = DirectTreatment(data, receivers); 
                    break;

                case EAffectType.ePropertyUp: 
                    myAffect = MyBuff(data, receivers); 
                    break;

                case EAffectType.ePropertyDown: 
                    myAffect = Debuff(data); 
                    break;
                case EAffectType.eIgnoreProperty: break;

                case EAffectType.eMinusEnergy: 
                    myAffect = MinusEnergy(data); 
                    break;

                case EAffectType.ePlusEnergy: 
                    myAffect = PlusEnergy(data); 
                    break;

                case EAffectType.eShield: 
                    myAffect = Shield(data); 
                    break;
                case EAffectType.eBloodShield: break;

                case EAffectType.eReAttackShield: break;

                case EAffectType.eReAttackDamage: break;

                case EAffectType.eSleep: 
                    myAffect = Sleep(data); 
                    break;

                case EAffectType.eRemove: break;

                case EAffectType.eClear: break;
                case EAffectType.eReborn: break;

                case EAffectType.eRedicule: break;

                case EAffectType.eForeverBuff: break;

                default:
                    Logger.LogWarning("CreateSkillAffect not found fit type:" + affectType);
                    break;
            }

            return myAffect;
        }

        //直接伤害

        public static AffectData GetAffect_DirectDamage(SkillCommonData data, List<object> receivers)
        {
            //0779【技能表演】【M】【主动技能伤害数值】全体攻击技能（如4,214）计算时采用所有角色的平均攻击力计算
            float integral = 0;
            Property pp = null;

            bool isAllAttack = (6 == data.data.skill_type);
            if (isAllAttack)
            {
                int count = 0;
                Property battleAllPro =  BattleData.GetInstance().GetAllLegionRealPro((EPlayerSide)data.side, out count, true);
                integral = (battleAllPro.mPhAtk + battleAllPro.mMgAtk)/ Mathf.Max(1,count);
                pp = new Property();
                pp.attack = integral;
            }
            else
            {
                ILegion army = data.heroLegion as ILegion;
                if (null == army)
                {
                    Logger.LogWarning("DamageOverTime  heroActor is Null!");
                    return null;
                }
                pp = army.GetHeroRealProperty();
            }


            return new AffectData(data.heroLegion, pp, data.data, (int)EAffectType.eAttack, false);
        }

        /// <summary>
        /// The property-change, energy, sleep and shield builders pass no property block, so the
        /// skill row alone drives them.
        /// </summary>
        public static AffectData MyBuff(SkillCommonData data, List<object> receivers)
        {
            return new AffectData(data.heroLegion, null, data.data, (int)EAffectType.ePropertyUp, false);
        }

        public static AffectData Debuff(SkillCommonData data)
        {
            return new AffectData(data.heroLegion, null, data.data, (int)EAffectType.ePropertyDown, false);
        }

        public static AffectData MinusEnergy(SkillCommonData data)
        {
            return new AffectData(data.heroLegion, null, data.data, (int)EAffectType.eMinusEnergy, false);
        }

        public static AffectData PlusEnergy(SkillCommonData data)
        {
            return new AffectData(data.heroLegion, null, data.data, (int)EAffectType.ePlusEnergy, false);
        }

        public static AffectData Sleep(SkillCommonData data)
        {
            return new AffectData(data.heroLegion, null, data.data, (int)EAffectType.eSleep, false);
        }

        public static AffectData Shield(SkillCommonData data)
        {
            return new AffectData(data.heroLegion, null, data.data, (int)EAffectType.eShield, false);
        }
        /// <summary>
        /// 获取直接治疗
        /// </summary>
        public static AffectData DirectTreatment(SkillCommonData data, List<object> receivers)
        {
            //0779【技能表演】【M】【主动技能伤害数值】全体攻击技能（如4,214）计算时采用所有角色的平均攻击力计算
            float integral = 0;
            Property pp = null;

            bool isAllAttack = (6 == data.data.skill_type);
            if (isAllAttack)
            {
                int count = 0;
                Property battleAllPro = BattleData.GetInstance().GetAllLegionRealPro((EPlayerSide)data.side, out count, true);
                integral = (battleAllPro.mPhAtk + battleAllPro.mMgAtk) / Mathf.Max(1,count);
                pp = new Property();
                pp.attack = integral;
            }
            else
            {
                ILegion army = data.heroLegion as ILegion;
                if (null == army)
                {
                    Logger.LogWarning("DamageOverTime  heroActor is Null!");
                    return null;
                }
                pp = army.GetHeroRealProperty();
            }

            return new AffectData(data.heroLegion, pp, data.data, (int)EAffectType.eHeal, false);
        }
        #endregion
    }
    #endregion

    //<summary>
    //Name:SkillCommonDef
    //Function:技能公共变量
    //<summary>
    public class SkillCommonDef
    {
        //技能冷却时间
        public const int COOL_DOWN_TIME = 2000;

        public const int MaxDuration = 999;

        /// <summary>
        /// A static float with no initializer, so it is 0 until assigned.
        /// </summary>
        public static float SKILL_EFFECT_SCALE_RATIO;

        public static bool B_SHOW_EP = true;
    }

    //<summary>
    //Name:SkillFactory
    //Function:游戏技能工长
    //<summary>
    public class SkillFactory
    {
        /// <summary>
        /// Returns the SkillMgr singleton through the ISkillMgr interface.
        /// </summary>
        public static ISkillMgr GetInstance()
        {
            return SkillMgr.GetInstance();
        }
    }

    //<summary>
    //Name:SkillCommonData
    //Function:技能公共数据
    //<summary>
    public class SkillCommonData
    {
        //技能唯一ID
        public int id = -1;
        //技能信息
        public skill_active_info_data_Extend data;

        //技能拥有者
        public object heroLegion;

        //英雄所属阵营
        public int side;

        //受伤目标
        public List<object> curModelTargetList;
        //技能第一波次受伤目标
        public List<object> firstTargetList;


        public role_info.role_info_data heroInfo;

        //伤口转化为血液系数
        public int damageToHeal = -1;

        //根据side得到相对的阵营
        public int GetAnotherSide()
        {
            // Maps side 0 to 1 and side 1 to 0.
            return (((side + 1) % 2));
        }

        /// <summary>
        /// Fails only when the data or its skill row is null; no other fields are checked.
        /// </summary>
        public static bool EnableCreate(SkillCommonData data)
        {
            if (null == data || null == data.data)
            {
                Logger.LogWarning("SkillCommonData data not enough to create skill!");
                return false;
            }

            return true;
        }
    }

    //<summary>
    //Name:SkillTools
    //Function:技能工具类
    //<summary>
    public class SkillTools
    {
        /// <summary>
        /// 开销计算时采用所有角色的平均释放点，但在平均计算中超过中点距离一定值的点应忽略。  
        /// 例：一组敌方英雄，释放点坐标分布为(10,50)；(200,50)；(600,50)则按此逻辑计算中点，  
        /// 中点坐标为：(270,50)，凸显此中点离2与3点坐标偏离甚远，不符实际攻击状态，因此需要  
        /// 在计算平均点后判断下点与点之间的距离是否超过一定的值，如有偏移亦不考虑此点。  
        /// 此例中第一个计算中点坐标(270,50)可以忽略不计，而采用坐标(200,50)计算进一步的中点坐标。   
        /// </summary>
        public const float MIN_CENTER_DIS = 50f;
        /// <summary>
        /// Gathers the distinct positions of non-null objects and finds their centre with a
        /// tolerance of 50. A null list asserts and returns the origin. A list with no usable
        /// objects also gives the origin, because GetCenterPos leaves the result unchanged.
        /// </summary>
        public static Vector3 GetCenterByGameObjectList(List<GameObject> goList)
        {
            if (null == goList)
            {
                Logger.Assert(false, " Fatal Error! goList is must not be null! ");
                return Vector3.zero;
            }

            List<Vector3> posList = new List<Vector3>();
            foreach (GameObject go in goList)
            {
                if (null == go || null == go.transform)
                {
                    continue;
                }
                // Identical positions are counted once in the average.
                if (posList.Contains(go.transform.position))
                {
                    continue;
                }
                posList.Add(go.transform.position);
            }
            Vector3 center = Vector3.zero;
            GetCenterPos(posList, ref center, MIN_CENTER_DIS);
            return (center);
            
        }

        /// <summary>
        /// Averages the positions. If the nearest point lies within centerDis of the average, the
        /// average is kept; otherwise the point at the middle distance rank is taken. Example with
        /// centerDis 50 and x = 0, 100, 600: the average is 233.3 and the distances are 233.3,
        /// 133.3 and 366.7. The nearest is 133.3, so rank 3/2 = 1 in sorted order, distance 233.3,
        /// gives x = 0. An empty list leaves resultPos as passed in.
        /// </summary>
        public static void GetCenterPos(List<Vector3> posList, ref Vector3 resultPos, float centerDis)
        {
            int cout = posList.Count;
            if (0 >= cout)
            {
                return;
            }
            Vector3 sumPos = Vector3.zero;
            for (int i = 0; i < cout; i++)
            {
                sumPos += posList[i];
            }
            //should be the most center point
            Vector3 avgPos = sumPos / cout; 

            SortedList dis2PosList = new SortedList();
            float dis = 0;
            int shortefIndex = 0;
            for (int j = 0; j < cout; j++)
            {
                dis = Vector3.Distance(avgPos, posList[j]);
                // Equal distances keep only the first point, so shortefIndex counts distinct
                // distances and the middle rank is chosen among those.
                if (dis2PosList.ContainsKey(dis))
                {
                    continue;
                }
                dis2PosList.Add(dis, posList[j]);
                shortefIndex ++;
            }
            // Key 0 is the smallest distance, because SortedList keeps its keys in ascending
            // order.
            dis = float.Parse(dis2PosList.GetKey(0).ToString());

            if (dis < centerDis)
            {
                resultPos = avgPos;
            }
            else
            {
                resultPos = (Vector3)dis2PosList.GetByIndex(shortefIndex / 2);
            }
        }
    }
}
