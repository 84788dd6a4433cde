// Stand-in for SimpleJson (the JSON library that ships with Pomelo's .NET client), written from
// the project's calls: JsonObject (a string-keyed dictionary), JsonArray (a List<object>) and
// SimpleJson.SerializeObject / DeserializeObject. Parsing and writing are real.
// Parsed values: object -> JsonObject, array -> JsonArray (so "as List<object>" works),
// string -> string, integer -> long, number with fraction or exponent -> double,
// true/false -> bool, null -> null. The callers read numbers with Convert.ToInt32/ToSingle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace SimpleJson
{
    /// <summary>A JSON object: keys kept in insertion order when written.</summary>
    public class JsonObject : IDictionary<string, object>
    {
        private readonly Dictionary<string, object> members = new Dictionary<string, object>();
        private readonly List<string> order = new List<string>();

        public object this[string key]
        {
            get { return members[key]; }
            set
            {
                if (!members.ContainsKey(key)) order.Add(key);
                members[key] = value;
            }
        }

        public ICollection<string> Keys { get { return order.AsReadOnly(); } }

        public ICollection<object> Values
        {
            get
            {
                List<object> values = new List<object>(order.Count);
                foreach (string key in order) values.Add(members[key]);
                return values;
            }
        }

        public int Count { get { return members.Count; } }

        public bool IsReadOnly { get { return false; } }

        public void Add(string key, object value)
        {
            members.Add(key, value);
            order.Add(key);
        }

        public void Add(KeyValuePair<string, object> item)
        {
            Add(item.Key, item.Value);
        }

        public bool ContainsKey(string key)
        {
            return members.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            if (!members.Remove(key)) return false;
            order.Remove(key);
            return true;
        }

        public bool Remove(KeyValuePair<string, object> item)
        {
            // Removes the pair only when the key holds an equal value, so a pair with the right
            // key but another value leaves the object unchanged; SimpleJson's own JsonObject
            // removes by the key alone and ignores the value.
            return Contains(item) && Remove(item.Key);
        }

        public bool TryGetValue(string key, out object value)
        {
            return members.TryGetValue(key, out value);
        }

        public void Clear()
        {
            members.Clear();
            order.Clear();
        }

        public bool Contains(KeyValuePair<string, object> item)
        {
            object value;
            // Values are compared with object.Equals, so two boxed longs holding the same number
            // match here; SimpleJson's own JsonObject compares them with ==, which for boxed
            // objects matches only the same instance.
            return members.TryGetValue(item.Key, out value) && Equals(value, item.Value);
        }

        public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            foreach (KeyValuePair<string, object> pair in this) array[arrayIndex++] = pair;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            foreach (string key in order) yield return new KeyValuePair<string, object>(key, members[key]);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>The object as JSON text.</summary>
        public override string ToString()
        {
            return SimpleJson.SerializeObject(this);
        }
    }

    /// <summary>A JSON array.</summary>
    public class JsonArray : List<object>
    {
        public JsonArray() { }

        public JsonArray(int capacity) : base(capacity) { }

        /// <summary>The array as JSON text.</summary>
        public override string ToString()
        {
            return SimpleJson.SerializeObject(this);
        }
    }

    public static class SimpleJson
    {
        /// <summary>
        /// Writes a value as JSON: dictionaries as objects, other enumerables as arrays, numbers in
        /// invariant culture, enums as their number, any other object by its public fields and
        /// properties.
        /// </summary>
        public static string SerializeObject(object json)
        {
            StringBuilder sb = new StringBuilder();
            Write(sb, json);
            return sb.ToString();
        }

        /// <summary>
        /// Parses JSON text. Throws SerializationException when the text is not one whole JSON
        /// value.
        /// </summary>
        public static object DeserializeObject(string json)
        {
            if (json == null) throw new ArgumentNullException("json");
            Parser p = new Parser(json);
            p.SkipWhite();
            object value = p.ReadValue();
            p.SkipWhite();
            if (p.pos != json.Length) throw p.Error();
            return value;
        }

        private static void Write(StringBuilder sb, object value)
        {
            if (value == null) { sb.Append("null"); return; }
            string s = value as string;
            if (s != null) { WriteString(sb, s); return; }
            if (value is bool) { sb.Append((bool)value ? "true" : "false"); return; }
            if (value is char) { WriteString(sb, value.ToString()); return; }
            if (value is Enum) { sb.Append(Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture)); return; }
            if (value is double) { WriteReal(sb, (double)value, ((double)value).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (value is float) { WriteReal(sb, (float)value, ((float)value).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is decimal)
            {
                sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
                return;
            }
            IDictionary<string, object> dict = value as IDictionary<string, object>;
            if (dict != null)
            {
                sb.Append('{');
                bool first = true;
                foreach (KeyValuePair<string, object> pair in dict)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    WriteString(sb, pair.Key);
                    sb.Append(':');
                    Write(sb, pair.Value);
                }
                sb.Append('}');
                return;
            }
            IDictionary odict = value as IDictionary;
            if (odict != null)
            {
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in odict)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    WriteString(sb, Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                    sb.Append(':');
                    Write(sb, entry.Value);
                }
                sb.Append('}');
                return;
            }
            IEnumerable list = value as IEnumerable;
            if (list != null)
            {
                sb.Append('[');
                bool first = true;
                foreach (object item in list)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Write(sb, item);
                }
                sb.Append(']');
                return;
            }
            // Any other object: its public instance fields and readable properties.
            sb.Append('{');
            bool firstMember = true;
            Type type = value.GetType();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!firstMember) sb.Append(',');
                firstMember = false;
                WriteString(sb, field.Name);
                sb.Append(':');
                Write(sb, field.GetValue(value));
            }
            foreach (PropertyInfo prop in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!prop.CanRead || prop.GetIndexParameters().Length != 0) continue;
                if (!firstMember) sb.Append(',');
                firstMember = false;
                WriteString(sb, prop.Name);
                sb.Append(':');
                Write(sb, prop.GetValue(value, null));
            }
            sb.Append('}');
        }

        private static void WriteReal(StringBuilder sb, double d, string text)
        {
            // JSON has no NaN or infinity.
            if (double.IsNaN(d) || double.IsInfinity(d)) sb.Append("null");
            else sb.Append(text);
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

        private class Parser
        {
            private readonly string s;
            internal int pos;

            internal Parser(string text)
            {
                s = text;
            }

            internal SerializationException Error()
            {
                return new SerializationException("Invalid JSON string at position " + pos);
            }

            internal void SkipWhite()
            {
                while (pos < s.Length && (s[pos] == ' ' || s[pos] == '\t' || s[pos] == '\n' || s[pos] == '\r')) pos++;
            }

            internal object ReadValue()
            {
                if (pos >= s.Length) throw Error();
                char c = s[pos];
                switch (c)
                {
                    case '{': return ReadObject();
                    case '[': return ReadArray();
                    case '"': return ReadString();
                    case 't': Expect("true"); return true;
                    case 'f': Expect("false"); return false;
                    case 'n': Expect("null"); return null;
                    default:
                        if (c == '-' || (c >= '0' && c <= '9')) return ReadNumber();
                        throw Error();
                }
            }

            private void Expect(string word)
            {
                if (string.CompareOrdinal(s, pos, word, 0, word.Length) != 0) throw Error();
                pos += word.Length;
            }

            private JsonObject ReadObject()
            {
                JsonObject obj = new JsonObject();
                pos++;
                SkipWhite();
                if (pos < s.Length && s[pos] == '}') { pos++; return obj; }
                while (true)
                {
                    SkipWhite();
                    if (pos >= s.Length || s[pos] != '"') throw Error();
                    string key = ReadString();
                    SkipWhite();
                    if (pos >= s.Length || s[pos] != ':') throw Error();
                    pos++;
                    SkipWhite();
                    // A repeated key keeps the last value.
                    obj[key] = ReadValue();
                    SkipWhite();
                    if (pos >= s.Length) throw Error();
                    if (s[pos] == ',') { pos++; continue; }
                    if (s[pos] == '}') { pos++; return obj; }
                    throw Error();
                }
            }

            private JsonArray ReadArray()
            {
                JsonArray arr = new JsonArray();
                pos++;
                SkipWhite();
                if (pos < s.Length && s[pos] == ']') { pos++; return arr; }
                while (true)
                {
                    SkipWhite();
                    arr.Add(ReadValue());
                    SkipWhite();
                    if (pos >= s.Length) throw Error();
                    if (s[pos] == ',') { pos++; continue; }
                    if (s[pos] == ']') { pos++; return arr; }
                    throw Error();
                }
            }

            private string ReadString()
            {
                StringBuilder sb = new StringBuilder();
                pos++;
                while (true)
                {
                    if (pos >= s.Length) throw Error();
                    char c = s[pos++];
                    if (c == '"') return sb.ToString();
                    if (c != '\\') { sb.Append(c); continue; }
                    if (pos >= s.Length) throw Error();
                    char e = s[pos++];
                    switch (e)
                    {
                        case '"': sb.Append('"'); break;
                        case '\\': sb.Append('\\'); break;
                        case '/': sb.Append('/'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'u':
                            int code;
                            if (pos + 4 > s.Length || !int.TryParse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                                throw Error();
                            sb.Append((char)code);
                            pos += 4;
                            break;
                        default: throw Error();
                    }
                }
            }

            private object ReadNumber()
            {
                int start = pos;
                bool real = false;
                if (s[pos] == '-') pos++;
                while (pos < s.Length)
                {
                    char c = s[pos];
                    if (c >= '0' && c <= '9') { pos++; continue; }
                    if (c == '.' || c == 'e' || c == 'E' || c == '+' || c == '-') { real = true; pos++; continue; }
                    break;
                }
                string text = s.Substring(start, pos - start);
                if (!real)
                {
                    long l;
                    if (long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l)) return l;
                }
                double d;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
                pos = start;
                throw Error();
            }
        }
    }
}
