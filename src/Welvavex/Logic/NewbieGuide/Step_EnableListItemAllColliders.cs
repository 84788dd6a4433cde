/*
 * Guide step that checks that an object exists at _name, then asks
 * UICommonUtil.EnableManageListCollider to switch that list's colliders to _b, and ends.
 */
using Welvavex.Logic.UI.Frame;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 设置列表(_name)下所有碰撞体开启|关闭
    /// </summary>
    public class Step_EnableListItemAllColliders : Step
    {
        public bool _b;
        public string _name = string.Empty;

        public override void Enter()
        {
            base.Enter();
            // The Find result only guards the call; it is the path string that is passed on. With
            // no such object the step ends silently.
            if (UnityEngine.GameObject.Find(_name) != null)
            {
                UICommonUtil.EnableManageListCollider(_name, _b);
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
