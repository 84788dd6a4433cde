/*
 * Guide step that sets every BoxCollider on the object at _name, and on its children, to _b, then
 * ends at once.
 */
using UnityEngine;

namespace Welvavex.Logic.NewbieGuide
{
    /// <summary>
    /// 设置对应GameObject及其下所有BoxCollider开启|关闭
    /// </summary>
    public class Step_EnableGoAllCollider : Step
    {
        public bool _b;
        public string _name = string.Empty;

        public override void Enter()
        {
            base.Enter();
            GameObject go = GameObject.Find(_name);
            if (go != null)
            {
                // By default inactive children are skipped, so their colliders keep their state.
                BoxCollider[] cs = go.GetComponentsInChildren<BoxCollider>();
                for (int i = 0; i < cs.Length; ++i)
                {
                    cs[i].enabled = _b;
                }
            }
            Exit();
        }
        public override void Exit() { base.Exit(); }
    }
}
