/*
 * Prepares a showcase of enemy side B and tears it down afterwards, through one shared instance.
 * Start chooses which kind of enemy to feature and stores its resource names and role ids. CanShow
 * and GetShowResName then decide whether to show and which camera resource to use. RoleArrange
 * calls HideAllBut for side B, gathers the objects to display, centres the role tree on them and
 * aligns their rotation; for a boss it also fills the info panel. End destroys the spawned boss
 * copy and drops the actor list.
 */
using System;
using System.Collections.Generic;
using Welvavex.Logic;
using Welvavex.Logic.CoDef;
using Welvavex.Logic.Role.CoDef;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.UData;
using UnityEngine;
using Welvavex.Logic.BattleTeam.Imple;
using ZensaRix.Res;
using Welvavex.Logic.Role;
using Welvavex.Logic.Skill;
using ZensaRix.Util;
using Welvavex.Logic.Stage;
using Welvavex.Logic.Story;
using Welvavex.Logic.Story.Impl;
using ZensaRix.MLan;

namespace Welvavex.Logic.Story.Impl
{
    public class BossShowData
    {
        #region field
        /// <summary>
        /// Set only for boss shows. It holds the instantiated copy of the pooled boss model, and
        /// End destroys it.
        /// </summary>
        private GameObject bossGo = null;

        /// <summary>
        /// Outputs of GetShowTimeRoles, filled by Start. A null or empty name list means there is
        /// nothing to show.
        /// </summary>
        private List<string> avarResName = null;
        private List<int> roleIds = null;
        private ERoleFilter curRoleFilter;
        /// <summary>
        /// Side B soldiers returned by HideAllBut in RoleArrange. End only clears this list; it
        /// does not destroy their objects.
        /// </summary>
        private List<Welvavex.Logic.BattleTeam.Imple.Soldier> actors = null;
        #endregion

        #region constructor
        private BossShowData() { }
        private static BossShowData inst = null;
        /// <summary>
        /// Created on the first call and shared after that. Fields persist between shows until End
        /// clears some of them or the next Start overwrites the rest.
        /// </summary>
        public static BossShowData Inst()
        {
            if(inst == null)
            {
                inst = new BossShowData();
            }
            return inst;
        }
        #endregion

        #region method
        /// <summary>
        /// Must run before CanShow, GetShowResName and RoleArrange, because each of them reads the
        /// fields filled here.
        /// </summary>
        public void Start()
        {
            GetShowTimeRoles(out avarResName, out roleIds, out curRoleFilter);
        }

        public void End()
        {
            if (null != bossGo)
            {
                GameObject.Destroy(bossGo);
                bossGo = null;
            }

            if(actors != null)
            {
                actors.Clear();
                actors = null;
            }
        }

        public bool CanShow()
        {
            return (avarResName != null && 0 < avarResName.Count);
        }

        /// <summary>
        /// eAll is the value left when no filter found any role. Tower shows choose their resource
        /// by the tower role's brain type, and an unexpected filter logs a warning and returns an
        /// empty name.
        /// </summary>
        public string GetShowResName()
        {
            string resName = string.Empty;
            switch(curRoleFilter)
            {
                case ERoleFilter.eBoss:
                    resName = "Battle_Camera_Boss1";
                    break;
                case ERoleFilter.eTower:
                    resName = GetTowerBossTimeName();
                    break;
                case ERoleFilter.eAll:
                case ERoleFilter.eHero:
                    resName = "Battle_Camera_Boss5";
                    break;
                default:
                    Logger.LogWarning("error! unknown EFilterType = " + curRoleFilter);
                    break;
            }
            return resName;
        }

        /// <summary>
        /// Expects Start to have found roles, since the boss branch reads avarResName[0].
        /// </summary>
        public void RoleArrange(global::StoryMonoHandler hdMono)
        {
            actors = IBattleTeamFactory.GetInstance().HideAllBut(EPlayerSide.ePlayerB, true, curRoleFilter);

            List<GameObject> goes = new List<GameObject>();
            if(curRoleFilter == ERoleFilter.eBoss)
            {
                // For a boss, the model is spawned from the pool under its name plus "_enemy" and
                // copied at playerBGroupPos. The pooled original is then returned at once, so only
                // the copy stays in the scene, owned by bossGo.
                string bossResName = avarResName[0];
                string layerName = bossResName + "_enemy";
                GameObject resGo = Nest.GetInstance().SpawnImmediate(layerName, true, true,true, 1) as GameObject;
                GameObject tempobj = (GameObject)GameObject.Instantiate(resGo, NeedForRole.playerBGroupPos, Quaternion.identity);
                goes.Add(tempobj);
                bossGo = tempobj;
                Nest.GetInstance().Despawn(resGo);
            }
            else
            {
                //get actors go
                for (int i = 0, max = actors.Count; i < max; i++)
                {
                    // For the other filters, the soldiers' own scene objects are the ones shown.
                    Soldier ats = actors[i];
                    goes.Add(ats.roleCommonObj.go);
                }
            }

            GameObject centerGo;
            Vector3 centerPos;
            GetCenterGo(goes, out centerGo, out centerPos);
            // With no objects, nothing is arranged and the boss panel is not refreshed.
            if (null == centerGo)
            {
                return;
            }

            centerGo.SetActive(true);
            GameObject goLayerTmp = hdMono.roleTree;
            if (null != centerGo && null != hdMono.roleGrpB[0])
            {
                // The role tree moves to the bounding-box centre from GetCenterGo, not to the
                // chosen object's own position.
                goLayerTmp.transform.position = centerPos;
                if (curRoleFilter == ERoleFilter.eBoss)
                {
                    // Only the boss copy is re-parented under the first group B slot. Its local
                    // scale is reset to one so that it takes on the slot's scale.
                    centerGo.transform.parent = hdMono.roleGrpB[0].transform;
                    centerGo.transform.localScale = Vector3.one;
                }
                for(int i=0,max=goes.Count; i<max; ++i)
                {
                    // Every shown object is turned to face the same way as that slot.
                    goes[i].transform.rotation = hdMono.roleGrpB[0].transform.rotation;
                }
            }

            if(curRoleFilter == ERoleFilter.eBoss)
            {
                // The info panel is looked up at Camera_1/Boss_message_UI under the root of the
                // slot's hierarchy.
                GameObject camRootGo = NGUITools.GetRoot(hdMono.roleGrpB[0]);
                GameObject uiRootGo = camRootGo.transform.FindChild("Camera_1/Boss_message_UI").gameObject;
                RefreshUIOfBossTime(uiRootGo);
            }
        }

        /// <summary>
        /// Maps the brain type of the first role id to a warrior, archer or master camera resource.
        /// Any other brain type gives an empty name, and so does a role id with no info after its
        /// warning is logged.
        /// </summary>
        public string GetTowerBossTimeName()
        {
            string resName = string.Empty;
            ZensaRix.Db.role_info.role_info_data roleInfo = null;
            if(0 < roleIds.Count)
            {
                roleInfo = Formula_cs.GetRoleInfo(roleIds[0]);
                if (null == roleInfo)
                {
                    Logger.LogWarning("error! GetTowerBossTimeName not found roleId!");
                    return resName;
                }
                    
            }
            switch((EBrainType)roleInfo.brain_type)
            {
                case EBrainType.eHeroWarrior:
                    resName = "Battle_Camera_Boss2";
                    break;
                case EBrainType.eHeroArchor:
                    resName = "Battle_Camera_Boss3";
                    break;
                case EBrainType.eHeroMaster:
                    resName = "Battle_Camera_Boss4";
                    break;
                default:
                    break;
            }
            return resName;
        }

        /// <summary>
        /// Queries side B for tower roles, then boss roles, then hero roles, and stops at the first
        /// query that returns any resource name. Example: no towers and one boss gives the boss
        /// lists and eBoss. If nothing matches, the filter stays eAll and the lists are those from
        /// the last query, the hero one.
        /// </summary>
        public void GetShowTimeRoles(out List<string> outResName, out List<int> outRolesId, out ERoleFilter outFilter)
        {
            List<string> showResName = null;
            List<int> showResRoleId = null;
            ERoleFilter showFilter = ERoleFilter.eAll;
            ERoleFilter[] curFilters = { ERoleFilter.eTower, ERoleFilter.eBoss, ERoleFilter.eHero };
            for (int i = 0; i < curFilters.Length; i++)
            {
                LocalUserData.GetInstance().GetResNameOfRolesInBattle(EPlayerSide.ePlayerB, curFilters[i],out showResName,out showResRoleId);
                if( 0 < showResName.Count )
                {
                    showFilter = curFilters[i];
                    break;
                }
            }

            outResName = showResName;
            outFilter = showFilter;
            outRolesId = showResRoleId;
        }

        /// <summary>
        /// Takes the midpoint of the objects' bounding box and returns the object closest to it. A
        /// single object is its own centre, and a null or empty list gives null and zero. Here
        /// maximum gathers the per-axis minimum and minimum the maximum. Example: (0,0,0), (4,0,2)
        /// and (1,0,5) give centre (2,0,2.5); squared distances of 10.25, 4.25 and 7.25 pick
        /// (4,0,2). On a tie the earlier object is kept.
        /// </summary>
        public void GetCenterGo(List<GameObject> goes, out GameObject centerGo, out Vector3 centerPos)
        {
            centerGo = null;centerPos = Vector3.zero;
            if(goes == null)
                return;

            if(goes.Count==0)
                return;

            if(goes.Count==1)
            {
                centerGo = goes[0];centerPos = centerGo.transform.position;
            }
            else
            {
                Vector3 maximum = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
                Vector3 minimum = -maximum;
                for (int i = 0, max = goes.Count; i < max; ++i)
                {
                    Vector3 pos = goes[i].transform.position;
                    maximum.x = maximum.x > pos.x ? pos.x : maximum.x;
                    maximum.y = maximum.y > pos.y ? pos.y : maximum.y;
                    maximum.z = maximum.z > pos.z ? pos.z : maximum.z;

                    minimum.x = minimum.x < pos.x ? pos.x : minimum.x;
                    minimum.y = minimum.y < pos.y ? pos.y : minimum.y;
                    minimum.z = minimum.z < pos.z ? pos.z : minimum.z;
                }
                centerPos = (maximum + minimum) * 0.5f;

                float miniMagnitude = float.MaxValue;
                GameObject miniObj = null;
                for (int i = 0, max = goes.Count; i < max; ++i)
                {
                    float mag = 0;
                    if (miniMagnitude > (mag = (goes[i].transform.position - centerPos).sqrMagnitude))
                    {
                        miniMagnitude = mag;
                        miniObj = goes[i];
                    }
                }

                centerGo = miniObj;
            }
        }

        /// <summary>
        /// Fills the boss panel from the first role id: the name and career labels first, then the
        /// skill name and description, the career icon state and the skill texture. Each child is
        /// optional. If the skill lookup fails, the name and career labels are already set, but the
        /// skill labels and both icons keep their old content.
        /// </summary>
        private void RefreshUIOfBossTime(GameObject uiRootGo)
        {
            if (null == uiRootGo)
                return;

            if (null == roleIds || 0 >= roleIds.Count)
                return;

            int roleId = roleIds[0];
            ZensaRix.Db.role_info.role_info_data roleInfo = Formula_cs.GetRoleInfo(roleId);
            if (null == roleInfo)
                return;

            Transform tform = null;
            //set label of role name
            tform = uiRootGo.transform.FindChild("layer01/hero_name");
            if (null != tform)
            {
                global::UILabel label = tform.GetComponent<global::UILabel>();
                label.text = MLangMgr.Inst().GetText(roleInfo.role_name);
            }

            //set label of career
            tform = uiRootGo.transform.FindChild("layer01/Label_Text_career");
            if (null != tform)
            {
                global::UILabel label = tform.GetComponent<global::UILabel>();
                label.text = MLangMgr.Inst().GetText(Formula_cs.GetCareerName(roleInfo.soldiers_career));
            }

            //set label of skill
            ZensaRix.Db.skill_info.skill_info_data skillInfo = Formula_cs.GetSkillInfoByID(roleInfo.skill_id2);
            if (null == skillInfo)
                return;

            tform = uiRootGo.transform.FindChild("layer01/Label_skillname");
            if (null != tform)
            {
                global::UILabel label = tform.GetComponent<global::UILabel>();
                label.text = MLangMgr.Inst().GetText(skillInfo.skill_name);
            }

            tform = uiRootGo.transform.FindChild("layer01/Label_skilldescription");
            if (null != tform)
            {
                global::UILabel label = tform.GetComponent<global::UILabel>();
                label.text = MLangMgr.Inst().GetText(skillInfo.skill_des_story);
            }

            //set icon and state of career
            tform = uiRootGo.transform.FindChild("layer01/right_SKILL_ICON01");
            if (null != tform)
            {
                global::EquipUnderHandler icon = tform.GetComponent<global::EquipUnderHandler>();
                icon.SetState(roleInfo.soldiers_career);
            }

            tform = uiRootGo.transform.FindChild("layer01/Skill_Icon");
            if (null != tform)
            {
                global::UITextureWrap icon = tform.GetComponent<global::UITextureWrap>();
                // The texture path is the skill's icon name under UI/Textures/SkillIcon, with a
                // .png suffix.
                icon.textureFileName = "UI/Textures/SkillIcon/" + skillInfo.skill_icon + ".png";
            }
        }
        #endregion
    }
}
