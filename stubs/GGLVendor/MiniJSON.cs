// Stand-in for GGLVendor.MiniJSON (the JSON helper of the vendor plug-in that src/QuaviNex's data
// classes parse with), written from their calls: JsonDecode and JsonEncode.
// JsonDecode gives Hashtable for an object, ArrayList for an array, string, double for every
// number, bool, or null; text that is not JSON gives null (QuaviNex's callers then see a null table).
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace GGLVendor
{
    public static class MiniJSON
    {
        /// <summary>Parses JSON text; null when the text is not one whole JSON value.</summary>
        public static object JsonDecode(string json)
        {
            if (json == null) return null;
            int pos = 0;
            bool ok = true;
            object value = ParseValue(json, ref pos, ref ok);
            SkipWhite(json, ref pos);
            return ok && pos == json.Length ? value : null;
        }

        /// <summary>Writes Hashtable/IDictionary, IList, string, number, bool or null as JSON; null for anything else.</summary>
        public static string JsonEncode(object json)
        {
            StringBuilder sb = new StringBuilder();
            return Write(sb, json) ? sb.ToString() : null;
        }

        private static void SkipWhite(string s, ref int pos)
        {
            while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
        }

        private static object ParseValue(string s, ref int pos, ref bool ok)
        {
            SkipWhite(s, ref pos);
            if (!ok || pos >= s.Length) { ok = false; return null; }
            char c = s[pos];
            if (c == '{')
            {
                Hashtable table = new Hashtable();
                pos++;
                SkipWhite(s, ref pos);
                if (pos < s.Length && s[pos] == '}') { pos++; return table; }
                while (ok)
                {
                    SkipWhite(s, ref pos);
                    if (pos >= s.Length || s[pos] != '"') { ok = false; break; }
                    string key = ParseString(s, ref pos, ref ok);
                    SkipWhite(s, ref pos);
                    if (!ok || pos >= s.Length || s[pos] != ':') { ok = false; break; }
                    pos++;
                    table[key] = ParseValue(s, ref pos, ref ok);
                    SkipWhite(s, ref pos);
                    if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                    if (pos < s.Length && s[pos] == '}') { pos++; return table; }
                    ok = false;
                }
                return null;
            }
            if (c == '[')
            {
                ArrayList list = new ArrayList();
                pos++;
                SkipWhite(s, ref pos);
                if (pos < s.Length && s[pos] == ']') { pos++; return list; }
                while (ok)
                {
                    list.Add(ParseValue(s, ref pos, ref ok));
                    SkipWhite(s, ref pos);
                    if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                    if (pos < s.Length && s[pos] == ']') { pos++; return list; }
                    ok = false;
                }
                return null;
            }
            if (c == '"') return ParseString(s, ref pos, ref ok);
            if (Word(s, ref pos, "true")) return true;
            if (Word(s, ref pos, "false")) return false;
            if (Word(s, ref pos, "null")) return null;
            int start = pos;
            while (pos < s.Length && "+-0123456789.eE".IndexOf(s[pos]) >= 0) pos++;
            double d;
            if (pos > start && double.TryParse(s.Substring(start, pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            ok = false;
            return null;
        }

        private static bool Word(string s, ref int pos, string word)
        {
            if (string.CompareOrdinal(s, pos, word, 0, word.Length) != 0) return false;
            pos += word.Length;
            return true;
        }

        private static string ParseString(string s, ref int pos, ref bool ok)
        {
            StringBuilder sb = new StringBuilder();
            pos++;
            while (pos < s.Length)
            {
                char c = s[pos++];
                if (c == '"') return sb.ToString();
                if (c != '\\') { sb.Append(c); continue; }
                if (pos >= s.Length) break;
                char e = s[pos++];
                switch (e)
                {
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        int code;
                        if (pos + 4 > s.Length || !int.TryParse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                        {
                            ok = false;
                            return null;
                        }
                        sb.Append((char)code);
                        pos += 4;
                        break;
                    default: sb.Append(e); break;
                }
            }
            ok = false;
            return null;
        }

        private static bool Write(StringBuilder sb, object value)
        {
            if (value == null) { sb.Append("null"); return true; }
            if (value is string) { WriteString(sb, (string)value); return true; }
            if (value is bool) { sb.Append((bool)value ? "true" : "false"); return true; }
            if (value is IDictionary)
            {
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    WriteString(sb, Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                    sb.Append(':');
                    if (!Write(sb, entry.Value)) return false;
                }
                sb.Append('}');
                return true;
            }
            if (value is IList)
            {
                sb.Append('[');
                bool first = true;
                foreach (object item in (IList)value)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    if (!Write(sb, item)) return false;
                }
                sb.Append(']');
                return true;
            }
            if (value is char) { WriteString(sb, value.ToString()); return true; }
            if (value is double || value is float)
            {
                double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (double.IsNaN(d) || double.IsInfinity(d)) return false;
                sb.Append(d.ToString("R", CultureInfo.InvariantCulture));
                return true;
            }
            if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is decimal)
            {
                sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
                return true;
            }
            return false;
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
