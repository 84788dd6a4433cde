/*
 * Base for a damage model that runs in a chain: a model executes only after all its predecessors
 * are complete, and when it ends it starts its followers. State moves from eRunable to eRunning on
 * Start, to ePause on Pause, to eComplete on End and to eNone on Clear. Subclasses put their work
 * in Excute.
 */
using System.Collections.Generic;
using Welvavex.Logic.Role;

namespace Welvavex.Logic.Skill.Impl
{
    public class SkillDamageModel
    {
        protected SkillCommonData commonData;
        protected SkillPlayCenter playCenter;

        ESkillModelState state;

        /// <summary>
        /// Models that must reach eComplete before Excute may run.
        /// </summary>
        List<SkillDamageModel> preModels = new List<SkillDamageModel>();
        /// <summary>
        /// Models started when End runs.
        /// </summary>
        List<SkillDamageModel> suffixModels = new List<SkillDamageModel>();

        /// <summary>
        /// Effects invalidated by Clear.
        /// </summary>
        protected List<AffectData> curAffects = new List<AffectData>();

        public SkillDamageModel(SkillCommonData data, SkillPlayCenter playCenter)
        {
            commonData = data;
            this.playCenter = playCenter;
            state = ESkillModelState.eRunable;
        }
        public ESkillModelState GetState()
        {
            return state;
        }
        public void Start()
        {
            // State becomes eRunning even when a predecessor is not complete; Excute then waits
            // for a later Start, such as the one a predecessor's End triggers.
            state = ESkillModelState.eRunning;
            if (preModels != null && 0 < preModels.Count)
            {
                for (int i = 0, max = preModels.Count; i < max; ++i)
                {
                    if (preModels[i].GetState() != ESkillModelState.eComplete)
                        return;
                }
            }
            Excute();
        }
        public  virtual void Pause()
        {
            state = ESkillModelState.ePause;
        }
        public virtual void End()
        {
            state = ESkillModelState.eComplete;
            if (suffixModels == null || 0 >= suffixModels.Count) return;
            // Followers are started in the order they were added, and each checks its own
            // predecessors.
            for (int i = 0, max = suffixModels.Count; i < max; ++i)
            {
                if (suffixModels[i] != null) suffixModels[i].Start();
            }
        }
        public virtual void Clear()
        {
            commonData = null;
            playCenter = null;
            state = ESkillModelState.eNone;
            // The affect list itself is kept; its entries are only invalidated.
            if (curAffects == null || 0 >= curAffects.Count) return;
            for (int i = 0, max = curAffects.Count; i < max; ++i)
            {
                if(curAffects[i]==null)  continue;
                curAffects[i].Invalid();
            }
        }
        public void AddPre(SkillDamageModel model)
        {
            // Null and duplicate links are ignored.
            if (model == null) return;
            if (!preModels.Contains(model))
            {
                preModels.Add(model);
            }
        }
        public void AddSuffix(SkillDamageModel model)
        {
            if (model == null) return;
            if (!suffixModels.Contains(model))
            {
                suffixModels.Add(model);
            }
        }
        protected virtual void Excute()
        {
        }
    }
}
