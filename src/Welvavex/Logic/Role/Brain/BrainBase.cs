/*
 * Builds and drives the AI for one role. Init takes our team and legion, works out the role's
 * combat Property from table data and marks the brain as initialising. Run then creates the
 * ActionChainMgr and ActorSkillMgr, which ExecCmd, Update, RequireTarget and the skill helpers
 * use, so Run must come before any of them. String commands are turned into action lists and
 * handed to the action chain manager. Each frame, Update advances the chain. The nested Knock
 * class and the CorrectTargetPos methods find overlaps between legion circles and work out offsets
 * that steer or push our legion clear of them. Many virtual hooks are left empty or return fixed
 * defaults here.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.BattleTeam.Imple;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.Role.Brain.RoleSkill;
using Welvavex.Logic.Role.Brain.State.Action;using Welvavex.Logic.CoDef;
/// <summary>
/// BrainBase 负责构建队伍（Team）、角色（Role）、棋子（Solider）等游戏元素的大脑。 
/// </summary>	
using ZensaRix.Util;
using ZensaRix.Event;
using ZensaRix.Db;
using Welvavex.Logic.UData;
using Welvavex.Logic.Util;
namespace Welvavex.Logic.Role.Brain
{
    /// <summary>
    /// The roleCommonObj and roleCommonParam used throughout come from RoleComponentBase.
    /// Subclasses must implement RequireTargetTeam and may override any of the virtual hooks.
    /// </summary>
    public abstract class BrainBase : RoleComponentBase, IBrain
    {
        #region 仇恨值
        /// <summary>
        /// Created by Run. ReSet checks it for null, but Update and GetActionType use it directly,
        /// so both need Run to have been called first.
        /// </summary>
        protected ActionChainMgr actionChainMgr;
        /// <summary>
        /// Created by Run and bound to this role's actor. RequireTarget, UseSkill,
        /// ChangeCurrentSkill and RequireAvailableSkill all use it without a null check.
        /// </summary>
        protected ActorSkillMgr actorSkillMgr;
        /// <summary>
        /// Set through SetTargetTeam. RequireTarget asks RequireTargetTeam for a new one whenever
        /// this is null or no longer alive.
        /// </summary>
        protected Team targetTeam;
        protected Team ourTeam;
        protected Legion targetLegion;
        protected Legion ourLegion;
        /// <summary>
        /// Init sets this to eInit, AddEngageList to eDefense, and both RequireTarget overloads to
        /// eOffense.
        /// </summary>
        protected EBrainState currentState;
        /// <summary>
        /// Used by GetMemPos both as the tolerance when matching angle keys and as the step size
        /// when probing for a free angle.
        /// </summary>
        private float perDeg;

        /// <summary>
        /// RequireTarget reads targetTeam straight after calling this, so an implementation that
        /// wants a soldier chosen must set targetTeam here, for example through SetTargetTeam.
        /// </summary>
        public abstract void RequireTargetTeam(out ITargetFlag targetFlag);

        /// <summary>
        /// Keyed by int and holding an int per key. Within this class, only the null check in
        /// InitHate reads it.
        /// </summary>
        protected Dictionary<int, int> hateLevel = new Dictionary<int, int>();
        /// <summary>
        /// GetHateList returns this list and ClearHateList empties it. Subclasses fill it, for
        /// example through the "Hate" command that goes to SortHate.
        /// </summary>
        protected BrainCmdParamList hateList = new BrainCmdParamList();
        /// <summary>
        /// 正在攻击自己的列表
        /// </summary>
        protected List<ITargetActor> engageList = new List<ITargetActor>();
        /// <summary>
        /// 自动索敌过程中 ，Enemy的基本目标位置
        /// </summary>
        Vector3 mTargetBasePos = MathUtil.Vector3zero;
        /// <summary>
        /// 非自动索敌状态下， 我方的基本防卫位置
        /// </summary>
        Vector3 mDefensePos = MathUtil.Vector3zero;
        public Vector3 TargetBasePos
        {
            get { return mTargetBasePos; }
            set { mTargetBasePos = value; }
        }
        public Vector3 DefensePos
        {
            get { return mDefensePos; }
            set { mDefensePos = value; }
        }
        /// <summary>
        /// CheckNextState holds the allowed transitions between these states. eDestroy can only be
        /// reached from eDead or eVictory.
        /// </summary>
        protected enum EBrainState
        {
            eInit = 0,
            eIdle =1,
            eOffense = 2, //进攻模式
            eAttack = 3,
            eDefense = 4,  //被动防卫
            eDead = 5,
            eVictory = 6,
            eDestroy = 7
        }
        #endregion
        /// <summary>
        /// SetTargetTeamList stores the caller's list itself, so later changes the caller makes to
        /// it are seen here.
        /// </summary>
        protected List<Team> targetTeamList = new List<Team>();
        #region 军团系统相关
        /// <summary>
        /// 目标战斗队列
        /// </summary>
        protected List<Legion> targetLegionList = new List<Legion>();
        /// <summary>
        /// The setter replaces the list reference. CorrectTargetPos scans this list a second time,
        /// after our own legions.
        /// </summary>
        public List<Legion> TargetLegionlist
        {
            get { return targetLegionList; }
            set { targetLegionList = value; }
        }

        /// <summary>
        /// 我方战斗队列
        /// </summary>
        private List<Legion> ourLegionList = new List<Legion>();
        /// <summary>
        /// CorrectTargetPos scans this list first. Our own legion is skipped there by a reference
        /// comparison with OurLegion.
        /// </summary>
        public List<Legion> OurLegionList
        {
            get { return ourLegionList; }
            set { ourLegionList = value;}
        }
        
        #endregion
        protected List<Team> ourTeamList = new List<Team>();
        /// <summary>
        /// 有建筑碰撞防御作用的列表
        /// </summary>
        protected List<Team> buildingTeamlist = new List<Team>();

        public List<Team> BuildingTeamList
        {
            get { return buildingTeamlist; }
            set { buildingTeamlist = value; }
        }

        protected List<Team> targetBuildingTeamList = new List<Team>();
        /// <summary>
        /// 目标团队(用于兵大脑获取)。
        /// *在一些特殊状态下该值可能会与之前保留的目标不一致。
        /// </summary>
        public List<Team> TargetBuildingTeamList
        {
            get { return targetBuildingTeamList; }
            set { targetBuildingTeamList = value; }
        }

        /// <summary>
        /// Same field that SetTargetLegion writes. This setter does not copy the value into
        /// OurLegion.TargetLegion, whereas SetTargetLegion does.
        /// </summary>
        public Legion TargetLegion
        {
            get { return targetLegion; }
            set { targetLegion = value; }
        }
        
        /// <summary>
        /// Init sets this from the team's OurLegion before the properties are computed.
        /// assignProperty reads it for player A fallback data and for player B, so it must not be
        /// null there.
        /// </summary>
        public Legion OurLegion
        {
            get { return ourLegion; }
            set { ourLegion = value; }
        }

        /// <summary>
        /// 记录兵种相对于大圆的角度信息1.0f表示360角度
        /// </summary>
        public Dictionary<Welvavex.Logic.Role.Imple.Actor,Quaternion> soldierAttackPosDic = new Dictionary<Welvavex.Logic.Role.Imple.Actor,Quaternion>();
        /// <summary>
        /// 表示某位置是否为战位 true表示已经有士兵站上去了， false表示还没有
        /// </summary>
        public class PosDictionary : Dictionary<float , bool>
        {
            /// <summary>
            /// Largest gap between two float keys that still counts as the same key in
            /// ContainsFloatKey.
            /// </summary>
            private float disError;

            public PosDictionary() { }

            public float mDisError
            {
                get { return disError; }
                set { disError = value; }
            }

            /// <summary>
            /// Tries an exact key first, then scans the keys in enumeration order for one of the
            /// same sign within disError. On a match, key is rewritten to the stored value so the
            /// caller can index with it. Example: keys {10, 30}, disError 5, key 27: |27-10| = 17
            /// is too far, |27-30| = 3 matches, so key becomes 30 and the method returns true.
            /// </summary>
            public bool ContainsFloatKey(ref float key)
            {
                if (base.ContainsKey(key)) return true;

                float dis = 0.0f;
                foreach(float v in base.Keys)
                {
                    // A negative product means opposite signs, for example a key of -2 against a
                    // stored 1, so those keys never match. A zero on either side passes this test.
                    if(v * key < 0) continue; 
                    dis = key - v ; 
                    if(dis < 0) dis *= -1;
                    
                    // The first key within tolerance wins, even if a later key would be closer.
                    if (dis <= disError) 
                    {
                        key = v;
                        return true;
                    }
                }

                return false;
            }
        }
        /// <summary>
        /// 用W保存当前正被使用的位置, key值为y值（不包括y轴）
        /// </summary>
        PosDictionary recVector3Dic = new PosDictionary();
        
        /// <summary>
        /// Holds one brain's collision-avoidance state. NewCorrectTargetPos reads the bit flags in
        /// knockType, picks an overlap offset through the CheckKnock overloads and passes it to
        /// onKnockUpdate. isActive records whether an avoidance episode is in progress, and End
        /// fires onKnockEnd when it stops. CalPosAfterOffser separately turns an offset into a
        /// steering vector and remembers its side choice in forwardOffset.
        /// </summary>
        public class Knock
        {
            public const float StepRatio = 3f;

            /// <summary>
            /// 格斗类型
            /// </summary>
            public int knockType = 0;
            /// <summary>
            /// 缓存常量，避免在性能敏感区域产生临时变量
            /// </summary>
            public Vector3 knockForward = ZensaRix.Util.MathUtil.Vector3zero;

            /// <summary>
            /// Side offset remembered between CalPosAfterOffser calls. Vector3.up is the "no
            /// recorded collision" marker, which ClearForwardRecord sets.
            /// </summary>
            Vector3 forwardOffset;

            /// <summary>
            /// Squared length of the largest offset found so far in one list scan. The scan sets it
            /// back to zero when it finishes, and ClearKnockRec also zeroes it.
            /// </summary>
            public float maxKnockLen = 0;

            /// <summary>
            /// 设置格斗状态是否开启
            /// </summary>
            public bool isActive
            {
                get;
                set;
            }

            public OnKnockEnd onKnockEnd
            {
                get;
                set;
            }

            /// <summary>
            /// Its return value decides whether NewCorrectTargetPos keeps the episode active (true)
            /// or ends it (false).
            /// </summary>
            public OnKnockUpdate onKnockUpdate
            {
                get;
                set;
            }

            public delegate void OnKnockEnd();
            public delegate bool OnKnockUpdate(Vector3 offset, float knockRadius);

            /// <summary>
            /// ReSet has an empty body, so construction leaves every field at its initialiser
            /// value.
            /// </summary>
            public Knock()
            {
                ReSet();
            }

            /// <summary>
            /// Only offset and knockRadius reach the handler. With no handler the result is false,
            /// which NewCorrectTargetPos treats as failure: it ends an active episode.
            /// </summary>
            public bool UpdateTarget(Vector3 offset, float knockRadius, Vector3 aTargetPos, Vector3 ourPos)
            {
                if (onKnockUpdate != null)
                {
                    return onKnockUpdate(offset, knockRadius);
                }
                return false;
            }

            /// <summary>
            /// Clears the knock record before invoking the callback, so the callback already sees
            /// knockForward at zero and maxKnockLen at 0.
            /// </summary>
            public void End()
            {
                ClearKnockRec();
                if (onKnockEnd != null)
                {
                    onKnockEnd();
                }
            }

            public void ReSet()
            {

            }

            public void ClearKnockRec()
            {
                knockForward = ZensaRix.Util.MathUtil.Vector3zero;
                maxKnockLen = 0;
            }

            /// <summary>
            /// Puts back the Vector3.up marker, so the next CalPosAfterOffser call with a
            /// non-positive dot picks a side afresh.
            /// </summary>
            public void ClearForwardRecord()
            {
                forwardOffset = Vector3.up;
            }

            /// <summary>
            /// Picks one offset from the overlap scans according to the knockType flags, then
            /// starts, keeps or ends the avoidance episode. aOurLegion and its center flag must not
            /// be null. Example: knockType 9 (eAll plus eAllBuilding) runs the combined scan first,
            /// then the building scan, which replaces the result if it finds anything. knockType 6
            /// (ours and enemy, without eAll) runs only the enemy scan, because the two single-side
            /// branches are if/else-if.
            /// </summary>
            public void NewCorrectTargetPos(Legion aOurLegion,List<Legion> aOurLegionList ,List<Legion> aTargetLegionList ,Vector3 targetPos)
            {
                bool bHasKnock = true;
                Vector3 aOurNear = ZensaRix.Util.MathUtil.Vector3zero;
                Vector3 aTargetNear = ZensaRix.Util.MathUtil.Vector3zero;
                Vector3 aFinal = ZensaRix.Util.MathUtil.Vector3zero;
                float radius = 0;
                if (knockType == (int)EKnockType.eNone)
                {
                    bHasKnock = false;
                }
                else
                {
                    // eAll scans both lists and keeps the larger offset. Here the boolean result
                    // itself decides bHasKnock.
                    if (Attention(EKnockType.eAll, knockType))
                    {
                        bHasKnock = CheckKnock(ref aFinal, aOurLegion.GetCenterFlag().GetRadius()
                            , aOurLegion.GetPosition(), aOurLegionList, aTargetLegionList, aOurLegion
                            , out radius, targetPos);
                    }
                    else
                    {
                        // eOnlyEnemy is tested first, so when both single-side bits are set, our
                        // own legions are never scanned.
                        if (Attention(EKnockType.eOnlyEnemy, knockType))
                        {
                            CheckKnock(ref aTargetNear, aOurLegion.GetCenterFlag().GetRadius()
                        , aOurLegion.GetPosition(), aTargetLegionList, aOurLegion
                        , out radius, targetPos);
                            // A zero vector is how every scan reports that nothing overlapped.
                            bHasKnock = aTargetNear != ZensaRix.Util.MathUtil.Vector3zero;
                            aFinal = aTargetNear;
                        }
                        else if (Attention(EKnockType.eOnlyOurs, knockType))
                        {
                            CheckKnock(ref aOurNear, aOurLegion.GetCenterFlag().GetRadius()
                        , aOurLegion.GetPosition(), aOurLegionList, aOurLegion
                        , out radius, targetPos);
                            bHasKnock = aOurNear != ZensaRix.Util.MathUtil.Vector3zero;
                            aFinal = aOurNear;
                        }
                    }
                    // The building scan runs whatever the earlier branches found. It looks only
                    // for building-type legions in our legion list, and a non-zero result
                    // overrides aFinal.
                    if (Attention(EKnockType.eAllBuilding,knockType))
                    {
                        Vector3 buildingForwardOffer = ZensaRix.Util.MathUtil.Vector3zero;
                        CheckKnock(ref buildingForwardOffer, aOurLegion.GetCenterFlag().GetRadius()
                        , aOurLegion.GetPosition(), aOurLegionList, aOurLegion
                        , out radius, targetPos, true);
                        if (buildingForwardOffer != ZensaRix.Util.MathUtil.Vector3zero)
                        {
                            bHasKnock = true;
                            aFinal = buildingForwardOffer;
                        }
                    }
                }

                // Nothing overlaps: an active episode is closed through End. An inactive one is
                // left alone.
                if (!bHasKnock)
                {
                    if (isActive)
                    {
                        End();
                        isActive = false;
                    }
                    return;
                }
                
                // The final offset and detection radius go to onKnockUpdate. Its answer alone
                // decides the episode state below.
                bool succeed = UpdateTarget(aFinal , radius, targetPos, aOurLegion.GetPosition() );
                    
                if (succeed)
                {
                    if (!isActive)
                    {
                        isActive = true;
                    }
                }
                else
                {
                    if (isActive)
                    {
                        End();
                        isActive = false;
                    }
                }

                
            }

            /// <summary>
            /// True when every bit of kType is also set in curkType. Example: kType eOnlyEnemy (4)
            /// with curkType 6 gives 4 &amp; 6 = 4, so true; with curkType 2 it gives 0, so false.
            /// kType eNone (0) always returns true.
            /// </summary>
            public bool Attention(EKnockType kType,int curkType)
            {
                if ((int)kType == ((int)kType & curkType))
                {
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Scans our list (skipping aOurLegion and its current target) and the enemy list
            /// (passed with a null own legion, so no legion is skipped by reference or by target).
            /// It returns the larger of the two offsets together with that side's detection radius.
            /// It returns false only when both offsets are zero.
            /// </summary>
            public bool CheckKnock(ref Vector3 resultV3,float aOurRadius , Vector3 ourPos , List<Legion> ourList,List<Legion> enemyList,
                Legion aOurLegion, out float knockRadius , Vector3 targetPos)
            {
                float ourRadius = 0;
                float targetRadius = 0;
                Vector3 resultOur = ZensaRix.Util.MathUtil.Vector3zero;
                Vector3 resultEmeny = ZensaRix.Util.MathUtil.Vector3zero;

                knockRadius = 0;

                CheckKnock(ref resultOur, aOurRadius ,ourPos, ourList, aOurLegion, out ourRadius, targetPos);
                // Passing null here also turns off the "skip our current target legion" rule for
                // the enemy list.
                CheckKnock(ref resultEmeny, aOurRadius , ourPos, enemyList, null, out targetRadius, targetPos);

                // The enemy result is the default. Ours replaces it only when strictly longer, so
                // equal lengths go to the enemy side.
                resultV3 = resultEmeny;
                knockRadius = targetRadius;
                if (ZensaRix.Util.MathUtil.Vector3zero == resultOur && ZensaRix.Util.MathUtil.Vector3zero == resultEmeny)
                {

                    return false;
                }
                else
                {
                    if (resultOur.sqrMagnitude > resultEmeny.sqrMagnitude)
                    {
                        resultV3 = resultOur;
                        knockRadius = ourRadius;
                    }
                }

                return true;
                
            }

            /// <summary>
            /// For each live legion other than aOurLegion that passes the building filter and is
            /// not our current target, tests circle overlap on squared distances. It keeps the
            /// longest offset and the largest other radius. Example: ours r=2 at (0,0,0), other r=3
            /// at (4,0,0): radius 5, 16 &lt; 25.1, offset (-5,0,0), knockRadius 3. Coincident
            /// centres normalise to zero and give no offset.
            /// </summary>
            public void CheckKnock(ref Vector3 newTargetPos , float aOurRadius , Vector3 ourPos , List<Legion> legionList, Legion aOurLegion, out float knockRadius, Vector3 targetPos,bool isBuilding = false)
            {
                newTargetPos = ZensaRix.Util.MathUtil.Vector3zero;
                knockRadius = 0;

                if (legionList != null)
                {
                    foreach (Legion legion in legionList)
                    {
                        if (legion != null && legion.IsAlive() && legion != aOurLegion)
                        {
                            
                            // XOR filter: with isBuilding true only building legions are kept;
                            // with it false building legions are skipped.
                            if (isBuilding ^ (ETeamType.eBuilding == legion.teamType)) continue;
                            // The legion we are currently targeting is never treated as an
                            // obstacle, so approaching it is not pushed aside.
                            if (aOurLegion != null && aOurLegion.TargetLegion != null && aOurLegion.TargetLegion == legion  ) continue;

                            float tR = legion.GetCenterFlag().GetRadius();
                            float radius = aOurRadius + tR;
                            Vector3 tP = legion.GetPosition();
                            float dis = (tP - ourPos).sqrMagnitude;
                            // The 0.1 is added to the squared contact distance, so circles that
                            // only just touch also count as overlapping.
                            float tempD = radius * radius + 0.1f;
                            if (dis < tempD)
                            {
                                // The point where our centre would just touch the other circle,
                                // measured from the other's centre towards us, at length rOur +
                                // rOther.
                                Vector3 forwardOffset = (ourPos - tP).normalized * radius ;
                                
                                //取偏移量最大值
                                if (forwardOffset.sqrMagnitude > maxKnockLen)
                                {
                                    // Compared against maxKnockLen, which is carried across loop
                                    // iterations and zeroed only after the whole list has been
                                    // scanned.
                                    newTargetPos = forwardOffset;
                                    maxKnockLen = forwardOffset.sqrMagnitude;
                                }

                                //返回格斗侦测半径
                                if (tR > knockRadius)
                                {
                                    // knockRadius is the largest radius among the overlapping
                                    // legions, not the radius of the legion whose offset was kept.
                                    knockRadius = tR;
                                }
                            }
                        }
                    }

                    // Zeroed only when the list is non-null. A null list leaves maxKnockLen as it
                    // was.
                    maxKnockLen = 0;
                }


            }

            /// <summary>
            /// Sums the positions of live legions that pass the same building XOR filter as
            /// CheckKnock. The list must not be null.
            /// </summary>
            public static Vector3 GetLegionListCenter(List<Legion> legionList, bool isBuilding = false)
            {
                int nCount = 0;
                Vector3 res = ZensaRix.Util.MathUtil.Vector3zero;
                foreach (Legion o in legionList)
                {
                    if (o != null && o.IsAlive())
                    {
                        if (isBuilding ^ ( ETeamType.eBuilding == o.teamType)) continue;
                        nCount++;
                        res += o.GetPosition();
                    }
                }
                // The sum is scaled by the MathUtil.OneDivIndex entry at the count of legions
                // accepted, so nCount must lie within that table's bounds.
                float tT = MathUtil.OneDivIndex[nCount];
                res *= tT;
                return res;
            }

            /// <summary>
            /// Turns a knock offset into a steering vector towards lastTargetPos. A positive dot
            /// leaves the path open and falls through to the straight vector ourPos→target. An
            /// exact zero dot swings sideways by radius. A negative dot chooses a side and
            /// remembers it in forwardOffset. Example: ourPos (0,0,0), target (10,0,0), offset
            /// along -x, no record: normal = up × (1,0,0) = (0,0,-1), result (5,0,-5), and the
            /// record becomes (0,0,-radius).
            /// </summary>
            public void CalPosAfterOffser(ref Vector3 newTargetOffset, Vector3 ourPos, Vector3 lastTargetPos, float radius)
            {
                //用否则不是最近路线，用否会导致行动过去
                Vector3 toPos = (lastTargetPos - ourPos).normalized;
                Vector3 offDir = newTargetOffset.normalized;

                float dot = Vector3.Dot(toPos, offDir);
                Vector3 normal = ZensaRix.Util.MathUtil.Vector3zero;

                // A positive dot means the offset has a component towards the target. This branch
                // does nothing, and control reaches the straight-line assignment at the end.
                if (0 < dot)
                {
  
                    //原偏移量有效，还未接触边框 
                }
                else
                {
                    //根据原偏移量用户专心应该偏移的距离。
                    if (0 == dot)
                    {
                        //垂直。
                        //即接触上了边框。
                        newTargetOffset = Vector3.Cross(Vector3.up, toPos) * radius;
                    }
                    else
                    {
                        //已经不能原结束偏移了。
                        
                        if (Vector3.up == forwardOffset)
                        {
                            //从来没有碰撞。
                            normal = Vector3.Cross(Vector3.up, toPos);

                            //直接判断单位向量的值。
                            if (Vector3.Dot(offDir, normal) < 0)
                            {
                                normal = -normal;
                            }

                            // With no earlier record, the result is a fixed mix of five units
                            // towards the target and five units sideways. The side is kept as
                            // normal * radius for the following calls.
                            newTargetOffset = toPos * 5 + normal * 5;
                            forwardOffset = normal * radius;

                        }
                        else
                        {
                            //上一次碰撞有记录，记录由 normal和前一次的碰撞长度组成。
                            Vector3 lastUnitV3 = forwardOffset.normalized;
                            float lastMagnitude = forwardOffset.magnitude;

                            float toMyLastDot = Vector3.Dot(lastUnitV3, offDir);

                            // If the new offset still agrees with the remembered side, the record
                            // is reused: the result is one radius towards the target plus the
                            // recorded side offset.
                            if (0 <= toMyLastDot)
                            {
                                //接近反向时按反向处理
                                if(Vector3.Dot(toPos, lastUnitV3) <= -0.99)
                                {
                                    // When the recorded side points almost straight away from the
                                    // target (dot ≤ -0.99), it is replaced by the target direction
                                    // at the same length.
                                    forwardOffset = toPos * lastMagnitude;
                                }
                                newTargetOffset = toPos * radius + forwardOffset;
                            }
                            else
                            {
                                //已经越界了
                                //还有的距离小于身体半径。
                                if (radius - lastMagnitude > 5)
                                {
                                    //清空碰撞记录
                                    ClearForwardRecord();
                                    //呼叫自己
                                    CalPosAfterOffser(ref newTargetOffset, ourPos, lastTargetPos, radius);
                                    //因该使用新数据。
                                    return;
                                }

                                // Reached when the record points against the new offset and radius
                                // - lastMagnitude is at most 5. A larger gap clears the record and
                                // recurses once; since the record is then Vector3.up, the
                                // recursion ends in the no-record branch.
                                normal = Vector3.Cross(Vector3.up, offDir.normalized);

                                //直接判断单位向量的值。
                                if (Vector3.Dot(forwardOffset, normal) < 0)
                                {
                                    normal = -normal;
                                }


                                // normal is a unit vector here, so the result is the recorded
                                // offset nudged by one unit sideways, on the record's side.
                                newTargetOffset = normal + forwardOffset;
                            }
                        }
                    }

                    // Every non-positive dot returns here. Only the positive-dot case reaches the
                    // final straight-line assignment.
                    return;
                }
                //即目标与下次目标未有阻碍
                //失去碰撞记录。
                //注意不能在这里清空。
                newTargetOffset = lastTargetPos - ourPos;
                

            }
        }
        
        /// <summary>
        ///俯视为2D区域内的碰撞效果，target导致我方冲撞方式。
        /// </summary>
        public enum EKnockType
        {
            /// <summary>
            /// These values are bit flags: they are combined into Knock.knockType and tested with
            /// Knock.Attention. eNone (0) turns avoidance off in NewCorrectTargetPos.
            /// </summary>
            eNone = 0,

            //不考虑建筑
            eAll = 1,

            eOnlyOurs = 2,

            eOnlyEnemy = 4,

            eAllBuilding = 8,
        }

        private enum MoveType
        {
            eNone = 0,

            eTurnAround = 1,

            eTurnNear = 2,
        }

        //碰撞规避
        public Knock knock = new Knock();

        #region init
        /// <summary>
        /// Init负责： 
        /// 1、根据传进来的队伍初始化相关属性
        /// 2、初始化仇恨值
        /// </summary>
        public virtual void Init(Team aOurTeam)
        {
            // Order matters: OurLegion must be set before InitProperty, because assignProperty
            // reads OurLegion for player A fallback data and for player B. InitHate runs last.
            currentState = EBrainState.eInit;

            ourTeam = aOurTeam;
            
            OurLegion = aOurTeam.OurLegion;
            
            // The team's level, grade, quality, star, card id, role type, legion id and team id
            // are bundled into the CalPropertyParam that InitProperty works from.
            InitProperty(new CalPropertyParam(aOurTeam.GetCardLevel(), aOurTeam.Grade, 
                aOurTeam.Quality, aOurTeam.Star, aOurTeam.GetCardId(), aOurTeam.GetTeamRoleType(),
                aOurTeam.LegionId, aOurTeam.GetTeamId()));
            InitHate();
        }

        /// <summary>
        /// Each call builds new manager instances and replaces any earlier ones. actorSkillMgr.Init
        /// needs roleCommonObj.thisActor to be set already. The initTower hook runs last.
        /// </summary>
        public void Run()
        {
            actionChainMgr = new ActionChainMgr(this);
            actionChainMgr.Init();

            actorSkillMgr = new ActorSkillMgr();

            actorSkillMgr.Init(roleCommonObj.thisActor);

            initTower ();
        }
		/// <summary>
		/// 论述这个 AI模块的类型。
		/// 
		/// 比如时兵，英雄
		/// </summary>
		public virtual EFlagType IsFlag()
		{
			// CalcDamage runs only when a subclass returns eTeam here. ReportToFlag is skipped
			// when this returns eLegion.
			return EFlagType.eSoldier;
		}
		public virtual void initTower()
		{
		}
        /// <summary>
        /// 重置行动链
        /// </summary>
        public void ReSet()
        {
     
            // The null check lets ReSet, and so Destroy and Stop, run safely before Run has
            // created the manager.
            if (actionChainMgr != null)
            {
                actionChainMgr.Reset();
            }
 
        }

        /// <summary>
        /// The action chain is reset before the base component is destroyed.
        /// </summary>
        public override void Destroy()
        {
            ReSet();

            base.Destroy();
        }
        #endregion
        /// <summary>
        /// Like the other list setters in this class, this keeps the caller's list reference rather
        /// than a copy.
        /// </summary>
        public void SetTargetTeamList(List<Team> teamList)
        {
            targetTeamList = teamList;
        }

        public List<Team> GetTargetTeamList()
        {
            return targetTeamList;
        }

        public void SetOurTeamList(List<Team> teamList)
        {
            ourTeamList = teamList;
        }

        public List<Team> GetOurTeamList()
        {
            return ourTeamList;
        }

        public void SetOurTeam(Team team)
        {
            ourTeam = team;
        }

        public Team GetOurTeam()
        {
            return ourTeam;
        }
        public Team GetTargetTeam()
        {
            return targetTeam;
        }


        /// <summary>
        /// ExecCmd skips StopAll when the actor is no longer alive, because needActorIsAlive
        /// defaults to true. ReSet still runs either way.
        /// </summary>
        public void Stop()
        {
            //先执行根节点的StoP， 通过根节点的挂起job 来停止 其他job。
            ExecCmd("StopAll");

            //结束之后清空整个brain的结果，重置。
            ReSet();
        }



        /// <summary>
        /// Besides storing the team, this clears the actor's recorded attack position, so positions
        /// taken against the old target are not reused.
        /// </summary>
        protected void SetTargetTeam(Team aTargetTeam)
        {
            targetTeam = aTargetTeam;

            //建立新目标后清空目标不方式。
            roleCommonObj.thisActor.ClearOnAttackPosition();
        }

        public virtual bool IsNeedFreshTarget()
        {
            return false;
        }

        public virtual object GetCenterData(ECenterDataType dataType, string cmd)
        {
            return null;
        }
        /// <summary>
        /// Runs only for brains whose IsFlag returns eTeam. It derives base damage from our
        /// property and the target team flag's property, then adjusts it by the attack result.
        /// Example: base 120 gives 120 for a normal hit, 240 for a crit and 0 for a miss. eNone
        /// logs a warning and keeps 120. The result goes into curRealDamage and into the mono
        /// handler's tempStr.
        /// </summary>
        protected void CalcDamage(Team aTargetTeam, EAttackResult atkRst)
        {
            if (IsFlag()!= EFlagType.eTeam)
            {
                return ;
            }

            // aTargetTeam.GetCenterFlag() is dereferenced directly, so the team must have a center
            // flag.
            float baseDamage = PropertyUtil.GetBaseDamage(roleCommonParam.property, aTargetTeam.GetCenterFlag().GetProperty());

            float responseDamage = baseDamage;  //根据攻击结果（miss ，normal ，crit）计算伤害。

            switch (atkRst)
            {
                case EAttackResult.eNormal:
                    responseDamage = baseDamage;
                    break;
                case EAttackResult.eCrit:
                    responseDamage = baseDamage * 2;
                    break;
                case EAttackResult.eMiss:
                    responseDamage = 0;
                    break;
                // An unknown or eNone result keeps responseDamage at the base value set above.
                case EAttackResult.eNone:
                    ZensaRix.Util.Logger.LogWarning("CalcDamage faild! EAttackResult.eNone?");
                    break;
                default:
                    break;
            }
            

            roleCommonParam.property.curRealDamage = responseDamage;

            roleCommonObj.roleMonoHandler.tempStr = responseDamage.ToString();
        }

        /// <summary>
        /// Returns early with a log or assert when targetPro is null, or when the current target
        /// team is null, dead or has no GameObject. Only once all these checks pass does CalcDamage
        /// run against the stored targetTeam.
        /// </summary>
        public void FreshTargetProperty(Property targetPro, EAttackResult atkRst)
        {

            if (targetPro == null)
            {
                ZensaRix.Util.Logger.LogWarning(" targetProperty is Null! ");
                return;
            }

            if (GetTargetTeam() == null)
            {
                ZensaRix.Util.Logger.Assert(false, " TargetTeam is Null ");
                return;
            }

            if (GetTargetTeam().IsAlive() == false)
            {
                ZensaRix.Util.Logger.Assert(false, " targetTeam is already dead! ");
                return;
            }

            if (null == GetTargetTeam().GetGameObject())
            {
                ZensaRix.Util.Logger.Assert(false, " targetTeam GameObject is Null ");
                return;
            }

            CalcDamage(targetTeam, atkRst);
        }

        public virtual void SetTargetToTop()
        {

        }

        #region 军团接口

        /// <summary>
        /// 设置目标军团
        /// </summary>
        /// <param name="newTargetLegion"></param>
        public virtual void SetTargetLegion(Legion newTargetLegion)
        {
            // The new target is also copied into OurLegion.TargetLegion, which Knock.CheckKnock
            // reads so that it does not steer away from the legion being attacked.
            targetLegion = newTargetLegion;
            
            if (OurLegion != null)
            {
                OurLegion.TargetLegion = targetLegion;
            }

            // The target flag is updated only for a live target. A null or dead legion leaves
            // roleCommonObj.targetFlag unchanged.
            if (targetLegion != null && targetLegion.IsAlive())
            {
                roleCommonObj.targetFlag = targetLegion.GetCenterFlag();
            }
            
        }

        /// <summary>
        /// Events are sent only when our team is the legion's hero team (team id equal to HeroId):
        /// first the attack-start event, then the attacked event with the target's icon object and
        /// position. aTargetLegion must not be null.
        /// </summary>
        public virtual void OnBrainStartAttack(Legion aTargetLegion)
        {
            if (ourTeam != null && ourTeam.OurLegion!= null && ourTeam.GetTeamId() == ourTeam.OurLegion.HeroId)
            {
                //启动普攻的时候才可以触发
                Event_LegionAttackStart eLAS = new Event_LegionAttackStart();
                        eLAS.ourLe = OurLegion;
                        eLAS.enemyLe = aTargetLegion;

                IEventFactory.GetInstance().SendEvent(eLAS);

                Event_LegionAttacked eLA = new Event_LegionAttacked();
                        eLA.iconGo = aTargetLegion.GetCenterFlag().GetGameObject();
                        eLA.pos = aTargetLegion.GetPosition();

                IEventFactory.GetInstance().SendEvent(eLA);
            }
        }

        /// <summary>
        /// Returns -1 when the target or this actor is missing. Otherwise it returns whatever the
        /// actor's StartAttack returns.
        /// </summary>
        public virtual float Attack(ITargetActor targetActor, EAttackResult ar)
        {
            if ( targetActor == null)
            {
                ZensaRix.Util.Logger.LogWarning(" TargetActor is Null! ");
                return -1;
            }

            if (roleCommonObj.thisActor == null)
            {
                ZensaRix.Util.Logger.LogWarning(" ThisActor is Null! ");
                return -1;
            }

            return roleCommonObj.thisActor.StartAttack(targetActor, ar);

        }
        #endregion

        #region roleCommonParam constructor 

        /// <summary>
        /// Roles whose actor flag is eSoldier copy the team flag's Property. Every other role
        /// computes stats from table data in assignProperty.
        /// </summary>
        protected virtual void InitProperty(CalPropertyParam cParam)
        {
            if (roleCommonObj.thisActor.IsFlag() == EFlagType.eSoldier)
            {
                InitPropertyByFlag();
            }
            else
            {
                assignProperty(cParam);
            }

            // Tower bonuses apply only to non-soldier roles on player A in eDott stages, and only
            // after assignProperty has set the defaults that they scale.
            if( roleCommonObj.thisActor.IsFlag() != EFlagType.eSoldier && roleCommonParam.playerSide == EPlayerSide.ePlayerA && BattleData.GetInstance().stageType == ELevelType.eDott  )
            {
                ApplyDottSupply();
            }
        }

        /// <summary>
        /// Each positive percentage p from the current tower info multiplies a default stat by 1 +
        /// p/100 and copies the result into the live stat. Example: ph_atk 20 with ph_atk_default
        /// 500 gives 600 for both. Stats with a percentage of zero or less are left unchanged.
        /// </summary>
        void ApplyDottSupply ()
		{
			TowerBattleStatus dottAcr = LocalUserData.GetInstance ().GameActInstance.GetCurTowerInfo ();
			Property pro = roleCommonParam.property;
            if (dottAcr.gTower.ph_atk > 0)
            {
                roleCommonParam.property.ph_atk_default *= (1+dottAcr.gTower.ph_atk/100f);
                roleCommonParam.property.mPhAtk = roleCommonParam.property.ph_atk_default;
            }

            if (dottAcr.gTower.ph_def > 0)
            {
                roleCommonParam.property.ph_def_default *= (1 + dottAcr.gTower.ph_def/100f);
                roleCommonParam.property.mPhDef = roleCommonParam.property.ph_def_default;
            }

            if (dottAcr.gTower.mg_atk > 0)
            {
                roleCommonParam.property.mg_atk_default *= (1 + dottAcr.gTower.mg_atk/100f);
                roleCommonParam.property.mMgAtk = roleCommonParam.property.mg_atk_default;
            }
            if (dottAcr.gTower.mg_def > 0)
            {
                roleCommonParam.property.mg_def_default *= (1 + dottAcr.gTower.mg_def/100f);
                roleCommonParam.property.mMgDef = roleCommonParam.property.mg_def_default;
            }
        }

        /// <summary>
        /// Fills roleCommonParam.property from the role table. Fields shared by every row are set
        /// first. Non-hero rows stop early. Heroes then get a two-row stat array chosen by player
        /// side: row 0 holds the origin values, row 1 the live values, read at columns 0 to 4 and 0
        /// to 8. The array returned by Formula_cs or BattleData must therefore be at least 2×9.
        /// </summary>
        protected virtual void assignProperty(CalPropertyParam cParam)
        {


            int[,] resultArray = new int[2, 5];

            // With no roleCommonParam, nothing at all is assigned.
            if (roleCommonParam == null)
            {
                return;
            }

            if (roleCommonParam.property == null)
            {
                roleCommonParam.property = new Property();
            }



            //获取角色基础表数据
            role_info.role_info_data rData = Formula_cs.GetRoleInfo(cParam.roleType);

            // True only when the table's role_type is 1.
            roleCommonParam.property.isHero = (2 == rData.role_type + 1);
            roleCommonParam.property.damage_radius = rData.damage_radius * 1.0f;
            // defense_base copies whatever defense the property already holds: the value of a
            // reused Property, or the default of a new one.
            roleCommonParam.property.defense_base = roleCommonParam.property.defense;

            // 攻速存储是: 单次攻击所需时间
            if (roleCommonParam.property.isHero == true)
            {
                // Both branches apply the same factor, so hero and non-hero rows get identical
                // attack speed here.
                roleCommonParam.property.attackSpeed = rData.attack_speed * 0.666f;
            }
            else
            {
                roleCommonParam.property.attackSpeed = rData.attack_speed * 0.666f;
            }

            roleCommonParam.property.attackSpeed_default = roleCommonParam.property.attackSpeed;
            roleCommonParam.property.min_attack_scope = rData.min_attack_scope * 1;  //by user

            roleCommonParam.property.max_attack_scope_grid = rData.max_attack_scope * 1;    //by user 
            // Range is converted from grid cells to distance, plus half a tile. Example:
            // max_attack_scope 3 with tile size 2 gives 3×2 + 1 = 7, which also becomes
            // search_scope.
            roleCommonParam.property.max_attack_scope = (rData.max_attack_scope * 1) * GridPathMapMono.GetInstance().GridMapTilesize +
                GridPathMapMono.GetInstance().GridMapTilesize * 0.5f;
            roleCommonParam.property.search_scope = roleCommonParam.property.max_attack_scope;
            // Table move speed is doubled, and the default is kept for later restoring.
            roleCommonParam.property.moveSpeed = rData.move_speed * 2;  //by user 
            roleCommonParam.property.defaultMoveSpeed = roleCommonParam.property.moveSpeed;
            roleCommonParam.property.space = rData.space * 0.065f;

            roleCommonParam.property.hit_rate = rData.hit_rate;
            roleCommonParam.property.dodge = rData.dodge;
            roleCommonParam.property.crit = rData.crit;

            roleCommonParam.property.energyGrowSpeed = 0;


            // Non-hero rows return here. They keep the table's hit_rate, dodge and crit, and this
            // method sets no HP or attack stats for them.
            if (roleCommonParam.property.isHero == false)
            {
                return;  //士兵这样赋值
            }


            // Stays null except for player B in real (non-NPC) PvP, where EnemySkillAddPro fills
            // it.
            card_list.card_list_data enemySkillAddProData = null;      //排除my

            // For player A, a server-side result is tried first. When it is null, the stats are
            // combined locally, with the same array used for both rows, and the enemy-card
            // RoleData is attached. Otherwise the user's RoleData is attached.
            if ( roleCommonParam.playerSide == EPlayerSide.ePlayerA)
            {
                //获取卡牌符文技能增加属性值
                resultArray = Formula_cs.GetRolePropertyResultByServer(cParam.card_id, cParam.legionId, cParam.roleType);

                //   @ resultArray == null表示是路人的数据，走这条 
                if (resultArray == null || roleCommonParam.property.isHero == false)
                {
                    int[] results = Formula_cs.CombinePropertyResult(cParam.card_id, cParam.roleType, cParam.level, cParam.quality, cParam.grade, cParam.star, true, OurLegion.GetMemberRoleId(), OurLegion.MemberTeamMemberCount);

                    // Both rows come from the same results array, so the origin and live values
                    // start out equal.
                    resultArray = Formula_cs.CombainIntegerArray(results, results);
                    RoleData rd = Formula_cs.GetEnemyCardListDataByParam_OnBattle(cParam.card_id, cParam.roleType, cParam.level, cParam.quality, cParam.grade);
                    
                    roleCommonParam.property.rd = rd;
                }
                else
                {
                    //@ 用户数据
                    roleCommonParam.property.rd = Formula_cs.GetRoleData_User(cParam.card_id); ;
                }


            }
            else if(roleCommonParam.playerSide == EPlayerSide.ePlayerB)
            {
                // Player B always combines locally. BattleData then adjusts that result per legion
                // and hero flag to produce the two-row array.
                int[] results = Formula_cs.CombinePropertyResult(cParam.card_id, cParam.roleType, cParam.level, cParam.quality, cParam.grade,cParam.star, true , OurLegion.GetMemberRoleId(), OurLegion.MemberTeamMemberCount);
                RoleData rd = Formula_cs.GetEnemyCardListDataByParam_OnBattle(cParam.card_id, cParam.roleType, cParam.level, cParam.quality, cParam.grade);
                roleCommonParam.property.rd = rd;

                // A null combine result is replaced by five zeros, so BattleData still gets an
                // array to work on.
                if (results == null)
                {
                    ZensaRix.Util.Logger.LogWarning(" enemy baseResultArray is Null! enemy property is all zero! ");
                    results = new int[5];
                }
                resultArray = BattleData.GetInstance().GetEnemyPropertyPro(cParam.legionId ,
                    roleCommonParam.property.isHero , results);

                // The extra rune bonus applies only in PvP arena or PvP level stages against a
                // real opponent.
                if((BattleData.GetInstance().stageType == ELevelType.ePvpArena && BattleData.GetInstance().pvpIsNPC == false)
                    || (BattleData.GetInstance().stageType == ELevelType.ePvpLevel  && BattleData.GetInstance().pvpIsNPC == false) )
                {
                    //额外的增加符文pkpro
                    EnemySkillAddPro(cParam,ref enemySkillAddProData);
                    
                }
                // A failed enemy calculation asserts and returns, leaving only the shared fields
                // set above.
                if (resultArray == null)
                {
                    ZensaRix.Util.Logger.Assert(false, "enemy property calculate failed!cParam.ToString:" + cParam.ToString());
                    return;
                }
            }
            else 
            {
                // Any side other than A or B logs a warning and keeps only the shared fields.
                ZensaRix.Util.Logger.LogWarning(" Wrong playerSide :" + roleCommonParam.playerSide.ToString());
                return;
            }


            //角色的几个基本属性值
            roleCommonParam.property.roleId = cParam.roleType;
            // Row 0 holds the origin values, before the attack-type zeroing further down.
            roleCommonParam.property.originHp = resultArray[0, 0];
            roleCommonParam.property.originPhy_atk = resultArray[0, 1];
            roleCommonParam.property.originPhy_def = resultArray[0, 2];
            roleCommonParam.property.originMg_atk = resultArray[0, 3];
            roleCommonParam.property.originMg_def = resultArray[0, 4];
            roleCommonParam.property.level = cParam.level;
            
            
            // For each attack and defence stat, any PvP bonus is added before the default is
            // copied, so the defaults include the bonus.
            roleCommonParam.property.maxHp = resultArray[1, 0] * 1.0f;
            roleCommonParam.property.mPhAtk = resultArray[1, 1] * 1.0f;
            if(null != enemySkillAddProData)
            {
                roleCommonParam.property.mPhAtk += enemySkillAddProData.ph_atk;
            }
            roleCommonParam.property.ph_atk_default = roleCommonParam.property.mPhAtk;

            roleCommonParam.property.mPhDef = resultArray[1, 2] * 1.0f;
            if (null != enemySkillAddProData)
            {
                roleCommonParam.property.mPhDef += enemySkillAddProData.ph_def;
            }
            roleCommonParam.property.ph_def_default = roleCommonParam.property.mPhDef;

            roleCommonParam.property.mMgAtk = resultArray[1, 3] * 1.0f;
            if (null != enemySkillAddProData)
            {
                roleCommonParam.property.mMgAtk += enemySkillAddProData.mg_atk;
            }
            roleCommonParam.property.mg_atk_default = roleCommonParam.property.mMgAtk;
            
            roleCommonParam.property.mMgDef = resultArray[1, 4] * 1.0f;;            
            if (null != enemySkillAddProData)
            {
                roleCommonParam.property.mMgDef += enemySkillAddProData.mg_def;
            }
            roleCommonParam.property.mg_def_default = roleCommonParam.property.mMgDef;
            
            // Row 1 columns 5 to 8 give hit, dodge, crit and anti-crit, each mirrored into its
            // default. After these, heroes take HP from BattleData.GetPropertyHp (which is given
            // maxHp), while other rows use maxHp.
            roleCommonParam.property.hit_rate = resultArray[1, 5];
            roleCommonParam.property.hit_rate_default = roleCommonParam.property.hit_rate;
            
            roleCommonParam.property.dodge = resultArray[1, 6];
            roleCommonParam.property.dodge_default = roleCommonParam.property.dodge;
            
            roleCommonParam.property.crit = resultArray[1, 7];
            roleCommonParam.property.crit_default = roleCommonParam.property.crit;
            
            roleCommonParam.property.anti_crit = resultArray[1, 8];
            roleCommonParam.property.anti_crit_default = roleCommonParam.property.anti_crit;


            //读取queryString中是否有用户hp参数
            float hpFromRemote = BattleData.GetInstance().GetPropertyHp(roleCommonParam.playerSide, cParam.legionId, cParam.card_id,roleCommonParam.property.maxHp);
            //赋值HP
            roleCommonParam.property.mHealth = (true == roleCommonParam.property.isHero) ? hpFromRemote : roleCommonParam.property.maxHp;

            //根据类型将攻击力分到不同的伤害上
            if (rData.common_atk_type == 1)
            {
                // common_atk_type 1 zeroes every magic attack field, and any other value zeroes
                // the physical ones. Only one attack stat is left to feed the base-damage sums
                // below.
                roleCommonParam.property.originMg_atk = 0;
                roleCommonParam.property.mMgAtk = 0;
                roleCommonParam.property.mg_atk_default = 0;
            }
            else
            {
                roleCommonParam.property.originPhy_atk = 0;
                roleCommonParam.property.mPhAtk = 0;
                roleCommonParam.property.ph_atk_default = 0;
            }
  

            //class: ActorAttack{EAttackBaseType,float} 
            //here use int to determine float (dps). NOT! use float to determine int.
            float commonATKBase = rData.common_atk_ph_ratio * 0.01f * roleCommonParam.property.mPhAtk + rData.common_atk_mg_ratio * 0.01f * roleCommonParam.property.mMgAtk;

            // The ratios are percentages. Example: common_atk_ph_ratio 150, magic ratio 0 and
            // mPhAtk 200 give 1.5 × 200 = 300. The attack stat zeroed above adds nothing.
            roleCommonParam.property.CommonDamage_Base = new ActorAttack((EAttackBaseType)rData.common_atk_type, commonATKBase);

            float skillAKTBase = rData.skill_atk_ph_ratio * 0.01f * roleCommonParam.property.mPhAtk + rData.skill_atk_mg_ratio * 0.01f * roleCommonParam.property.mMgAtk;

            roleCommonParam.property.SkillDamage_Base = new ActorAttack((EAttackBaseType)rData.skill_atk_type, skillAKTBase);

            //@ 加载具体物理系统上保存的dmg_ratio 数值
            roleCommonParam.property.common_atk_phy_ratio = rData.common_atk_ph_ratio;
            roleCommonParam.property.common_atk_mg_ratio = rData.common_atk_mg_ratio;

            roleCommonParam.property.skill_atk_phy_ratio = rData.skill_atk_ph_ratio;
            roleCommonParam.property.skill_atk_mg_ratio = rData.skill_atk_mg_ratio;

            // Combat power is computed from the finished property. Heroes also report it to
            // BattleData, which keeps track of the strongest role per side.
            roleCommonParam.property.force_ui = Formula_cs.GetCombatPower(roleCommonParam.property, true);

            if( roleCommonParam.property.isHero)
                BattleData.GetInstance().SetMaxCombatRoleId(roleCommonParam.playerSide, roleCommonParam.property.force_ui, cParam.roleType);
        }


        /// <summary>
        /// Looks up the opponent's PvP data by card id; the dictionary indexer throws when the id
        /// is missing. It then walks skill slots 3 to 5 with their levels. For each skill it adds
        /// base stat × enhance / 10000 + flat add, truncated to an int. Example: ph_atk 1000,
        /// ph_atk_enhance 500, ph_atk_add 20 adds 70.
        /// </summary>
        void EnemySkillAddPro(CalPropertyParam cParam,ref card_list.card_list_data pro)
        {
            PvpRoleData data = LocalUserData.GetInstance().pvpRoleDatasDic[cParam.card_id];

            pvp_card_list.pvp_card_list_data d = data.cardListData;

            int[] resId = new int[3];
            resId[0] = data.roleHeroInfo.skill_id3;
            resId[1] = data.roleHeroInfo.skill_id4;
            resId[2] = data.roleHeroInfo.skill_id5;

            int[] resLv = new int[3];
            resLv[0] = d.skill_lv3;
            resLv[1] = d.skill_lv4;
            resLv[2] = d.skill_lv5;

            // ratio is the divisor for enhance values, and count multiplies each bonus once.
            float ratio = 10000;
            int count = 1;

            // A new object is always assigned, so assignProperty's null checks pass whenever this
            // method has run, even if no skill qualifies.
            pro = new card_list.card_list_data();

            skill_info.skill_info_data skillInfo = null;
            skill_info.skill_info_data resultSkillInfo = null;

            for (int i = 0, length = resId.Length; i < length; i++)
            {
                skillInfo = Formula_cs.GetSkillInfoByID(resId[i]);
                // Slots whose skill cannot be found, or whose id is 0, are skipped.
                if (skillInfo == null || skillInfo.id == 0)
                {
                    continue;
                }
                // Skills whose unlock level is above the card's level are skipped.
                if (d.level < skillInfo.unlock_level)
                {
                    continue;
                }
                Formula_cs.GetSkillInfoResult(skillInfo, resLv[i], ref resultSkillInfo);

                if (skillInfo.status_effect == 23)
                {
                    // Only skills whose status_effect equals the value tested above add to the
                    // bonus. Each stat gets its own enhance and add values from the level-adjusted
                    // skill info.
                    pro.ph_atk += (int)((d.ph_atk * (resultSkillInfo.ph_atk_enhance / ratio) + resultSkillInfo.ph_atk_add) * count);
                    pro.ph_def += (int)((d.ph_def * (resultSkillInfo.ph_def_enhance / ratio) + resultSkillInfo.ph_def_add) * count);
                    pro.mg_atk += (int)((d.mg_atk * (resultSkillInfo.mg_atk_enhance / ratio) + resultSkillInfo.mg_atk_add) * count);
                    pro.mg_def += (int)((d.mg_def * (resultSkillInfo.mg_def_enhance / ratio) + resultSkillInfo.mg_def_add) * count);
                    pro.hp += (int)((d.hp * (resultSkillInfo.hp_enhance / ratio) + resultSkillInfo.hp_add) * count);
                }
            }
        }

        /// <summary>
        /// Needs ourTeam set and its center flag present. The new Property is built from the flag's
        /// Property through the copy constructor.
        /// </summary>
        void InitPropertyByFlag()
        {
            Property team_pro = ourTeam.GetCenterFlag().GetProperty();
            roleCommonParam.property = new Property(team_pro);
        }

        /// <summary>
        /// Building stats: the base role row supplies radius, speed, range and damage ratios, while
        /// the level-specific row supplies HP and the attack and defence values. Move speed is
        /// zero. Unlike assignProperty, range has no half-tile added.
        /// </summary>
        protected void InitBiuldingProperty(CalPropertyParam cParam)
        {
            if (roleCommonParam == null)
            {
                return;
            }

            //获取角色基础表数据
            role_info.role_info_data baseCardData = Formula_cs.GetRoleInfo(cParam.roleType);

            //获取角色在大本营月军队参数
            role_info.role_info_data resultCardData = Formula_cs.GetBuildingPropertyResult(cParam.roleType, cParam.level);

            if (roleCommonParam.property == null)
            {
                roleCommonParam.property = new Property();
            }

            roleCommonParam.property.isHero = false;

            //@ 外部整体乘以系数
            float tempValue = 1f;

            roleCommonParam.property.mHealth = (int)(resultCardData.hp * 1.0f * tempValue);
            roleCommonParam.property.maxHp = resultCardData.hp * 1.0f;

            // In eDott stages, starting HP is a percentage of max taken from the tower info and
            // capped at max. Example: maxHp 2000 at 50 gives 1000; at 150 it gives 3000, clamped
            // to 2000.
            if (BattleData.GetInstance().stageType == ELevelType.eDott)
            {
                roleCommonParam.property.mHealth = roleCommonParam.property.maxHp *
                    LocalUserData.GetInstance().GameActInstance.GetCurTowerInfo().gTower.hp*0.01f;
                if (roleCommonParam.property.mHealth > roleCommonParam.property.maxHp)
                {
                    roleCommonParam.property.mHealth = roleCommonParam.property.maxHp;
                }
            }

            roleCommonParam.property.damage_radius = baseCardData.damage_radius * 1.0f;
            
            roleCommonParam.property.attackSpeed = baseCardData.attack_speed * 0.666f;
            
            roleCommonParam.property.min_attack_scope = baseCardData.min_attack_scope * 1;            
            roleCommonParam.property.moveSpeed = 0;
            roleCommonParam.property.defaultMoveSpeed = roleCommonParam.property.moveSpeed;
            
            roleCommonParam.property.HpRecover = 0;
            roleCommonParam.property.Health_up = baseCardData.health_up;
            
            // Energy growth is derived from the already-scaled attack speed divided by 100.
            roleCommonParam.property.energyGrowSpeed = roleCommonParam.property.attackSpeed / 100.0f;
            roleCommonParam.property.defense = 0;
            
            roleCommonParam.property.max_attack_scope_grid = baseCardData.max_attack_scope * 1;//by user  
            roleCommonParam.property.max_attack_scope = (baseCardData.max_attack_scope  * 1) * GridPathMapMono.GetInstance().GridMapTilesize;
            
            roleCommonParam.property.search_scope = roleCommonParam.property.max_attack_scope;

            roleCommonParam.property.mPhAtk = resultCardData.ph_atk;
            roleCommonParam.property.mPhDef = resultCardData.ph_def;
            roleCommonParam.property.mMgAtk = resultCardData.mg_atk;
            roleCommonParam.property.mMgDef = resultCardData.mg_def;


            roleCommonParam.property.common_atk_phy_ratio = baseCardData.common_atk_ph_ratio;
            roleCommonParam.property.common_atk_mg_ratio = baseCardData.common_atk_mg_ratio;


            float commonATKBase = roleCommonParam.property.common_atk_phy_ratio * 0.01f *roleCommonParam.property.mPhAtk  + roleCommonParam.property.common_atk_mg_ratio * 0.01f * roleCommonParam.property.mMgAtk;
            
            
            roleCommonParam.property.CommonDamage_Base = new ActorAttack((EAttackBaseType)baseCardData.common_atk_type, commonATKBase);

        }
        #endregion


        /// <summary>
        /// True only when the common object and its actor exist and the actor is alive.
        /// </summary>
        public virtual bool CanExecCmd()
        {
            return roleCommonObj != null && roleCommonObj.thisActor != null && roleCommonObj.thisActor.IsAlive();
        }

        /// <summary>
        /// 执行命令
        /// needActorIsAlive  默认为调用时necessary
        /// </summary>
        public virtual void ExecCmd(string cmd, BrainCmdParameter param = null, bool needActorIsAlive = true)
        {
            // Passing needActorIsAlive as false skips this gate, so the command runs even for a
            // dead or missing actor.
            if (needActorIsAlive && CanExecCmd() == false) return;
            ExecCmd_Real(cmd, param);

        }
        /// <summary>
        /// 兵 丢弃 的仇恨对象
        /// </summary>
        /// <param name="desPos">目标对象的位置</param>
        public virtual bool AbandonHate(Vector3 desPos)
        {

            return false;
        }

        /// <summary>
        /// Maps a command name to an action list. Only commands that build a list start a chain,
        /// with its loop flag. "Hate" goes to SortHate, "Victory" does nothing, and unknown names
        /// log a warning.
        /// </summary>
        public virtual void ExecCmd_Real(string cmd, BrainCmdParameter param)
        {
            List<ActionBase> actionList = null;
            bool needLoop = false;
            switch (cmd)
            {
                case "Idle":
                    BuildActionChainIdle(out actionList, out needLoop);
                    break;
                case "Move":
                    // "Move" needs a non-null param. The target position is stored on
                    // roleCommonParam before the move chain is built.
                    roleCommonParam.targetPos = param.targetPos;
                    BuildActionChainMove(out actionList, out needLoop);
                    break;
                case "Dead":
                    BuildActionChainDie(out actionList, out needLoop);
                    break;
                case "Hate":
                    //特殊动作 对应仇恨值的增删查改
                    SortHate(param);

                    break;
                case "Victory":
                    break;

                case "StopAll":
                    BuildActionChainStop(out actionList, out needLoop);
                    break;

                default:
                    ZensaRix.Util.Logger.LogWarning("Brain.ExecCmd: " + cmd + " is not found!");
                    break;
            }

            // When no list was built, the current chain is left untouched.
            if (actionList != null)
                actionChainMgr.StartActionChain(actionList, needLoop);
        }

        /// <summary>
        /// Dereferences actionChainMgr without a check, so it must not be called before Run.
        /// </summary>
        public virtual void Update()
        {
            //每帧检查actionchain是否可用。回调完成函数，开始行动链下一个活动。
            actionChainMgr.Update();
        }

        protected virtual void SortHate(BrainCmdParameter param)
        {


        }


        /// <summary>
        /// 判断队列当中是否有目标可用。
        /// 如果有返回真，
        /// 如果没有返回假。
        /// </summary>
        /// <returns></returns>
        protected virtual bool HasEnableHate()
        {
            //暂时在用到的子系统单独实现。
            return false;
        }



        /// <summary>
        /// The base brain allows attacking every role type.
        /// </summary>
        protected virtual bool EnableToAttack(ERoleType type)
        {
            return true;
        }

        protected virtual void ChangeTargetTeam(BrainCmdParameter param)
        {
        }

        /// <summary>
        /// ultimateMode
        /// </summary>
        /// <param name="actionList"></param>
        /// <param name="needLoop"></param>
        protected virtual void FightTogether(out List<ActionBase> actionList, out bool needLoop, BrainCmdParameter param)
        {
            // Default: no chain and no looping.
            actionList = null;
            needLoop = false;
        }
        public BrainCmdParamList GetHateList()
        {
            return hateList;
        }
        public List<ITargetActor> GetEngageList()
        {
            return engageList;
        }
        /// <summary>
        /// Prunes from the front: null or dead entries are removed until a live one is found, and
        /// only entries ahead of that first live one are removed. Example: [dead, dead, alive,
        /// dead] becomes [alive, dead] and the method returns true. The debug count written to
        /// tempStr is taken before pruning.
        /// </summary>
        protected virtual bool HasEnableEngageList()
        {
            roleCommonObj.roleMonoHandler.tempStr = "engageListCount>>" + engageList.Count.ToString();
            if (engageList != null)
            {
                for (int i = 0; i < engageList.Count; )
                {
                    if (engageList[i] != null && engageList[i].IsAlive())
                        return true;
                    else
                        engageList.RemoveAt(i);
                }
            }
            return false;
        }

        /// <summary>
        /// Each call appends, so the same actor added twice appears twice. The state moves to
        /// eDefense.
        /// </summary>
        public void AddEngageList(ITargetActor actor)
        {
            if (currentState != EBrainState.eDefense)
            {
                currentState = EBrainState.eDefense;
            }

            engageList.Add(actor);
        }

        /// <summary>
        /// Wraps the single-target overload and returns an empty list when no soldier is found. The
        /// state ends as eOffense either way.
        /// </summary>
        public virtual void RequireTarget(out List<ITargetActor> aTargetActor, out ITargetFlag aTargetFlag)
        {
            aTargetActor = new List<ITargetActor>();
            aTargetFlag = null;

            // If the current skill is unavailable, another one is requested before the target is
            // chosen.
            if (!actorSkillMgr.IsCurrentSkillAvailable())
            {
                actorSkillMgr.RequireAvailableSkill();
            }

            ITargetActor actor = null;
            RequireTarget(out actor, out aTargetFlag);

            if(actor != null)
            {
                aTargetActor.Add(actor);
            }
		
            currentState = EBrainState.eOffense;
        }

        /// <summary>
        /// 获取目标，并对应设置目标旗帜和角色
        /// 
        /// </summary>
        /// <param name="targetActor"></param>
        /// <param name="targetFlag"></param>
        public virtual void RequireTarget(out ITargetActor targetActor, out ITargetFlag targetFlag)
        {
            // Picks a soldier from the target team. The first live member with a free engage slot
            // is taken at once; for heroes, slot counts are ignored and the first live member is
            // taken. If no member has room, the nearest live member seen is used. Example: A
            // (distance² 4, full), then B (distance² 9, free): A is recorded as nearest, then B is
            // taken. The chosen soldier records this actor in its engage list.
            targetActor = null;
            targetFlag = null;

            ITargetActor mayWeAreFull = null;

			// RequireTargetTeam is called only when there is no live target team. A live team is
			// kept.
			if (targetTeam == null || targetTeam.IsAlive () == false) 
			{
				RequireTargetTeam (out targetFlag);
			}
            
            
            

            if (targetTeam != null&& targetTeam.IsAlive())
            {
                // Starting value for the squared distance. A member farther than about 1000 units
                // is never recorded as nearest.
                float minD = 999999;
                ITargetActor targetOfMinD = null;   //最小距离的侍卫
                
                // The foreach casts each member to Soldier, so a member of any other type throws.
                foreach (Soldier t in targetTeam.GetMemberList())
                {
                    if (t.IsAlive())
                    {
                        int nMemCount = t.GetEngageList().Count;

                        float tSQl = (t.GetPosition() - roleCommonObj.thisActor.GetPosition()).sqrMagnitude;
                        if (tSQl < minD)
                        {
                            targetActor = t;    //至少有这个目标。
                            minD = tSQl;
                            
                        }

                        // The nearest-distance update runs before this test, so a member with room
                        // still counts towards the nearest record before the loop breaks.
                        if (roleCommonParam.property.isHero || nMemCount < t.GetMaxEngage())
                        {
                            targetOfMinD = t;

                            break;
                        }
                    }

                }

                
                // A member with room beats the nearest one.
                if (null != targetOfMinD)
                {
                    targetActor = targetOfMinD;
                }


                // Registering this actor in the target's engage list counts against that target's
                // GetMaxEngage on later calls.
                if (null != targetActor)
                {
                    targetActor.AddEngageList(roleCommonObj.thisActor);
                    targetFlag = targetActor.GetCenterFlag();
                    
                    currentState = EBrainState.eOffense;
                }
                else
                {
                    if (mayWeAreFull != null)
                    {
                        targetActor = mayWeAreFull;//满的就
                        targetActor.AddEngageList(roleCommonObj.thisActor);
                        targetFlag = targetActor.GetCenterFlag();

                        currentState = EBrainState.eOffense;
                    }
                }
            }
        }
        /// <summary>
        /// 目标军团 用于主手大脑
        /// </summary>
        /// <param name="targetFlag"></param>
        public virtual void RequireTargetLegion(out ITargetFlag targetFlag)
        {
            // This and the following Require* methods only output null targets in the base brain.
            targetFlag = null;
        }
        /// <summary>
        /// 无分别的国的队伍
        /// </summary>
        /// <param name="targetFlag"></param>
        public virtual void RequireTargetTeamWithoutAddEngage(out ITargetFlag targetFlag)
        {
            targetFlag = null;
        }

        public virtual void RequireDefenseTargetTeam(out ITargetFlag targetFlag)
        {
            targetFlag = null;
        }


        public virtual void RequireDefenseTargetLegion(out ITargetFlag targetFlag)
        {
            targetFlag = null;
        }

        public virtual void RequireDefenseTarget(out ITargetActor targetActor, out ITargetFlag targetFlag)
        {
            targetActor = null;
            targetFlag = null;
        }

        /// <summary>
        /// Reserves a yaw slot in recVector3Dic and returns a rotation about the Y axis. The
        /// requested y is reused when its key exists and is free. Otherwise probing alternates
        /// y+perDeg, y-perDeg, y+2·perDeg and so on, until a free stored key or an unstored angle
        /// is found. Example: perDeg 10, y 40, with 40 and 50 in use: 40 → 50 → 30, and 30 is added
        /// and returned.
        /// </summary>
        private Quaternion GetMemPos(float y, Vector3 memPos, Vector3 dFlagPos, Vector3 targetFlagPos, float radius)
        {
            // The tolerance for matching keys is one perDeg step.
            recVector3Dic.mDisError = perDeg;
            float dirY = 0;
            // 存储当前Y轴角度是否被使用 true表示没有被使用
            bool res = recVector3Dic.ContainsFloatKey(ref y) ? recVector3Dic[y] : true;
            // flase 不可用
            if (res)
            {
                // flag is the current probing distance. It grows by perDeg after each minus-side
                // probe.
                float flag = perDeg;
                float tempY = y;
                int time = 0;
                // ContainsFloatKey may snap tempY to a stored key within tolerance, so the indexer
                // below always uses an existing key.
                while (recVector3Dic.ContainsFloatKey(ref tempY))
                {
                    if (!recVector3Dic[tempY])
                    {
                        recVector3Dic[tempY] = true;
                        dirY = tempY;
                        break;
                    }
                    else
                    {
                        // Even steps probe above y and odd steps below, so candidates spread out
                        // symmetrically.
                        if (time % 2 == 0)
                        {
                            tempY = y + flag;
                        }
                        else
                        {
                            tempY = y - flag;
                            flag += perDeg;
                        }
                        time++;
                    }
                }
                // Probing stopped on an angle with no nearby key, so that angle is stored as used.
                if (!recVector3Dic.ContainsFloatKey(ref tempY))
                {
                    dirY = tempY;
                    recVector3Dic.Add(tempY, true);
                }
            }
            else
            {
                // Here y was already snapped to the matching stored key, which is marked as taken.
                dirY = y;
                recVector3Dic[y] = true;
            }

            Quaternion qut = Quaternion.identity;
            // dirY is used as a Euler yaw in degrees, the unit Quaternion.eulerAngles expects.
            qut.eulerAngles = new Vector3(0, dirY, 0);

            return qut;
        }

        /// <summary>
        /// Returns false at the first live member that is not on position; members after it do not
        /// get initParam. An empty team, or one with every member dead, counts as on position.
        /// </summary>
        public virtual bool IsTeamOnPosition()
        {
            bool res = true;
            foreach (ITargetActor soldier in ourTeam.GetMemberList())
            {
                if (soldier.IsAlive())
                {
                    soldier.initParam();
                    // initParam runs before every position check.
                    if (!soldier.IsOnPosition())
                    {
                        res = false;
                        break;
                    }
                }
            }
            return res;
        }

        public virtual void MoveAwayOthers()
        {
        }

        /// <summary>
        /// Does nothing when the current skill is unavailable. No replacement skill is requested
        /// here.
        /// </summary>
        public void UseSkill(List<ITargetActor> aTargetActors)
        {
            if (actorSkillMgr.IsCurrentSkillAvailable())
            {
                actorSkillMgr.UseSkill(aTargetActors);
            }
        }

        public void ChangeCurrentSkill(int skillId)
        {
            actorSkillMgr.ChangeSkill(skillId);
        }

        public bool RequireAvailableSkill()
        {
            return actorSkillMgr.RequireAvailableSkill();
        }
        #region build action chain by command line.

        /// <summary>
        /// Each default chain builder returns a single action of its type with argument 0 and no
        /// looping.
        /// </summary>
        protected virtual void BuildActionChainDie(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eDead, 0));
            needLoop = false;
        }

        protected virtual void BuildActionChainStop(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eStop, 0));
            needLoop = false;
        }
        protected virtual void BuildActionChainIdle(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eIdle, 0));
            needLoop = false;
        }
        protected virtual void BuildActionChainMove(out List<ActionBase> actionList, out bool needLoop)
        {
            actionList = new List<ActionBase>();
            actionList.Add(actionChainMgr.BuildAction(ERoleAction.eMove, 0));
            needLoop = false;
        }
        #endregion
        
        /// <summary>
        /// 兵是否可以接受 军队大脑的调配 
        /// </summary>
        /// <param name="_target"></param>
        /// <returns></returns>
        public virtual bool EnablePlayTogether(ITargetFlag _target)
        {
            // By default, soldiers refuse to be directed by the legion brain.
            return false;
        }

        public virtual void PlayWithMe(ITargetFlag _target)
        {

        }

        public virtual void ReSetTarget(TeamBase _targetTeam, float priority)
        {

        }

        /// <summary>
        /// Empties hateList in place; the list instance is kept.
        /// </summary>
        public virtual void ClearHateList()
        {
            if (hateList != null)
            {
                hateList.ClearAllData();
            }
        }
        public virtual void Fresh(string cmd = "")
        {

        }

        /// <summary>
        /// setToTop = true 进入此军团大脑将重定向目标军团
        /// </summary>
        /// <param name="newTargetLegion"></param>
        /// <param name="setToTop"></param>
        public virtual void NewTarget(Legion newTargetLegion, bool setToTop)
        {

        }
        public virtual void NewCorrectTargetPos(Vector3 targetPos)
        {

        }
        /// <summary>
        /// 检测当前位置是否有碰撞
        /// </summary>
        public virtual void CorrectTargetPos(ref Vector3 targetPos)
        {
            // Sums push vectors from overlapping legions (our list first, then the target list)
            // and moves the center flag's transform directly by that sum. The scan of our list may
            // already have moved targetPos before the target list is scanned.
            if (OurLegion != null && OurLegion.IsAlive())
            {
                Vector3 aOurPos = OurLegion.GetPosition();
                Vector3 ourV = Vector3.zero;
                Vector3 targetV = Vector3.zero;

                float aOurRadius = OurLegion.GetCenterFlag().GetRadius();

                //先进行检测
                CorrectTargetPos(out ourV, ref targetPos, aOurRadius, aOurPos ,OurLegionList);
                // The target-list scan sees any targetPos change made by the scan of our list just
                // above.
                CorrectTargetPos(out targetV, ref targetPos, aOurRadius, aOurPos ,TargetLegionlist);

                // Pushes from different lists simply add up, so two overlaps in opposite
                // directions can cancel.
                Vector3 finallyOffeset = ourV + targetV;
                if (Vector3.zero != finallyOffeset)
                {
                    // Only the flag's GameObject transform is moved here; targetPos is changed
                    // only through the calls above.
                    OurLegion.GetCenterFlag().GetGameObject().transform.position = aOurPos + finallyOffeset;
                }
            }
        }

        /// <summary>
        /// For each live legion other than OurLegion that overlaps us (the same squared test with a
        /// 0.1 margin), either moves targetPos out of that legion's circle and stops, or adds a
        /// sideways push to firstPos. Example: ours r=2 at the origin, other r=3 at (4,0,0):
        /// forwardOffset is (-1,0,0), the overlap depth of 1.
        /// </summary>
        public virtual void CorrectTargetPos(out Vector3 firstPos, ref Vector3 targetPos, float aOurRadius,Vector3 ourPos, List<Legion> legionList)
        {

            firstPos = Vector3.zero;
            
            if (legionList != null)
            {
                foreach (Legion legion in legionList)
                {

                    // The own legion is excluded by reference to OurLegion, not to the list owner.
                    if (legion != null && legion.IsAlive() && legion != OurLegion)
                    {
                        float tR = legion.GetCenterFlag().GetRadius();
                        float radius = aOurRadius + tR;


                        Vector3 tP = legion.GetPosition();
                        float dis = (tP - ourPos).sqrMagnitude;
                        float tempD = radius * radius + 0.1f;   //避免超内外边缘
                        if (dis < tempD)
                        {
                            //规避2D平面交点遮挡

                            float targetCenterDis = (tP - targetPos).sqrMagnitude;

                            float centerRadius = tR * tR;
                            // Compares the target's squared distance from the other centre with
                            // the other radius squared, so only targets strictly inside that
                            // circle are moved.
                            if (targetCenterDis < centerRadius)
                            {
                                // The target moves to our side of the obstacle, at the contact
                                // distance. The return leaves firstPos with only the pushes
                                // gathered before this legion.
                                targetPos = (ourPos - tP).normalized * radius + tP;
                                return;
                            }


                            // Contact point minus our position: the vector that would take our
                            // centre to the point where the circles just touch.
                            Vector3 forwardOffset = (ourPos - tP).normalized * radius - ourPos + tP;

                            // Rotating by MathUtil.RightAngleQua gives the sideways direction. Its
                            // sign is then chosen so that it leans towards the target.
                            Vector3 ourNormal = MathUtil.RightAngleQua * forwardOffset;
                            Vector3 toTarget = targetPos - tP;
                            float ourDotTarget = Vector3.Dot(ourNormal, toTarget);

                            // A negative dot means the rotated vector points away from the target,
                            // so it is flipped.
                            if (ourDotTarget < 0)
                            {
                                ourNormal = -ourNormal;
                            }

                            // The push combines separating back to contact with sliding sideways
                            // towards the target.
                            Vector3 newTargetOffset = ourNormal + forwardOffset;

                            firstPos += newTargetOffset ;
                        }
                    }
                }
            }
        }

        #region 仇恨接口
        protected virtual void BreakCurActionChain()
        {

        }
        /// <summary>
        /// 初始化仇恨值列表
        /// </summary>
        protected virtual void InitHate()
        {
            if (hateLevel != null)
            {

            }

        }
        #endregion
        #region 通知旗帜
        /// <summary>
        /// Forwards the command to our legion's center flag unless this brain reports itself as
        /// eLegion. When the param's target team is alive, its legion is written into the caller's
        /// param first.
        /// </summary>
        protected virtual void ReportToFlag(string cmd, BrainCmdParameter param)
        {

            if (OurLegion != null && OurLegion.GetCenterFlag() != null && IsFlag() != EFlagType.eLegion)
            {
                // Changes the caller's param object in place.
                if (param != null && param.TargetParamTeam != null && param.TargetParamTeam.IsAlive())
                {
                    param.TargetLegion = param.TargetParamTeam.OurLegion;
                }
                OurLegion.GetCenterFlag().ExeCmd(cmd, param);
            }
        }
        #endregion

        #region 检查当前动作类型

        /// <summary>
        /// Returns the action type of the current chain and needs Run to have been called first.
        /// </summary>
        public ERoleAction GetActionType()
        {
            return actionChainMgr.GetActionType();
        }
        #endregion
        #region 状态转移状态机
        /// <summary>
        /// Returns whether moving from currentState to nextState is allowed. eInit allows nothing.
        /// eIdle, eOffense and eDefense allow any state except eInit and eDestroy. eDead and
        /// eVictory allow only eDestroy. eAttack, eDestroy and any other value allow nothing.
        /// </summary>
        private bool CheckNextState(EBrainState nextState)
        {
            bool transfrom = false;
            switch (currentState)
            {
                case EBrainState.eInit:
                    break;
                case EBrainState.eIdle:
                case EBrainState.eOffense:
                case EBrainState.eDefense:
                    // Moving between eIdle, eOffense and eDefense, or into eDead or eVictory, is
                    // allowed from these states.
                    if (nextState != EBrainState.eInit && nextState != EBrainState.eDestroy)
                        transfrom = true;
                    break;
                case EBrainState.eDead:
                case EBrainState.eVictory:
                    // Once dead or victorious, the only allowed move is to eDestroy.
                    if (nextState == EBrainState.eDestroy)
                        transfrom = true;
                    break;
                case EBrainState.eDestroy:
                default:
                    break;

            }
            return transfrom;
        }
        #endregion

        ~BrainBase()
        {
        }
    }
}
