// Stand-in for PluginObjectBase, the base of the vendor plug-in's data objects that
// src/QuaviNex's classes (Order, Product, Ticket, ...) derive from; written from their calls.
// It is declared in namespace QuaviNex because QuaviNex's Ask.cs names it there without
// "using GGLVendor". It holds the decoded JSON table (mJsonData) and reads typed values from it.
// Numbers in the table are doubles (MiniJSON) or whatever a subclass stored; numeric strings are
// read too.
using System;
using System.Collections;
using System.Globalization;
using GGLVendor;

namespace QuaviNex
{
    public class PluginObjectBase
    {
        /// <summary>The decoded JSON object; null when none was given or the text was not an object.</summary>
        protected Hashtable mJsonData;

        public PluginObjectBase()
        {
        }

        public PluginObjectBase(string json)
        {
            mJsonData = MiniJSON.JsonDecode(json) as Hashtable;
        }

        public PluginObjectBase(Hashtable jsonData)
        {
            mJsonData = jsonData;
        }

        /// <summary>The value under key, or null when there is no table or no such key.</summary>
        private object Get(string key)
        {
            return mJsonData != null && mJsonData.ContainsKey(key) ? mJsonData[key] : null;
        }

        private static bool TryDouble(object value, out double result)
        {
            result = 0;
            if (value == null || value is bool) return false;
            string s = value as string;
            if (s != null) return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
            if (!(value is IConvertible)) return false;
            try
            {
                result = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The number under key as an int (fraction dropped), or def when absent or not a number.</summary>
        public int optInt(string key, int def)
        {
            double d;
            return TryDouble(Get(key), out d) ? (int)d : def;
        }

        /// <summary>The number under key, or def when absent or not a number.</summary>
        public double optDouble(string key, double def)
        {
            double d;
            return TryDouble(Get(key), out d) ? d : def;
        }

        /// <summary>The string under key, or def when absent or not a string.</summary>
        public string optString(string key, string def)
        {
            string s = Get(key) as string;
            return s ?? def;
        }

        /// <summary>The boolean under key ("true"/"false" text counts), or def when absent or not a boolean.</summary>
        public bool optBool(string key, bool def)
        {
            object value = Get(key);
            if (value is bool) return (bool)value;
            bool b;
            string s = value as string;
            return s != null && bool.TryParse(s, out b) ? b : def;
        }

        /// <summary>The value under key as an int, 0 when absent or not a number.</summary>
        public int readAsInt(string key)
        {
            return optInt(key, 0);
        }

        /// <summary>The value under key as a double, 0 when absent or not a number.</summary>
        public double readAsDouble(string key)
        {
            return optDouble(key, 0);
        }

        /// <summary>Decimal text as an int: null gives 0, other text that is not an int throws FormatException.</summary>
        public int convertToInt(string value)
        {
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }
    }
}
