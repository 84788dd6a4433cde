/*
 * Downloads a scene's bundle, switches to that scene, and tells its owner one frame later. resName
 * serves as both the bundle name and the asset name for the download.
 */
using UnityEngine;
using ZensaRix.Util;
using Welvavex.Game.Event.Extend;

namespace ZensaRix.Res.Imple
{
    public class SceneBundleLoader : LoaderBase
    {

        public SceneBundleLoader()
            : base(ELoaderType.eLoadSceneWithBundle, ELoaderPrior.ePrior1)
        {
        }

        public override void StartLoad()
        {
            if (string.IsNullOrEmpty(resName))
            {
                // Unlike the other scene loaders here, an empty name returns without calling
                // sysCB.
                Logger.Assert(false, "error! invalid resName=" + resName + " in class SceneLoader");
                return;
            }

            DownloadManager.Instance.LoadBundle(resName, resName, OnLoadFin);
        }

        private void OnLoadFin(string name, object scene)
        {
            // Loads the level by the name the download reports. LoadLevel takes effect at the end
            // of the frame, so the owner's callback is deferred one frame.
            Application.LoadLevel(name);
            WaitForNextFrame.GetInstance().WaitNextFrame(OnLoadDone);
            
        }

        private void OnLoadDone()
        {
            if (null != sysCB) { sysCB(this); }
        }
    }

}
