/*
 * Keeps a registry of GUI assets keyed by language, then numeric id, then GUIAssetType, where each
 * entry holds an asset string and a scale. It also creates GUIFrame subclasses by reflection.
 * RegisterGuiAsset builds the nested dictionaries as needed, IsLoading reports whether cbDic has
 * entries, and Shutdown empties all three dictionaries.
 */
using ZensaRix.Util;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZensaRix.UI
{
    internal class GUIFrameBuilder
    {
        class FrameGoInfo
        {
            public string asset = string.Empty;
            public Vector2 scale = Vector2.one;

            public FrameGoInfo(string asset, Vector2 scale)
            {
                this.asset = asset;
                this.scale = scale;
            }
        }

        class LoadAssetInfo
        {
            public string asset = string.Empty;
            public int id = 1;
            public Vector2 scale = Vector2.one;
            public LoadAssetInfo(string asset, int id, Vector2 scale)
            {
                this.asset = asset;
                this.id = id;
                this.scale = scale;
            }
        }

        public delegate void LoadFinishCallback(string name,int id);

        /// <summary>
        /// Lookup is assetDic[lang][id][type]. Inner dictionaries are created on first registration
        /// and removed only by Shutdown.
        /// </summary>
        Dictionary<string, Dictionary<int, Dictionary<GUIAssetType, FrameGoInfo>>> assetDic = new Dictionary<string, Dictionary<int, Dictionary<GUIAssetType, FrameGoInfo>>>();
        Dictionary<string, LoadAssetInfo> frameDic = new Dictionary<string, LoadAssetInfo>();
        Dictionary<string, LoadFinishCallback> cbDic = new Dictionary<string, LoadFinishCallback>();

        public GUIFrameBuilder()
        {

        }

        public void Start()
        {
        }

        public void Shutdown()
        {
            assetDic.Clear();
            frameDic.Clear();
            cbDic.Clear();
        }

        /// <summary>
        /// True while cbDic holds any entry.
        /// </summary>
        public bool IsLoading() { return cbDic.Count > 0; }

        public void RegisterGuiAsset(string lang, int id, GUIAssetType type, string asset, Vector2 scale)
        {
            Dictionary<int, Dictionary<GUIAssetType, FrameGoInfo>> langDic = null;
            if (assetDic.ContainsKey(lang))
            {
                langDic = assetDic[lang];
            }
            else
            {
                langDic = new Dictionary<int, Dictionary<GUIAssetType, FrameGoInfo>>();
                assetDic.Add(lang, langDic);
            }


            Dictionary<GUIAssetType, FrameGoInfo> idDic = null;
            if (langDic.ContainsKey(id))
            {
                idDic = langDic[id];
            }
            else
            {
                idDic = new Dictionary<GUIAssetType, FrameGoInfo>();
                langDic.Add(id, idDic);
            }
            // The first registration for a language, id and type wins. A repeat only logs a
            // warning and keeps the stored asset and scale, but any missing outer dictionaries
            // have already been created by this point.
            if (idDic.ContainsKey(type))
            {
                Logger.LogWarning("duplicate: " + lang + ":" + id + ":" + type + ":" + asset);
                return;
            }

            idDic.Add(type, new FrameGoInfo(asset, scale));
        }

        public T NewGuiFrame<T>(int id) where T : GUIFrame
        {
            // T needs a public constructor taking a single int, or Activator.CreateInstance throws
            // MissingMethodException.
            object[] args = { id };
            return (T)Activator.CreateInstance(typeof(T), args);
        }
    }
}
