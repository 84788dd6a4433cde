/*
 * Hands out number objects for reuse. GetPlayGo pops a free object or makes a new one with a
 * FlyNum_Anim, and Remove hides an object and puts it back on the free stack. allGos keeps every
 * object ever made, so Release can destroy all of them, including ones still in flight. Release
 * then drops the shared instance, so the next GetInstance starts with an empty pool. Remove has
 * the same signature as FlyNum_Anim's end callback, so it can be assigned to onAnimOverCb.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.EffectNumber
{
    /// <summary>
    /// Pool of flying numbers (objects with a FlyNum_Anim); a number that has flown is taken
    /// back and used again.
    /// </summary>
    public class FlyNumPool
    {
        private static FlyNumPool instance = null;
        private Stack<GameObject> freeGos = new Stack<GameObject>();
        private List<GameObject> allGos = new List<GameObject>();

        public static FlyNumPool GetInstance()
        {
            if (null == instance)
            {
                instance = new FlyNumPool();
            }
            return instance;
        }

        public GameObject GetPlayGo(Vector3 pos)
        {
            GameObject go = null;
            // Unity makes destroyed objects compare equal to null, so stacked objects that have
            // been destroyed are skipped until a live one turns up or the stack is empty.
            while (0 < freeGos.Count && null == go)
            {
                go = freeGos.Pop();
            }
            if (null == go)
            {
                go = new GameObject("FlyNum");
                go.AddComponent<FlyNum_Anim>();
                allGos.Add(go);
            }
            go.transform.position = pos;
            go.SetActive(true);
            return go;
        }

        public void Remove(Transform flyTran)
        {
            if (null == flyTran)
            {
                return;
            }
            GameObject go = flyTran.gameObject;
            go.SetActive(false);
            // Without this check, a second Remove of the same object would stack it twice, and
            // GetPlayGo could then hand that one object to two callers.
            if (!freeGos.Contains(go))
            {
                freeGos.Push(go);
            }
        }

        public void Release()
        {
            foreach (GameObject go in allGos)
            {
                if (null != go)
                {
                    Object.Destroy(go);
                }
            }
            allGos.Clear();
            freeGos.Clear();
            instance = null;
        }
    }
}
