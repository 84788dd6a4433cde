/*
 * Guide step that checks that an object exists at _name, then passes the path and _b to
 * UICommonUtil.EnableManageList for the per-item colliders, and ends.
 */
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 设置列表(_name)每一项(NewbiePlaceholder)的碰撞体开启|关闭
    /// </summary>
    public class Step_EnableListItemColliders : Step
    {
        public bool _b;
        public string _name = string.Empty;

        public override void Enter()
        {
            base.Enter();
            // With no such object the call is skipped and no warning is logged.
            if (UnityEngine.GameObject.Find(_name) != null)
            {
                UICommonUtil.EnableManageList(_name, _b);
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
