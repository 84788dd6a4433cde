/*
 * A holder for a resource path, a spawn count, a spawn-on-start flag and a completion callback.
 * Only cb and usePool can be changed after construction.
 */
using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.Res {
    internal sealed class NestSyncAsset {

        public Void_Str_Obj cb = null;
        public bool usePool = false;
        string mPath = null;
        bool mSpawnOnStart = false;
        /// <summary>
        /// The default of 1 is always replaced by the count passed to the constructor.
        /// </summary>
        int mCount = 1;

        public NestSyncAsset(Void_Str_Obj _cb, bool _usePool, string _path, bool _spawnOnStart, int _count) {
            cb = _cb;
            usePool = _usePool;
            mPath = _path;
            mSpawnOnStart = _spawnOnStart;
            mCount = _count;
        }

        public bool SpawnOnStart {
            get { return mSpawnOnStart; }
        }

        public int Count {
            get { return mCount; }
        }

        public string Path {
            get { return mPath; }
        }
    }
}
