/*
 * Guide step that sets the first Collider of any kind on the object at _name to _b and ends at
 * once.
 */
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 设置对应3D模型GameObject的碰撞体开启|关闭
    /// </summary>
    public class Step_EnableCapCollider : Step
    {
        public bool _b;
        public string _name = string.Empty;

        public override void Enter()
        {
            base.Enter();
            GameObject go = GameObject.Find(_name);
            // A missing object or collider is skipped without a warning. Only this one component
            // changes; children are not touched.
            Collider c = (go != null) ? go.GetComponent<Collider>() : null;
            if (c != null)
            {
                c.enabled = _b;
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
