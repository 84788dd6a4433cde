/*
 * Holds one role's combat stats together with the math that changes them. The copy constructor and
 * AddPro build a hero's stats from base values plus bonuses. CutHp and PlusHp apply damage and
 * healing, and damage first drains any shields kept in shieldDic, which are keyed by the
 * AffectData that granted them. Setting physical or magic defense also recomputes the matching
 * immunize fraction. Static helpers give the starting hate priority for each soldier career.
 */
using System;
using System.Collections.Generic;
using Welvavex.Logic.UData;
using Welvavex.Logic.Role;
using UnityEngine;
using Welvavex.Logic.BattleTeam;
using ZensaRix.Util;
using Welvavex.Logic.Role.CoDef;

namespace Welvavex.Logic.Role
{
    public class Property
    {
       /// <summary>
       /// The five index constants below number HP and the four attack and defense stats.
       /// </summary>
       public   const int BASE_BUFFER_COUNT = 5;

       //buffer
       public const int HP = 0;
       public const int PH_ATK = 1;
       public const int PH_DEF = 2;
       public const int MG_ATK = 3;
       public const int MG_DEF = 4;
       

       public const float factorMoveSpeed = 2.0f;
       public const float factorAttackSpeed_Hero = 0.666f;   
       public const float factorAttackSpeed_Soldier = 0.666f;   
       public const float factorAttackSpeed_Tower = 0.666f;   
       public const float factorHealth = 1.0f;
       public const float factorAttack = 1.0f;
       public const float factorPhAtk = 1.0f;
       public const float factorPhDef = 1.0f;
       public const float factorMgAtk = 1.0f;
       public const float factorMgDef = 1.0f;
       public const float factorDefense = 1.0f;
       public const int factorAttackScope = 1;
       public const float factorDamageRadius = 1f; 
       public const float factorSpace = 0.065f;
       /// <summary>
       /// Turns percentage values into fractions; GetBuildingHpRecover uses it that way.
       /// </summary>
       public const float factorScaleBase = 0.01f;   //buffer
       public const float factorScaleBoss = 8.0f;
        public const float factorScaleHero = 5f;
        public const float factorScaleSoldier = 12.0f;    //buffer
       public const float factorScaleBuilding = 2.25f;
       public const float ScaleOnPrepare = 9f;   // buffer


       /// <summary>
       /// Hate priorities lie between 0 and 999 and move in steps of 1; GetInitPriority adds 1 to 3
       /// steps to the minimum.
       /// </summary>
       public const float MAX_HATE_PRIORITY = 999;
       public const float MIN_HATE_PRIORITY = 0;
       public const float HATE_PRIORITY_STEP = 1;

       public ERoleType roleType;
       public int roleId = 0;

       public string update_avatar;

       public float strength;
       public float agility;
       public float intelligence;
       public float stamina;




       public int level = 1;
       /// <summary>
       /// damage absobor
       /// </summary>
       public float shield;
       /// <summary>
       /// Shield value still left for each granting effect; CutShield drains entries and removes
       /// each one that reaches zero.
       /// </summary>
       public Dictionary<AffectData, float> shieldDic = new Dictionary<AffectData, float>();


       /// <summary>
       /// 最终创建实例的大小 根据size 计算而得
       /// </summary>
       public float scaleCoe = 1f;   // to calc the move speed arrive target distance, collider auto appdent, and entity vanish down.
       public float defaultMoveSpeed = 3.5f;


       /// <summary>
        /// 将速度换算为0.02释放显示  单位是500pix/ 50   将移动速度拆算成为 每个时间单位的 位移
        /// </summary>
       public float moveSpeed = 3.5f;


       //physic attack is or magic attack is more than magic defense or physic defense
       private float ph_atk;  //normal is 1000    min 320 max 3200
        public float ph_atk_default;
       public float mPhAtk { get { return ph_atk; } set { ph_atk = value; } }
        private float ph_def;  //normal 1000 min 320 max 3200
        public float ph_def_default;
        /// <summary>
        /// Setting defense also sets phImmunize to def / (def + 1000): 1000 gives 0.5 and 3000
        /// gives 0.75, so the fraction rises toward 1 but never reaches it for positive defense.
        /// </summary>
        public  float mPhDef { get { return ph_def;}  set {ph_def = value ; phImmunize = value / (value + 1000);}}
        private float mg_atk;
        public float mg_atk_default;
        public float mMgAtk { get { return mg_atk; } set { mg_atk = value; } }
        private float mg_def;
        public float mg_def_default;
        /// <summary>
        /// Same curve as physical defense, stored in mgImmunize: 320 gives about 0.24.
        /// </summary>
        public float mMgDef { get { return mg_def; } set { mg_def = value; mgImmunize = value / (value + 1000); } }
        
         /// <summary>
          /// the origin value
         /// </summary>
        public float originHp;
        public float originPhy_atk;
        public float originPhy_def;
        public float originMg_atk;
        public float originMg_def;


        public float phImmunize;
        public float mgImmunize;


        public float common_atk_phy_ratio = 1f;
        public float common_atk_mg_ratio = 1f;
        public float skill_atk_phy_ratio = 1f;
        public float skill_atk_mg_ratio = 1f;

        /// <summary>
        /// 随机 范围 阔度
        /// </summary>
        public ActorAttack CommonDamage_Base;

        /// <summary>
        /// 技能强度
        /// </summary>
        public  ActorAttack SkillDamage_Base;

        private float mCurRealDamage;
        public float curRealDamage { get { return mCurRealDamage;} set {mCurRealDamage = value;}}


        public float max_attack_scope;
        public float min_attack_scope;
        public int max_attack_scope_grid; 
        public float search_scope;


        public float movRadInGrp;

        public float attackSpeed;	//攻击间隔
        public float attackSpeed_default;


        public float attack;
        public float attack_base;

        public float HpRecover;
        public float Health_up;

        public float damage_radius;

        private float health;

        public float mHealth { get { return health; } set { health = value;} }
        public float maxHp;
        /// <summary>
        /// Returns 0 when maxHp is 0 instead of dividing by zero.
        /// </summary>
        public float maxHpReciprocal { get { return maxHp == 0 ? 0 : 1f / maxHp; } }

        public int grpId;  //这个地方怪物区分了是英雄和普通的怪物
        public float defense;
        public float defense_base;
        public float space;

        public GameObject throwObj = null;
        public GameObject targetGo = null;

        //命中系数
        public int magic;
        public int force_ui;

        public bool isHero;
        /// <summary>
        /// 允许释放技能
        /// </summary>
        public bool enableSkill = true;
        public bool enableDrag = true;


        /// <summary>
        /// 放弃目标的 回退距离
        /// </summary>
        public float abandonTargetDis;

        /// <summary>
        /// 最大参战人员规模 团队的容量
        /// </summary>
        public int MaxEngage = 1;

        /// <summary>
        /// 命中
        /// </summary>
        public float hit_rate;
        public float hit_rate_default;
        /// <summary>
        /// 闪避
        /// </summary>
        public float dodge ;
        public float dodge_default;
        /// <summary>
        /// 暴击
        /// </summary>
        public float crit ;
        public float crit_default;
        /// <summary>
        /// 反暴击
        /// </summary>
        public float anti_crit ;
        public float anti_crit_default;

        public float energyGrowSpeed;


        public UData.RoleData rd = null;
        

        /// <summary>
        /// Leaves every field at its initializer default.
        /// </summary>
        public Property ()
        {
        }

    

        /// <summary>
        /// use by heroEntity to load from db
        /// </summary>
        /// <param name="flagPro"></param>
        public Property(Property flagPro)
        {
            isHero = flagPro.isHero;
            level = flagPro.level;

            mHealth = flagPro.mHealth;
            maxHp = flagPro.maxHp;

            mPhAtk = flagPro.mPhAtk;
            ph_atk_default = mPhAtk;
            // Goes through the setter, so phImmunize is recomputed for the copy.
            mPhDef = flagPro.mPhDef;
            ph_def_default = mPhDef;
            mMgAtk = flagPro.mMgAtk;
            mg_atk_default = mMgAtk;
            mMgDef = flagPro.mMgDef;
            mg_def_default = mMgDef;
            CommonDamage_Base = flagPro.CommonDamage_Base;
            SkillDamage_Base = flagPro.SkillDamage_Base;
            common_atk_phy_ratio = flagPro.common_atk_phy_ratio;
            common_atk_mg_ratio = flagPro.common_atk_mg_ratio;
            skill_atk_phy_ratio = flagPro.skill_atk_phy_ratio;
            skill_atk_mg_ratio = flagPro.skill_atk_mg_ratio;

            attack = flagPro.attack;
            defense = flagPro.defense;
            attack_base = attack;
            damage_radius = flagPro.damage_radius;
            defense_base = defense;

            attackSpeed = flagPro.attackSpeed;
            attackSpeed_default = flagPro.attackSpeed_default;
            min_attack_scope = flagPro.min_attack_scope;
            max_attack_scope = flagPro.max_attack_scope;

            // Current speed is reset to the source's default speed, so temporary speed changes on
            // flagPro don't carry over.
            moveSpeed = flagPro.defaultMoveSpeed;          
            defaultMoveSpeed = flagPro.defaultMoveSpeed;

           

            space = flagPro.space;
           
            search_scope = flagPro.search_scope;

            hit_rate = flagPro.hit_rate;
            magic = flagPro.magic;
            dodge = flagPro.dodge;
            crit = flagPro.crit;
            anti_crit = flagPro.anti_crit;

            roleId = flagPro.roleId;

            energyGrowSpeed = flagPro.energyGrowSpeed;

            shield = flagPro.shield;
        }

        /// <summary>
        /// Adds pro's stats onto this one field by field, for example to stack a bonus onto a base.
        /// Level, roleId, the damage ratios and shieldDic are not touched.
        /// </summary>
        public void AddPro(Property pro)
        {
            mHealth += pro.mHealth;
            maxHp += pro.maxHp;
            mPhAtk += pro.mPhAtk;
            ph_atk_default += pro.ph_atk_default;
            // The += runs through the setter, so phImmunize follows the new sum; the same holds
            // for mMgDef and mgImmunize.
            mPhDef += pro.mPhDef;
            ph_def_default += pro.ph_def_default;
            mMgAtk += pro.mMgAtk;
            mg_atk_default += pro.mg_atk_default;
            mMgDef += pro.mMgDef;
            mg_def_default += pro.mg_def_default;

            attack += pro.attack;
            defense += pro.defense;
            // attack_base and defense_base are reset to the new totals rather than summed with
            // pro's base values.
            attack_base = attack;

            damage_radius += pro.damage_radius; 
            defense_base = defense;

            attackSpeed += pro.attackSpeed;
            attackSpeed_default += pro.attackSpeed_default;
            min_attack_scope += pro.min_attack_scope;
            max_attack_scope += pro.max_attack_scope;

            // Adds pro's current moveSpeed, while defaultMoveSpeed stays unchanged.
            moveSpeed += pro.moveSpeed;

            space += pro.space;


            search_scope += pro.search_scope;

            hit_rate += pro.hit_rate;
            magic += pro.magic;
            dodge += pro.dodge;
            crit += pro.crit;
            anti_crit += pro.anti_crit;
            shield += pro.shield;
        }



        /// <summary>
        /// 怪物的血量恢复  怪物的血量乘以按照百分比恢复恢复血量
        /// </summary>
        /// <returns></returns>
        public float GetBuildingHpRecover()
        {
            float vHpRecover = 0f;
            // Regen equals (health + user level * Health_up) * HpRecover * 0.01. With health 1000,
            // level 10, Health_up 5 and HpRecover 2, that is 1050 * 2 * 0.01 = 21.
            vHpRecover = (mHealth + UData.LocalUserData.GetInstance().userListData.level * Health_up) * HpRecover * factorScaleBase;
            return vHpRecover;
        }

        /// <summary>
        /// 修改属性
        /// </summary>
        /// <param name="x"></param>
        public void CutHp(ref float x)
        {
            x = CutShield(x);
            
            mHealth -= x;
            if (mHealth < 0)
            {
                mHealth = 0;
            }
        }
        /// <summary>
        /// Limits x so health never passes maxHp, and x returns the amount actually applied. With
        /// 900/1000 health and x = 300, x becomes 100. If health already exceeds maxHp, x comes out
        /// negative and health drops to maxHp.
        /// </summary>
        public void PlusHp(ref float x)
        {
            if (mHealth + x > maxHp)
            {
                x = maxHp - mHealth;
            }
            
            mHealth += x;
        }

        /// <summary>
        /// Drains shields one entry at a time, in whatever order the dictionary's enumerator yields
        /// them, and returns the damage left over. With shields A = 30 and B = 50 and x = 40: A
        /// gives -10, so A is removed and x becomes 10; then B gives 40, so B is stored as 40 and 0
        /// is returned.
        /// </summary>
        float CutShield(float x)
        {
            float reduce = 0;

            // Healing or zero damage, or having no shields, passes x through unchanged.
            if (0 >= x || 0 >= shieldDic.Count)
            {
                return x;
            }
            
            var valuesNum = shieldDic.Values.GetEnumerator();
            var keyNum = shieldDic.Keys.GetEnumerator();

            valuesNum.MoveNext();
            keyNum.MoveNext();


            while (x > 0 && 0 < shieldDic.Count)
            {
                reduce = valuesNum.Current;
                reduce -= x;
                // The damage used up the shield almost exactly, so the entry is removed through
                // UpdateShield and nothing is left over.
                if (Mathf.Approximately(reduce, 0))
                {
                  
                    UpdateShield(keyNum.Current, 0, false);
                    x = 0;
                }
                else if (reduce < 0)
                {
                    x = Mathf.Abs(reduce);
                     AffectData key1 = keyNum.Current;
                    // The damage goes past this shield: the entry is dropped, and fresh
                    // enumerators are needed because the dictionary changed. The loop then carries
                    // the excess to the next first entry, or stops when none remain.
                    shieldDic.Remove(key1);
                    valuesNum = shieldDic.Values.GetEnumerator();
                    keyNum = shieldDic.Keys.GetEnumerator();
                    valuesNum.MoveNext();
                    keyNum.MoveNext();
                    
                }
                else
                {
                    x = 0;
                     AffectData key2 = keyNum.Current;
                    // The shield outlasts the damage: remove and re-add stores the reduced value,
                    // and the loop ends because x is 0.
                    shieldDic.Remove(key2);
                    shieldDic.Add(key2, reduce);
                }
                
            }
            return x;
            
        }

        /// <summary>
        /// shield
        /// </summary>
        /// <param name="shieldData"></param>
        /// <param name="v"></param>
        public  void UpdateShield(AffectData shieldData , float v, bool isAdd)
        {
            if(shieldData == null || shieldDic == null) { return ; }

            if (isAdd)
            {
                if (shieldDic.ContainsKey(shieldData))
                {
                    return ;
                }
                shieldDic.Add(shieldData, v);
            }
            else
            {
                if (shieldDic.ContainsKey(shieldData))
                {
                    shieldDic.Remove(shieldData);
                }
            }
        }
        

        /// <summary>
        /// 
        /// </summary>
        /// <param name="_speed"></param>
        public void IncreaseMoveSpeed(float _speed)
        {
            // Adds to the current speed only; a negative value slows the role, and no floor is
            // applied here.
            moveSpeed += _speed;
        }

        /// <summary>
        /// Pastor, master and archer start at 1, shield at 2 and warrior at 3. Any other career
        /// logs a warning and gets 0, the same as MIN_HATE_PRIORITY.
        /// </summary>
        public static float GetInitPriority(Welvavex.Logic.Role.CoDef.ESoldierCarceer sc)
        {
            float priority = 0.0f;
            switch (sc)
            {
                case Role.CoDef.ESoldierCarceer.ePastor:
                    {
                        priority = Property.MIN_HATE_PRIORITY + Property.HATE_PRIORITY_STEP;
                        break;
                    }
                case Role.CoDef.ESoldierCarceer.eMaster:
                    {
                        priority = Property.MIN_HATE_PRIORITY + Property.HATE_PRIORITY_STEP;
                        break;
                    }
                case Role.CoDef.ESoldierCarceer.eArchor:
                    {
                        priority = Property.MIN_HATE_PRIORITY + Property.HATE_PRIORITY_STEP;
                        break;
                    }
                case Role.CoDef.ESoldierCarceer.eShiled:
                    {
                        priority = Property.MIN_HATE_PRIORITY + Property.HATE_PRIORITY_STEP * 2;
                        break;
                    }
                case Role.CoDef.ESoldierCarceer.eWarrior:
                    {
                        priority = Property.MIN_HATE_PRIORITY + Property.HATE_PRIORITY_STEP * 3;
                        break;
                    }
                default:
                    {
                        Logger.LogWarning(" Not found case for ESoldierCarceer:" + sc.ToString());
                        break;
                    }
            }
            return priority;
        }
       




    }

    /// <summary>
    /// 攻击数据
    /// </summary>
    public class ActorAttack
    {
        public float damage;
        public EAttackBaseType baseType;

        /// <summary>
        /// Not set by the constructor, so it starts at 0.
        /// </summary>
        public float curDamage;

        public ActorAttack(EAttackBaseType aBaseType, float aDamage)
        {
            baseType = aBaseType;
            damage = aDamage;
        }
    }

    /// <summary>
    /// 影响
    /// </summary>
    public class BuffData
    {
        public int id;
        /// <summary>
        /// 值根据影响加成 
        /// </summary>
        public float value;
        /// <summary>
        /// 对 属性的改变
        /// </summary>
        public EAttrProType type;

        /// <summary>
        /// 加成方式 平 +  乘法 * 双重加成
        /// </summary>
        public EBuffAddType addType ;

        public BuffData ()
        {
        }

        public BuffData(int aId, EAttrProType aType, float aValue, EBuffAddType aEType)
        {
            id = aId;
            type = aType;
            value = aValue;
            addType = aEType;
        }
    }
    
}
