/*
 * Tracks bundle requests so that each listener is called once a bundle and its dependency bundles
 * no longer resolve to remote URLs. GetBundle works out which of those bundles are still remote
 * and records them in loadingMap under the requested name, with the listeners in funcMap. It then
 * queues a download for each one. OnLoadFinish strikes the finished bundle from every pending list
 * and calls the listeners of any list that empties. Requests made while those listeners run are
 * parked in waitMap and moved into the loading maps on the next Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
	public class BundleMgr
	{
		private ResMgr owner;
		/// <summary>
		/// Set only while OnLoadFinish runs. While it is true, GetBundle defers new requests to
		/// waitMap instead of touching loadingMap and funcMap, which OnLoadFinish is enumerating.
		/// </summary>
		private bool in_call_back = false;

		private Dictionary<string,List<BundleLoadListener>> funcMap = new Dictionary<string,List<BundleLoadListener>>();
		/// <summary>
		/// Maps each requested name to the bundles still awaited for it; an entry whose list is
		/// empty counts as loaded.
		/// </summary>
		private Dictionary<string,List<string>> loadingMap = new Dictionary<string,List<string>>();
		private Dictionary<string, List<BundleLoadListener>> waitMap = new Dictionary<string, List<BundleLoadListener>> ();

		public BundleMgr (ResMgr owner)
		{
			this.owner = owner;
		}

		private ResLoader Loader {
			get {
				return owner.Loader;
			}
		}

		private ResCacheMgr CacheMgr {
			get {
				return owner.CacheMgr;
			}
		}

		private BundleDepMap DepMap{
			get{
				return owner.BundleDepMap;
			}
		}

		public void Start(){
		}

		public void Shutdown(){
			Clear ();
		}

		public void Update(){
			UpdateWaitMap ();
		}

		internal void Clear(){
			loadingMap.Clear ();
			funcMap.Clear ();
		}

		public void GetBundle(string name,BundleLoadListener listener){
			if(string.IsNullOrEmpty(name)){
				Logger.LogWarning ("illegal bundle name");
				return;
			}

			if (listener == null) {
				Logger.LogWarning ("listener is null");
				return;
			}


			// Holds the dependencies followed by name itself, filtered to those the cache still
			// resolves to a remote URL; e.g. dependencies [A, B] where only B and name are remote
			// give [B, name].
			List<string> bundles = GetRemoteBundles(name);

			if (bundles.Count == 0) {
				listener.Invoke (name);
				return;
			}

			if (loadingMap.ContainsKey (name) 
				&& loadingMap [name].Count == 0) {
				listener.Invoke (name);
				return;
			}

			if (in_call_back) {
				List<BundleLoadListener> listeners = null;
				if (waitMap.ContainsKey (name)) {
					listeners = waitMap [name];
				} else {
					listeners = new List<BundleLoadListener> ();
					waitMap.Add (name, listeners);
				}

				listeners.Add (listener);
				return;
			}

			// A request already in flight just adds its listener, so a second request for the same
			// name queues no new downloads.
			if (loadingMap.ContainsKey (name))
			{
				if (!funcMap.ContainsKey (name)) {
					Logger.LogWarning ("bundle is loading but funcMap do not know:" + name);
				}

				funcMap [name].Add (listener);

			} else {
				loadingMap.Add (name, bundles);
				List<BundleLoadListener> temp = new List<BundleLoadListener> ();
				temp.Add (listener);
				funcMap.Add (name, temp);

				foreach (string bundle in bundles) {
					Loader.AddWWWFileDownloadTask (bundle, OnLoadFinish, false);
				}
			}

		}

		private void OnLoadFinish(string name, WWW www){
			in_call_back = true;

			List<string> removeKeys = new List<string> ();

			// A shared dependency can appear under several keys, so one finished download can
			// complete several requests at once.
			foreach (string key in loadingMap.Keys) {
				List<string> loadingBundles = loadingMap [key];

				List<string> removeBundles = new List<string> ();

				foreach(string loading in loadingBundles){
					if (loading == name) {
						removeBundles.Add (loading);
					}
				}

				foreach (string remove in removeBundles) {
					loadingBundles.Remove (remove);
				}

				if (loadingBundles.Count == 0) {
					foreach (BundleLoadListener listener in funcMap[key]) {
						listener.Invoke (key);
					}

					removeKeys.Add (key);
				}
			}

			// Removal waits until here because the dictionary cannot change while its keys are
			// being enumerated above.
			foreach (string remove in removeKeys) {
				loadingMap.Remove (remove);
				funcMap.Remove (remove);
			}

			in_call_back = false;
		}

		/// <summary>
		/// Runs from Update, outside OnLoadFinish, so it can add to loadingMap and funcMap
		/// directly.
		/// </summary>
		private void UpdateWaitMap(){
			foreach (string key in waitMap.Keys) {
				List<string> bundles = GetRemoteBundles (key);
				// Everything may have arrived between the deferral and this frame, in which case
				// the parked listeners are called at once.
				if (bundles.Count == 0) {
					foreach (BundleLoadListener listener in waitMap[key]) {
						listener.Invoke (key);
					}
				} else {
					if (loadingMap.ContainsKey (key)) {
						foreach (string bundle in bundles) {
							if (!loadingMap[key].Contains(bundle)) {
								Logger.LogWarning ("error: why dep not in local: " + bundle + " : " + key);
								loadingMap[key].Add (bundle);
							}
						}

						foreach (BundleLoadListener listener in waitMap[key]) {
							funcMap[key].Add (listener);
						}
					} else {
						loadingMap.Add (key, bundles);
						// funcMap takes the waitMap list itself; waitMap.Clear below drops only
						// the dictionary entries, not the list.
						funcMap.Add (key, waitMap[key]);
					}
						
					foreach (string bundle in bundles) {
						Loader.AddWWWFileDownloadTask (bundle, OnLoadFinish, false);
					}
				}
			}

			waitMap.Clear ();
		}

		private List<string> GetRemoteBundles(string name){
			string[] depBundles = DepMap.GetDepBundles (name);
			List<string> bundles = new List<string> ();
			if (depBundles != null) {
				bundles = new List<string> (depBundles);
			}

			// The requested bundle is checked last, after its dependencies.
			bundles.Add (name);

			List<string> rst = new List<string> ();
			foreach (string bundle in bundles) {
				if(CacheMgr.IsUrlRemote(CacheMgr.AvailableUrl(bundle))){
					rst.Add (bundle);
				}
			}

			return rst;
		}
	}
}
