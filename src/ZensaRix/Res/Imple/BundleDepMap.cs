using System.Collections.Generic;
using ZensaRix.Util;
using Logger = ZensaRix.Util.Logger;

namespace ZensaRix.Res.Imple
{
    /// <summary>
    /// Which bundles a bundle needs, read from "bundle_dep.txt_idx": one line per bundle,
    /// "bundle:dep1,dep2", split on '\n' and trimmed like ResIdxMap; the first line for a bundle wins.
    /// </summary>
    public class BundleDepMap
    {
        private Dictionary<string, string[]> depMap = new Dictionary<string, string[]>();

        public void Clear()
        {
            depMap.Clear();
        }

        public void Parse(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return;
            }

            foreach (string line in data.Split('\n'))
            {
                string[] entry = line.Split(':');
                if (entry.Length != 2)
                {
                    continue;
                }

                string bundle = entry[0].Trim();
                if (string.IsNullOrEmpty(bundle))
                {
                    continue;
                }

                List<string> deps = new List<string>();
                foreach (string dep in entry[1].Split(','))
                {
                    string d = dep.Trim();
                    if (!string.IsNullOrEmpty(d) && d != bundle && !deps.Contains(d))
                    {
                        deps.Add(d);
                    }
                }

                if (depMap.ContainsKey(bundle))
                {
                    Logger.LogWarning("duplicate dep find: " + bundle);
                    continue;
                }
                depMap.Add(bundle, deps.ToArray());
            }
        }

        /// <summary>
        /// The bundles that name needs, or null when it has none listed.
        /// </summary>
        public string[] GetDepBundles(string name)
        {
            string[] deps;
            if (string.IsNullOrEmpty(name) || !depMap.TryGetValue(name, out deps) || deps.Length == 0)
            {
                return null;
            }
            return deps;
        }
    }
}
