using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res
{
    /// <summary>
    /// A pool of objects made from prefabs, by prefab path. SpawnImmediate takes a pooled object
    /// of that path or makes a new one; Despawn puts a pooled object back, inactive, and destroys
    /// any other object.
    /// </summary>
    public class Nest
    {
        private static Nest instance = null;

        private Dictionary<string, Stack<GameObject>> poolMap = new Dictionary<string, Stack<GameObject>>();
        private Dictionary<string, int> sizeMap = new Dictionary<string, int>();
        private Dictionary<GameObject, string> spawnedMap = new Dictionary<GameObject, string>();

        public static Nest GetInstance()
        {
            if (null == instance)
            {
                instance = new Nest();
            }
            return instance;
        }

        /// <summary>
        /// usePool: the object goes back to the pool on Despawn. active: the state it is handed
        /// out in. spawnOnStart: on the first spawn of the path the pool is filled up to count at
        /// once. count: how many objects of the path the pool keeps. Null when the prefab can't be
        /// had.
        /// </summary>
        public Object SpawnImmediate(string path, bool usePool = true, bool active = true, bool spawnOnStart = false, int count = 1)
        {
            if (string.IsNullOrEmpty(path))
            {
                Logger.LogWarning("error! Nest.SpawnImmediate invalid path");
                return null;
            }

            Stack<GameObject> pool = null;
            if (usePool)
            {
                bool first = !poolMap.TryGetValue(path, out pool);
                if (first)
                {
                    pool = new Stack<GameObject>();
                    poolMap.Add(path, pool);
                }
                sizeMap[path] = System.Math.Max(count, sizeMap.ContainsKey(path) ? sizeMap[path] : 1);

                if (first && spawnOnStart)
                {
                    for (int i = 1; i < count; i++)
                    {
                        GameObject extra = Create(path);
                        if (null == extra)
                        {
                            break;
                        }
                        extra.SetActive(false);
                        pool.Push(extra);
                    }
                }
            }

            GameObject go = null;
            while (null != pool && pool.Count > 0 && null == go)
            {
                // An object destroyed by a level load while pooled is left behind.
                go = pool.Pop();
            }
            if (null == go)
            {
                go = Create(path);
                if (null == go)
                {
                    return null;
                }
            }

            if (usePool)
            {
                spawnedMap[go] = path;
            }
            go.SetActive(active);
            return go;
        }

        public void Despawn(GameObject go)
        {
            if (null == go)
            {
                return;
            }

            string path;
            if (!spawnedMap.TryGetValue(go, out path))
            {
                LGameObject.Destroy(go);
                return;
            }

            spawnedMap.Remove(go);
            Stack<GameObject> pool = poolMap[path];
            if (pool.Count >= sizeMap[path])
            {
                LGameObject.Destroy(go);
                return;
            }

            go.SetActive(false);
            go.transform.parent = null;
            pool.Push(go);
        }

        private GameObject Create(string path)
        {
            AssetRef aRef = IResFact.Inst().LoadAssetImmediately(path);
            if (null == aRef)
            {
                return null;
            }

            GameObject go = LGameObject.Instantiate(aRef.Asset) as GameObject;
            aRef.Release();
            return go;
        }
    }
}
