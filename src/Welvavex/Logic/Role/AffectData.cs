/*
 * Holds one skill effect that a hero applies: the source actor, its Property, and the skill's
 * table row. Setting IsState chooses whether duration and effect values come from the row's status
 * fields or its skill fields. Until IsState is set, duration and all three effect values stay 0.
 * Property uses these objects as keys of its shieldDic, and since equality isn't overridden here,
 * keys compare by reference, so each instance stands for its own shield.
 */
using Welvavex.Logic.UData;
using Welvavex.Logic.BattleTeam;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.Role
{
   public  class AffectData
    {

        /// <summary>
        /// the affector
        /// </summary>
        private object mHeroActor;
        /// <summary>
        /// the affector
        /// </summary>
        private Property mHeroProperty;

        /// <summary>
        /// life time
        /// </summary>
        private int duration;
        
         /// <summary>
          /// 
          /// 表示技能属性 被动 或者 含有伤血属性
          /// </summary>
        private EAffectType mAffectType;

        /// <summary>
        /// 技能是否属于状态
        /// </summary>
        private bool mIsState;
        

        /// <summary>
        /// 影响技能信息
        /// </summary>
        private ZensaRix.Db.skill_active_info_data_Extend mSkillInfo;

        /// <summary>
        /// Filled only by the IsState setter; they stay 0 until IsState is assigned.
        /// </summary>
        private float mEffect_ratio;
        private float mEffect_ratio2;
        private float mEffect_add;

        /// <summary>
        /// Starts true; Invalid() clears it, and nothing here sets it back.
        /// </summary>
        private bool isValid = true;

        public bool enableOverlay;

        public float lifeTime;

        /// <summary>
        /// Starts at -1.
        /// </summary>
        public int damageToHeal = -1;


     /// <summary>
     /// affectType is cast straight to EAffectType, so the int must match one of that enum's
     /// values.
     /// </summary>
     public AffectData(object heroObj ,  Property heroProperty ,   ZensaRix.Db.skill_active_info_data_Extend info, int affectType , bool isState)
        {
            mHeroActor = heroObj;
            mHeroProperty = heroProperty;
            mSkillInfo = info;
            mAffectType = (EAffectType)affectType;            

            lifeTime = 0;           
        }

        public object HeroActor { get { return mHeroActor; } }
        public Property HeroProperty { get { return mHeroProperty; } }

        public int Duration { get {return duration;} set{duration = value;} }

        /// <summary>
        /// affect type
        /// </summary>
        public EAffectType AffectType { get {return mAffectType;} }

        /// <summary>
        /// is state
        /// </summary>
        public bool IsState {
            get { return mIsState; }
            // The order matters: duration is chosen before the null check, and with no skill info
            // only the flag changes while duration and the effect values keep their old values.
            set {
                mIsState = value;
                 
               if (mSkillInfo != null)
                {
                    duration = mIsState ? mSkillInfo.status_duration : mSkillInfo.skill_duration;
                }
               if (mSkillInfo == null)
               {
                    return;
               }
               // A state uses status_effect_ratio and status_add, and forces ratio2 to 0 because
               // the status fields have no second ratio; otherwise all three values come from the
               // skill_ fields.
               if (mIsState)
               {
                    mEffect_ratio = mSkillInfo.status_effect_ratio;
                    mEffect_ratio2 = 0;
                    mEffect_add = mSkillInfo.status_add;
                }
                else
                {
                    mEffect_ratio = mSkillInfo.skill_effect_ratio;
                    mEffect_ratio2 = mSkillInfo.skill_effect_ratio2;
                    mEffect_add = mSkillInfo.skill_add;
                }
            }
        }

        public ZensaRix.Db.skill_active_info_data_Extend SkillInfo { get { return mSkillInfo; } }

        public float effect_ratio { get {return mEffect_ratio;} }
        public float effect_ratio2 { get { return mEffect_ratio2; } }
        public float effect_add { get { return mEffect_add; } }
       /// <summary>
       /// buff data
       /// </summary>
        public bool IsValid { get { return isValid; } }

        /// <summary>
        /// remove invalid data
        /// </summary>
     public void Invalid()
        {
            isValid = false;
        }

    }
}
