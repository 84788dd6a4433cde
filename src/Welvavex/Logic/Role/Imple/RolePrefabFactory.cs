/*
 * Builds battle objects from role_info records and fixed paths. Units and buildings take a prefab
 * path from the record's avatar or base name, or the shared center-flag prefab. They are spawned
 * through the Nest pool, placed, and scaled by the record's battle percentage. GetRolePrefab falls
 * back to a direct load and Instantiate when the pool returns nothing, while GetBuildingPrefab
 * returns null instead. The boss marker is always a fresh Instantiate parented to the role, and
 * the weapon helpers either return a raw loaded asset or a pooled effect instance. The class keeps
 * no state beyond its constants.
 */
using System;
using ZensaRix.Util;
using Welvavex.Logic.BattleTeam;
using UnityEngine;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.Logic.Role.Imple
{
    /// <summary>
    /// Spawns role, building, boss-marker and effect objects through the Nest pool, placing them on
    /// the battle plane at y 10.73.
    /// </summary>
    public class RolePrefabFactory
    {
        public const string LOC_ROLE_PREFAB = "Role/Prefab/";
        public const string LOC_BUILDINGS_PREFAB = "Buildings/Prefab/";
        public const string BOSS_SIGN_PREFAB = "FX_BOSS_001";
        public const string LOC_EFFECT_PREFAB = "Effect/";
        public RolePrefabFactory()
        {

        }

        /// <summary>
        /// The prefab path depends on eFlagType. eSoldier uses the record's avatar_name, while
        /// eTeam and eLegion use the center-flag prefab. With enemy set, either choice gets its
        /// _enemy variant. Any other flag type leaves strPrefa empty and pos.y as passed in.
        /// </summary>
        public static GameObject GetRolePrefab(
            int id, int level, Vector3 pos, EFlagType eFlagType = EFlagType.eSoldier, bool enemy = false)
        {
            string strPrefa = string.Empty;
            ZensaRix.Db.role_info.role_info_data data = Welvavex.Logic.UData.Formula_cs.GetRoleInfo(id);
            switch (eFlagType)
            {
                case EFlagType.eSoldier:
                    // Every spawned unit is placed at y 10.73. Other values change the height at
                    // which units sit.
                    pos.y = 10.73f;
                    // The soldier path is the bare avatar name, with no folder or .prefab added
                    // here, unlike the flag paths below.
                    strPrefa = enemy ? (data.avatar_name + "_enemy") : data.avatar_name;
                    break;
                case EFlagType.eTeam:
                    pos.y = 10.73f;
                    strPrefa = enemy ? ("Role/Prefab/NoneCenterFlag_enemy.prefab") : 
                        ("Role/Prefab/NoneCenterFlag.prefab");
                    break;
                case EFlagType.eLegion:
                    pos.y = 10.73f;
                    strPrefa = enemy ? ("Role/Prefab/NoneCenterFlag_enemy.prefab") :
                        ("Role/Prefab/NoneCenterFlag.prefab");
                    break;
            }
            Logger.LogWarning(" GetRolePrefab strPrefa:" + strPrefa);
            //clamping
            pos = RoleUtil.ClampRolePos(pos, RoleUtil.leftTop, RoleUtil.rightBottom);
            if (strPrefa == "CH_H13_3D_enemy")
            {
                Logger.LogWarning(" GetRolePrefab strPrefa:" + strPrefa);
            }
            // A pooled object reuses its instance, so position, rotation and layer are reset in
            // the else branch.
            GameObject prefab = ZensaRix.Res.Nest.GetInstance().SpawnImmediate(strPrefa, true, true, true, 1) as GameObject;
            
			if (null == prefab)
			{
                Logger.LogWarning(" Nest Spawn null!!! strPrefab:" + strPrefa);
                // Falls back to a direct load and Instantiate when the pool yields nothing. Here
                // pos is applied at creation instead.
                ZensaRix.Res.AssetRef assetRef = ZensaRix.Res.IResFact.Inst().LoadAssetImmediately(strPrefa, true);
                Logger.Assert(null != assetRef, "error! Resources.Load( " + strPrefa + " ) failed!");
                prefab = UnityEngine.Object.Instantiate(assetRef.Asset, pos,
                        UnityEngine.Quaternion.identity) as GameObject;
                // The reference is released once Instantiate has produced the instance.
                assetRef.Release();
			}
			else 
			{
				prefab.transform.position = pos;
				prefab.transform.rotation = Quaternion.identity;

                GameObjectExtension.SetLayerRecursively(prefab, LayerMask.NameToLayer("Walkable"));
			}

            prefab.SetActive(true);
            // OnDespawned is broadcast on every spawn, including the direct-load path.
            prefab.BroadcastMessage("OnDespawned");

            if(eFlagType == EFlagType.eSoldier)
            {
                // scale_factor_battle is a percentage. Example: 120 gives a scale of 1.2 on every
                // axis.
                float scale = data.scale_factor_battle * 0.01f;
                prefab.transform.localScale = new Vector3(scale, scale, scale);
            }
			return prefab ;
        }

        /// <summary>
        /// Returns null when the role id has no record or the pool spawn fails; unlike
        /// GetRolePrefab there is no direct-load fallback. The path is built as base, then _enemy
        /// if enemy, then .prefab. Example: base_name "Tower" with enemy true gives
        /// Buildings/Prefab/Tower_enemy.prefab.
        /// </summary>
        public static GameObject GetBuildingPrefab(
            int id, int level, Vector3 pos, EFlagType eFlagType = EFlagType.eSoldier, bool enemy = false)
        {
            string strPrefa = string.Empty;
            ZensaRix.Db.role_info.role_info_data data = Welvavex.Logic.UData.Formula_cs.GetRoleInfo(id);
            if (null == data)
            {
                return null;
            }

            switch (eFlagType)
            {
                case EFlagType.eSoldier:
                    strPrefa = LOC_BUILDINGS_PREFAB + data.base_name;
                    pos.y = 10.73f;
                    break;
                case EFlagType.eTeam:
                case EFlagType.eLegion:
                    pos.y = 10.73f;
                    strPrefa = "Role/Prefab/NoneCenterFlag";
                    break;
                // Unlisted flag types still get the center-flag path, but pos.y is left as the
                // caller passed it.
                default:
                    strPrefa = "Role/Prefab/NoneCenterFlag";
                    break;
            }

            Vector3 rot = Vector3.zero;
            if (enemy)
            {
                // Enemy buildings use the _enemy prefab and are turned 180 degrees to face the
                // other side.
                strPrefa += "_enemy";
                rot.y = 180f;
            }
            strPrefa += ".prefab";

            Logger.LogMsg(" GetBuildingPrefab strPrefa:" + strPrefa);
            GameObject prefab = ZensaRix.Res.Nest.GetInstance().SpawnImmediate(strPrefa, true, true, true, 1) as GameObject;

            if (null == prefab)
            {
                Logger.LogWarning("error! SpawnImmediate(" + strPrefa + ") failed!");
                return null;
            }

            prefab.transform.position = pos;
            // Euler(rot) is the identity rotation for allies and a 180-degree turn about y for
            // enemies.
            prefab.transform.rotation = UnityEngine.Quaternion.Euler(rot);

            // Only soldiers are rescaled; flag objects keep whatever scale the pooled instance
            // already has.
            if (eFlagType == EFlagType.eSoldier)
            {
                float scale = data.scale_factor_battle * 0.01f;
                prefab.transform.localScale = new Vector3(scale, scale, scale);
            }

            return prefab;
        }

        /// <summary>
        /// Each call instantiates a new, unpooled marker and names it after BOSS_SIGN_PREFAB. If
        /// the load returns null it does nothing. root must be non-null, since its transform is
        /// read before any check.
        /// </summary>
        public static void GetBossSign(GameObject root, float localScale)
        {
            ZensaRix.Res.AssetRef assetRef = ZensaRix.Res.IResFact.Inst().LoadAssetImmediately(RolePrefabFactory.LOC_EFFECT_PREFAB + BOSS_SIGN_PREFAB + ".prefab", true);
            if(assetRef == null)
            {
                return;
            }
            GameObject prefab = UnityEngine.Object.Instantiate(assetRef.Asset) as GameObject;
            // The marker goes under "Root" when that child exists, otherwise directly under root.
            if (null != root.transform.FindChild("Root"))
            {
                root = root.transform.FindChild("Root").gameObject;
            }
            prefab.name = BOSS_SIGN_PREFAB;
            // Assigning transform.parent keeps the world position, so localPosition is zeroed
            // afterwards to put the marker at the parent's origin.
            prefab.transform.parent = root.transform;
            prefab.transform.localPosition = Vector3.zero;
            prefab.transform.localScale = new Vector3(localScale, localScale, localScale);
        }


        /// <summary>
        /// Returns the loaded asset itself, not an instance, so the caller must Instantiate it. It
        /// returns null when loading fails. Pass suffix false when name already carries its
        /// extension.
        /// </summary>
        public static UnityEngine.Object GetWeaponPrefab(string name, bool suffix = true)
        {
            string strPrefab = LOC_ROLE_PREFAB + name + (suffix ? ".prefab" : String.Empty);
            ZensaRix.Res.AssetRef assetRef = ZensaRix.Res.IResFact.Inst().LoadAssetImmediately(strPrefab, true);
            return assetRef != null ? assetRef.Asset : null;
        }


        /// <summary>
        /// Unlike GetWeaponPrefab this returns a live pooled instance from Effect/, or null if the
        /// spawn result is not a GameObject.
        /// </summary>
        public static GameObject GetWeaponPrefab_effect(string name, bool suffix = true)
        {
            string strPrefab = LOC_EFFECT_PREFAB + name + (suffix ? ".prefab" : String.Empty);
            // The trailing argument here is 5, while the role and building spawns pass 1.
            return ZensaRix.Res.Nest.GetInstance().SpawnImmediate(strPrefab, true, true, true, 5) as GameObject;

        }
    }
}
