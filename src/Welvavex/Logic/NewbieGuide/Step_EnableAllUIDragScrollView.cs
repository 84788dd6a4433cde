/*
 * Enables or disables dragging, as _b says, on every UIDragScrollView under the object named
 * _name, then finishes at once.
 */
using ZensaRix.UI;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 设置对应GameObject下所有UIDragScrollView禁用|开启拖动
    /// </summary>
    public class Step_EnableAllUIDragScrollView : Step
    {
        public bool _b;
        public string _name = string.Empty;

        public override void Enter()
        {
            base.Enter();

            // GameObject.Find returns only active objects. If none matches, nothing changes but
            // the step still exits.
            UnityEngine.GameObject go = UnityEngine.GameObject.Find(_name);
            if (go != null)
            {
                UIDragScrollView[] ss = go.GetComponentsInChildren<UIDragScrollView>();
                if (ss != null)
                {
                    for (int i = 0; i < ss.Length; ++i)
                    {
                        ss[i].enabled = _b;
                    }
                }
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
