/*
 * Plays the visual side of a skill and decides when its damage is created, driven by text commands
 * sent to ExcuteMsg. PlayEffect spawns execute, hit and bullet effects for the targets in
 * commonData.curModelTargetList, or a screen-placed effect with a camera animation for hero
 * skills. AttackStatusEffect attaches status effects to each target's flag object. Effect
 * callbacks feed the one-shot createDamageCb, which points at CreateSkillDamage. That method waits
 * for the earliest damage marker on the effect and then sends Event_SkillCreateDamage. Targets
 * must already be on commonData when a command arrives, or nothing plays.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Event;
using ZensaRix.Time;
using ZensaRix.Util;
using Welvavex.Logic;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Util;
using UnityEngine;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Audio.Mgr;

namespace Welvavex.Logic.Skill.Impl
{
    public class SkillPlayCenter
    {
        public SkillCommonData commonData;
        /// <summary>
        /// One-shot hook set by PlayEffect and cleared on the first CreateSkillDamage run, so one
        /// PlayEffect call sends at most one damage event even when several effects finish loading.
        /// </summary>
        Void_GameObject createDamageCb;

        public SkillPlayCenter(SkillCommonData data)
        {
            commonData = data;
        }

        public void Start()
        {
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Unknown commands are ignored. "SimplePlayEffect" plays the skill effect and then status
        /// effects timed by skill_duration; "PlayAttackStatus" plays only status effects timed by
        /// status_duration.
        /// </summary>
        public void ExcuteMsg(string cmd)
        {
            if (string.IsNullOrEmpty(cmd))
            {
                Logger.LogWarning(" cmd is null or empty! ");
                return;
            }

            switch (cmd)
            {
                case "PlayAttackStatus":
                    AttackStatusEffect(true);
                    break;
                case "SimplePlayEffect":
                    PlayEffect();
                    AttackStatusEffect(false);
                    break;
                default:
                    break;
            }

        }

        private void AttackStatusEffect(bool isStatus) {
            int len = 0;
            if (null == commonData.curModelTargetList)
            {
                return;
            }

            if (0 >= (len = commonData.curModelTargetList.Count))
            {
                return;
            }
            
            // Flag objects are queued in target order, and each load callback takes the head of
            // the queue. Effect-to-target pairing therefore follows callback order, and a target
            // with no flag object adds no entry.
            List<GameObject> statusRootList = new List<GameObject>();

            ILegion defendHero = null;
            for (int i = 0, iMax = len; i < iMax; ++i)
            {
                defendHero = commonData.curModelTargetList[i] as ILegion;
                if (null == defendHero)
                {
                    continue;
                }

                if (null != defendHero && null != defendHero.GetFlagGameObject())
                {
                    statusRootList.Add(defendHero.GetFlagGameObject());
                }
                
                PlayEffect(commonData.data.eff_res_status, defendHero.GetPosition(), (go) =>
                    {
                        if (null != go && null != statusRootList && 0 < statusRootList.Count)
                        {
                            // An inactive root leaves the effect where it spawned, but the queue
                            // entry is still consumed below.
                            if (null != statusRootList[0] && statusRootList[0].activeInHierarchy)
                            {
                                go.transform.parent = statusRootList[0].transform;
                                go.transform.localPosition = Vector3.zero;

                                // NcAutoDestruct is added if absent and enabled, so the attached
                                // status effect expires.
                                NcAutoDestruct nc = go.GetComponent(typeof(NcAutoDestruct)) as NcAutoDestruct;
                                if (null == nc)
                                {
                                    nc = go.AddComponent(typeof(NcAutoDestruct)) as NcAutoDestruct;
                                }

                                if (!nc.enabled)
                                {
                                    nc.enabled = true;
                                }

                                // isStatus picks status_duration or skill_duration; a zero value
                                // keeps the lifetime the effect already has.
                                if (0 != commonData.data.status_duration && isStatus)
                                {
                                    nc.m_fLifeTime = commonData.data.status_duration;
                                }

                                if (0 != commonData.data.skill_duration && !isStatus)
                                {
                                    nc.m_fLifeTime = commonData.data.skill_duration;
                                }
                            }

                            statusRootList.RemoveAt(0);
                        }
                    });
            }
        }

        private void PlayEffect()
        {
            int len = 0;
            if (null == commonData.curModelTargetList || null == commonData.curModelTargetList)
            {
                return;
            }

            if (0 >= (len = commonData.curModelTargetList.Count))
            {
                return;
            }
           

            ILegion defendHero = null;
            bool hasEffect = false;
            // Armed before any effect is requested; the first callback that reaches it creates the
            // damage and disarms it.
            createDamageCb = CreateSkillDamage;
            if (null == commonData || null == commonData.data)
            {
                return;
            }

            //主角技能效果
            if (commonData.data.skill_type == ESkillType.eSkillTypeHero)
            {

                Vector3 screenPos = Vector3.zero;
                EPlayerSide playerside = EPlayerSide.ePlayerCount;
                if (0 < commonData.curModelTargetList.Count && commonData.curModelTargetList[0] != null)
                {
                    playerside = (commonData.curModelTargetList[0] as ILegion).GetPlayerSide();
                }

                float scalex = 0.2f;
                // Offset factor from the first target's side: side A gives -0.2, side B 0.2, and
                // no target (ePlayerCount) or any other side gives 1.
                scalex = (playerside == EPlayerSide.ePlayerCount) ? 1 : (playerside == EPlayerSide.ePlayerA) ? (-1) * scalex : ((playerside == EPlayerSide.ePlayerB) ? scalex : 1);
                // Moves the screen centre by the factor times half the screen. On 1920x1080, side
                // A gives (768, 432), side B gives (1152, 648), and a factor of 1 gives (1920,
                // 1080).
                Vector3 guPos = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f) + new Vector3(scalex * Screen.width * 0.5f, scalex * Screen.height * 0.5f, 0);

                MathUtil.ScreenPos2GroundPos(guPos, out screenPos);
                screenPos.y = 10.73f; // 所在屏幕位置 剧中靠近底部标准高度;

                Quaternion rota = Quaternion.identity;
                if (playerside == EPlayerSide.ePlayerA)
                {
                    Vector3 angle = new Vector3(0.0f, 180f, 0.0f);
                    rota.eulerAngles = angle;
                }

                if (commonData.data == null)
                {
                    return;
                }

                string eff = commonData.data.eff_res_execute;
                // Side B variant: "Skill/Boom.prefab" becomes "Skill/Boom_E.prefab"; a path
                // without ".prefab" is used unchanged.
                int idx = string.IsNullOrEmpty(eff) ? -1 : eff.IndexOf(".prefab");
                if (!string.IsNullOrEmpty(eff) && idx != -1)
                {
                    eff = eff.Substring(0, idx);
                    if (commonData.side == (int)EPlayerSide.ePlayerB)
                    {
                        eff += "_E";
                    }

                    eff += ".prefab";
                }

                hasEffect = PlayEffect(eff, screenPos, (go) =>
                {
                    // Damage is requested as soon as the hero effect loads, before the camera
                    // sequence starts.
                    if (createDamageCb != null)
                    {
                        createDamageCb(go); //创建击中爆炸
                    }

                    if (null != go)
                    {
                        NcAutoDestruct nDes = go.GetComponent(typeof(NcAutoDestruct)) as NcAutoDestruct;
                        // Only an effect with NcAutoDestruct drives the camera, because its
                        // lifetime decides when the camera is put back.
                        if (null != nDes)
                        {
                            GameObject camGo = StageBattleFactory.GetCurStageBattle().GetMainCameraRootGo();
                            if (null != camGo)
                            {
                                Transform rotCamTran = camGo.transform.FindChild("worldroot/rotationroot");
                                if (null != rotCamTran)
                                {
                                    Transform posCamTarn = rotCamTran.FindChild("positionroot");
                                    if (null != posCamTarn)
                                    {
                                        Transform camTran = camGo.transform.FindChild("Camera");
                                        if (null != camTran)
                                        {
                                            // Reparenting under positionroot lets the animation on
                                            // rotationroot move the camera. The timer restores it
                                            // after the effect lifetime in milliseconds, so 2.5 s
                                            // gives 2500.
                                            camTran.parent = posCamTarn;
                                            Animation anim = rotCamTran.GetComponent(typeof(Animation)) as Animation;
                                            if (null != anim)
                                            {
                                                anim.Play("TeamSkillShowTime_Anim");
                                            }

                                            int moveTimeID = -1;
                                            TimerFactory.GetInstance().CreateAndStart((int)(nDes.m_fLifeTime * 1000), () =>
                                            {
                                                if (null == camTran || null == camGo)
                                                {
                                                    return;
                                                }

                                                // Returns the camera to the root with zero local
                                                // offset and rotation.
                                                camTran.parent = camGo.transform;
                                                camTran.localPosition = Vector3.zero;
                                                camTran.localRotation = Quaternion.identity;
                                            }, out moveTimeID, false, true, true);
                                        }
                                    }
                                }

                            }
                        }
                    }
                });

                // With no effect path no callback will come, so damage is requested at once
                // without an effect.
                if (!hasEffect)
                {
                    if (createDamageCb != null)
                    {
                        createDamageCb(null);
                    }
                }
            }
            else
            {
                if (null != commonData.heroLegion)
                {
                    if (null != (commonData.heroLegion as ILegion).GetHeroActor())
                    {
                        /*武将起手特效*/
                        string skillEff = "Effect/FX_BATTLE_ting.prefab";
                        if (commonData.side == (int)EPlayerSide.ePlayerB)
                        {
                            skillEff = "Effect/FX_BATTLE_ting_enemy.prefab";
                        }

                        GameObject heroObj = (commonData.heroLegion as ILegion).GetHeroActor().GetGameObject();
                        /*播放特效*/
                        EffectPlayCenter.GetInstance().PlaySceneEffect(skillEff, heroObj.transform.position + new Vector3(0, 10f, 0), 0f, (eGo) =>
                        {
                            int timerId = -1;
                            // The start effect is destroyed after 1000 ms, regardless of its own
                            // lifetime.
                            TimerFactory.GetInstance().CreateAndStart(1000, () =>
                            {
                                if (null != eGo)
                                {
                                    GameObject.Destroy(eGo);
                                }


                            }, out timerId, false, true, true);
                        });

                        /*播放动画*/
                        if (null != heroObj)
                        {
                            Animation heroAnim = heroObj.GetComponent(typeof(Animation)) as Animation;
                            if (null != heroAnim)
                            {

                                heroAnim.Play("RoleScaleAnim01");
                            }
                        }
                    }
                }

                List<GameObject> rootList = new List<GameObject>();

                // For each target the execute effect, hit effect and bullet are requested
                // separately. Damage comes from the execute effect callback, the bullet arrival,
                // or immediately when neither was requested.
                for (int i = 0, iMax = len; i < iMax; ++i)
                {
                    defendHero = commonData.curModelTargetList[i] as ILegion;
                    if (null == defendHero)
                    {
                        continue;
                    }

                    if (null != defendHero && null != defendHero.GetFlagGameObject())
                    {
                        rootList.Add(defendHero.GetFlagGameObject());
                    }

                    hasEffect = PlayEffect(commonData.data.eff_res_execute, defendHero.GetPosition(), (go) =>
                    {
                        ScaleEffect(go);
                        if (commonData.side == (int)EPlayerSide.ePlayerB)
                        {
                            if (null != go)
                            {
                                Vector3 rotation = go.transform.localRotation.eulerAngles;
                                go.transform.localRotation = Quaternion.Euler(rotation + new Vector3(0.0f, 180f, 0.0f));
                            }
                        }

                        // Same flag-object queue as in AttackStatusEffect. A BooleanValueComp with
                        // value false keeps the effect unparented but still consumes its queue
                        // entry.
                        if (null != go && null != rootList && 0 < rootList.Count)
                        {
                            if (null != rootList[0])
                            {
                                BooleanValueComp bC = go.GetComponent(typeof(BooleanValueComp)) as BooleanValueComp;
                                if (null == bC || bC.value)
                                {
                                    go.transform.parent = rootList[0].transform;
                                    go.transform.localPosition = Vector3.zero;
                                }
                            }

                            rootList.RemoveAt(0);
                        }

                        // The loaded execute effect goes to the damage hook, so its EventSender
                        // delays set the damage timing.
                        if (createDamageCb != null)
                        {
                            createDamageCb(go);
                        }
                    });

                    PlayEffect(commonData.data.eff_res_hit, defendHero.GetPosition(), (go) =>
                    {
                        ScaleEffect(go);
                    });

                    ILegion heroLegion = commonData.heroLegion as ILegion;
                    if (null != heroLegion)
                    {
                        // Bullet origin is the flag object by default, or the hero actor,
                        // preferring its weapon_point and then its spine bone.
                        GameObject origin = (commonData.heroLegion as ILegion).GetFlagGameObject();
                        if (null != (commonData.heroLegion as ILegion).GetHeroActor())
                        {
                            GameObject hero = (commonData.heroLegion as ILegion).GetHeroActor().GetGameObject();
                            origin = hero;
                            if (null != origin)
                            {
                                Transform fakeTran = origin.transform.FindChild("Root/weapon_point");
                                if (null != fakeTran)
                                {
                                    origin = fakeTran.gameObject;
                                }
                                else
                                {
                                    fakeTran = origin.transform.FindChild("Root/Bip01/Bip01 Pelvis/Bip01 Spine");
                                    if (null != fakeTran)
                                    {
                                        origin = fakeTran.gameObject;
                                    }
                                }
                            }
                        }

                        // The arrival callback is passed only when this target has no execute
                        // effect, so the execute effect times damage when both exist. hasEffect
                        // becomes true if either was requested.
                        hasEffect |= PlayBulletEffect(commonData.data.eff_res_bullet, origin, defendHero.GetFlagGameObject(), hasEffect ? null : (Void_GameObject)((go) => { if (createDamageCb != null) { createDamageCb(go); } }));
                    }

                    // Neither effect nor bullet was requested for this target, so damage is
                    // requested now with no effect.
                    if (!hasEffect)
                    {
                        if (createDamageCb != null)
                        {
                            createDamageCb(null);
                        }
                    }
                }
                //play voice
                if (null != commonData.heroInfo && commonData.heroInfo.line_skill.ToLower() != "null")
                {
                    SoundMgr.GetInstance().Play(commonData.heroInfo.line_skill, 1.0f, false, true);
                }
            }
        }

        /// <summary>
        /// Sends Event_SkillCreateDamage for commonData.id, either at once or after the earliest
        /// damage marker on the effect. Clearing createDamageCb first stops later effect callbacks
        /// from sending again. The calls with null are the paths that actually send.
        /// </summary>
        void CreateSkillDamage(GameObject go)
        {
            createDamageCb = null;
            if (null == go)
            {
                IEventFactory.GetInstance().SendEvent(new Event_SkillCreateDamage(commonData.id));
                return;
            }

            Component[] senders = go.GetComponents(typeof(EventSender));
            if (null == senders || 0 >= senders.Length)
            {
                CreateSkillDamage(null);
                return;
            }

            // Only EventSender components with eventId 0 mark damage. Their delays become
            // SortedList keys, so index 0 holds the smallest and duplicates collapse; delays 500
            // and 200 give 200 ms.
            System.Collections.SortedList list = new System.Collections.SortedList();
            EventSender sender = null;
            for (int i = 0, iMax = senders.Length; i < iMax; ++i)
            {
                sender = senders[i] as EventSender;
                if (null == sender)
                {
                    continue;
                }

                // eventId == 0  触发伤害
                if (0 == sender.eventId)
                {
                    if (list.ContainsKey(sender.delay))
                    {
                        list[sender.delay] = sender.delay;
                    }
                    else
                    {
                        list.Add(sender.delay, sender.delay);
                    }
                }
            }

            if (0 >= list.Count)
            {
                CreateSkillDamage(null);
                return;
            }

            int delayMillsecond = 0;
            // The stored value is the delay itself, turned back into an int of milliseconds.
            delayMillsecond = int.Parse(list.GetByIndex(0).ToString());

            // A zero smallest delay sends the event immediately instead of starting a timer.
            if (0 == delayMillsecond)
            {
                CreateSkillDamage(null);
                return;
            }

            int timerId = -1;
            // Sends the damage event once the earliest marker's delay has passed.
            TimerFactory.GetInstance().CreateAndStart(delayMillsecond, () =>
            {
                CreateSkillDamage(null);
            }, out timerId, false, false, true);
        }

        /// <summary>
        /// Doubles the particle scale, also scaling the object, and applies it now if the scaler is
        /// enabled; a second call on one effect makes it four times the original.
        /// </summary>
        void ScaleEffect(GameObject effect)
        {
            if (null == effect)
            {
                return;
            }

            ParticleScaler scaler = effect.GetComponent(typeof(ParticleScaler)) as ParticleScaler;
            if (null != scaler)
            {
                scaler.alsoScaleGameobject = true;
                scaler.particleScale *= 2;
                if (scaler.enabled)
                {
                    scaler.UpdateNow();
                }
            }
        }

        /// <summary>
        /// Requests a scene effect under "Effect/" and returns true when a request was made, not
        /// proof that it loaded. Returns false for an empty path or the exact text "NULL", and then
        /// loadFinishCb is not passed on.
        /// </summary>
        bool PlayEffect(string path, Vector3 pos, Void_GameObject loadFinishCb)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(path) && "NULL" != path)
            {
                EffectPlayCenter.GetInstance().PlaySceneEffect("Effect/" + path, pos, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO, loadFinishCb);
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Same path rule as PlayEffect, for a bullet from src to targetGo; arrivedCb may be null
        /// when the caller needs no arrival notice.
        /// </summary>
        bool PlayBulletEffect(string prefabPath, GameObject src, GameObject targetGo, Void_GameObject arrivedCb)
        {
            bool ret = false;
            if (!string.IsNullOrEmpty(prefabPath) && "NULL" != prefabPath)
            {
                EffectPlayCenter.GetInstance().PlayBulletEffect("Effect/" + prefabPath, src, targetGo, SkillCommonDef.SKILL_EFFECT_SCALE_RATIO, arrivedCb);
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }
    }
}
