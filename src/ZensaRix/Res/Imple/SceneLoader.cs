/*
 * Replaces the current scene asynchronously through the resource factory. When the load completes,
 * it releases that scene's bundle and notifies its owner.
 */
using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.Res.Imple
{
    public class SceneLoader : LoaderBase
    {

        public SceneLoader()
            : base(ELoaderType.eLoadScene, ELoaderPrior.ePrior1)
        {
        }

        public override void StartLoad()
        {
            if (string.IsNullOrEmpty(resName))
            {
                Logger.Assert(false, "error! invalid resName=" + resName + " in class SceneLoader");
                // An empty name still runs the completion path, so the owner is notified.
                OnRecvAsynOperCB(resName, null);
                return;
            }

            // The callback is named by a string and must match OnRecvAsynOperCB.
            IResFact.Inst().LoadSceneAsync(resName, this, "OnRecvAsynOperCB", true);
        }


        private void OnRecvAsynOperCB(string name, AsyncOperation aAsyncOper)
        {
            OnLoadDone();
        }

        private void OnLoadDone()
        {
            // The bundle is released only after the scene load has finished, and before control
            // returns through sysCB.
            IResFact.Inst().ReleaseSceneBundle(resName);
            if (null != sysCB) { sysCB(this); }

        }

    }
}
