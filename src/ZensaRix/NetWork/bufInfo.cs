/*
 * Holds five integer enhancement values and converts them to and from a SimpleJson JsonObject
 * under keys that match the field names. toJsonObject writes every field and Parse reads them back
 * in the same order, so a round trip through both gives back the same values.
 */
using SimpleJson;
using System;

namespace ZensaRix.NetWork
{
    public class bufInfo
    {
        public int ph_atk_enhance;
        public int mg_atk_enhance;
        public int mg_def_enhance;
        public int ph_def_enhance;
        public int hp_enhance;

        public bufInfo()
        {
        }

        public JsonObject toJsonObject()
        {
            JsonObject jsons = new JsonObject();

            jsons.Add("ph_atk_enhance", ph_atk_enhance);
            jsons.Add("mg_atk_enhance", mg_atk_enhance);
            jsons.Add("mg_def_enhance", mg_def_enhance);
            jsons.Add("ph_def_enhance", ph_def_enhance);
            jsons.Add("hp_enhance", hp_enhance);
            return jsons;
        }

        /// <summary>
        /// Reads every key inside one try block, in field order. A double such as 3.5 rounds to
        /// even and gives 4, but a value like "x" throws. After a throw, that field and every later
        /// one stay 0, and the partly filled object is still returned after the warning.
        /// </summary>
        public static bufInfo Parse(JsonObject jo)
        {
            bufInfo info = new bufInfo();
            try
            {
                info.ph_atk_enhance = Convert.ToInt32(jo["ph_atk_enhance"]);
                info.mg_atk_enhance = Convert.ToInt32(jo["mg_atk_enhance"]);
                info.mg_def_enhance = Convert.ToInt32(jo["mg_def_enhance"]);
                info.ph_def_enhance = Convert.ToInt32(jo["ph_def_enhance"]);
                info.hp_enhance = Convert.ToInt32(jo["hp_enhance"]);
            }
            catch (Exception e)
            {
                ZensaRix.Util.Logger.LogWarning("TOC Parse exception  " + e.ToString());
            }
            return info;
        }
    }
}
