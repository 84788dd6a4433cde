/*
 * Keeps one Pool per name, which starts with the registered object as both its template and its
 * only free copy. Spawn moves copies from free to spawned and Despawn moves them back, so a copy
 * sits in one list at a time, parented under Root while free. DespawnAll, DestroySpawns and
 * ShutDown clear in widening steps: returning copies, then destroying the extra ones, then
 * dropping everything with the root.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Welvavex.GameLib.General.GoPool
{
    /// <summary>
    /// Pools of GameObjects by name under one root object kept across scenes. AddToPool
    /// registers an object as the pool's first, inactive, copy and the pool's size (count);
    /// Spawn hands out a free copy, activated, making a new copy of the first one while the
    /// pool holds fewer than count (or always, without limitCount), else null; Despawn takes a
    /// spawned copy back, inactive, under the root.
    /// </summary>
    public class GoPoolMgr : IGoPool
    {
        private class Pool
        {
            public GameObject template;
            public int count;
            public bool limitCount;
            public List<GameObject> free = new List<GameObject>();
            public List<GameObject> spawned = new List<GameObject>();
        }

        private GameObject root = null;
        private Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

        /// <summary>
        /// Made on first use and again after ShutDown; DontDestroyOnLoad keeps it and its children
        /// through scene loads.
        /// </summary>
        private GameObject Root
        {
            get
            {
                if (null == root)
                {
                    root = new GameObject("GoPool");
                    Object.DontDestroyOnLoad(root);
                }
                return root;
            }
        }

        public void AddToPool(string path, object obj, int count = 1, bool limitCount = true)
        {
            GameObject go = obj as GameObject;
            // A second registration under a used name is ignored, so the first template stays.
            if (null == go || pools.ContainsKey(path))
                return;
            Pool pool = new Pool();
            pool.template = go;
            pool.count = count;
            pool.limitCount = limitCount;
            go.SetActive(false);
            go.transform.parent = Root.transform;
            pool.free.Add(go);
            pools.Add(path, pool);
        }

        public object Spawn(string name)
        {
            Pool pool = null;
            if (!pools.TryGetValue(name, out pool))
                return null;
            // Unity's == treats destroyed objects as null, so copies destroyed elsewhere are
            // dropped here and stop counting against count.
            pool.free.RemoveAll(x => null == x);
            pool.spawned.RemoveAll(x => null == x);
            GameObject go = null;
            if (pool.free.Count > 0)
            {
                go = pool.free[0];
                pool.free.RemoveAt(0);
            }
            else if (!pool.limitCount || pool.spawned.Count < pool.count)
            {
                // Reached only when no free copy is left: with count 2, the template and one new
                // copy can be out at once, and a third Spawn returns null until one is despawned.
                if (null == pool.template)
                    return null;
                // The template is inactive, so the copy starts inactive until the SetActive below.
                go = Object.Instantiate(pool.template) as GameObject;
                go.transform.parent = Root.transform;
            }
            if (null == go)
                return null;
            go.SetActive(true);
            pool.spawned.Add(go);
            return go;
        }

        public bool Despawn(object obj)
        {
            GameObject go = obj as GameObject;
            if (null == go)
                return false;
            // The owning pool is found by searching every pool's spawned list; an object that no
            // pool has out gives false and is left untouched.
            foreach (Pool pool in pools.Values)
            {
                if (pool.spawned.Remove(go))
                {
                    go.SetActive(false);
                    go.transform.parent = Root.transform;
                    pool.free.Add(go);
                    return true;
                }
            }
            return false;
        }

        public void DespawnAll()
        {
            foreach (Pool pool in pools.Values)
            {
                // ToArray copies the list because Despawn removes from it during the loop.
                foreach (GameObject go in pool.spawned.ToArray())
                {
                    Despawn(go);
                }
            }
        }

        public void DestroySpawns()
        {
            foreach (Pool pool in pools.Values)
            {
                foreach (GameObject go in pool.spawned.ToArray())
                {
                    // The first copy stays, as the one new copies are made from.
                    if (go == pool.template)
                        Despawn(go);
                    else if (null != go)
                        Object.Destroy(go);
                }
                // Needed because destroyed copies were never removed by Despawn; free copies are
                // kept.
                pool.spawned.Clear();
            }
        }

        public void ShutDown()
        {
            // Destroying root also destroys the pooled objects still under it.
            pools.Clear();
            if (null != root)
                Object.Destroy(root);
            root = null;
        }

        public bool IsInPool(string name)
        {
            return pools.ContainsKey(name);
        }

        public object GetPoolRootObj()
        {
            return Root;
        }
    }
}
