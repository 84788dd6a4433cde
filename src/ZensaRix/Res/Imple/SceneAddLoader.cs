/*
 * Adds a named scene on top of the current ones through the resource factory, then reports
 * completion to its owner through sysCB.
 */
using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.Res.Imple
{
    public class SceneAddLoader : LoaderBase
    {

        public SceneAddLoader()
            : base(ELoaderType.eLoadSceneAdd, ELoaderPrior.ePrior2)
        {
        }

        public override void StartLoad()
        {
            if (string.IsNullOrEmpty(resName))
            {
                Logger.LogWarning("error! SceneAddLoader resName is null");
                // An empty name still finishes at once, so the owner's callback runs.
                OnLoadFin(resName, null);
                return;
            }

            // The callback is named by a string here and must match the OnLoadFin method name.
            IResFact.Inst().LoadSceneAdditiveAsync(resName, this, "OnLoadFin", true);
        }


        /// <summary>
        /// An additively loaded scene yields no object result.
        /// </summary>
        public override object GetLoadResult()
        {
            return null;
        }

        private void OnLoadFin(string name, AsyncOperation aAsyncOper)
        {            
            if (null != sysCB) { sysCB(this); }

        }

    }

}
