/*
 * A stage where player A arranges formations on the ground. Touch input from the base stage is
 * turned into ground hits by casting a ray from the main camera onto the "Walkable" layer. Those
 * hits are passed to a shared battle team object, which selects, scales and moves teams. Static
 * fields hold both sides' formation positions and attack or defend states; SetPlayerRole fills
 * them through OffenseOrDefense and then loads role data for the current formation id. Several
 * methods use battleTeam without checking it, so it must be set first, while DestroyForm,
 * ClearLegionById and GetTeamGo fetch it from IBattleTeamFactory when it is null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Formation.Mgr;

namespace Welvavex.Logic.Stage
{
    /// <summary>
    /// Abstract, so Start only ever receives an instance of a derived parameter type.
    /// </summary>
    public abstract class StageParam
    {
        public ZensaRix.Util.Void_Void stageStartCb; //舞台成功Load后的回调	
    }

    /// <summary>
    /// mainCamera, EnableComponent and the input dispatch that calls InputCallBack all come from
    /// StageBase.
    /// </summary>
    public class NeedForRole : StageBase
    {
        public delegate void OnClickGround(Vector3 hitPos);
        /// <summary>
        /// Invoked by OnOnePointClick with the world hit point, and only when the raycast hits
        /// walkable ground.
        /// </summary>
        public OnClickGround onClickGround;

        /// <summary>
        /// Starts at -1, is set from LocalUserData in InitOffenseInfo or InitDefenseInfo, and
        /// returns to -1 on Shutdown.
        /// </summary>
        private int curFormId = -1;
        
        protected GameObject sceneRoot = null;

        //记录玩家A与玩家B的大方阵位置
        public static Vector3 playerAGroupPos = Vector3.zero;
        public static Vector3 playerBGroupPos = Vector3.zero;

        /// <summary>
        /// OffenseOrDefense always sets these as a pair, so one side is eOffense and the other
        /// eDefense; Shutdown puts both back to eNone.
        /// </summary>
        public static EGroupState playerAState = EGroupState.eNone;
        public static EGroupState playerBState = EGroupState.eNone;

        /// <summary>
        /// Ground point of the latest press that hit walkable ground; a press that misses leaves
        /// the old value.
        /// </summary>
        private Vector3 pressGroundPos = Vector3.zero;
        /// <summary>
        /// One target is reused for every move: drags write screenTargetPos and presses write
        /// worldTargetPos, so the field not written keeps its earlier value.
        /// </summary>
        protected RoleMoveTarget dragMoveTarget = new RoleMoveTarget();
        protected IBattleTeam battleTeam = null;

        /// <summary>
        /// Set true only by SetSoldierTypeAndTeamId and cleared only by Shutdown; AddSoldierOnClick
        /// does nothing while it is false.
        /// </summary>
        private bool isSoldierSelected = false;

        /// <summary>
        /// Incremented once for each soldier team that BeginPrepareSoldier is called for.
        /// </summary>
        private int curTeamCount = 0;

        /// <summary>
        /// Turned on by the first long press that selects a team and turned off by OnHeroBtnClick
        /// or Shutdown; drags move a team only while it is on.
        /// </summary>
        protected bool is_selectTeamMode = false;
        /// <summary>
        /// When false, IA_ONEPOINT_DRAG input is dropped before it reaches OnPointDrag.
        /// </summary>
        protected bool is_dragTeamEnable = false;
        protected bool enableCameraControl = false;
        protected bool enablePanCamera = false;

        public int mCurFormId
        {
            get
            {
                return curFormId;
            }
            set
            {
                curFormId = value;
            }
        }

        public NeedForRole(int id) : base(id)
        {

        }

        /// <summary>
        /// The static positions and states are cleared here as well, so every instance sees them
        /// zeroed after any one stage shuts down. Local state is reset before base.Shutdown runs.
        /// </summary>
        public override void Shutdown()
        {
            this.sceneRoot = null;
            playerAGroupPos = Vector3.zero;
            playerBGroupPos = Vector3.zero;
            playerAState = playerBState = EGroupState.eNone;
            this.battleTeam = null;
            this.isSoldierSelected = false;
            this.curFormId = -1;
            this.pressGroundPos = Vector3.zero;
            this.curTeamCount = 0;
            this.is_selectTeamMode = is_dragTeamEnable = enableCameraControl = enablePanCamera = false;

            base.Shutdown();
        }

        public override void Start(StageParam param)
        {
            base.Start(param);
        }

        protected virtual Camera CreateCamera()
        {
            // No camera is created at this level.
            return null;
        }

        public override void Destroy(ZensaRix.Util.Void_Void cb)
        {
            base.Destroy(cb);
        }

        public virtual bool EnableCameraControl()
        {
            // Returns the cached flag, not the current state of the camera components.
            return enableCameraControl;
        }

        public virtual bool EnablePanCamera()
        {
            return enablePanCamera;
        }

        /// <summary>
        /// The scale and rotate camera components are switched together with the flag.
        /// </summary>
        public virtual void EnableCameraControl(bool flag)
        {
            enableCameraControl = flag;
            this.EnableComponent("ScaleCamera", flag);
            this.EnableComponent("RotCamera", flag);
        }

        /// <summary>
        /// Only the auto-move pan component follows this flag.
        /// </summary>
        public virtual void EnablePanCamera(bool flag)
        {
            enablePanCamera = flag;
            this.EnableComponent("PanCameraOnBattle_AutoMove", enablePanCamera);
        }


        protected virtual void LoadRole()
        {

        }

        /// <summary>
        /// msg must be a decimal legion id, because int.Parse throws on other text; a null or empty
        /// msg does nothing. After BattleData is told about the click, select team mode is left, so
        /// a later drag no longer moves a team.
        /// </summary>
        public virtual void OnHeroBtnClick(string msg, GameObject btnGo, Vector3 btnPos)
        {
            if (!string.IsNullOrEmpty(msg))
            {
                int legionId = int.Parse(msg);
                BattleData.GetInstance().OnPrepareClickBtn(legionId);
                SetIsSelectTeamMode(false);
            }
        }

        public virtual void OnBattleAIBtnClick(int msg, EFightState fightState)
        {
            // Always applies to player A's legions.
            IBattleTeamFactory.GetInstance().ChangeLegionFightState(msg, fightState, EPlayerSide.ePlayerA);
        }

        public void DestroyForm()
        {
            // battleTeam is fetched from the factory if it has not been set yet.
            if (battleTeam == null)
                battleTeam = IBattleTeamFactory.GetInstance();
            battleTeam.Destroy();
        }

        public void ClearAllTeam(Welvavex.Logic.CoDef.EPlayerSide side)
        {
            // Unlike DestroyForm, this does nothing at all when battleTeam is null, including
            // leaving BattleData and the arrow effects untouched.
            if (battleTeam != null)
            {
                battleTeam.ClearAllRoleTeam(side);
                BattleData.GetInstance().ClearAllTeam(side, false);
                MoveArrowEffectMgr.GetInstance().ReleaseAllArrowEffect();
            }
        }


        //sava当前形象
        public virtual void SaveCurForm(EPlayerSide side, bool syncToServer = true)
        {
            // Returns without saving when there is no battle team; only side A is saved and other
            // sides are ignored.
            if(null == battleTeam) return;

            if (side == Welvavex.Logic.CoDef.EPlayerSide.ePlayerA)
            {
                // The static callback is registered before the save starts, so the save result
                // comes back to OnSaveFormOk on this stage.
                if (syncToServer)
                    Welvavex.Logic.Formation.Mgr.GroupData.onSaveFormOk = OnSaveFormOk;
                battleTeam.SaveASideFormationInfo2DB_Simple(syncToServer); //存一篇
            }
        }

        //sava当前形象
        public virtual void SaveCurFormLocInfo_Native(EPlayerSide side)
        {
            if (side == Welvavex.Logic.CoDef.EPlayerSide.ePlayerA)
            {
                // Goes straight to the factory, so it works even when battleTeam is unset.
                IBattleTeamFactory.GetInstance().SaveASideFormationLocInfo(); //存一篇
            }
        }

        protected virtual void OnSaveFormOk(bool isOk)
        {
            // The static callback is cleared only on success; after a failed save it stays
            // registered.
            if (isOk)
            {
                //提示哪条方阵保存成功了
                Welvavex.Logic.UI.Frame.MessageBox.Show("Save Ok!", Welvavex.Logic.UI.Frame.EMsgBoxType.eTips);
                Welvavex.Logic.Formation.Mgr.GroupData.onSaveFormOk = null;
            }
        }

        public virtual void LoadPlayerABuilding(EPlayerSide _side, int formId)
        {
        } 

        public void ClearLegionById(EPlayerSide side, int legionId)
        {
            // battleTeam is fetched from the factory if needed, then the id is logged before the
            // legion is cleared.
            if (battleTeam == null)
                battleTeam = IBattleTeamFactory.GetInstance();

            ZensaRix.Util.Logger.LogMsg("ClearLegionById : " + legionId.ToString());
            battleTeam.ClearLegionById(side, legionId);
        }

        
        //--当方阵调整结束后，请求服务器AddNewLegion
        //--主要是更改方阵原来的位置信息
        public void AddNewLegion(EPlayerSide side, TeamData[] tds, Vector3 posInForm, Vector3 birthPos)
        {
            // Requires battleTeam to be non-null.
            battleTeam.AddPlayerRoleTeams(side, tds, posInForm, birthPos);
        }

        //--设置进攻方还是阻击方 
        protected virtual void OffenseOrDefense(EGroupState aGroupState)
        {
            // Any state other than eOffense, including eNone, is handled as defense.
            if (aGroupState == Welvavex.Logic.BattleTeam.EGroupState.eOffense)
            {
                //playerAGroupPos的坐标
                InitOffenseInfo();
            }
            else
            {
                //playerBGroupPos的坐标
                InitDefenseInfo();
            }
            // The battle center is the midpoint of the two formations; for example A at (0,0,0)
            // and B at (0,0,20) give (0,0,10).
            Welvavex.Logic.BattleTeam.BattleTeamUtil.BattleCenter = (playerAGroupPos + playerBGroupPos) * 0.5f;
        }

        protected virtual void InitOffenseInfo()
        {
            // Requires sceneRoot to be non-null and to have children named "OffensePos" and
            // "DefensePos".
            this.mCurFormId = (int)LocalUserData.GetInstance().curFormationtype;
            playerAGroupPos = sceneRoot.transform.FindChild("OffensePos").position;
            playerBGroupPos = sceneRoot.transform.FindChild("DefensePos").position;

            playerAState = EGroupState.eOffense;
            playerBState = EGroupState.eDefense;
        }

        protected virtual void InitDefenseInfo()
        {
            // Mirrors InitOffenseInfo with the two anchor points and the two states swapped.
            this.mCurFormId = (int)LocalUserData.GetInstance().curFormationtype;
            playerAGroupPos = sceneRoot.transform.FindChild("DefensePos").position;
            playerBGroupPos = sceneRoot.transform.FindChild("OffensePos").position;

            playerAState = EGroupState.eDefense;
            playerBState = EGroupState.eOffense;
        }

        //--布置玩家方阵上面的角色
        public virtual void SetPlayerRole(EGroupState aGroupState)
        {
            // This must run first, because it sets mCurFormId before the formation lookup below.
            OffenseOrDefense(aGroupState);

            System.Collections.SortedList allForms = BattleData.GetInstance().GetBattleFormDic(this.mCurFormId);
            if (null == allForms)
            {
                ZensaRix.Util.Logger.LogWarning("error! GetBattleFormDic return null! mCurFormId=" + this.mCurFormId);
                return;
            }

            Dictionary<int, RoleData> curRoleDic = BattleData.GetInstance().playerRoleDic;
            RoleData role = null;
            FormListData aData = null;
            for (int i = 0, icnt = allForms.Count; i < icnt; i++)
            {
                // The key is read back through its string form, so any key whose ToString gives an
                // integer slot number works.
                int pos = int.Parse(allForms.GetKey(i).ToString());
                aData = allForms[pos] as FormListData;

                // A slot with no role yet, and whose team_type is not 3, gets the role whose card
                // id matches the slot's card_id. It is stored in the shared playerRoleDic, so
                // later calls reuse it instead of looking it up again.
                if (!curRoleDic.ContainsKey(pos)  && aData.formListData.team_type != 3)
                {
                    //--目前出兵卡没角色
                    role = LocalUserData.GetInstance().roleDatasDic[aData.formListData.card_id];

                    curRoleDic.Add(pos, role);
                }

                // role is read back from the dictionary for this slot, so a slot without an
                // entry passes on null.
                curRoleDic.TryGetValue(pos, out role);
                // AddPlayerLegion is called for every slot, including team_type 3 slots with no
                // role entry, which receive null.
                BattleData.GetInstance().AddPlayerLegion(pos,  role);
            }
        }

        protected virtual void SetEnemyRole()
        {
            BattleData.GetInstance().InitEnemyRoleDic();
        }

        //寻路移动.isFollowMove:是否不寻路/跟随玩家相关方阵移动
        private void MoveToPos(EPlayerSide side, RoleMoveTarget moveTarget)
        {
            // Requires battleTeam; both the drag path and the press path pass the shared
            // dragMoveTarget here.
            battleTeam.MoveToPos(side, moveTarget, false);
        }

        //按住超时
        private void OnPressTimeOver()
        {
            // OnOnePointPress calls this as soon as a press hits the ground; pressGroundPos must
            // already hold that point.
            OnPointPressOverPressTime(pressGroundPos);
        }

        protected override void InputCallBack(InputAction inAct)
        {
            // Each case casts inAct to the concrete action type that matches its id and reads only
            // its pos.
            switch (inAct.id)
            {
                //单击地面-选择英雄
                case InputActionID.IA_ONEPOINT_CLICK:
                    {
                        IA_OnePointClick iop = inAct as IA_OnePointClick;
                        OnOnePointClick(iop.pos);
                        break;
                    }

                //按住地面
                case InputActionID.IA_ONEPOINT_PRESS:
                    {
                        //--落点切换,取消左下角十字标志
                        DestroySelectedEffect();
                        IA_OnePointPress iop = inAct as IA_OnePointPress;
                        OnOnePointPress(iop.pos);
                        break;
                    }

                //松开手指
                case InputActionID.IA_ONEPOINT_UP:
                    {
                        IA_OnePointUp iop = inAct as IA_OnePointUp;
                        PlayerInputEnd(iop.pos);
                        break;
                    }

                //在地面拖动
                case InputActionID.IA_ONEPOINT_DRAG:
                    {
                        // A drag is ignored entirely unless dragging has been enabled through
                        // EnableDragTeam(true).
                        if (EnableDragTeam())
                        {
                            IA_OnePointDrag iop = inAct as IA_OnePointDrag;
                            OnPointDrag(iop.pos);
                        }
                        break;
                    }
                //在地面高速拖动之后离开屏幕
                case InputActionID.IA_ONEPOINT_DRAG_EXIT:
                    {
                        IA_OnePointDragExit iop = inAct as IA_OnePointDragExit;
                        OnOnePointDragExit(iop.pos);
                        break;
                    }
                default:
                    break;
            }
        }

        //单击屏幕地面
        protected virtual void OnOnePointClick(Vector2 pos)
        {
            Vector3 group_pos = Vector3.zero;
            float distance = 0.0f;

            // A click that misses walkable ground is ignored.
            if (ScreenPos2GroundPos(pos, out group_pos, out distance))
            {
                if (null != onClickGround)
                    onClickGround(group_pos);
            }    
        }

        //按住
        protected virtual void OnOnePointPress(Vector2 pos)
        {
            Vector3 group_pos = Vector3.zero;
            float distance = 0.0f;

            // A press that misses leaves pressGroundPos unchanged and does not start selection or
            // moving.
            if (ScreenPos2GroundPos(pos, out group_pos, out distance))
            {
                pressGroundPos = group_pos;
                OnPressTimeOver();
            }
        }

        protected virtual void PlayerInputEnd(Vector2 pos)
        {
            DestroySelectedEffect();
        }

        protected virtual void OnOnePointDragExit(Vector2 pos)
        {
            DestroySelectedEffect();    //--取消左下方十字标志
        }

        //移动方阵
        protected virtual void OnPointDrag(Vector2 pos)
        {
            // The ground hit only decides whether to move; the target sent is the raw screen
            // position.
            if (is_selectTeamMode)
            {
                Vector3 groundPos = Vector3.zero;

                float distance = 0.0f;
                if (ScreenPos2GroundPos(pos, out groundPos, out distance))
                {
                    //--直接移动方阵
                    dragMoveTarget.screenTargetPos = pos;
                    MoveToPos(EPlayerSide.ePlayerA, dragMoveTarget);
                }
            }
        }

        //--在按住超时后，调整方阵的朝向
        protected void OnPointPressOverPressTime(Vector3 groundPos)
        {
            // The first press on a team enters select mode and turns off camera scale and rotate,
            // so later drags move the team instead of the camera. Once in the mode, a press on
            // open ground moves the team to that point, and a press on a team scales it.
            if (!is_selectTeamMode)
            {
                GameObject teamGo = null;
                // A hitDistance of -1 is passed through to the battle team unchanged.
                if (SelectTeam(groundPos, -1.0f, ref teamGo))
                {
                    is_selectTeamMode = true;
                    EnableCameraControl(false);

                    battleTeam.TeamScale(EPlayerSide.ePlayerA);
                }
            }
            else
            {
                //--判断按住那个方阵
			    if (!battleTeam.HitAnthorTeam(groundPos, EPlayerSide.ePlayerA))
			    {
				    //--按住另外的方格 移动方阵
				    dragMoveTarget.worldTargetPos = groundPos;
				    MoveToPos(EPlayerSide.ePlayerA, dragMoveTarget);
			    }
                //--点击其他方阵 点击自己方阵
			    else
			    {
				    battleTeam.TeamScale(EPlayerSide.ePlayerA);
			    }
            }
        }



        //点击做地图添加士兵
        protected virtual void AddSoldierOnClick(Vector3 groundPos)
        {
            // Both the selected flag and EnableAddSoldier must be true; otherwise the tap is
            // ignored and no marker is shown.
            if (isSoldierSelected && EnableAddSoldier())
            {
                if (battleTeam.CanIEmbattleSoldierHere(groundPos))
                {
                    DestroySelectedEffect();
                    // A green marker and a new soldier team appear only when SubTeamNums returns
                    // true; when it returns false, neither marker is shown.
                    if (battleTeam.SubTeamNums())
                    {
                        CanIEmbattleHere(true, groundPos);
                        // Only x follows the tap. For example, a group at (0,0,-10) and a tap at
                        // (3,0,5) give a group position of (3,0,-10).
                        playerAGroupPos.x = groundPos.x;

                        battleTeam.BeginPrepareSoldier(groundPos, playerAGroupPos, null);
                        curTeamCount++;
                    }
                }
                else
                {
                    CanIEmbattleHere(false, groundPos);
                }
            }
        }

        protected virtual bool EnableAddSoldier()
        {
            // Always allows adding soldiers at this level.
            return true;
        }

        //离开ui界面
        private void SetSoldierTypeAndTeamId(int legionId, TeamData[] _datas)
        {
            // Setting this flag is what enables AddSoldierOnClick; any selected effect is removed
            // afterwards.
            isSoldierSelected = true;
            battleTeam.SetSoldierTypeAndLevel(legionId, _datas);
            DestroySelectedEffect();
        }

        //------------------------------------------
        //判断方格选择模式
        public bool GetIsSelectTeamMode()
        {
            return is_selectTeamMode;
        }

        public void SetIsSelectTeamMode(bool b)
        {
            is_selectTeamMode = b;
        }

        public GameObject GetTeamGo(out float minDis, bool getNext = false)
        {
            minDis = 0f;
            // Always asks for player A with type 0; the minDis set just above is replaced by the
            // value from the call.
            return this.GetTeamGo(EPlayerSide.ePlayerA, 0, out minDis, getNext);
        }

        //--得到方阵GO
        public GameObject GetTeamGo(Welvavex.Logic.CoDef.EPlayerSide side, int type, out float minDis, bool getNext)
        {
            minDis = 0f;

            if (battleTeam == null)
                battleTeam = IBattleTeamFactory.GetInstance();

            // battleTeam is fetched from the factory above if needed, so this overload works
            // before any other setup.
            return battleTeam.GetTeamGo(side, type, out minDis, getNext);
        }

        //-------------------------------------------
        //--选择方阵...优先自己的方阵
        protected bool SelectTeam(Vector3 hitPos, float hitDistance, ref GameObject aGo)
        {
            // Requires battleTeam to be non-null.
            return battleTeam.SelectTeam(hitPos, hitDistance, ref aGo);
        }

        //--取消选中方阵效果
        public virtual void DestroySelectedEffect()
        {
            // Safe to call before a battle team exists; it then does nothing.
            if(null != battleTeam)
                battleTeam.DeleteSelectedEffect();
        }

        public bool EnableDragTeam()
        {
            return is_dragTeamEnable;
        }

        public virtual void EnableDragTeam(bool flag)
        {
            is_dragTeamEnable = flag;
        }

        public void CanIEmbattleHere(bool b, Vector3 v)
        {
			// v is a copy of the caller's vector, so this lift by 0.2 moves only the spawned
			// marker.
			v.y += 0.2f;	//--修正范围
			
			Object obj;
			GameObject effGo;
            
			Quaternion quat_	= Quaternion.identity;
			string path = string.Empty;
			if( b )
			{
				ZensaRix.Util.Logger.LogMsg("Green");
				path = "Effect/CanEmbattleHere.prefab";
			}
			else
			{
				ZensaRix.Util.Logger.LogMsg("Red");
				path = "Effect/CannotEmbattleHere.prefab";
				
				// This quaternion (sin 45°, 0, 0, cos 45°) is a 90 degree rotation about the X
				// axis.
				quat_ = new Quaternion(Mathf.Sin(45*Mathf.Deg2Rad ), 0, 0, Mathf.Cos(45*Mathf.Deg2Rad ));
			}
			// The prefab is loaded synchronously, then one new instance is placed at the lifted
			// point; this class keeps no reference to it.
			obj = ZensaRix.Res.IResFact.Inst().LoadAssetImmediately(path, true).Asset;
			effGo = Object.Instantiate(obj, v, quat_) as GameObject;
            effGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f); 
        }

        /// <summary>
        /// 屏幕点信息到世界坐标系
        /// </summary>
        /// <param name="screenPos">屏幕坐标</param>
        /// <param name="groundPos">命中的点</param>
        /// <param name="distance">命中的距离,未命中则为0</param>
        /// <returns></returns>
        protected virtual bool ScreenPos2GroundPos(Vector2 screenPos, out Vector3 groundPos, out float distance)
        {
            distance = 0;
            
            RaycastHit hit;
			// Only colliders on the "Walkable" layer can be hit.
			LayerMask lm2 = 1 << LayerMask.NameToLayer("Walkable");

            // Without a main camera the result is false, with the ground point and distance both
            // zero.
            if (null == mainCamera)
            {
                groundPos.x = 0;
                groundPos.y = 0;
                groundPos.z = 0;
                return false;
            }

			Ray r0 = mainCamera.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0));
            
			// The ray is cast at most 10000 units; on a miss the outputs are zeroed and false is
			// returned.
			if(!Physics.Raycast(r0, out hit, 10000, lm2))
			{
				groundPos.x = 0;
				groundPos.y = 0;
				groundPos.z = 0;
                return false;
			}
			
            groundPos.x = hit.point.x;
            groundPos.y = hit.point.y;
            groundPos.z = hit.point.z;
            // distance is non-zero only after a hit, matching the documented return values.
            distance = hit.distance;

            return true;
        }
    }

}
