/*
 * Guide step that sets the BoxCollider on the object at _name to _b and ends at once. Other
 * collider types on the object stay as they are.
 */
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 设置对应GameObject的BoxCollider开启|关闭
    /// </summary>
    public class Step_EnableCollider : Step
    {
        public bool _b;
        public string _name = string.Empty;

        public override void Enter()
        {
            base.Enter();
            GameObject go = GameObject.Find(_name);
            // A missing object or BoxCollider leaves everything unchanged, and children are not
            // touched.
            BoxCollider box = (go != null) ? go.GetComponent<BoxCollider>() : null;
            if (box != null)
            {
                box.enabled = _b;
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
