/*
 * Surprise-attack event that also shows a timed label over a legion flag. GetInstance reuses the
 * instance registered for a flag or makes a new one. ShowLabel registers that instance, picks a
 * prefab by side and loads it asynchronously. OnLoadFinish attaches the label and starts a
 * repeating timer, and StopTime removes both the label and the timer after enough ticks.
 */
using Welvavex.Logic.Role;
using Welvavex.Logic.CoDef;
using ZensaRix.Util;
using System.Collections.Generic;
using ZensaRix.Time;
using ZensaRix.Event;
using UnityEngine;

namespace Welvavex.Logic.Util
{
    public class Event_SurpriseAttack : EventDataBase
    {

        public const int EVENT_ID = 513;

        public ITargetFlag legionFlag;
        public EPlayerSide playerSide;

        bool isShow;
        GameObject labelGo;
        string labelPrefabPath = "Role/Prefab/SurpriseLabel002.prefab";
        string labelPrefabPath_Enemy = "Role/Prefab/SurpriseLabel.prefab";

        int timeId = -1;
        int timeCount;
        int timeCountMax = 5;

        /// <summary>
        /// Private, so callers must go through GetInstance.
        /// </summary>
        private Event_SurpriseAttack():base(Event_SurpriseAttack.EVENT_ID)
        {
        }

        static Dictionary<ITargetFlag, Event_SurpriseAttack> legionGoDic = new Dictionary<ITargetFlag, Event_SurpriseAttack>();
        public static Event_SurpriseAttack GetInstance(ITargetFlag aLegionFlag)
        {
            if(legionGoDic.ContainsKey(aLegionFlag))
            {
                return legionGoDic[aLegionFlag];
            }

            return new Event_SurpriseAttack();
        }

        public void ShowLabel()
        {
            // Skips the load while a label is already up, so repeated calls during the countdown
            // don't stack labels.
            if (isShow
            ||null ==legionFlag)
            {
                return;
            }
            if (!legionGoDic.ContainsKey(legionFlag))
            {
                legionGoDic.Add(legionFlag, this);
            }

            isShow = true;
            // ePlayerA uses labelPrefabPath; any other side gets labelPrefabPath_Enemy.
            string IconPath = playerSide == EPlayerSide.ePlayerA ? labelPrefabPath : labelPrefabPath_Enemy;
            ZensaRix.Res.IResFact.Inst().LoadAssetAsync(IconPath, this, "OnLoadFinish", true, default(ZensaRix.Res.ELoadAsyncChannel));
        }

        private void OnLoadFinish(string name, ZensaRix.Res.AssetRef asset)
        {
            if (null != legionFlag
            && null != legionFlag.GetGameObject())
            {
                labelGo = GameObject.Instantiate(asset.Asset, legionFlag.GetGameObject().transform.position, Quaternion.identity) as GameObject;

                Transform locTran = legionFlag.GetFlyNumLoc().transform;
                labelGo.transform.parent = locTran;
                labelGo.transform.localPosition = Vector3.zero;

                timeCount = 0;

                this.StartTime();
            }
        }

        private void StartTime()
        {
            // Creates a timer of 1000 that calls OnTimeCb, keeps its id in timeId for StopTime,
            // then starts it.
            TimerFactory.GetInstance().Create(1000, new Void_Void(this.OnTimeCb), out this.timeId, true, false, false);
            TimerFactory.GetInstance().Start(this.timeId);
        }

        private void OnTimeCb()
        {
            timeCount++;
            // Example: with timeCountMax at 5, ticks 1 to 5 keep the label, and tick 6 (6 > 5)
            // removes it.
            if (timeCount > timeCountMax)
            {
                this.StopTime();
            }
        }

        /// <summary>
        /// Resets isShow so the same registered instance can show a label again, then destroys the
        /// label and stops and removes the timer.
        /// </summary>
        private void StopTime()
        {
            isShow = false;
            GameObject.Destroy(labelGo);

            timeCount = 0;

            TimerFactory.GetInstance().Stop(this.timeId);
            TimerFactory.GetInstance().Remove(this.timeId);
        }

    }
}
