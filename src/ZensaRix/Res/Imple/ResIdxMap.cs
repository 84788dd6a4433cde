/*
 * Maps asset names to the bundle that holds each one, filled from index text or by single
 * registrations. The first mapping for a name wins: later duplicates are logged and dropped by
 * both Register and Parse. HasRes looks up only the bare file name of a path, while GetBundle
 * needs the exact key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    public class ResIdxMap
    {
        public ResIdxMap()
        {
        }

        public void Start()
        {
        }
        
        public void Shutdown()
        {
	        Clear();
		}

	    public void Clear()
	    {
		    bundleMap.Clear();
	    }

        /// <summary>
        /// Rejects null or empty names, and keeps an existing mapping rather than overwriting it.
        /// </summary>
        public void Register(string res, string bundle)
        {
            if (res == null || res == string.Empty)
            {
                Logger.LogWarning("register res bundle, res name is illegal");
                return;
            }
            if (bundle == null || bundle == string.Empty)
            {
                Logger.LogWarning("register res bundle, bundle name is illegal");
                return;
            }
            if (bundleMap.ContainsKey(res))
            {
                Logger.LogWarning("register res bundle idx duplicated: " + res + ":" + bundle);
                return;
            }
            bundleMap.Add(res, bundle);

	        Debug.Log( "ResIdxMap Register : "+res+","+bundle );
        }

	    /// <summary>
	    /// Names come in the dictionary's enumeration order, which is not guaranteed to be any
	    /// particular order.
	    /// </summary>
	    public string[] GetAssets()
	    {
		    var assert = new string[bundleMap.Count];
		    var i = 0;
		    foreach (var k in bundleMap.Keys)
		    {
			    assert[i++] = k;
		    }
		    return assert;
	    }

        /// <summary>
        /// List.Contains removes duplicate bundles with a linear check per value, so the cost grows
        /// with the square of the mapping count.
        /// </summary>
        public string[] GetBundles()
        {
	        List<string> bundles= new List<string>();
	        foreach (var v in bundleMap.Values)
	        {
		        if(!bundles.Contains( v ))bundles.Add(v);
	        }
	        return bundles.ToArray();
        }

        public string GetBundle(string res)
        {
            if (string.IsNullOrEmpty(res))
            {
                return null;
            }

            if (!bundleMap.ContainsKey(res))
            {
                return null;
            }

            return bundleMap[res];
        }

        public bool HasRes(string path)
        {
            // Only the last path segment is checked: "ui/hud/panel" looks up "panel", while a path
            // ending in a slash gives an empty name and false.
            string assetName = Path.GetFileName(path);
            if (string.IsNullOrEmpty(assetName))
            {
                return false;
            }
            return bundleMap.ContainsKey(assetName);
        }

        public bool HasBundle(string bundle)
        {
            if (string.IsNullOrEmpty(bundle))
            {
                return false;
            }

            // ContainsValue scans every entry.
            return bundleMap.ContainsValue(bundle);
        }

        public void Parse(string data)
        {
	        Debug.Log( "ResIdxMap Parse : "+data );
			if (string.IsNullOrEmpty(data))
            {
                return;
            }

            string[] assets = data.Split('\n');
            if (assets == null || assets.Length == 0)
            {
                return;
            }

            foreach (string asset in assets)
            {
                // Each line must have exactly one colon; "hero : chars.bundle" maps "hero" to
                // "chars.bundle" after trimming, while "a:b:c" is skipped.
                string[] entry = asset.Split(':');
                if (entry == null || entry.Length != 2)
                {
                    continue;
                }

                string assetName = entry[0].Trim();
                string bundle = entry[1].Trim();
                if (string.IsNullOrEmpty(assetName) || string.IsNullOrEmpty(bundle))
                {
                    continue;
                }

                if (bundleMap.ContainsKey(assetName))
                {
                    Logger.LogWarning("duplicate idx find: " + assetName);
                }
                else
                {
                    bundleMap.Add(assetName, bundle);
                }
            }
        }

        private Dictionary<string, string> bundleMap = new Dictionary<string, string>();
    }
}
