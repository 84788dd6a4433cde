/*
 * Holds the state that a role's components share. Each component keeps references to a common
 * object bag (scene objects, navigation, grid finder, brain, targets), a parameter set with a
 * keyed event table, and a callback set. SetCommonParameters copies these references from another
 * component, so every component set up that way reads and writes the same instances and sees the
 * same events. Destroy on any one of them tears down the shared objects and callbacks for all.
 */
using System;
using System.Collections.Generic;
using ZensaRix.Util;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.Role
{
    public abstract class RoleComponentBase
    {
        public RoleCommonObject roleCommonObj;
        public RoleCommonParameter roleCommonParam = new RoleCommonParameter();
        public RoleCommonCallback roleCommonCb = new RoleCommonCallback();

        protected RoleComponentBase()
        {
        }

        /// <summary>
        /// Only references are copied, so afterward this component and compBase share one object
        /// bag, parameter set and callback set; later changes through either are seen by both.
        /// </summary>
        public void SetCommonParameters(RoleComponentBase compBase)
        {
            roleCommonObj = compBase.roleCommonObj;
            roleCommonParam = compBase.roleCommonParam;
            roleCommonCb = compBase.roleCommonCb;
        }

        /// <summary>
        /// Events go through roleCommonParam, so components that share it also share one event
        /// table.
        /// </summary>
        public void RegiesterNervousEvent(string key, Void_Object cb)
        {
            if (roleCommonParam != null)
            {
                roleCommonParam.RegiesterNervousEvent(key, cb);
            }
        }

        public void UnRegiesterNervousEvent(string key, Void_Object cb)
        {
            if (roleCommonParam != null)
            {
                roleCommonParam.UnRegiesterNervousEvent(key, cb);
            }
        }

        public void ClearNervousEvent(string key)
        {
            if (roleCommonParam != null)
            {
                roleCommonParam.ClearNervousEvent(key);
            }
        }

        public void SendRoleCompEvent(string key, object data)
        {
            if (roleCommonParam != null)
            {
                roleCommonParam.SendRoleCompEvent(key, data);
            }
        }

        #region Callback
        /// <summary>
        /// Attach replaces any earlier handler rather than adding to it, so each callback kind has
        /// at most one listener across all components that share roleCommonCb.
        /// </summary>
        public void AttachChangeStateCb(ChangeStateCb cb)
        {
            roleCommonCb.AttachChangeStateCb(cb);            
        }

        public void InvokeChangeState(string cmd, Brain.BrainCmdParameter param)
        {
            roleCommonCb.InvokeChangeState(cmd, param);
        }

        public void AttachOnAnimHitCb(OnAnimHitCb cb)
        {
            roleCommonCb.AttachOnAnimHitCb(cb);
        }

        public void InvokeOnAnimHit()
        {
			roleCommonCb.InvokeOnAnimHitCb();
        }

        public void AttachOnIAmKillerCb(OnIAmKillerCb cb)
        {
			roleCommonCb.AttachOnIAmKillerCb(cb);
        }

        public void InvokeOnIAmKillerCb()
        {
            roleCommonCb.InvokeOnIAmKillerCb();
        }

        public void AttachOnDead(OnDead cb)
        {
			roleCommonCb.AttachOnDead(cb);
        }

        public void InvokeOnDead()
        {
			roleCommonCb.InvokeOnDead();
        }

        #endregion

        /// <summary>
        /// Destroys the shared object bag and clears callbacks; because these are shared, other
        /// components linked by SetCommonParameters lose them too. roleCommonParam is not destroyed
        /// here.
        /// </summary>
        public virtual void Destroy()
        {
            if (roleCommonObj != null)
            {
                roleCommonObj.Destroy();
            }
            if (roleCommonCb != null)
            {
                roleCommonCb.Destroy();
            }
        }
    }

    /// <summary>
    /// Plain reference holder for the objects a role works with; callers fill the public fields
    /// directly.
    /// </summary>
    public class RoleCommonObject
    {
        //unity3d mono handler
        public RoleMonoHandler roleMonoHandler;
        //nav mesh
        public NavMeshAgent navAgent;
        //grid path find
        public IGridPathFinder gridPathFinder;
        //animation manager
        public Anim.AnimBase animMgr;

        //root character game object
        public GameObject go;
        public List<GameObject> deathNameList = new List<GameObject>();

        //target character
        public ITargetActor targetActor;
        //target character list
        public List<ITargetActor> targetActorList;
        public ITargetFlag targetFlag;
        public BattleTeam.Legion targetLegion;

        public BattleTeam.Imple.Flag centerFlag;
        //self character
        public Imple.Actor thisActor;

        public Brain.BrainBase brain;

        public RoleCommonObject()
        {
        }

        /// <summary>
        /// Writing the agent speed is skipped when it is already approximately equal.
        /// </summary>
        public void SetNavMeshSpeed(float speed)
        {
            if (null == navAgent || Mathf.Approximately(speed, this.navAgent.speed))
            {
                return;
            }
            navAgent.speed = speed;
        }

        /// <summary>
        /// Enables the agent if needed before asking for a path, since a disabled agent cannot take
        /// a destination.
        /// </summary>
        public void SetNavDestination(Vector3 targetPos)
        {
            if(null == navAgent)
            {
                Logger.LogWarning("NavMeshAgent is Null!");
                return;
            }

            if (!navAgent.enabled)
            {
                navAgent.enabled = true;
            }

            // When the agent rejects the target, the failure is logged with the position, and the
            // agent is turned off and on again before returning.
            if (!navAgent.SetDestination(targetPos))
            {
                Logger.LogWarning(" navMeshAgent SetDestination Failed! " + targetPos.ToString());
                navAgent.enabled = false;
                navAgent.enabled = true;
                return;
            }
        }

        /// <summary>
        /// Chooses a usable grid cell within gridDis cells of targetPos, measured from the actor's
        /// current position, then hands it to the finder. Needs thisActor to be set. SetDestination
        /// runs its own snap with distance 0 from the root's position on the result.
        /// </summary>
        public void SetGridDestination(Vector3 targetPos, int gridDis = 0)
        {
            if (null == gridPathFinder)
            {
                Logger.LogWarning("gridPathFinder is Null on SetGridDestination");
                return;
            }

            targetPos = gridPathFinder.FindClosestPos(thisActor.GetPosition(), targetPos, 
                gridDis);
            gridPathFinder.SetDestination(ref targetPos);
        }

        /// <summary>
        /// Teleports through the grid finder, so the root ends up on a claimed cell rather than
        /// exactly at targetPos.
        /// </summary>
        public void SetGameObjectPostion(Vector3 targetPos)
        {
            if (null == gridPathFinder)
            {
                Logger.LogWarning("gridPathFinder is Null on SetGameObjectPostion");
                return;
            }
            gridPathFinder.SetRootPos(targetPos);
        }

        public GridPathNode GetCurGridNode()
        {
            if (null == gridPathFinder)
            {
                return null;
            }
            return gridPathFinder.GetCurNode();
        }

        /// <summary>
        /// Tears down the held references: the anim manager is destroyed and cleared, every
        /// death-name object is destroyed immediately, the root is despawned, and the grid finder
        /// releases its cell. navAgent is only dropped, not destroyed.
        /// </summary>
        public void Destroy()
        {
            navAgent = null;

            if (null != animMgr)
            {
                animMgr.Destroy();
                animMgr = null;
            }

            if (null != deathNameList)
            {
                foreach (GameObject deathName in deathNameList)
                {
                    UnityEngine.Object.DestroyImmediate(deathName);
                }
            }

            if (null != this.go)
            {
                //创建的时候从UResManager Nest spawn 的，此时应该使用despawn方法
                ZensaRix.Res.Nest.GetInstance().Despawn(go);
            }

            if (null != gridPathFinder)
            {
                gridPathFinder.Destroy();
            }
        }
    }

    /// <summary>
    /// Role settings and runtime values shared by the role's components, plus the keyed event table
    /// they use to talk to each other.
    /// </summary>
    public class RoleCommonParameter 
    {
        #region Parameters
        public int showType;
        /// <summary>
        /// teamNumber and roleLevel start at -1, playerSide starts at ePlayerCount, and killerPos
        /// starts at Vector3.up until they are assigned.
        /// </summary>
        public int teamNumber = -1;
        public int roleLevel = -1;

        public int roleType;
        public CoDef.ESuit roleColor;
        public CoDef.ESoldierCarceer soldierCarceer;

        //target position to move to
        public Vector3 targetPos;
        //self character property
        public Property property;

        public Welvavex.Logic.CoDef.EPlayerSide playerSide = Welvavex.Logic.CoDef.EPlayerSide.ePlayerCount;

        public Vector3 relaPosInForm = Vector3.zero;

        public Vector3 killerPos = Vector3.up;

        public float radius;

        /// <summary>
        /// True=offense,False=defense
        /// </summary>
        public bool isOffense;

        public bool isOver;

        public CoDef.EAttackType killed_type;

        public ITargetFlag killed_targetFlag;

        public Vector3 absoluteDefensePos = Vector3.zero;

        public string shadowSpName = String.Empty;

        public float baseGoScale = 1f;
        public Vector3 defaultGoScale = Vector3.one;

        #endregion

        public RoleCommonParameter()
        {
        }

        /// <summary>
        /// Only drops the Property reference; registered events stay.
        /// </summary>
        public void Destroy()
        {
			property = null;
        }

        #region event handlers
		/// <summary>
		/// One event table per parameter set; sharing the parameter set shares these events.
		/// </summary>
		Event_RoleNervous roleNervous = new Event_RoleNervous();

		public void RegiesterNervousEvent(string key, Void_Object cb)
		{
            roleNervous.RegisterItem(key, cb);
		}

        public void UnRegiesterNervousEvent(string key, Void_Object cb)
        {
            roleNervous.UnRegisterItem(key, cb);
        }

        public void ClearNervousEvent(string key)
        {
            roleNervous.ClearItems(key);
        }

        public void SendRoleCompEvent(string key, object data)
        {
            roleNervous.ExcuteItem(key, data);
        }
        #endregion
    }

    /// <summary>
    /// Holds one handler per callback kind; each Invoke does nothing when no handler is attached.
    /// </summary>
    public class RoleCommonCallback
    {
        public RoleCommonCallback()
        {
        }

        #region Callback
        //CallBack for changing the brain's state.
        private event ChangeStateCb changeStateCb;

        //CallBack for  OnAnimHit 
        private event OnAnimHitCb onAnimHitCb;

        //CallBack for  OnIAmKillerCb 
        private event OnIAmKillerCb onIAmKillerCb;

        //CallBack for  OnDead 
        private event OnDead onDeadCb;

        public void AttachChangeStateCb(ChangeStateCb cb)
        {
            changeStateCb = cb;
        }

        public void InvokeChangeState(string cmd, Brain.BrainCmdParameter param)
        {
            if (changeStateCb != null)
            {
                changeStateCb(cmd, param);
            }
        }

        public void AttachOnAnimHitCb(OnAnimHitCb cb)
        {
            onAnimHitCb = cb;
        }

        public void InvokeOnAnimHitCb()
        {
            if (onAnimHitCb != null)
            {
                onAnimHitCb();
            }
        }

        public void AttachOnIAmKillerCb(OnIAmKillerCb cb)
        {
            onIAmKillerCb = cb;
        }

        public void InvokeOnIAmKillerCb()
        {
            if (onIAmKillerCb != null)
            {
                onIAmKillerCb();
            }
        }

        public void AttachOnDead(OnDead cb)
        {
            onDeadCb = cb;
        }

        public void InvokeOnDead()
        {
            if (onDeadCb != null)
            {
                onDeadCb();
            }
        }

        #endregion

        /// <summary>
        /// Clears the change-state, anim-hit and killer handlers; the dead handler is left
        /// attached.
        /// </summary>
        public void Destroy()
        {
            changeStateCb = null;
            onAnimHitCb = null;
            onIAmKillerCb = null;
        }
    }

    /// <summary>
    /// Maps a string key to an ordered list of handlers that receive an object payload.
    /// </summary>
    public class Event_RoleNervous
    {
        /// <summary>
        /// SortedList keeps keys in order and looks them up by binary search; a null key throws.
        /// </summary>
        SortedList<string, List<Void_Object>> itemList = new SortedList<string, List<Void_Object>>();
        public Event_RoleNervous()
        {
        }

        /// <summary>
        /// Creates the key's list on first use. Adding a handler that is already in the list does
        /// nothing, so each handler runs at most once per event.
        /// </summary>
        public void RegisterItem(string key, Void_Object cb)
        {
            if (!itemList.ContainsKey(key))
            {
                itemList.Add(key, new List<Void_Object>());
            }

            if (!itemList[key].Contains(cb))
            {
                itemList[key].Add(cb);
            }
        }

        /// <summary>
        /// Unknown keys and handlers that were never registered are ignored. An emptied list stays
        /// under its key.
        /// </summary>
        public void UnRegisterItem(string key, Void_Object cb)
        {
            if (!itemList.ContainsKey(key))
            {
                return;
            }
            if (null == itemList[key] || !itemList[key].Contains(cb))
            {
                return;
            }
            itemList[key].Remove(cb);
        }

        /// <summary>
        /// Drops the key and all its handlers at once; an unknown key is ignored.
        /// </summary>
        public void ClearItems(string key)
        {
            if (itemList.ContainsKey(key))
            {
                itemList.Remove(key);
            }
        }

        /// <summary>
        /// Runs the handlers for key in registration order with data; nothing happens for an
        /// unknown key.
        /// </summary>
        public void ExcuteItem(string key, object data)
        {
            if (!itemList.ContainsKey(key))
            {
                return;
            }
            // Handlers run from a snapshot, so one that registers or unregisters during dispatch
            // doesn't change the list being iterated. A handler removed mid-dispatch still runs
            // this time, and one added runs from the next call.
            List<Void_Object> copyItemList = new List<Void_Object>();
            for (int i = 0, icount = itemList[key].Count; i < icount; i++)
            {
                copyItemList.Add(itemList[key][i]);
            }

            for (int i = 0, icount = copyItemList.Count; i < icount; i++)
            {
                copyItemList[i](data);
            }
        }
    }
}
