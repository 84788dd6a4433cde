/*
 * Creates brain instances for units and towers. Each public method reads the role's configured
 * brain type through Formula_cs.GetRoleInfo and picks a concrete brain class by the requested flag
 * level: soldier, team or legion. It then hands the new brain the component it will drive through
 * SetCommonParameters. The private helpers each map brain types to classes and use a default class
 * for any type they do not list. So only a flag level outside the three cases yields null.
 */
using Welvavex.Logic.Role;
using Welvavex.Logic.Role.CoDef;
using static ZensaRix.Db.role_info;
using Welvavex.Logic.UData;
using Welvavex.Logic.BattleTeam;
using ZensaRix.Util;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainFactory
    {
        // 获得士兵Brain实例
        public static BrainBase GetRoleBrainComponent(int typeId, RoleComponentBase compBase, EFlagType isFlag = EFlagType.eSoldier)
        {
            BrainBase brain = null;
            // Only the brain_type field of the role record is used. For the legion level it is
            // read but not consulted, because every legion gets a BrainLegionBase.
            role_info_data data = Formula_cs.GetRoleInfo(typeId);
            switch (isFlag)
            {
                case EFlagType.eSoldier:
                    brain = GetBrain((EBrainType)data.brain_type);
                    break;
                case EFlagType.eTeam:
                    brain = GetFlagBrain((EBrainType)data.brain_type);
                    break;
                case EFlagType.eLegion:
                    brain = new BrainLegionBase();
                    break;
                default:
                    break;
            }
            // An EFlagType value outside the three cases leaves brain null, so nothing is
            // configured and null is returned to the caller.
            if (brain != null)
            {
                brain.SetCommonParameters(compBase);
            }
            return brain;
        }

        // 获取防御塔Brain实例
        public static BrainBase GetBuildingBrainComponent(int typeId, RoleComponentBase compBase, EFlagType isFlag = EFlagType.eSoldier)
        {
            BrainBase brain = null;
            // Towers read the same brain_type field but map it with tower-specific helpers. At
            // soldier level, for example, a master hero type yields BrainMasterTower and every
            // other type yields BrainTower.
            role_info_data data = Formula_cs.GetRoleInfo(typeId);
            switch (isFlag)
            {
                case EFlagType.eSoldier:
                    brain = GetTowerSoldierBrianType((EBrainType)data.brain_type);
                    break;
                case EFlagType.eTeam:
                    brain = GetTowerFlagBrianType((EBrainType)data.brain_type);
                    break;
                case EFlagType.eLegion:
                    brain = GetTowerLegionBrainByType((EBrainType)data.brain_type);
                    break;
                default:
                    break;
            }
            if (brain != null)
            {
                brain.SetCommonParameters(compBase);
            }
            return brain;
        }

        private static BrainBase GetTowerSoldierBrianType(EBrainType type)
        {
            BrainBase brain = null;
            switch (type)
            {
                case EBrainType.eHeroMaster:
                    brain = new BrainMasterTower();
                    break;
                default:
                    brain = new BrainTower();
                    break;
            }
            return brain;
        }

        private static BrainBase GetTowerFlagBrianType(EBrainType type)
        {
            BrainBase brain = null;
            switch (type)
            {
                case EBrainType.eHeroMaster:
                    brain = new BrainFlagMasterTower();
                    break;
                default:
                    brain = new BrainTowerFlag();
                    break;
            }
            return brain;
        }

        private static BrainBase GetTowerLegionBrainByType(EBrainType type)
        {
            BrainBase brain = null;
            // Legion towers have separate classes for the archer, master and warrior hero types.
            // Any other type falls back to BrainTowerLegion.
            switch (type)
            {
                case EBrainType.eHeroArchor:
                    brain = new ArchorTowerLegionBrain();
                    break;
                case EBrainType.eHeroMaster:
                    brain = new BrainTowerMasterLegion();
                    break;
                case EBrainType.eHeroWarrior:
                    brain = new WarriorTowerLegionBrain();
                    break;
                default:
                    brain = new BrainTowerLegion();
                    break;
            }
            return brain;
        }

        private static BrainBase GetBrain(EBrainType type)
        {
            BrainBase brain = null;
            switch (type)
            {
                // Warrior and archer types share BrainArcher. Sniper gets BrainSniper, and any
                // other type gets the generic soldier brain.
                case EBrainType.eWarrior:
                case EBrainType.eArcher:
                    brain = new BrainArcher();
                    break;
                case EBrainType.eSniper:
                    brain = new BrainSniper();
                    break;
                default:
                    brain = new BrainSoldierBase();
                    break;
            }
            return brain;
        }

        private static BrainBase GetFlagBrain(EBrainType type)
        {
            BrainBase brain = null;
            switch (type)
            {
                // At team level only the sniper type has its own brain, BrainFlagSniper, which
                // handles assist and barrage commands on top of BrainFlagBase.
                case EBrainType.eSniper:
                    brain = new BrainFlagSniper();
                    break;
                default:
                    brain = new BrainFlagBase();
                    break;
            }
            return brain;
        }
    }
}
