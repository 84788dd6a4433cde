using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZensaRix.Res;
using ZensaRix.Res.Imple;
using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;

namespace Welvavex.GameLib
{
    /// <summary>
    /// Versions of code, resources and data, local against the server's.
    ///
    /// Local: "localVer.txt" in the local resource folder, first copied from the shipped
    /// "curSrcVersion" one folder above the original resources. Lines "code=..", "res=..",
    /// "data=..".
    ///
    /// Server: a text fetched over HTTP from the address in the setting
    /// ResDefine.RES_SERVER_URL_BY_LOGIN (when it is empty nothing is fetched and nothing needs an
    /// update). Lines "key=value": code, res, data (the server's versions); min_code (a local code
    /// version below it must update from the store, at code_url); res_size (KB to download);
    /// res_url_N (comma-separated files that bring the resources from the version before N to N,
    /// applied one N after the other); res_list (address of a list of files, one a line, that
    /// bring the resources to res at once, used when no res_url_N follows the local version);
    /// db_url (files that replace the database). Versions compare by their dot-separated numbers.
    /// </summary>
    public class VersChkr : IVerChkr
    {
        private const string LOCAL_VER_FILE = "localVer.txt";
        private const string ORIG_VER_FILE = "curSrcVersion";
        private const string KEY_CODE = "code";
        private const string KEY_RES = "res";
        private const string KEY_DATA = "data";
        private const float RETRY_SEC = 3.0f;

        private Dictionary<string, string> localVers = new Dictionary<string, string>();
        private Dictionary<string, string> remoteVers = new Dictionary<string, string>();

        /// <summary>
        /// The resource version the files handed out last bring the resources to.
        /// </summary>
        private string curStepVer = null;

        public void Start()
        {
            localVers.Clear();
            string path = GetVerFilePath(EResPathType.eLocal);
            if (!File.Exists(path))
            {
                path = GetVerFilePath(EResPathType.eOrig);
            }
            if (File.Exists(path))
            {
                localVers = Parse(File.ReadAllText(path));
            }
        }

        public void EndChk(EVerType type)
        {
            foreach (string key in Keys(type))
            {
                string ver;
                if (remoteVers.TryGetValue(key, out ver))
                {
                    localVers[key] = ver;
                }
            }
            SaveLocal();
        }

        public void ShutDown()
        {
            remoteVers.Clear();
            curStepVer = null;
        }

        public bool IsVersNeedUpd(EVerType type)
        {
            foreach (string key in Keys(type))
            {
                string ver;
                if (remoteVers.TryGetValue(key, out ver) && CompareVer(Local(key), ver) < 0)
                {
                    return true;
                }
            }
            return false;
        }

        public string GetLocalVersCode(EVerType type)
        {
            foreach (string key in Keys(type))
            {
                return Local(key);
            }
            return string.Empty;
        }

        public string[] GetAddUpdUrl(EVerType type)
        {
            switch (type)
            {
                case EVerType.eCodeVer:
                    return Urls(Remote("code_url"));
                case EVerType.eResVer:
                    {
                        string step = NextStepVer();
                        if (null == step)
                        {
                            return null;
                        }
                        curStepVer = step;
                        return Urls(Remote("res_url_" + step));
                    }
            }
            return null;
        }

        public void GetSecUpdUrl(EVerType type, Void_StringArray cb)
        {
            RunCoroutine.Run(FetchList(Remote("res_list"), cb));
        }

        public string[] GetDbUrl()
        {
            return Urls(Remote("db_url"));
        }

        /// <summary>
        /// The original file is one folder above the original resources; the others sit in the
        /// folder of their type. Without the file name it is the folder alone.
        /// </summary>
        public string GetVerFilePath(EResPathType type, bool withFileName = true)
        {
            if (EResPathType.eOrig == type || EResPathType.CC_PACK == type)
            {
                return IResFact.Inst().GetResPath(type) + "/.." + (withFileName ? "/" + ORIG_VER_FILE : string.Empty);
            }
            return IResFact.Inst().GetResPath(type) + (withFileName ? "/" + LOCAL_VER_FILE : string.Empty);
        }

        public int GetDownloadSize()
        {
            int size;
            int.TryParse(Remote("res_size"), out size);
            return size;
        }

        /// <summary>
        /// Records the step just applied as the local resource version and tells whether another
        /// step follows.
        /// </summary>
        public bool ChkNextVer()
        {
            if (null != curStepVer)
            {
                localVers[KEY_RES] = curStepVer;
                curStepVer = null;
                SaveLocal();
            }
            return IsVersNeedUpd(EVerType.eResVer) && null != NextStepVer();
        }

        public bool IsFirstInstall()
        {
            return !File.Exists(GetVerFilePath(EResPathType.eLocal));
        }

        public bool IsNeedSecDown()
        {
            return !string.IsNullOrEmpty(Remote("res_list")) && null == NextStepVer();
        }

        public bool IsNeedForceUpd()
        {
            string minCode = Remote("min_code");
            return !string.IsNullOrEmpty(minCode) && CompareVer(Local(KEY_CODE), minCode) < 0;
        }

        public EResVerUpdState GetResVerUpdState()
        {
            int cmp = CompareVer(Local(KEY_RES), Remote(KEY_RES));
            if (cmp < 0)
            {
                return EResVerUpdState.eLower;
            }
            return 0 == cmp ? EResVerUpdState.eEqual : EResVerUpdState.eHigher;
        }

        public bool IsOriResExist()
        {
            return File.Exists(GetVerFilePath(EResPathType.eOrig));
        }

        /// <summary>
        /// Copies the original version file to the local folder as its version file.
        /// </summary>
        public void PrepareOriRes(Void_Void cb)
        {
            Directory.CreateDirectory(IResFact.Inst().GetResPath(EResPathType.eLocal));
            IResFact.Inst().CpyFile(EResPathType.eOrig, GetVerFilePath(EResPathType.eOrig),
                GetVerFilePath(EResPathType.eLocal), (string src) =>
                {
                    if (null != cb)
                    {
                        cb();
                    }
                });
        }

        /// <summary>
        /// Fetches the server's versions, then calls chkEndCB; a failed fetch is tried again
        /// every few seconds.
        /// </summary>
        public void NetCheckVer(Void_Void chkEndCB)
        {
            string url = ResDefine.GetInstance().RES_SERVER_URL_BY_LOGIN;
            if (string.IsNullOrEmpty(url))
            {
                Logger.LogWarning("UPDATE! no version server set, versions stay local");
                remoteVers.Clear();
                if (null != chkEndCB)
                {
                    chkEndCB();
                }
                return;
            }
            RunCoroutine.Run(FetchVers(url, chkEndCB));
        }

        private IEnumerator FetchVers(string url, Void_Void chkEndCB)
        {
            while (true)
            {
                WWW www = new WWW(url);
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    remoteVers = Parse(www.text);
                    break;
                }
                Logger.LogWarning("UPDATE! version check failed: " + url + " " + www.error);
                yield return new WaitForSeconds(RETRY_SEC);
            }

            if (null != chkEndCB)
            {
                chkEndCB();
            }
        }

        /// <summary>
        /// cb gets the files of the list, or {"down", error} when the list can't be had.
        /// </summary>
        private IEnumerator FetchList(string url, Void_StringArray cb)
        {
            if (string.IsNullOrEmpty(url))
            {
                cb(new string[0]);
                yield break;
            }

            WWW www = new WWW(url);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                cb(new string[] { "down", www.error });
                yield break;
            }

            List<string> files = new List<string>();
            foreach (string line in www.text.Split('\n'))
            {
                if (!string.IsNullOrEmpty(line.Trim()))
                {
                    files.Add(line.Trim());
                }
            }
            curStepVer = Remote(KEY_RES);
            cb(files.ToArray());
        }

        /// <summary>
        /// The lowest N above the local resource version with a res_url_N, up to the server's.
        /// </summary>
        private string NextStepVer()
        {
            string best = null;
            string local = Local(KEY_RES);
            string remote = Remote(KEY_RES);
            foreach (string key in remoteVers.Keys)
            {
                if (!key.StartsWith("res_url_"))
                {
                    continue;
                }
                string ver = key.Substring("res_url_".Length);
                if (CompareVer(ver, local) > 0 && CompareVer(ver, remote) <= 0
                    && (null == best || CompareVer(ver, best) < 0))
                {
                    best = ver;
                }
            }
            return best;
        }

        private void SaveLocal()
        {
            string path = GetVerFilePath(EResPathType.eLocal);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string text = string.Empty;
            foreach (var kv in localVers)
            {
                text += kv.Key + "=" + kv.Value + "\n";
            }
            File.WriteAllText(path, text);
        }

        private string Local(string key)
        {
            string ver;
            return localVers.TryGetValue(key, out ver) ? ver : "0";
        }

        private string Remote(string key)
        {
            string val;
            return remoteVers.TryGetValue(key, out val) ? val : string.Empty;
        }

        private static IEnumerable<string> Keys(EVerType type)
        {
            if (0 != (type & EVerType.eCodeVer)) yield return KEY_CODE;
            if (0 != (type & EVerType.eResVer)) yield return KEY_RES;
            if (0 != (type & EVerType.eDataVer)) yield return KEY_DATA;
        }

        private static string[] Urls(string list)
        {
            List<string> urls = new List<string>();
            foreach (string url in list.Split(','))
            {
                if (!string.IsNullOrEmpty(url.Trim()))
                {
                    urls.Add(url.Trim());
                }
            }
            return urls.ToArray();
        }

        /// <summary>
        /// Lines "key=value", split on the first '=' and trimmed; the last line of a key wins.
        /// </summary>
        private static Dictionary<string, string> Parse(string text)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            foreach (string line in text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                map[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            return map;
        }

        /// <summary>
        /// By the numbers between dots, a missing part counting 0: "1.10" is above "1.9", "2" equals "2.0".
        /// </summary>
        private static int CompareVer(string a, string b)
        {
            string[] pa = (a ?? string.Empty).Split('.');
            string[] pb = (b ?? string.Empty).Split('.');
            for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
            {
                long na = 0, nb = 0;
                if (i < pa.Length) long.TryParse(pa[i], out na);
                if (i < pb.Length) long.TryParse(pb[i], out nb);
                if (na != nb)
                {
                    return na < nb ? -1 : 1;
                }
            }
            return 0;
        }
    }
}
