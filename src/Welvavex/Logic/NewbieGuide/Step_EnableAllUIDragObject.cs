/*
 * Guide step that sets every UIDragObject on the object at _name, and on its children, to _b, then
 * ends at once.
 */
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 设置对应GameObject下所有UIDragObject禁用|开启拖动
    /// </summary>
    public class Step_EnableAllUIDragObject : Step
    {
        public bool _b;
        public string _name = string.Empty;

        public override void Enter()
        {
            base.Enter();
            GameObject go = GameObject.Find(_name);
            // An unknown path changes nothing, but the step still ends.
            if (go != null)
            {
                // GetComponentsInChildren includes the object itself and, by default, skips
                // inactive children.
                UIDragObject[] ds = go.GetComponentsInChildren<UIDragObject>();
                for (int i = 0; i < ds.Length; ++i)
                {
                    ds[i].enabled = _b;
                }
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
