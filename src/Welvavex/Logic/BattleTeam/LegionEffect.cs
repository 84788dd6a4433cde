/*
 * Listens for two battle events and answers them with visual effects only. InitEvent must run
 * before these events can arrive, and Destroy unregisters the same two handlers. A restrain event
 * switches the ShowRestrainMono on the own legion's GameObject on or off. An attack-start event
 * spawns a hit effect between an attacking player-A legion and its enemy, chosen by the attacker's
 * soldier career and by whether the enemy is targeting it back.
 */
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.Util;
using ZensaRix.Event;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Util;

namespace Welvavex.Logic.BattleTeam
{
    /// <summary>
    /// 军团特效召唤类
    /// 用来做一些非物理特效的动作
    /// </summary>
    public class LegionEffect
    {
        public LegionEffect()
        {

        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        public void InitEvent()
        {
            // Event id 504 carries Event_LegionAttackStart data, as LegionKonck casts it.
            IEventFactory.GetInstance().RegisterEvent(504, LegionKonck);
            IEventFactory.GetInstance().RegisterEvent(Event_ShowLegionRestrain.EVENT_ID, ShowLegionRestain);
        }
        /// <summary>
        /// 销毁方法
        /// </summary>
        public void Destroy()
        {
            IEventFactory.GetInstance().UnregisterEvent(504, LegionKonck);
            IEventFactory.GetInstance().UnregisterEvent(Event_ShowLegionRestrain.EVENT_ID, ShowLegionRestain);
        }
        #region Event

        /// <summary>
        /// 展示军团克制特效
        /// </summary>
        /// <param name="eData"></param>
        private void ShowLegionRestain(EventDataBase eData)
        {
            // A direct cast throws on any other event type; the null check below only catches a
            // null eData.
            Event_ShowLegionRestrain ev = (Event_ShowLegionRestrain)eData;
            if (ev == null || ev.ourLe == null || null == ev.ourLe.GetGameObject())
            {
                Logger.LogWarning("Data error! ShowLegionRestrain data or ourLe is Null!");
                return;
            }
            ShowRestrainMono mono = ev.ourLe.GetGameObject().GetComponent(typeof(ShowRestrainMono)) as ShowRestrainMono;
            // True starts the step sequence through Create; false destroys its tracked effects
            // through ShutDown.
            if (ev.display)
            {
                mono.Create();
            }
            else
            {
                mono.ShutDown();
            }
        }

        /// <summary>
        /// 军团开始攻击，展示效果
        /// </summary>
        /// <param name="eData"></param>
        private void LegionKonck(EventDataBase eData)
        {
            if (eData == null)
            {
                Logger.LogWarning("EventDataBase eData NormalMove is Null!");
                return;
            }
            Event_LegionAttackStart ev = (Event_LegionAttackStart)eData;
            if (ev == null || ev.ourLe == null || ev.enemyLe == null)
            {
                Logger.LogWarning("error! Event_LegionAttackStart data not match!");
                return;
            }
            EPlayerSide side = ev.ourLe.GetPlayerSide();
            // Events for player B's legions produce no effect.
            if (side == EPlayerSide.ePlayerB)
            {
                return;                       //暂时不用敌人的效果
            }
            Vector3 vec3_1 = ev.ourLe.GetPosition();
            Vector3 vec3_2 = ev.enemyLe.GetPosition();
            // Midpoint of the two legions, kept at our legion's height: ours at (0,1,0) and the
            // enemy at (4,3,2) give (2,2,1), then y becomes 1, so the effect sits at (2,1,1).
            Vector3 pos = (vec3_1 + vec3_2) / 2.0f;
            pos.y = ev.ourLe.GetPosition().y;

            // Turns the effect's forward axis to point from our legion toward the enemy.
            Quaternion quaternions = Quaternion.FromToRotation(Vector3.forward, ev.enemyLe.GetPosition() - ev.ourLe.GetPosition());
            GameObject go = null;
            if (ev.ourLe.GetSoldierCarceer() == global::Welvavex.Logic.Role.CoDef.ESoldierCarceer.eMaster)
            {
                // The first prefab is used when the enemy's target equals our legion, so each is
                // attacking the other; otherwise the second prefab is used.
                if (ev.enemyLe.GetTargetLegion(false) != null && ev.enemyLe.GetTargetLegion(false).Equals(ev.ourLe))
                {
                    go = Nest.GetInstance().SpawnImmediate("Effect/FX_Battle_Fighteffect002.prefab") as GameObject;
                }
                else
                {
                    go = Nest.GetInstance().SpawnImmediate("Effect/fx_soder_attack.prefab") as GameObject;
                }
            }
            else
            {
                // Non-eMaster careers get an unrotated effect.
                quaternions = Quaternion.identity;
                go = Nest.GetInstance().SpawnImmediate("Effect/brickSplash.prefab") as GameObject;
            }
            // A failed spawn skips placement without logging anything.
            if (null != go)
            {
                Transform trans = go.transform;
                trans.position = pos;
                trans.rotation = quaternions;
            }

        }
        #endregion
    }
}
