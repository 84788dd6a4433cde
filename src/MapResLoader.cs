/*
 * Loads, shows, hides and destroys one map's layer prefabs, one per sky layer of the sibling
 * PanWithMultiLayerSky. Each layer that is not ignored is loaded from Resources at resPath plus
 * its prefab name. It is instantiated under the matching layerRoots entry, renamed to mapName and
 * cached in assets by path. Immediate loads show the instance, while async preloads keep it
 * inactive. UnloadRes destroys the instances by finding children named mapName and clears the
 * cache, so the next load starts again from Resources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZensaRix.Util;
[RequireComponent(typeof(PanWithMultiLayerSky))]
public class MapResLoader : MonoBehaviour
{
        public int loaderIdx = 0;
        public string mapName = string.Empty;
        public string resPath = string.Empty;
        /// <summary>
        /// Entry i pairs with layerRoots[i] and ignoreLayers[i]; an empty entry skips that layer.
        /// </summary>
        public List<string> layerPrefab = new List<string>();
        private PanWithMultiLayerSky panMultiLayer = null;
        /// <summary>
        /// Keyed by the full Resources path, so two layers naming the same prefab share one entry
        /// and only the first instance is cached.
        /// </summary>
        public Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

        void Awake()
        {
                panMultiLayer = GetComponent<PanWithMultiLayerSky>();
        }

        void Start()
        {

        }

        void Update()
        {
        }
        /// <summary>
        /// ignoreLayers must have at least layerPrefab.Count entries. With isPre each layer runs as
        /// its own coroutine, and cb fires once per newly loaded layer, not once for the whole
        /// call.
        /// </summary>
        public void LoadRes(List<bool> ignoreLayers, bool isPre = false, Void_Void cb = null)
        {
                for (int i = 0, maxCount2 = layerPrefab.Count; i < maxCount2; ++i)
                {
                        if (ignoreLayers[i])
                        {
                                continue;
                        }
                        if (string.IsNullOrEmpty(layerPrefab[i]))
                        {
                                continue;
                        }
                        if (isPre)
                        {
                                StartCoroutine(LoadAsync(i, cb));
                        }
                        else
                        {
                                LoadImmediately(i);
                        }
                }
        }

        public void LoadImmediately(int i)
        {
                string path = string.Empty;
                path = resPath + layerPrefab[i];
                // A cached instance is reactivated instead of being loaded again.
                if (assets.ContainsKey(path))
                {
                        assets[path].SetActive(true);
                }
                else
                {
                        Object resObj = Resources.Load(path);
                        GameObject gameObj = InstantPrefab(i, resObj);
                        gameObj.SetActive(true);
                        if (!assets.ContainsKey(path))
                        {
                                assets.Add(path, gameObj);
                        }
                }
        }

        private IEnumerator LoadAsync(int i, Void_Void cb)
        {
                string path = string.Empty;
                path = resPath + layerPrefab[i];
                if (assets.ContainsKey(path))
                {
                        // A preload of a layer that is already cached hides it rather than loading
                        // it.
                        assets[path].SetActive(false);
                }
                else
                {
                        ResourceRequest resObj = Resources.LoadAsync(path);
                        yield return resObj;
                        // Another load of the same path can finish during the yield, for example a
                        // LoadImmediately call in the meantime. This check then keeps that first
                        // instance and creates no second one.
                        if (!assets.ContainsKey(path))
                        {
                                GameObject gameObj = InstantPrefab(i, resObj.asset);
                                gameObj.SetActive(false);
                                assets.Add(path, gameObj);
                        }
                        // cb runs only after a real async load, not when the path was already
                        // cached.
                        if (null != cb)
                        {
                                cb();
                        }
                }
        }

        private GameObject InstantPrefab(int index, Object obj)
        {
                GameObject prefab = Object.Instantiate(obj) as GameObject;
                Transform tran = panMultiLayer.layerRoots[index];
                prefab.transform.parent = tran;
                prefab.transform.localPosition = Vector3.zero;
                // UnloadRes finds the instance by this name, so mapName must not change while
                // anything is loaded.
                prefab.name = mapName;
                return prefab;
        }
        public void UnloadRes(List<bool> ignoreLayers)
        {
                // Walks layerRoots rather than layerPrefab, so ignoreLayers must cover every layer
                // root.
                for (int i = 0, maxCount = panMultiLayer.layerRoots.Count; i < maxCount; ++i)
                {
                        if (ignoreLayers[i])
                        {
                                continue;
                        }
                        Transform mapTran = null;
                        if (null != panMultiLayer.layerRoots[i])
                        {
                                // FindChild returns a single child, so at most one instance per
                                // layer root is destroyed.
                                mapTran = panMultiLayer.layerRoots[i].transform.FindChild(mapName);
                        }
                        if (null == mapTran)
                        {
                                continue;
                        }
                        Object.DestroyImmediate(mapTran.gameObject);
                }
                // The whole cache is emptied, including entries for ignored layers.
                assets.Clear();
        }
}
