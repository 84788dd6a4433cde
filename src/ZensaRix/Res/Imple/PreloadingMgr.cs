using System.Collections.Generic;
using ZensaRix.Util;

namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// The preload queue: AddRes queues a loader, StartLoad runs the queue one loader at a time,
    /// lower ELoaderPrior first and in order of adding within a priority, and calls each caller's
    /// callback as its loader ends. The done callbacks given to StartLoad are called once the queue
    /// is empty (at once when there is nothing to load). Entries added while it runs join the run.
    /// </summary>
    public class PreloadingMgr : IPreloadMgr
    {
        private List<LoaderBase> waitList = new List<LoaderBase>();
        private List<Void_Void> doneCBs = new List<Void_Void>();
        private LoaderBase curLoader = null;

        public void Start()
        {
        }

        public void ShutDown()
        {
            waitList.Clear();
            doneCBs.Clear();
            curLoader = null;
        }

        public void AddRes(ELoaderType type, string res, Void_Str_Obj userCB, string bundleName = "")
        {
            LoaderBase loader = CreateLoader(type);
            if (null == loader)
            {
                Logger.LogWarning("error! no loader for type " + type + " res=" + res);
                return;
            }

            loader.resName = res;
            loader.bundleName = bundleName;
            loader.userCB = userCB;

            // Stable by priority: behind every queued loader of the same or a lower priority.
            int index = waitList.Count;
            while (index > 0 && waitList[index - 1].Prior > loader.Prior)
            {
                index--;
            }
            waitList.Insert(index, loader);
        }

        public void StartLoad(Void_Void loadDoneCB)
        {
            if (null != loadDoneCB)
            {
                doneCBs.Add(loadDoneCB);
            }

            if (null == curLoader)
            {
                LoadNext();
            }
        }

        private void LoadNext()
        {
            if (waitList.Count <= 0)
            {
                curLoader = null;
                List<Void_Void> cbs = new List<Void_Void>(doneCBs);
                doneCBs.Clear();
                foreach (Void_Void cb in cbs)
                {
                    cb();
                }
                return;
            }

            curLoader = waitList[0];
            waitList.RemoveAt(0);
            curLoader.sysCB = OnLoaderDone;
            curLoader.StartLoad();
        }

        private void OnLoaderDone(LoaderBase loader)
        {
            if (loader != curLoader)
            {
                return;
            }

            if (null != loader.userCB)
            {
                loader.userCB(loader.resName, loader.GetLoadResult());
            }
            LoadNext();
        }

        private LoaderBase CreateLoader(ELoaderType type)
        {
            switch (type)
            {
                case ELoaderType.eLoadScene:
                    return new SceneLoader();
                case ELoaderType.eLoadSceneAdd:
                    return new SceneAddLoader();
                case ELoaderType.eLoadStoryAnim:
                    return new StoryAnimSceneLoader();
                case ELoaderType.eLoadSceneWithBundle:
                    return new SceneBundleLoader();
            }
            return null;
        }
    }
}
