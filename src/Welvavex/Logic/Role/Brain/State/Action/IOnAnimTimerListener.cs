/*
 * Declares the callbacks fired when timed soldier, hero and building phases elapse, together with
 * start, clear and stop calls for the timer behind those callbacks.
 */
using UnityEngine;
using ZensaRix.Util;
using ZensaRix.Db;
using Welvavex.Logic.Role.Imple;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Anim;


namespace Welvavex.Logic.Role.Brain.State.Action
{
    public interface IOnAnimTimerListener
    {
        /// <summary>
        /// 当士兵下塔插旗到塔顶减速5秒时回调
        /// </summary>
        void OnSoldierTimerCallBack();

        /// <summary>
        /// 当英雄下塔插旗到塔顶5秒时回调
        /// </summary>
        void OnHeroTriggerCallBack();

        /// <summary>
        /// 当英雄上塔插旗后跳转到塔顶闲置10秒回调
        /// </summary>
        void OnHeroTimerCallBack();

        /// <summary>
        /// 当建筑攻击5秒回调
        /// </summary>
        void OnBuildingTimerCallBack();

        void StartTimer();

        void ClearTimer();

        void StopTimer();
    }
}
