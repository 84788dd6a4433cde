/*
 * Builds the animation component for a role or a building from its config row. The row's brain
 * type picks a concrete animation class. Common parameters from the component base are then
 * applied and the weapon is initialised. For enemies, a suffix is appended to the animation name
 * prefix. Only soldier-flagged entries get a type-specific class, while team, legion and any other
 * flag get a plain AnimBase.
 */
using System;
using Welvavex.Logic.UData;
using ZensaRix.Db;
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.BattleTeam;
using ZensaRix.Util;
using Welvavex.GameLib.General;

namespace Welvavex.Logic.Role.Anim
{
	/// <summary>
	/// 动画工厂.根据配置,返回不同角色的动画组件
	/// </summary>
	public class AnimFactory
	{
        //敌方动画后缀
        public const string enemyAnimSurfix = "em";
        // 获取士兵\英雄动画组件
        public static AnimBase GetRoleAnimComponent(Int32 typeId, RoleComponentBase compBase, EFlagType isFlag = EFlagType.eSoldier, bool enemy = false)
        {
            AnimBase roleAnim = null;
            role_info.role_info_data data = Formula_cs.GetRoleInfo(typeId);
            switch (isFlag)
            {
                case EFlagType.eSoldier:
                    // roleType is passed through, but GetRoleAnim chooses the class by brainType
                    // alone.
                    roleAnim = GetRoleAnim((EBrainType)data.brain_type, (ERoleType)data.role_type);
                    break;
                case EFlagType.eTeam:
                case EFlagType.eLegion:
                default:
                    roleAnim = new AnimBase();
                    break;
            }
            if (roleAnim != null)
            {
                roleAnim.SetCommonParameters(compBase);
                roleAnim.InitWeapon();

                //动画结尾
                roleAnim.animNamePrefix = data.base_name.ToLower();
                if (enemy)
                {
                    roleAnim.animNamePrefix += enemyAnimSurfix;
                }
            }
            return roleAnim;
        }

        // 获取建筑动画组件
        public static AnimBase GetBuildingComponent(Int32 typeId, RoleComponentBase compBase, EFlagType isFlag = EFlagType.eSoldier, bool enemy = false)
        {
            AnimBase roleAnim = null;
            role_info.role_info_data data = Formula_cs.GetRoleInfo(typeId);
            switch (isFlag)
            {
                case EFlagType.eSoldier:
                    // Buildings map brain types through the tower mapping, not the soldier mapping
                    // used by GetRoleAnimComponent.
                    roleAnim = GetBiuldingSolAnim((EBrainType)data.brain_type);
                    break;
                case EFlagType.eTeam:
                case EFlagType.eLegion:
                default:
                    roleAnim = new AnimBase();
                    break;
            }
            if (roleAnim != null)
            {
                roleAnim.SetCommonParameters(compBase);
                roleAnim.InitWeapon();
            }
            // Unlike the role path, this one does not set the prefix from the base name, so the
            // enemy suffix is appended to whatever prefix the component already holds.
            if (enemy)
            {
                roleAnim.animNamePrefix += enemyAnimSurfix;
            }
            return roleAnim;
        }

        //获取建筑中Sol动画组件
        public static AnimBase GetBiuldingSolAnim(EBrainType brainType)
        {
            AnimBase animBase = null;
            switch (brainType)
            {
                // Only the three hero brain types map to tower animations. Any other brain type
                // logs a warning and falls back to a plain AnimBase.
                case EBrainType.eHeroWarrior:
                    animBase = new AnimWarriorTower();
                    break;
				
                case EBrainType.eHeroArchor:
                    animBase = new AnimArchorTower();
                    break;

                case EBrainType.eHeroMaster:
                    animBase = new AnimMasterTower();
                    break;

                default:
                    Logger.LogWarning("Not found TowerAnim for BrainType:" + brainType.ToString());
                    animBase = new AnimBase();
                    break;
            }
            return animBase;
        }

        // 返回角色动画(根据士兵类型)
        public static AnimBase GetRoleAnim(EBrainType brainType, ERoleType roleType)
        {
            AnimBase animBase = null;
 
            // Non-hero brain types get 2D animation classes and hero types get 3D ones. Knight and
            // doctor reuse the 2D warrior class, and any unmatched type returns a plain AnimBase,
            // so the result is never null.
            switch (brainType)
            {
                case EBrainType.eWarrior:
                    animBase = new Anim2D_Warrior();
                    break;

                case EBrainType.eKnight:    //从战士类型中 分离出骑兵
                    animBase = new Anim2D_Warrior();
                    break;

                case EBrainType.eArcher:
                    animBase = new Anim2D_Archer();
                    break;

                case EBrainType.eSniper:
                    animBase = new Anim2D_Sniper();
                    break;

                case EBrainType.eMaster:
                    animBase = new Anim2D_Master();
                    break;

                case EBrainType.eDoctor:
                    animBase = new Anim2D_Warrior();    // 治疗暂做战士动作处理
                    break;

                case EBrainType.eShield:
                    animBase = new Anim2D_Shield();
                    break;

                case EBrainType.eHeroWarrior:
                    animBase = new Anim3D_Warrior();
                    break;

                case EBrainType.eHeroArchor:
                    animBase = new Anim3D_Archer();
                    break;

                case EBrainType.eHeroMaster:
                    animBase = new Anim3D_Master();
                    break;

                default:
                    animBase = new AnimBase();
                    break;
            }
            return animBase;
        }
	}
}
