/*
 * Implements IRes by passing asset, scene, WWW-file and per-frame update calls to the shared
 * ResMgr instance, wrapping each caller's target object and method name in a listener. It also
 * resolves platform resource folders, copies files between the packaged and local folders, and
 * reads text files. On Android it uses WWW when the source is the packaged folder, because
 * streaming assets sit inside the APK there. Asynchronous copies wait in cpyFileCB, keyed by URL,
 * until DoCopy writes the bytes and fires the caller's callback. PrepareForBundle either parses
 * the local bundle map and dependency files or, when either is missing, first reads the packaged
 * checksum.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using ZensaRix.Util;

namespace ZensaRix.Res.Imple
{
    public class ResImpl : IRes
    {
        /// <summary>
        /// Singleton taken in the constructor; every forwarding method relies on it.
        /// </summary>
        private ResMgr resMgrImpl = null;
        bool alreadyInit = false;
        WWW srcFile = null;
        Void_Void alreadyCallBack;
        /// <summary>
        /// Index file names resolved against the local folder; PrepareForBundle treats the local
        /// copy as ready only when both files exist there.
        /// </summary>
        string bundDepFile = "bundle_dep.txt_idx";
        string bundMapFile = "bundle_map.txt_idx";
        string checksumFile = "checksum";
        /// <summary>
        /// Raw text of the packaged checksum file, set by PrepareForBundle or LoadChecksumIsDone
        /// just before CpyOrigToLocal runs.
        /// </summary>
        string checksum = string.Empty;

        int maxCopyNum = 100000;
        string finishDownFile = "finishDown.txt";

        /// <summary>
        /// Pending Android copies keyed by the WWW URL built in CpyFile. DoCopy looks up the name
        /// it is given, so that name must equal this URL for the callback to fire and the entry to
        /// be removed.
        /// </summary>
        Dictionary<string, Void_String> cpyFileCB
            = new Dictionary<string, Void_String>();
        public ResImpl()
        {
            resMgrImpl = ResMgr.GetInstance();
        }

        public void Start()
        {
        }

        public void ShutDown()
        {
        }
 
        /// <summary>
        /// Synchronous load. A non-null result has its reference count raised, so the caller holds
        /// one reference; a null result is passed back untouched.
        /// </summary>
        public AssetRef LoadAssetImmediately(string name, bool useLocal)
        {
            AssetRef aRef = resMgrImpl.GetAsset(name,useLocal);
            if(null != aRef)
            {
                aRef.AddRef();
            }
            return aRef; 
        }

        public void FindUntil(string name, object target, float limit,
            string methodName)
        {
            resMgrImpl.FindUntil(name, limit, new AssetLoadListener(target, methodName));
        }

        public void LoadDbt(string dbtName, object target, string methodName)
        {
            resMgrImpl.LoadDbt(dbtName, new AssetLoadListener(target, methodName));
        }

        public void LoadAssetAsync(string name, object target, string methodName,
            bool useLocal, ELoadAsyncChannel channel)
        {
            resMgrImpl.GetAssetAsync(name, new AssetLoadListener(target, methodName),
                useLocal, channel);
        }

        public void LoadSceneAsync(string name, object target, string methodName,
            bool useLocal)
        {
            resMgrImpl.GetSceneAsync(name, new SceneLoadListener(target, methodName),
                useLocal);
        }

        public void LoadSceneAdditiveAsync(string name, object target, string methodName,
            bool useLocal)
        {
            resMgrImpl.GetSceneAdditiveAsync(name,
                new SceneLoadListener(target, methodName), useLocal);
        }

        public void LoadSceneAdditive(string name)
        {
            resMgrImpl.GetSceneAdditive(name);
        }

        public void ReleaseSceneBundle(string name)
        {
            resMgrImpl.ReleaseSceneBundle(name);
        }

        public void LoadWWWFile(string name, object target, string methodName, bool forceRemote)
        {
            resMgrImpl.GetWWWFile(name, new WWWLoadListener(target, methodName), forceRemote);
        }

        public void Update()
        {
            resMgrImpl.Update();
        }

        public void GC()
        {
            resMgrImpl.GC();
        }

        /// <summary>
        /// Local types point at dataPath/LocalRes, except on Android and iOS, where they use the
        /// writable persistentDataPath. Packaged types point inside the build's resource folder.
        /// Any other enum value returns an empty string.
        /// </summary>
        public string GetResPath(EResPathType type)
        {
            string path = string.Empty;
            switch(type)
            {
                case EResPathType.eLocal:
                case EResPathType.CC_EDITOR:
                case EResPathType.EPT_ASB_UPD_PATH:
                    {
                        path = Application.dataPath + "/LocalRes";
                        if (Application.platform == RuntimePlatform.Android ||
                            Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            path = Application.persistentDataPath;
                        }
                    }
                    break;
                case EResPathType.eOrig:
                case EResPathType.CC_PACK:
                    {
                        // This iphone folder is the default for every platform other than iOS and
                        // Android, which replace it below.
                        path = Application.streamingAssetsPath + "/res/iphone";
                        if (Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            path = Application.dataPath + "/Raw/res/iphone";
                        }
                        else if (Application.platform == RuntimePlatform.Android)
                        {
                            path = Application.streamingAssetsPath + "/res/android";
                        }
                    }
                    break;
            }
            return path;
        }

	    private string GetUrlForWWW(string path)
	    {
		    if(path.StartsWith("http://"))
		    {
			    return path;
		    }
		
		    if(path.StartsWith("file://"))
		    {
			    return path;
		    }
		
		    if(path.StartsWith("jar:file://"))
		    {
			    return path;
		    }
		
		    return "file://" + path;
	    }

	    /// <summary>
	    /// Returns true once the copy is done or, on the Android packaged path, once the WWW load
	    /// has been requested; the callback then fires later from DoCopy. On that path desPath is
	    /// not used: DoCopy writes into the local folder under the source's file name. Any
	    /// exception goes to Logger.Assert and the method returns false.
	    /// </summary>
	    public bool CpyFile(EResPathType srcType, string srcPath, string desPath, 
		    Void_String cpyFinCb)
        {
            try
            {
                if (Application.platform == RuntimePlatform.Android &&
                    EResPathType.eOrig == srcType)
                {
					string strUrl = GetUrlForWWW(srcPath);
                    IResFact.Inst().LoadWWWFile(strUrl, this, "DoCopy", false);

                    // A second request for the same URL starts another load and replaces the
                    // stored callback, so only the latest callback fires.
                    if(cpyFileCB.ContainsKey(strUrl))
                    {
					    cpyFileCB[strUrl] = cpyFinCb;
					    Logger.LogWarning("Warning! duplicate register cpyFinCb! file="+strUrl);
                    }
				    else
				    {
					    cpyFileCB.Add(strUrl, cpyFinCb);
				    }
                }
                else
                {
                    // Overwrites an existing destination. The callback runs synchronously with the
                    // source path, not the destination.
                    File.Copy(srcPath, desPath, true);

                    if(null != cpyFinCb)
                    {
    					cpyFinCb(srcPath);
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Assert(false, e.ToString());
            }
            return false;
        }

	    /// <summary>
	    /// WWW load callback for CpyFile. The packaged version file is renamed, so
	    /// '.../curSrcVersion' lands at '&lt;local&gt;/localVer.txt', the path GetLocalVerFilePath
	    /// returns. Every other file keeps its name. The entry is removed after firing, so a later
	    /// copy of the same URL registers afresh.
	    /// </summary>
	    private void DoCopy(string name, WWW data)
        {
            string cpyFileName = name;
            if (Path.GetFileNameWithoutExtension(name).Equals("curSrcVersion"))
            {
                cpyFileName = "localVer.txt";
            }
            string path = GetResPath(EResPathType.eLocal) + "/" + Path.GetFileName(cpyFileName);
            File.WriteAllBytes(path, data.bytes);
            Logger.LogMsg("copySuccess:" + path);

		    if(cpyFileCB.ContainsKey(name))
		    {
			    if(null != cpyFileCB[name])
			    {
				    cpyFileCB[name](name);
			    }
			    cpyFileCB.Remove(name);
		    }
        }

        /// <summary>
        /// Returns the file's lines, or null if reading throws.
        /// </summary>
        public string[] ReadTxtFile(EResPathType srcType, string srcPath)
        {
            try
            {
                Logger.LogMsg("UPDATE! ReadTxtFile PATH = " + srcPath);

                if (Application.platform == RuntimePlatform.Android)
                {
                    if (EResPathType.eOrig == srcType)
                    {
                        // The packaged folder on Android is read through WWW and waited on in a
                        // loop until isDone, so the call blocks the calling thread until the data
                        // arrives.
                        WWW www = new WWW(srcPath);

                        while (!www.isDone)
                        {
                        }

                        string data = www.text;
                        // Splitting only on '\n' differs from ReadAllLines: 'a\nb\n' yields 'a',
                        // 'b' and an empty last entry, and any '\r' stays on its line.
                        return data.Split('\n');
                    }
                    else
                    {
                        return File.ReadAllLines(srcPath);
                    }
                }
                else
                {
                    return File.ReadAllLines(srcPath);
                }
            }
            catch (Exception e)
            {
                Logger.LogWarning("error! ReadTxtFile failed! " + e.ToString());
            }
            return null;
        }

        /// <summary>
        /// Takes the ready path when both index files exist locally. Otherwise it loads the
        /// packaged checksum and moves on to CpyOrigToLocal, which on Android happens in
        /// LoadChecksumIsDone once the WWW load finishes and elsewhere happens at once.
        /// </summary>
        private void PrepareForBundle()
        {
            if (!File.Exists(GetResPath(EResPathType.eLocal) + "/" + bundDepFile) ||
                !File.Exists(GetResPath(EResPathType.eLocal) + "/" + bundMapFile))
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    IResFact.Inst().LoadWWWFile(checksumFile, this, "LoadChecksumIsDone", false);
                }
                else
                {
                    StreamReader sr = new StreamReader(GetResPath(EResPathType.eOrig) + "/" + checksumFile);
                    this.checksum = sr.ReadToEnd();
                    CpyOrigToLocal();
                }
            }
            else
            {
                //如果资源已经齐全，则直接进入游戏
                InitBundleIndex();
                // The map is parsed before the dependencies, and the callback fires before
                // alreadyInit is set.
                InitBundleDep();
                if (null != alreadyCallBack)
                {
                    alreadyCallBack();
                }
                alreadyInit = true;
            }
        }

        private void LoadChecksumIsDone(string name, WWW data)
        {
            Logger.LogWarning("checksumCallBack");
            this.checksum = data.text;
            CpyOrigToLocal();
        }

        private void CpyOrigToLocal()
        {
        }

        /// <summary>
        /// Resolves one folder above the packaged folder: on Android
        /// '.../res/android/../curSrcVersion' is '.../res/curSrcVersion'.
        /// </summary>
        private string GetOrigVerFilePath()
        {
            return GetResPath(EResPathType.eOrig) + "/../curSrcVersion";
        }

        private string GetLocalVerFilePath()
        {
            return GetResPath(EResPathType.eLocal) + "/localVer.txt";
        }

        private string GetBundDepFilePath(EResPathType type)
        {
            return GetResPath(type) + "/" + bundDepFile;
        }

        private string GetBundMapFilePath(EResPathType type)
        {
            return GetResPath(type) + "/" + bundMapFile;
        }

        /// <summary>
        /// Creates or truncates a file at the given path without writing anything to it.
        /// </summary>
        public void WriteDownFinishFile(string url)
        {
            File.CreateText(url);
        }

        /// <summary>
        /// Fills ResMgr's resource index from the local bundle map. A missing file is logged and
        /// leaves the index as it was; InitBundleDep does the same for the dependency map.
        /// </summary>
        private void InitBundleIndex()
        {
            string filePath = GetBundMapFilePath(EResPathType.eLocal);
            Logger.LogMsg("InitBundleIndex PATH = " + filePath);
            if (!File.Exists(filePath))
            {
                Logger.LogWarning("error! fail to load file = " + filePath);
                return;
            }

            string data = File.ReadAllText(filePath);
            resMgrImpl.ResIdxMap.Parse(data);
        }

        private void InitBundleDep()
        {
            string filePath = GetBundDepFilePath(EResPathType.eLocal);
            Logger.LogMsg("InitBundleDep PATH = " + filePath);
            if (!File.Exists(filePath))
            {
                Logger.LogWarning("error! fail to load file = " + filePath);
                return;
            }

            string data = File.ReadAllText(filePath);
            resMgrImpl.BundleDepMap.Parse(data);
        }
    }
}
