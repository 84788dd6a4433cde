using UnityEngine;
using Welvavex.GameLib;

namespace Welvavex.GameLib.General.GoPool
{
    /// <summary>
    /// Pool keyed by path strings. Spawn, IsInPool and AddToPool must use the same key.
    /// </summary>
    public interface IGoPool
    {
        /// <summary>
        /// 放入pool, 可以看做是注册
        /// </summary>
        /// <param name="path">name + extent, being used as pool ID</param>
        /// <param name="obj">abstract ID</param>
        void AddToPool(string path, object obj, int count = 1, bool limitCount = true);

        object Spawn(string name);

        /// <summary>
        /// Returns a bool, so callers can tell whether the object was taken back.
        /// </summary>
        bool Despawn(object obj);

        void DespawnAll();

        /// <summary>
        /// 销毁所有spawns（例如关卡结束，切换场景）
        /// </summary>
        void DestroySpawns();

        /// <summary>
        /// 释放所有资源
        /// </summary>
        void ShutDown();

        bool IsInPool(string name);

        object GetPoolRootObj();
    }

    /// <summary>
    /// Pooled objects carry their own IsInPool flag so the pool state can be read from the item.
    /// </summary>
    public interface IPoolItem
    {
        bool IsInPool { get; set; }
    }
}
