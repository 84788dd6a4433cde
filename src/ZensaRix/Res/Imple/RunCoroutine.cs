using System.Collections;
using UnityEngine;

namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// Runs a coroutine for code that is not a MonoBehaviour, on a hidden object kept across scenes.
    /// </summary>
    public class RunCoroutine : MonoBehaviour
    {
        static RunCoroutine inst = null;

        public static Coroutine Run(IEnumerator routine)
        {
            if (null == inst)
            {
                GameObject go = new GameObject("RunCoroutine");
                GameObject.DontDestroyOnLoad(go);
                inst = go.AddComponent<RunCoroutine>();
            }
            return inst.StartCoroutine(routine);
        }
    }
}
