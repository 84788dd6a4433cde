/*
 * Keeps one lazily created manager that opens the static client database file found under the
 * editor resource path. Start first checks that the file exists, then connects and sets the init
 * flag only on success. Shutdown clears the flag and closes the static connection. UpdateDB runs a
 * SQL script line by line through that same connection, so Start must have connected first, and it
 * deletes the script afterwards.
 */
using UnityEngine;
using System;
using System.IO;
using ZensaRix.Res;

using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Db
{
    public class DataBaseMgr
    {
        /// <summary>
        /// Resolves to the same file name as STATIC_DB_ORIG.
        /// </summary>
        private const string STATIC_DB_LOCAL = STATIC_DB_ORIG;
        private const string STATIC_DB_ORIG = "static_client.bytes";
        private const string STATIC_DB_BUNDLE = "game_conf.bundle";

        private static DataBaseMgr instance;

        DbAccess sdba;
        DbAccess ddba;

        private bool _isMgrInited = false;

        private const string UPDATE_DB_LOCAL_SQL = "updateSql.sql";

        private DataBaseMgr()
        {
        }

        public DbAccess staticDBA
        {
            get
            {
                return sdba;
            }
        }

        public DbAccess dynamicDBA
        {
            get
            {
                return ddba;
            }
        }

        /// <summary>
        /// Created on first call with no locking; every later call returns that same object.
        /// </summary>
        public static DataBaseMgr GetInstance()
        {
            if (instance == null)
            {
                instance = new DataBaseMgr();
            }

            return instance;
        }

        /// <summary>
        /// If the file is missing, no connection is made, staticDBA stays null and IsMgrInited
        /// returns false.
        /// </summary>
        public void Start()
        {
            if (PrepareDbFile())
            {
                ConnectDB();
                _isMgrInited = true;
            }
            else
            {
                Logger.LogError("error! Can not find .db file!");
            }
        }

        public void Shutdown()
        {
            // The flag is cleared before closing, so IsMgrInited reports false even if closing
            // throws.
            _isMgrInited = false;
            if (sdba != null)
            {
                Debug.Log("SDF");
                sdba.CloseSqlConnection();
                sdba = null;
            }
        }

        public bool IsMgrInited()
        {
            return _isMgrInited;
        }

        private bool PrepareDbFile()
        {
            return File.Exists(GetLocalDbPath());
        }

        private string GetLocalBundlePath()
        {
            return IResFact.Inst().GetResPath(EResPathType.CC_EDITOR) + "/" + STATIC_DB_BUNDLE;
        }

        private string GetLocalDbPath()
        {
            return IResFact.Inst().GetResPath(EResPathType.CC_EDITOR) + "/" + STATIC_DB_LOCAL;
        }

        private string GetOrigBundlePath()
        {
            return IResFact.Inst().GetResPath(EResPathType.CC_PACK) + "/" + STATIC_DB_BUNDLE;
        }

        private void ConnectDB()
        {
            // Builds the connection string from the same path that PrepareDbFile checked.
            sdba = new DbAccess("Data Source=" + GetLocalDbPath());
        }

        public void UpdateDB(string path)
        {
            if (File.Exists(path))
            {
                string[] sqlArray = File.ReadAllLines(path);
                string str = string.Empty;
                // str tracks the current statement so the error log can name the one that failed.
                try
                {
                    // Skips the last line and any empty lines; the last line runs below. For three
                    // lines, indices 0 and 1 run here and index 2 runs after the loop.
                    for (int i = 0; i < sqlArray.Length - 1; i++)
                    {
                        if (!string.IsNullOrEmpty(sqlArray[i]))
                        {
                            str = sqlArray[i];
                            sdba.ExecuteQuery(str);
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.LogError("error! fail running sql: " + str);
                    // Rethrowing leaves the script file on disk, because the delete below is never
                    // reached.
                    throw e;
                }

                if (sqlArray.Length > 0)
                {
                    string lastStr = sqlArray[sqlArray.Length - 1];
                    // Removes literal CRLF pairs; this statement runs outside the try, so a
                    // failure here is not logged by this method.
                    lastStr = System.Text.RegularExpressions.Regex.Replace(lastStr, @"\r\n", string.Empty);
                    sdba.ExecuteQuery(lastStr);
                }

                // Reached only after every statement has run without throwing.
                File.Delete(path);
            }
        }

        private void ExtractBundleToDb()
        {
            string localPath = GetLocalBundlePath();
            AssetRef ar = IResFact.Inst().LoadAssetImmediately(localPath, false);

            try
            {
                // If the asset is not a TextAsset, db is null and the failure goes to the assert
                // message.
                TextAsset db = ar.Asset as TextAsset;
                File.WriteAllBytes(GetLocalDbPath(), db.bytes);
            }
            catch (Exception e)
            {
                Logger.Assert(false, e.ToString());
            }
        }

        private void DelBundleFile()
        {
            File.Delete(GetLocalBundlePath());
        }
    }
}
