/*
 * Downloads a bundle and adds the scene from it additively. It then waits on the factory's
 * FindUntil search for an object with the resource's name before notifying its owner. The result
 * is that object, looked up by name in the scene.
 */
using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.Res.Imple {
    public class StoryAnimSceneLoader : LoaderBase {

        public StoryAnimSceneLoader()
            : base(ELoaderType.eLoadSceneAdd, ELoaderPrior.ePrior2) {
        }

        public override void StartLoad() {
            if (string.IsNullOrEmpty(resName)) {
                Logger.LogWarning("error! SceneAddLoader resName is null");
                // An empty name skips straight to the final callback.
                OnFindGo(resName, null);
                return;
            }

            DownloadManager.Instance.LoadBundle(resName, resName, OnLoadOverBundle);
        }

        private void OnLoadOverBundle(string str, object obj) {
            // The scene is added only once the bundle download has called back.
            IResFact.Inst().LoadSceneAdditiveAsync(str, this, "OnLoadFin", true);
        }


        public override object GetLoadResult() {
            // Searches the scene on every call instead of caching the object, and returns null
            // when no object has that name.
            return GameObject.Find(resName);
        }

        private void OnLoadFin(string name, AsyncOperation aAsyncOper) {
            // Completion waits for FindUntil to call OnFindGo, which is named here by string.
            IResFact.Inst().FindUntil(name, this, 3, "OnFindGo");
        }

        private void OnFindGo(string name, AssetRef aAsyncOper) {
            if (null != sysCB) { sysCB(this); }
        }
    }
}
