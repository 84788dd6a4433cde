/*
 * Counter-attack event that also manages a label effect on the enemy legion. Record keeps one
 * instance per enemy flag in a static dictionary, and ShowLabel loads the label prefab
 * asynchronously when isShow is set and destroys the current label otherwise. OnLoadFinish
 * attaches the label to an anchor. ClearAllLabel hides every recorded label and empties the
 * dictionary.
 */
using Welvavex.Logic.Role;
using ZensaRix.Util;
using System.Collections.Generic;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Skill;
using ZensaRix.Event;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.Util
{
    public class Event_CounterAttack : EventDataBase
    {
        public const int EVENT_ID = 594;

        public ITargetFlag enemyLegionFlag;
        public ILegion enemyLegion;//敌方部队
        public bool isShow;

        GameObject labelGo;
        string labelPrefabPath = "Effect/fx_kezhi_battlemain.prefab";

        public Event_CounterAttack():base(Event_CounterAttack.EVENT_ID)
        {
        }

        /// <summary>
        /// Shared by all instances and keyed by enemy flag, so each flag maps to at most one
        /// recorded event.
        /// </summary>
        static Dictionary<ITargetFlag, Event_CounterAttack> legionGoDic = new Dictionary<ITargetFlag, Event_CounterAttack>();
        public static void Record(Event_CounterAttack eData)
        {
            if (null == eData || null == eData.enemyLegionFlag)
            {
                Logger.LogWarning("Event_CounterAttack data is Null!");
                return;
            }
            // A later record for the same flag overwrites the earlier one after a warning.
            if (legionGoDic.ContainsKey(eData.enemyLegionFlag))
            {
                Logger.LogWarning("duplicate Reocrd Event_CounterAttack!");
                legionGoDic[eData.enemyLegionFlag] = eData;
            }
            else
            {
                legionGoDic.Add(eData.enemyLegionFlag, eData);
            }
        }

        public static void ClearAllLabel()
        {
            foreach (var item in legionGoDic.Values)
            {
                if (null == item)
                {
                    continue;
                }

                // isShow is cleared first so ShowLabel takes the ClearLabel branch and destroys
                // the label instead of loading one.
                item.isShow = false;
                item.ShowLabel();
            }
            // Cleared after the loop, since changing a dictionary while enumerating it throws.
            legionGoDic.Clear();
        }

        public void ShowLabel()
        {
            if (isShow)
            {
                if (null == enemyLegionFlag)
                {
                    return;
                }

                // labelGo is created only in OnLoadFinish, whose name is handed to the loader here
                // together with this object.
                ZensaRix.Res.IResFact.Inst().LoadAssetAsync(labelPrefabPath, this, "OnLoadFinish", true, default(ZensaRix.Res.ELoadAsyncChannel));
            }
            else
            {
                ClearLabel();
            }
        }

        void ClearLabel()
        {
            if (null != labelGo)
            {
                GameObject.Destroy(labelGo);
                labelGo = null;
            }
        }

         /// <summary>
         /// Anchor priority: the living hero actor, then the member team's living center flag, then
         /// the enemy flag itself.
         /// </summary>
         void OnLoadFinish(string name, ZensaRix.Res.AssetRef asset)
        {
            GameObject baseGo = null;
            int yOffsetY = 0;
            if (null != enemyLegion.GetHeroTeam()
            && enemyLegion.GetHeroTeam().IsAlive()
            && null != enemyLegion.GetHeroActor())
            {
                baseGo = enemyLegion.GetHeroActor().GetGameObject();
                yOffsetY = 0;
            }


            if (baseGo == null)
            {
                if (null != enemyLegion.GetMemberTeam()
                && enemyLegion.GetMemberTeam().IsAlive()
                && null != enemyLegion.GetMemberTeam().GetCenterFlag()
                && enemyLegion.GetMemberTeam().GetCenterFlag().IsAlive())
                {
                    // Example: a dead hero team with a living center flag puts the label under
                    // that flag at local (0, -5, 0).
                    baseGo = enemyLegion.GetMemberTeam().GetCenterFlag().GetGameObject();
                    yOffsetY = -5;
                }

                if (null == baseGo
                &&null != enemyLegionFlag
                && null != enemyLegionFlag.GetGameObject())
                {
                    baseGo = enemyLegionFlag.GetGameObject();
                    yOffsetY = 0;
                }
            }
            

            if (null != baseGo)
            {
                // Spawned at the anchor's world position and then reparented, so the final
                // placement comes from localPosition.
                labelGo = GameObject.Instantiate(asset.Asset, baseGo.transform.position, Quaternion.identity) as GameObject;

                Transform reTran = baseGo.transform.FindChild("SignRoot/CounterSign");
                if (null == reTran)
                {
                    reTran = baseGo.transform.FindChild("SignBase/CounterSign");
                }
                
                if (null == reTran)
                {
                    Logger.LogMsg(" reTran is Null! ");
                }
                // Without a CounterSign child under SignRoot or SignBase, nothing below runs.
                if (null == reTran)
                {
                    return;
                }

                labelGo.transform.parent = reTran;
                labelGo.transform.localScale = Vector3.one;
                labelGo.transform.localPosition = new Vector3(0, yOffsetY, 0);

                asset.Release();
            }
            // If isShow was turned off while the load was pending, the label just created is
            // destroyed.
            if (isShow)
            {

            }
            else
            {
                ClearLabel();
            }
        }

    }
}
