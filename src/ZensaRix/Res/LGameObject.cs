/*
 * Static wrappers over Unity's Object.Instantiate and Object.Destroy. On a null argument they log
 * a warning and do nothing else.
 */
using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.Res {
    public class LGameObject {
        public static Object Instantiate(Object asset) {
            // Returns null for a null asset, where Unity itself would throw.
            if (null == asset) {
                Logger.LogWarning("Instantiate asset is Null!");
                return null;
            }

            return Object.Instantiate(asset);
        }

        public static void Destroy(Object obj) {
            // Unity's == treats a destroyed object as null too, so an already destroyed object is
            // logged and skipped.
            if (null == obj) {
                Logger.LogWarning("Destroy obj is Null!");
                return;
            }

            Object.Destroy(obj);
        }

        public static void DestroyImmediate(Object obj) {
            if (null == obj) {
                Logger.LogWarning("Destroy obj is Null!");
                return;
            }

            Object.Destroy(obj);
        }
    }
}
