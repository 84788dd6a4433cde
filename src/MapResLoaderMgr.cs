/*
 * Keeps map resources loaded around the current page by listening to the page scroll callback of
 * PanWithMultiLayerSky. Pages are mapped to MapResLoader components through useLoaderForPage, and
 * loaders are looked up by their loaderIdx. On a page change it unloads loaders that fall out of
 * range, loads the destination loader's layers visibly and preloads its two neighbours hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using ZensaRix.Util;
using ZensaRix.Time;

[RequireComponent(typeof(PanWithMultiLayerSky))]
public class MapResLoaderMgr : MonoBehaviour
{
        public int delay = 0;
        private PanWithMultiLayerSky panMultiLayer = null;
        /// <summary>
        /// Page index to loaderIdx; pages outside the list map to -1, which matches no loader.
        /// </summary>
        public List<int> useLoaderForPage = new List<int>();
        public List<bool> ignoreLayers = new List<bool>();
        private Dictionary<int, MapResLoader> resLoaderComps = new Dictionary<int, MapResLoader>();

        void Awake()
        {
                panMultiLayer = gameObject.GetComponent<PanWithMultiLayerSky>();
                // Registered in Awake, so it is in place before any page change.
                panMultiLayer.onPageScroll += OnPageScroll;

                MapResLoader[] comps = gameObject.GetComponents<MapResLoader>();
                resLoaderComps.Clear();
                for (int i = 0, maxCount = comps.Length; i < maxCount; ++i)
                {
                        // Dictionary.Add throws if two MapResLoader components share a loaderIdx.
                        resLoaderComps.Add(comps[i].loaderIdx, comps[i]);
                }
        }

        void Start()
        {

        }

        private bool OnPageScroll(int desPageIdx, int curPageIdx)
        {
                if (curPageIdx == desPageIdx)
                {
                        return false;
                }
                int curLoaderIdx = -1;
                int desLoaderIdx = -1;
                if (curPageIdx >= 0 && curPageIdx < useLoaderForPage.Count)
                {
                        curLoaderIdx = useLoaderForPage[curPageIdx];
                }
                if (desPageIdx >= 0 && desPageIdx < useLoaderForPage.Count)
                {
                        desLoaderIdx = useLoaderForPage[desPageIdx];
                }
                int deleteIdx = -1;
                if (curLoaderIdx == desLoaderIdx)
                {
                        return false;
                }
                // Example: moving from loader 0 to loader 3 unloads 0, 1 and -1 (which is
                // ignored); then 3 loads and 4 and 2 preload.
                if (Mathf.Abs(desLoaderIdx - curLoaderIdx) > 1)// 跳了多个  先卸载所有准备加载的
                {
                        deleteIdx = curLoaderIdx;
                        Unload(deleteIdx);
                        Unload(deleteIdx + 1);
                        Unload(deleteIdx - 1);
                }
                else
                {
                        // For a one-step move this unloads the neighbour that is now two away: 1
                        // to 2 unloads 0, and 2 to 1 unloads 3. The first change, from -1 to 0,
                        // gives -2, which Unload ignores.
                        deleteIdx = (desLoaderIdx > curLoaderIdx) ? curLoaderIdx - 1 : curLoaderIdx + 1;
                        Unload(deleteIdx);
                }

                // The range test uses the loader count, so loaderIdx values are expected to run
                // from 0 to count-1 without gaps.
                if (desLoaderIdx >= 0 && desLoaderIdx < resLoaderComps.Count)
                {
                        MapResLoader resLoader = resLoaderComps[desLoaderIdx];
                        resLoader.LoadRes(ignoreLayers);
                        if (resLoaderComps.ContainsKey(desLoaderIdx + 1))
                        {
                                resLoader = resLoaderComps[desLoaderIdx + 1];
                                resLoader.LoadRes(ignoreLayers, true);

                        }
                        if (resLoaderComps.ContainsKey(desLoaderIdx - 1))
                        {
                                resLoader = resLoaderComps[desLoaderIdx - 1];
                                resLoader.LoadRes(ignoreLayers, true);
                        }
                }

                // Returns false earlier when the page or the loader is unchanged.
                return true;
        }

        private void Unload(int deleteIdx)
        {
                // Indices out of range, including -1, are ignored.
                if (deleteIdx >= 0 && deleteIdx < resLoaderComps.Count)
                {
                        MapResLoader resLoader = resLoaderComps[deleteIdx];
                        resLoader.UnloadRes(ignoreLayers);
                }
        }

}
