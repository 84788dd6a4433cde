using System.Collections.Generic;
using System.Text;
using ZensaRix.Db;
using ZensaRix.Util;

namespace ZensaRix.MLan
{
    /// <summary>
    /// Texts from the lang_info table, in the column of the language set by SetLanguage
    /// ("cn", "en", "jp" or "tn"). lang_info.LoadAllData must have run for ids to be found; an id
    /// or alias with no row gives an empty text. The InterErrStrId texts are built in.
    /// "#" in a text is the placeholder that GetTextById, GetTextByAlias and StringReplace fill.
    /// </summary>
    public class MLangMgr
    {
        private static MLangMgr instance;

        private string language = "jp";
        private Dictionary<string, int> aliasMap = new Dictionary<string, int>();

        private static readonly Dictionary<InterErrStrId, string> interErrStr = new Dictionary<InterErrStrId, string>
        {
            { InterErrStrId.ANNOUNCE, "Announcement" },
            { InterErrStrId.DATA_UPDATE, "Could not unpack the update." },
            { InterErrStrId.DATA_UPDATE_MD, "The update is damaged." },
            { InterErrStrId.DATA_UPDATE_NET, "Could not download the update." },
            { InterErrStrId.DECOMPRESS_LOADING, "Unpacking " },
            { InterErrStrId.DOWN_LOADING, "Downloading " },
            { InterErrStrId.FIRIST_INSTALL, "# of data will be downloaded." },
            { InterErrStrId.MESSAGE_BOX_OK, "OK" },
            { InterErrStrId.MESSAGE_BOX_TITLE, "Notice" },
            { InterErrStrId.MULTI_LOGIN, "This account has signed in somewhere else." },
            { InterErrStrId.NEED_FORCE_UPDATE, "A new version is out. Please update the game." },
            { InterErrStrId.NET_ANOMALY, "Network error." },
            { InterErrStrId.NET_FATAL_ERR, "Cannot connect to the server." },
            { InterErrStrId.NET_FATAL_ERR_PING, "The server does not answer." },
            { InterErrStrId.NET_KICK, "You were disconnected by the server." },
            { InterErrStrId.NET_SLOW, "The network is slow." },
            { InterErrStrId.SERVER_MAINTAIN, "The server is under maintenance." },
        };

        public static MLangMgr Inst()
        {
            if (null == instance)
            {
                instance = new MLangMgr();
            }
            return instance;
        }

        public void SetLanguage(string lang)
        {
            language = lang;
        }

        public void Start()
        {
            aliasMap.Clear();
        }

        /// <summary>
        /// Indexes the aliases of the rows lang_info has loaded; the first row wins an alias.
        /// </summary>
        public void LoadData()
        {
            aliasMap.Clear();
            foreach (lang_info.lang_info_data d in lang_info.dataList)
            {
                if (!string.IsNullOrEmpty(d.alias) && !aliasMap.ContainsKey(d.alias))
                {
                    aliasMap.Add(d.alias, d.id);
                }
            }
        }

        public string GetText(int id)
        {
            lang_info.lang_info_data d = lang_info.GetDataById(id);
            if (null == d)
            {
                Logger.LogWarning("MLangMgr: no text for id " + id);
                return string.Empty;
            }
            string text;
            switch (language)
            {
                case "cn": text = d.cn; break;
                case "en": text = d.en; break;
                case "tn": text = d.tn; break;
                default: text = d.jp; break;
            }
            return null == text ? string.Empty : text;
        }

        public string GetTextById(int id, params string[] args)
        {
            return StringReplace(GetText(id), "#", args);
        }

        /// <summary>
        /// A text whose marks name a column of data in braces ("{harm_num}"): each is filled from
        /// the field or property of that name; a name data lacks stays for a later pass.
        /// </summary>
        public string GetTextById(int id, object data)
        {
            return GetTextById(GetText(id), data);
        }

        public string GetTextById(string text, object data)
        {
            if (string.IsNullOrEmpty(text) || null == data)
            {
                return text;
            }
            System.Type type = data.GetType();
            return System.Text.RegularExpressions.Regex.Replace(text, @"\{(\w+)\}", m =>
            {
                System.Reflection.FieldInfo f = type.GetField(m.Groups[1].Value);
                if (null != f)
                    return System.Convert.ToString(f.GetValue(data));
                System.Reflection.PropertyInfo p = type.GetProperty(m.Groups[1].Value);
                return null != p ? System.Convert.ToString(p.GetValue(data, null)) : m.Value;
            });
        }

        public string GetTextByAlias(string alias, params string[] args)
        {
            int id;
            if (null == alias || !aliasMap.TryGetValue(alias, out id))
            {
                Logger.LogWarning("MLangMgr: no text for alias " + alias);
                return string.Empty;
            }
            return GetTextById(id, args);
        }

        public string GetInterErrStr(InterErrStrId id)
        {
            string text;
            return interErrStr.TryGetValue(id, out text) ? text : id.ToString();
        }

        /// <summary>
        /// The n-th mark in src becomes args[n]; marks beyond the last argument take the last
        /// argument, so a single argument fills every mark. No arguments leaves src as it is.
        /// </summary>
        public static string StringReplace(string src, string mark, params string[] args)
        {
            if (string.IsNullOrEmpty(src) || string.IsNullOrEmpty(mark) || null == args || 0 == args.Length)
            {
                return src;
            }
            StringBuilder sb = new StringBuilder();
            int n = 0;
            int from = 0;
            int at;
            while ((at = src.IndexOf(mark, from, System.StringComparison.Ordinal)) >= 0)
            {
                sb.Append(src, from, at - from);
                sb.Append(args[n < args.Length ? n : args.Length - 1]);
                n++;
                from = at + mark.Length;
            }
            sb.Append(src, from, src.Length - from);
            return sb.ToString();
        }
    }
}
