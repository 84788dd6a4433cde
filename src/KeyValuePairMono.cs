using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Key/value strings set on a prefab (e.g. "BulletSpeed"); keys[i] goes with values[i].
/// </summary>
public class KeyValuePairMono : MonoBehaviour
{
    public List<string> keys = new List<string>();
    public List<string> values = new List<string>();

    public string GetValue(string key)
    {
        int index = keys.IndexOf(key);
        if (index < 0 || index >= values.Count)
        {
            return string.Empty;
        }
        return values[index];
    }
}
