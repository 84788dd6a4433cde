using UnityEngine;

namespace Welvavex.Logic.Role.Brain.State.Action
{
    /// <summary>
    /// 跳转参数
    /// </summary>
    public class ActionJumpLabelParam : ActionParameterBase
    {
        public enum EType
        {
            /// <summary>
            /// Jump by label, backward, or forward.
            /// </summary>
            eLabel = 0,
            eBackward = 1,
            eForward = 2,
        }
        
        public EType jumpType;
    }

    /// <summary>
    /// 跳转Action
    /// </summary>
    public class ActionJumpLabel : ActionBase
    {
        private ActionJumpLabelParam param;


        /// <summary>
        /// Initializes a new instance of the <see cref="Ld.Logic.Role.Brain.State.Action.ActionJumpLabel"/> class.
        /// </summary>
        public ActionJumpLabel()
            : base()
        {
        }

        /// <summary>
        /// Sets the parameter.
        /// </summary>
        /// <param name="param">Parameter.</param>
        public override void SetParameter(ActionParameterBase param)
        {
            this.param = (ActionJumpLabelParam)param;
           
        }

        /// <summary>
        /// jump cmd skip to jump lbale
        /// </summary>
        public override bool IsJumpLable()
        {
            return true;
        }

        public ActionJumpLabelParam.EType GetJumpLableType()
        {
            // Requires SetParameter to have been called first.
            return this.param.jumpType;
        }
    }
}
