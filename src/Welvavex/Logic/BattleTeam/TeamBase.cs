/*
 * Holds the state every battle unit shares and takes the unit's location from one centre flag.
 * GetGameObject, GetPosition and IsInMyZone all read the flag, and they give null, zero or false
 * when there is no flag. SetCenterFlag builds and places that flag and is the only shown code that
 * sets isAlive, so a unit counts as not alive until its flag is activated. Subclasses supply
 * identity, movement, results and teardown through the abstract members. Signs are named children
 * of the flag object that are shown and hidden by name.
 */
using UnityEngine;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role;
using Welvavex.Logic.Skill;

namespace Welvavex.Logic.BattleTeam
{
    /// <summary>
    /// Base of Team, Group and LegionBase: the side, the centre flag that leads the unit and
    /// stands for its position, and whether the unit is still alive.
    /// </summary>
    public abstract class TeamBase
    {
        #region protected data
        protected EPlayerSide playerSide;
        protected Flag centerFlag;                  //中心旗
        protected bool isAlive = false;
        protected bool enableUseSkill = true;       //技能可用
        protected bool enableDrag = true;           //可拖拽
        protected int coolDownTime = SkillCommonDef.COOL_DOWN_TIME;   //技能冷却时间(ms)
        protected Property ToTalProperty;
        protected Vector3 formCenterPos = Vector3.zero;               //阵型中心
        protected Vector3 FlagInitPos = Vector3.zero;                 //中心旗初始位置
        protected int targetIdOnPrepare = -1;                         //准备阶段的目标ID
        protected string sign = string.Empty;
        #endregion

        public TeamBase(EPlayerSide side)
        {
            playerSide = side;
        }

        #region public function
        public abstract int GetID();
        public abstract Property GetMyTotalPro();
        public abstract void Move2Pos(ref Vector3 targetPos, bool imme = false);
        public abstract void Move2Direction(ref Vector3 targetDirection);
        public abstract void Destroy();
        public abstract void Win();
        public abstract void Lose();
        public abstract void EnableCollisionDetection(bool flag);

        public virtual bool GetReportResult()
        {
            // By default the report result is simply whether the unit is still alive.
            return IsAlive();
        }

        public virtual bool IsAlive()
        {
            return isAlive;
        }

        public virtual EPlayerSide GetPlayerSide()
        {
            return playerSide;
        }

        public virtual Flag GetCenterFlag()
        {
            return centerFlag;
        }

        public virtual GameObject GetGameObject()
        {
            if (null != centerFlag)
            {
                return centerFlag.GetGameObject();
            }
            return null;
        }

        /// <summary>
        /// The unit stands where its centre flag stands.
        /// </summary>
        public virtual Vector3 GetPosition()
        {
            if (null != centerFlag)
            {
                return centerFlag.GetPosition();
            }
            // Zero is returned when there is no flag, so a missing flag looks the same as a flag
            // at the origin.
            return Vector3.zero;
        }

        public virtual bool EnableUseSkill()
        {
            return enableUseSkill;
        }

        public void SetEnableUseSkill(bool enable)
        {
            enableUseSkill = enable;
        }

        public bool EnableDrag()
        {
            return enableDrag;
        }

        public void SetEnableDrag(bool enable)
        {
            enableDrag = enable;
        }

        /// <summary>
        /// The zone is the flag's radius plus its attack range around the flag.
        /// </summary>
        public bool IsInMyZone(Vector3 pos)
        {
            // A dead unit, or one with no flag, has no zone, so every position is outside it.
            if (null == centerFlag || !IsAlive())
            {
                return false;
            }
            float zone = centerFlag.GetRadius() + centerFlag.GetProperty().max_attack_scope;
            Vector3 dis = pos - GetPosition();
            // Height is dropped, so only ground distance counts.
            dis.y = 0;
            // Squared values are compared to avoid a square root. For example, radius 2 and
            // max_attack_scope 3 give a zone of 5; a point 3 to the side and 4 ahead of the flag
            // has sqrMagnitude 25, so it is inside at any height.
            return dis.sqrMagnitude <= zone * zone;
        }

        /// <summary>
        /// 创建中心旗: the flag of a team; Legion overrides it with a legion flag.
        /// </summary>
        public virtual void SetCenterFlag(Team aOurTeam, int aRoleType, Vector3 posInForm, Vector3 aCenterPos, Vector3 birthPos, bool bNeedActivate)
        {
            centerFlag = Flag.CreateInstance(aOurTeam, aRoleType, EFlagType.eTeam);
            // The form offset is kept flat, and both the birth point and the centre are set to
            // height 10.73, so the flag's height never comes from the inputs.
            posInForm.y = 0;
            birthPos.y = 10.73f;
            // For example, posInForm (2,5,0) and aCenterPos (10,0,10) give a centre of
            // (12,10.73,10).
            Vector3 centerPos = posInForm + aCenterPos;
            centerPos.y = 10.73f;
            centerFlag.SetInfo(aOurTeam, aRoleType, posInForm, birthPos, -1);
            centerFlag.SetInitPos(centerPos);
            centerFlag.SetPlayerSide(playerSide);
            // aOurTeam is dereferenced here, and it is also passed to Flag.CreateInstance above,
            // so it must not be null.
            if (null != aOurTeam.OurLegion)
            {
                centerFlag.SetOurLegion(aOurTeam.OurLegion);
            }
            centerFlag.EnableCollisionDetection(false);
            // Without activation, isAlive keeps its earlier value, which is false for a fresh
            // unit, so IsInMyZone stays false.
            if (bNeedActivate)
            {
                centerFlag.Activate(true);
                isAlive = true;
            }
        }

        /// <summary>
        /// A sign is a marker child of the centre flag's object, shown by name.
        /// </summary>
        public void AddSign(string signName)
        {
            // The name is stored even when the flag object or marker is missing, so RemoveSign can
            // still clear it. A second AddSign overwrites it, and RemoveSign then hides only the
            // latest marker.
            sign = signName;
            GameObject go = GetGameObject();
            if (null != go && !string.IsNullOrEmpty(sign))
            {
                // Transform.Find searches by child name or by a slash-separated path, so signName
                // may name a marker below a direct child.
                Transform signTrans = go.transform.Find(sign);
                if (null != signTrans)
                {
                    signTrans.gameObject.SetActive(true);
                }
            }
        }

        public void RemoveSign()
        {
            GameObject go = GetGameObject();
            if (null != go && !string.IsNullOrEmpty(sign))
            {
                Transform signTrans = go.transform.Find(sign);
                if (null != signTrans)
                {
                    signTrans.gameObject.SetActive(false);
                }
            }
            // Cleared in every case, even when no marker was found.
            sign = string.Empty;
        }
        #endregion
    }
}
