/*
 * Works out, once per process, where resource files are read locally and fetched remotely for the
 * running Unity platform. It keeps those paths as public fields, next to fixed resource file names
 * and tuning numbers. The first call to GetInstance builds the single instance, and its
 * constructor runs InitResPath, so RES_LOCAL_PATH and RES_REMOTE_PATH are filled before any caller
 * sees the object. Every other field keeps its initializer value unless a caller assigns it.
 */
using System;
using System.IO;
using ZensaRix.Event;
using UnityEngine;

using ZensaRix.Util;
using Object = UnityEngine.Object;
//使用非静态class+signlton+初始化函数代替静态class,避免插件脚本在访问静态class时出现class未初始化问题
namespace ZensaRix.Res
{
    public class ResDefine
    {
        private ResDefine()
        {
            Init();
        }

        /// <summary>
        /// Creates the instance lazily on the first call, with no locking; later calls return the
        /// same object.
        /// </summary>
        public static ResDefine GetInstance()
        {
            if (null == instance)
            {
                instance = new ResDefine();
            }
            return instance;
        }

        private static ResDefine instance = null;

        private void Init()
        {
            InitResPath();
        }

        private void InitResPath()
        {
            string localPath = string.Empty;
            string remotePath = string.Empty;

            if (RuntimePlatform.WindowsEditor == Application.platform
                || RuntimePlatform.OSXEditor == Application.platform)
            {
                string basePath = "file://" + Application.dataPath + "/../../bin/";
                basePath = Path.Combine(basePath, "res/webplayer");

                localPath = basePath;
                remotePath = basePath;
            }
            else if (RuntimePlatform.WindowsPlayer == Application.platform
                || RuntimePlatform.OSXPlayer == Application.platform)
            {
                // Player builds start from the process working directory, which has no trailing
                // separator, so Path.Combine inserts the platform's own separator before
                // res/webplayer.
                string basePath = "file://" + Environment.CurrentDirectory;
                
                basePath = Path.Combine(basePath, "res/webplayer");
                localPath = basePath;
                remotePath = basePath;
            }
            //web端
            else if (RuntimePlatform.WindowsWebPlayer == Application.platform
                || RuntimePlatform.OSXWebPlayer == Application.platform)
            {
                // Web player paths stay relative and carry no scheme.
                string basePath = "res/webplayer";
                localPath = basePath;
                remotePath = basePath;
            }
            else if (RuntimePlatform.IPhonePlayer == Application.platform)
            {
                string basePath = Application.persistentDataPath;
                // Creates persistentDataPath if it is missing, because it is the local resource
                // root.
                if (!Directory.Exists(basePath))
                {
                    Directory.CreateDirectory(basePath);
                }
                basePath = "file://" + basePath;

                localPath = basePath;
                // RES_SERVER_URL is already set here because field initializers run before the
                // constructor body. It ends in a slash, so Path.Combine adds none.
                remotePath = Path.Combine(RES_SERVER_URL, "res/iphone");
            }
            else if (RuntimePlatform.Android == Application.platform)
            {
                string basePath = Application.persistentDataPath;
                if (!Directory.Exists(basePath))
                {
                    Directory.CreateDirectory(basePath);
                }
                basePath = "file://" + basePath;

                localPath = basePath;
                remotePath = Path.Combine(RES_SERVER_URL, "res/android");
            }
            else
            {
                // Any other platform logs a warning and ends with empty local and remote paths.
                Logger.LogWarning("unknownd platform: " + Application.platform);

                localPath = string.Empty;
                remotePath = string.Empty;
            }

            RES_LOCAL_PATH = localPath;
            RES_REMOTE_PATH = remotePath;

         
        }


        public string RES_SERVER_URL_BY_LOGIN;
       
        public int MAX_WWW_COUNT = 8;

        
        /// <summary>
        /// Evaluates to 600000.
        /// </summary>
        public long DEADTH_LINK_TIME = 10 * 60 * 1000;

        /// <summary>
        /// Evaluates to 10000.
        /// </summary>
        public long GC_RES_TIMER = 1000 * 10;


        public string RES_LOCAL_PATH = string.Empty;

        public string RES_REMOTE_PATH = string.Empty;

        public string RES_CDN_PATH = string.Empty;

        #region 资源可能存储的目录位置,没有literal方式记住，需要做调整

        


        //字段config
        public string LOCAL_CHECKSUM_FILE = "checksum";
        public string REMOTE_CHECKSUM_FILE = "checksum.pck";

        public string BUNDLE_INDEX_FILE = "bundle_map.txt_idx.pck";
        public string BUNDLE_INDEX_FILE_LOCAL = "bundle_map.txt_idx";

        public string BUNDLE_DEP_FILE = "bundle_dep.txt_idx.pck";
        public string BUNDLE_DEP_FILE_LOCAL = "bundle_dep.txt_idx";

        public string GAME_CONF_BUNDLE = "game_conf.bundle";

        public string RES_INIT_BUNDLES_INDEX = "init_bundles_index.pck";

        public string RES_SERVER_URL = "http://10.64.4.51/devuser/develop/";
        #endregion
    }
}
