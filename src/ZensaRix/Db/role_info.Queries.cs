/*
 * Keeps an in-memory cache of role_info_data records in dataMap, keyed by id, and in dataList, in
 * load order, and answers filter, sort and page requests against it. LoadAllData empties both
 * collections and refills them from a full table read, so every query over the cache sees nothing
 * until it has run. The filter methods walk dataList and test each record against the parallel
 * col, op and value arrays through IntJudge or StringJudge, joining the tests with AND. An ordered
 * request either hands a multi-column sort to the database through SelectWhere and readData, or
 * sorts the filtered list in memory using the shared sortField with AscSort or DescSort. The paged
 * overloads then slice the result with GetListByIndex.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
    public partial class role_info
    {

        /// <summary>
        /// Field chosen for the single-column sort. It is static and shared, so two sorts running
        /// at once on different threads would disturb each other.
        /// </summary>
        private static FieldInfo sortField;
        /// <summary>
        /// Ascending comparison on sortField. If the field name didn't resolve, or the field is of
        /// another type, this returns 1 for every pair, which is not a consistent ordering, so the
        /// result order is unspecified.
        /// </summary>
        private static int AscSort(role_info_data one, role_info_data two)
        {
            // Without this guard, sortField.GetValue below would throw a NullReferenceException on
            // the first comparison. Returning early also skips every reflection call.
            if (sortField == null)
                return 1;

            // GetValue boxes the field's value, and list.Sort calls this comparison many times per
            // sort. Each call therefore reads both records through reflection, and the cost of
            // that grows with the list's length.
            object valueOne = sortField.GetValue(one);

            // The type tests compare exact Type objects in the order string, float, int. A
            // nullable int? field or a double field matches none of them and reaches the final
            // return.
            if (sortField.FieldType == typeof(string))
            {
                // Compares the first value's string with the second value boxed as object. A null
                // string field on the first record throws here.
                return valueOne.ToString().CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(float))
            {
                // float.CompareTo(object) needs a boxed float; the second value is read from the
                // same field, so its type matches.
                return System.Convert.ToSingle(valueOne).CompareTo(sortField.GetValue(two));

            }
            else if (sortField.FieldType == typeof(int))
            {
                // The second value comes from the same int field, so CompareTo(object) gets a
                // boxed int, as it requires.
                return System.Convert.ToInt32(valueOne).CompareTo(sortField.GetValue(two));
            }
            return 1;
        }

        /// <summary>
        /// Descending comparison. It uses the same type dispatch as AscSort, then flips the sign
        /// and keeps ties at 0.
        /// </summary>
        private static int DescSort(role_info_data one, role_info_data two)
        {
            // This 1 is returned before the sign flip below is reached. An unresolved field
            // therefore gives 1 in both directions, the same value AscSort returns in that case.
            if (sortField == null)
                return 1;

            // Starting at 0 means a field type that none of the branches handle ends as a tie and
            // returns 0. AscSort returns 1 for the same type.
            int ret = 0;
            // Only the first record's value is read here. The second is read inside each branch
            // and passed to CompareTo as a boxed object.
            object valueOne = sortField.GetValue(one);

            if (sortField.FieldType == typeof(string))
            {
                // String.CompareTo compares by the current culture's rules, not by character code.
                // A null value on the second record makes CompareTo positive, so after the flip
                // the record with a non-null string is placed first.
                ret = valueOne.ToString().CompareTo(sortField.GetValue(two));
            }
            else if (sortField.FieldType == typeof(float))
            {
                // float.CompareTo treats NaN as smaller than every number and equal to itself.
                // Once the sign is flipped, a record holding NaN sorts after all numeric values.
                ret = System.Convert.ToSingle(valueOne).CompareTo(sortField.GetValue(two));

            }
            else if (sortField.FieldType == typeof(int))
            {
                // Example: with values 2 and 7 in that order, ret is -1 and the flip returns 1.
                // The record holding 7 is placed before the one holding 2.
                ret = System.Convert.ToInt32(valueOne).CompareTo(sortField.GetValue(two));
            }


            // Maps the result to exactly -1, 0 or 1 with the sign reversed. Example: ascending
            // gives 5 vs 3 → 1, so this returns -1 and 5 comes before 3.
            if (ret > 0)
                return -1;
            else if (ret < 0)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// Returns the first record in dataList order that meets every condition, or null.
        /// Conditions are joined with AND, and col, op and value must be the same length.
        /// </summary>
        public static role_info_data GetFirstDataByQuery(string[] col, string[] op, string[] value)
        {
            // An empty cache gives null, not an empty result. This also happens before LoadAllData
            // has run.
            if (dataList == null || dataList.Count <= 0)
                return null;

            // Each value is parsed up front in both forms. A value that fails to parse becomes 0,
            // so ">= abc" acts like ">= 0". floatPar is filled but no branch below reads it.
            float[] floatPar = new float[value.Length];
            // intPar[j] is the number that every IntJudge call in the column dispatch compares
            // against. All numeric columns are therefore matched against whole numbers only.
            int[] intPar = new int[value.Length];
            // The loop runs over value, not col. If value is shorter than col, intPar has no entry
            // for the later conditions, and intPar[j] throws IndexOutOfRangeException once a
            // recognised column at such a position is tested. A null value array throws at
            // value.Length.
            for (int i = 0, icnt = value.Length; i < icnt; i++)
            {
                // Both TryParse calls follow the current culture's number format, so the accepted
                // decimal and group separators depend on it.
                float.TryParse(value[i], out floatPar[i]);
                // int.TryParse rejects a decimal point and any number outside the int range.
                // Example: "3.5" and "3000000000" both leave 0, so the condition hp > 3.5 is
                // tested as hp > 0.
                int.TryParse(value[i], out intPar[i]);
            }

            // judge starts true for each record, so with an empty col array every record matches
            // and the first one is returned.
            bool judge = true;
            // Records are tested in dataList order, which is the order LoadAllData added them.
            // When several records match, the earliest loaded one is returned.
            for (int i = 0, icnt = dataList.Count; i < icnt; i++)
            {

                // Resetting here keeps a failed condition on one record from carrying over to the
                // next.
                judge = true;
                // Conditions are tested in the order given. The result is the same in any order,
                // but because the loop breaks on the first failure, putting the most selective
                // condition first ends each record's test sooner.
                for (int j = 0; j < col.Length; j++)
                {
                    // A null entry in col equals none of the literals below. Like an unknown name,
                    // it is skipped and does not affect the match.
                    string item = col[j];

                    // The column name must match the field name exactly, case included. An unknown
                    // name matches no branch and leaves judge unchanged, so that condition is
                    // ignored rather than rejected.
                    if ("id" == item)
                    {
                        // op[j] and intPar[j] are read only when a branch matches, so a short op
                        // array throws only when a recognised column reaches an index past its
                        // end. judge is always true on entry here, because the loop breaks as soon
                        // as it turns false, so the && never skips the call.
                        judge = judge && IntJudge(dataList[i].id, op[j], intPar[j]);
                    }
                    else if ("base_name" == item)
                    {
                        // String fields use the value text as given. Only = and !=/<> have meaning
                        // for them, and any other operator fails the match.
                        judge = judge && StringJudge(dataList[i].base_name, op[j], value[j]);
                    }
                    else if ("restriction" == item)
                    {
                        judge = judge && IntJudge(dataList[i].restriction, op[j], intPar[j]);
                    }
                    else if ("brain_type" == item)
                    {
                        judge = judge && IntJudge(dataList[i].brain_type, op[j], intPar[j]);
                    }
                    else if ("ph_atk" == item)
                    {
                        judge = judge && IntJudge(dataList[i].ph_atk, op[j], intPar[j]);
                    }
                    else if ("mg_atk" == item)
                    {
                        judge = judge && IntJudge(dataList[i].mg_atk, op[j], intPar[j]);
                    }
                    else if ("ph_def" == item)
                    {
                        judge = judge && IntJudge(dataList[i].ph_def, op[j], intPar[j]);
                    }
                    else if ("mg_def" == item)
                    {
                        judge = judge && IntJudge(dataList[i].mg_def, op[j], intPar[j]);
                    }
                    else if ("hp" == item)
                    {
                        judge = judge && IntJudge(dataList[i].hp, op[j], intPar[j]);
                    }
                    else if ("hit_rate" == item)
                    {
                        judge = judge && IntJudge(dataList[i].hit_rate, op[j], intPar[j]);
                    }
                    else if ("dodge" == item)
                    {
                        judge = judge && IntJudge(dataList[i].dodge, op[j], intPar[j]);
                    }
                    else if ("crit" == item)
                    {
                        judge = judge && IntJudge(dataList[i].crit, op[j], intPar[j]);
                    }
                    else if ("anti_crit" == item)
                    {
                        judge = judge && IntJudge(dataList[i].anti_crit, op[j], intPar[j]);
                    }
                    else if ("common_atk_type" == item)
                    {
                        judge = judge && IntJudge(dataList[i].common_atk_type, op[j], intPar[j]);
                    }
                    else if ("common_atk_ph_ratio" == item)
                    {
                        judge = judge && IntJudge(dataList[i].common_atk_ph_ratio, op[j], intPar[j]);
                    }
                    else if ("common_atk_mg_ratio" == item)
                    {
                        judge = judge && IntJudge(dataList[i].common_atk_mg_ratio, op[j], intPar[j]);
                    }
                    else if ("skill_atk_type" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_atk_type, op[j], intPar[j]);
                    }
                    else if ("skill_atk_ph_ratio" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_atk_ph_ratio, op[j], intPar[j]);
                    }
                    else if ("skill_atk_mg_ratio" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_atk_mg_ratio, op[j], intPar[j]);
                    }
                    else if ("move_speed" == item)
                    {
                        judge = judge && IntJudge(dataList[i].move_speed, op[j], intPar[j]);
                    }
                    else if ("attack_speed" == item)
                    {
                        judge = judge && IntJudge(dataList[i].attack_speed, op[j], intPar[j]);
                    }
                    else if ("max_attack_scope" == item)
                    {
                        judge = judge && IntJudge(dataList[i].max_attack_scope, op[j], intPar[j]);
                    }
                    else if ("min_attack_scope" == item)
                    {
                        judge = judge && IntJudge(dataList[i].min_attack_scope, op[j], intPar[j]);
                    }
                    else if ("damage_radius" == item)
                    {
                        judge = judge && IntJudge(dataList[i].damage_radius, op[j], intPar[j]);
                    }
                    else if ("search_scope" == item)
                    {
                        judge = judge && IntJudge(dataList[i].search_scope, op[j], intPar[j]);
                    }
                    else if ("space" == item)
                    {
                        judge = judge && IntJudge(dataList[i].space, op[j], intPar[j]);
                    }
                    else if ("ph_atk_up" == item)
                    {
                        judge = judge && IntJudge(dataList[i].ph_atk_up, op[j], intPar[j]);
                    }
                    else if ("mg_atk_up" == item)
                    {
                        judge = judge && IntJudge(dataList[i].mg_atk_up, op[j], intPar[j]);
                    }
                    else if ("ph_def_up" == item)
                    {
                        judge = judge && IntJudge(dataList[i].ph_def_up, op[j], intPar[j]);
                    }
                    else if ("mg_def_up" == item)
                    {
                        judge = judge && IntJudge(dataList[i].mg_def_up, op[j], intPar[j]);
                    }
                    else if ("health_up" == item)
                    {
                        judge = judge && IntJudge(dataList[i].health_up, op[j], intPar[j]);
                    }
                    else if ("army_limit0" == item)
                    {
                        judge = judge && IntJudge(dataList[i].army_limit0, op[j], intPar[j]);
                    }
                    else if ("army_limit1" == item)
                    {
                        judge = judge && IntJudge(dataList[i].army_limit1, op[j], intPar[j]);
                    }
                    else if ("army_limit2" == item)
                    {
                        judge = judge && IntJudge(dataList[i].army_limit2, op[j], intPar[j]);
                    }
                    else if ("army_limit3" == item)
                    {
                        judge = judge && IntJudge(dataList[i].army_limit3, op[j], intPar[j]);
                    }
                    else if ("army_limit4" == item)
                    {
                        judge = judge && IntJudge(dataList[i].army_limit4, op[j], intPar[j]);
                    }
                    else if ("army_limit5" == item)
                    {
                        judge = judge && IntJudge(dataList[i].army_limit5, op[j], intPar[j]);
                    }
                    else if ("up_star1" == item)
                    {
                        judge = judge && IntJudge(dataList[i].up_star1, op[j], intPar[j]);
                    }
                    else if ("up_star2" == item)
                    {
                        judge = judge && IntJudge(dataList[i].up_star2, op[j], intPar[j]);
                    }
                    else if ("up_star3" == item)
                    {
                        judge = judge && IntJudge(dataList[i].up_star3, op[j], intPar[j]);
                    }
                    else if ("up_star4" == item)
                    {
                        judge = judge && IntJudge(dataList[i].up_star4, op[j], intPar[j]);
                    }
                    else if ("up_star5" == item)
                    {
                        judge = judge && IntJudge(dataList[i].up_star5, op[j], intPar[j]);
                    }
                    else if ("soldiers_career" == item)
                    {
                        judge = judge && IntJudge(dataList[i].soldiers_career, op[j], intPar[j]);
                    }
                    else if ("step_up10" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up10, op[j], intPar[j]);
                    }
                    else if ("step_up11" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up11, op[j], intPar[j]);
                    }
                    else if ("step_up12" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up12, op[j], intPar[j]);
                    }
                    else if ("step_up13" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up13, op[j], intPar[j]);
                    }
                    else if ("step_up14" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up14, op[j], intPar[j]);
                    }
                    else if ("step_up15" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up15, op[j], intPar[j]);
                    }
                    else if ("step_up20" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up20, op[j], intPar[j]);
                    }
                    else if ("step_up21" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up21, op[j], intPar[j]);
                    }
                    else if ("step_up22" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up22, op[j], intPar[j]);
                    }
                    else if ("step_up23" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up23, op[j], intPar[j]);
                    }
                    else if ("step_up24" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up24, op[j], intPar[j]);
                    }
                    else if ("step_up25" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up25, op[j], intPar[j]);
                    }
                    else if ("step_up30" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up30, op[j], intPar[j]);
                    }
                    else if ("step_up31" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up31, op[j], intPar[j]);
                    }
                    else if ("step_up32" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up32, op[j], intPar[j]);
                    }
                    else if ("step_up33" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up33, op[j], intPar[j]);
                    }
                    else if ("step_up34" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up34, op[j], intPar[j]);
                    }
                    else if ("step_up35" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up35, op[j], intPar[j]);
                    }
                    else if ("step_up40" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up40, op[j], intPar[j]);
                    }
                    else if ("step_up41" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up41, op[j], intPar[j]);
                    }
                    else if ("step_up42" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up42, op[j], intPar[j]);
                    }
                    else if ("step_up43" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up43, op[j], intPar[j]);
                    }
                    else if ("step_up44" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up44, op[j], intPar[j]);
                    }
                    else if ("step_up45" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up45, op[j], intPar[j]);
                    }
                    else if ("step_up50" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up50, op[j], intPar[j]);
                    }
                    else if ("step_up51" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up51, op[j], intPar[j]);
                    }
                    else if ("step_up52" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up52, op[j], intPar[j]);
                    }
                    else if ("step_up53" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up53, op[j], intPar[j]);
                    }
                    else if ("step_up54" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up54, op[j], intPar[j]);
                    }
                    else if ("step_up55" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up55, op[j], intPar[j]);
                    }
                    else if ("role_type" == item)
                    {
                        judge = judge && IntJudge(dataList[i].role_type, op[j], intPar[j]);
                    }
                    else if ("role_name" == item)
                    {
                        // role_name, nickname, role_describe and hero_des are read with GetInt32
                        // in LoadAllData, so they are compared as numbers here. Passing text such
                        // as a name parses to 0 and is compared against 0.
                        judge = judge && IntJudge(dataList[i].role_name, op[j], intPar[j]);
                    }
                    else if ("nickname" == item)
                    {
                        judge = judge && IntJudge(dataList[i].nickname, op[j], intPar[j]);
                    }
                    else if ("role_describe" == item)
                    {
                        judge = judge && IntJudge(dataList[i].role_describe, op[j], intPar[j]);
                    }
                    else if ("hero_des" == item)
                    {
                        judge = judge && IntJudge(dataList[i].hero_des, op[j], intPar[j]);
                    }
                    else if ("icon_name" == item)
                    {
                        // String columns compare the raw value text, with no trimming or case
                        // folding. "=" with "hero01 " (with a trailing space) does not match a
                        // stored "hero01", and neither does "HERO01".
                        judge = judge && StringJudge(dataList[i].icon_name, op[j], value[j]);
                    }
                    else if ("avatar_name" == item)
                    {
                        judge = judge && StringJudge(dataList[i].avatar_name, op[j], value[j]);
                    }
                    else if ("scale_factor_menu" == item)
                    {
                        // The scale factors are whole numbers here. A fractional value such as
                        // "1.5" parses to 0, so "=" then matches only records whose factor is 0.
                        judge = judge && IntJudge(dataList[i].scale_factor_menu, op[j], intPar[j]);
                    }
                    else if ("scale_factor_battle" == item)
                    {
                        judge = judge && IntJudge(dataList[i].scale_factor_battle, op[j], intPar[j]);
                    }
                    else if ("action_name" == item)
                    {
                        judge = judge && StringJudge(dataList[i].action_name, op[j], value[j]);
                    }
                    else if ("line_rush" == item)
                    {
                        judge = judge && StringJudge(dataList[i].line_rush, op[j], value[j]);
                    }
                    else if ("line_retreat" == item)
                    {
                        judge = judge && StringJudge(dataList[i].line_retreat, op[j], value[j]);
                    }
                    else if ("line_skill" == item)
                    {
                        judge = judge && StringJudge(dataList[i].line_skill, op[j], value[j]);
                    }
                    else if ("bullet_res" == item)
                    {
                        judge = judge && StringJudge(dataList[i].bullet_res, op[j], value[j]);
                    }
                    else if ("skill_id1" == item)
                    {
                        // The skill ids are compared numerically. Example: col {"skill_id1"}, op
                        // {"="}, value {"2001"} returns the first loaded record whose skill_id1 is
                        // 2001.
                        judge = judge && IntJudge(dataList[i].skill_id1, op[j], intPar[j]);
                    }
                    else if ("skill_id2" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_id2, op[j], intPar[j]);
                    }
                    else if ("skill_id3" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_id3, op[j], intPar[j]);
                    }
                    else if ("skill_id4" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_id4, op[j], intPar[j]);
                    }
                    else if ("skill_id5" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_id5, op[j], intPar[j]);
                    }
                    else if ("atk_anger" == item)
                    {
                        judge = judge && IntJudge(dataList[i].atk_anger, op[j], intPar[j]);
                    }
                    else if ("kill_anger" == item)
                    {
                        judge = judge && IntJudge(dataList[i].kill_anger, op[j], intPar[j]);
                    }
                    else if ("hit_anger" == item)
                    {
                        judge = judge && IntJudge(dataList[i].hit_anger, op[j], intPar[j]);
                    }
                    else if ("title" == item)
                    {
                        // title and background are the last two columns tested, and both are
                        // integers read with GetInt32.
                        judge = judge && IntJudge(dataList[i].title, op[j], intPar[j]);
                    }
                    else if ("background" == item)
                    {
                        judge = judge && IntJudge(dataList[i].background, op[j], intPar[j]);
                    }

                    // Stops testing this record's remaining conditions as soon as one fails.
                    if (!judge)
                        break;
                }

                // judge is true here in three cases: every condition matched, col was empty, or
                // col held only unrecognised names.
                if (judge)
                    return dataList[i];

            }
            // Reaching here means no record matched. The caller gets the same null as for an empty
            // cache and cannot tell the two cases apart from the result.
            return null;
        }

        /// <summary>
        /// Returns every record in dataList order that meets all conditions, joined with AND. An
        /// empty cache gives null, while no matches gives an empty list. Callers must handle both
        /// cases.
        /// </summary>
        public static List<role_info_data> GetDataByQuery(string[] col, string[] op, string[] value)
        {
            // This null is distinct from the empty list returned when nothing matches. The ordered
            // and paged overloads pass it straight through to their callers.
            if (dataList == null || dataList.Count <= 0)
                return null;

            // Same parsing as GetFirstDataByQuery. Text that is not a number becomes 0 for numeric
            // fields, and floatPar goes unused.
            float[] floatPar = new float[value.Length];
            // intPar plays the same role as in GetFirstDataByQuery. For example, "10.0" and "abc"
            // both become 0 and are compared as 0 against numeric columns.
            int[] intPar = new int[value.Length];
            for (int i = 0, icnt = value.Length; i < icnt; i++)
            {
                float.TryParse(value[i], out floatPar[i]);
                int.TryParse(value[i], out intPar[i]);
            }

            // A new list is built on every call, so callers may sort or change it without
            // reordering dataList.
            List<role_info_data> resultList = new List<role_info_data>();
            bool judge = true;
            // Unlike GetFirstDataByQuery, this scans all of dataList even after matches are found.
            // Its cost is the cache size times the number of conditions a record passes before
            // failing.
            for (int i = 0, icnt = dataList.Count; i < icnt; i++)
            {
                // Resetting here judges each record from scratch, so one record's failure does not
                // exclude the next.
                judge = true;
                for (int j = 0; j < col.Length; j++)
                {
                    string item = col[j];

                    // Same column dispatch as GetFirstDataByQuery. An unrecognised column name is
                    // silently ignored. Both methods must be updated together when a field is
                    // added.
                    if ("id" == item)
                    {
                        // Example: col {"id"}, op {">="}, value {"100"} adds every record whose id
                        // is 100 or more, in load order.
                        judge = judge && IntJudge(dataList[i].id, op[j], intPar[j]);
                    }
                    else if ("base_name" == item)
                    {
                        judge = judge && StringJudge(dataList[i].base_name, op[j], value[j]);
                    }
                    else if ("restriction" == item)
                    {
                        judge = judge && IntJudge(dataList[i].restriction, op[j], intPar[j]);
                    }
                    else if ("brain_type" == item)
                    {
                        judge = judge && IntJudge(dataList[i].brain_type, op[j], intPar[j]);
                    }
                    else if ("ph_atk" == item)
                    {
                        judge = judge && IntJudge(dataList[i].ph_atk, op[j], intPar[j]);
                    }
                    else if ("mg_atk" == item)
                    {
                        judge = judge && IntJudge(dataList[i].mg_atk, op[j], intPar[j]);
                    }
                    else if ("ph_def" == item)
                    {
                        judge = judge && IntJudge(dataList[i].ph_def, op[j], intPar[j]);
                    }
                    else if ("mg_def" == item)
                    {
                        judge = judge && IntJudge(dataList[i].mg_def, op[j], intPar[j]);
                    }
                    else if ("hp" == item)
                    {
                        judge = judge && IntJudge(dataList[i].hp, op[j], intPar[j]);
                    }
                    else if ("hit_rate" == item)
                    {
                        judge = judge && IntJudge(dataList[i].hit_rate, op[j], intPar[j]);
                    }
                    else if ("dodge" == item)
                    {
                        judge = judge && IntJudge(dataList[i].dodge, op[j], intPar[j]);
                    }
                    else if ("crit" == item)
                    {
                        judge = judge && IntJudge(dataList[i].crit, op[j], intPar[j]);
                    }
                    else if ("anti_crit" == item)
                    {
                        judge = judge && IntJudge(dataList[i].anti_crit, op[j], intPar[j]);
                    }
                    else if ("common_atk_type" == item)
                    {
                        judge = judge && IntJudge(dataList[i].common_atk_type, op[j], intPar[j]);
                    }
                    else if ("common_atk_ph_ratio" == item)
                    {
                        judge = judge && IntJudge(dataList[i].common_atk_ph_ratio, op[j], intPar[j]);
                    }
                    else if ("common_atk_mg_ratio" == item)
                    {
                        judge = judge && IntJudge(dataList[i].common_atk_mg_ratio, op[j], intPar[j]);
                    }
                    else if ("skill_atk_type" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_atk_type, op[j], intPar[j]);
                    }
                    else if ("skill_atk_ph_ratio" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_atk_ph_ratio, op[j], intPar[j]);
                    }
                    else if ("skill_atk_mg_ratio" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_atk_mg_ratio, op[j], intPar[j]);
                    }
                    else if ("move_speed" == item)
                    {
                        judge = judge && IntJudge(dataList[i].move_speed, op[j], intPar[j]);
                    }
                    else if ("attack_speed" == item)
                    {
                        judge = judge && IntJudge(dataList[i].attack_speed, op[j], intPar[j]);
                    }
                    else if ("max_attack_scope" == item)
                    {
                        judge = judge && IntJudge(dataList[i].max_attack_scope, op[j], intPar[j]);
                    }
                    else if ("min_attack_scope" == item)
                    {
                        judge = judge && IntJudge(dataList[i].min_attack_scope, op[j], intPar[j]);
                    }
                    else if ("damage_radius" == item)
                    {
                        judge = judge && IntJudge(dataList[i].damage_radius, op[j], intPar[j]);
                    }
                    else if ("search_scope" == item)
                    {
                        judge = judge && IntJudge(dataList[i].search_scope, op[j], intPar[j]);
                    }
                    else if ("space" == item)
                    {
                        judge = judge && IntJudge(dataList[i].space, op[j], intPar[j]);
                    }
                    else if ("ph_atk_up" == item)
                    {
                        judge = judge && IntJudge(dataList[i].ph_atk_up, op[j], intPar[j]);
                    }
                    else if ("mg_atk_up" == item)
                    {
                        judge = judge && IntJudge(dataList[i].mg_atk_up, op[j], intPar[j]);
                    }
                    else if ("ph_def_up" == item)
                    {
                        judge = judge && IntJudge(dataList[i].ph_def_up, op[j], intPar[j]);
                    }
                    else if ("mg_def_up" == item)
                    {
                        judge = judge && IntJudge(dataList[i].mg_def_up, op[j], intPar[j]);
                    }
                    else if ("health_up" == item)
                    {
                        judge = judge && IntJudge(dataList[i].health_up, op[j], intPar[j]);
                    }
                    else if ("army_limit0" == item)
                    {
                        judge = judge && IntJudge(dataList[i].army_limit0, op[j], intPar[j]);
                    }
                    else if ("army_limit1" == item)
                    {
                        judge = judge && IntJudge(dataList[i].army_limit1, op[j], intPar[j]);
                    }
                    else if ("army_limit2" == item)
                    {
                        judge = judge && IntJudge(dataList[i].army_limit2, op[j], intPar[j]);
                    }
                    else if ("army_limit3" == item)
                    {
                        judge = judge && IntJudge(dataList[i].army_limit3, op[j], intPar[j]);
                    }
                    else if ("army_limit4" == item)
                    {
                        judge = judge && IntJudge(dataList[i].army_limit4, op[j], intPar[j]);
                    }
                    else if ("army_limit5" == item)
                    {
                        judge = judge && IntJudge(dataList[i].army_limit5, op[j], intPar[j]);
                    }
                    else if ("up_star1" == item)
                    {
                        judge = judge && IntJudge(dataList[i].up_star1, op[j], intPar[j]);
                    }
                    else if ("up_star2" == item)
                    {
                        judge = judge && IntJudge(dataList[i].up_star2, op[j], intPar[j]);
                    }
                    else if ("up_star3" == item)
                    {
                        judge = judge && IntJudge(dataList[i].up_star3, op[j], intPar[j]);
                    }
                    else if ("up_star4" == item)
                    {
                        judge = judge && IntJudge(dataList[i].up_star4, op[j], intPar[j]);
                    }
                    else if ("up_star5" == item)
                    {
                        judge = judge && IntJudge(dataList[i].up_star5, op[j], intPar[j]);
                    }
                    else if ("soldiers_career" == item)
                    {
                        judge = judge && IntJudge(dataList[i].soldiers_career, op[j], intPar[j]);
                    }
                    else if ("step_up10" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up10, op[j], intPar[j]);
                    }
                    else if ("step_up11" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up11, op[j], intPar[j]);
                    }
                    else if ("step_up12" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up12, op[j], intPar[j]);
                    }
                    else if ("step_up13" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up13, op[j], intPar[j]);
                    }
                    else if ("step_up14" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up14, op[j], intPar[j]);
                    }
                    else if ("step_up15" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up15, op[j], intPar[j]);
                    }
                    else if ("step_up20" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up20, op[j], intPar[j]);
                    }
                    else if ("step_up21" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up21, op[j], intPar[j]);
                    }
                    else if ("step_up22" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up22, op[j], intPar[j]);
                    }
                    else if ("step_up23" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up23, op[j], intPar[j]);
                    }
                    else if ("step_up24" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up24, op[j], intPar[j]);
                    }
                    else if ("step_up25" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up25, op[j], intPar[j]);
                    }
                    else if ("step_up30" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up30, op[j], intPar[j]);
                    }
                    else if ("step_up31" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up31, op[j], intPar[j]);
                    }
                    else if ("step_up32" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up32, op[j], intPar[j]);
                    }
                    else if ("step_up33" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up33, op[j], intPar[j]);
                    }
                    else if ("step_up34" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up34, op[j], intPar[j]);
                    }
                    else if ("step_up35" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up35, op[j], intPar[j]);
                    }
                    else if ("step_up40" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up40, op[j], intPar[j]);
                    }
                    else if ("step_up41" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up41, op[j], intPar[j]);
                    }
                    else if ("step_up42" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up42, op[j], intPar[j]);
                    }
                    else if ("step_up43" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up43, op[j], intPar[j]);
                    }
                    else if ("step_up44" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up44, op[j], intPar[j]);
                    }
                    else if ("step_up45" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up45, op[j], intPar[j]);
                    }
                    else if ("step_up50" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up50, op[j], intPar[j]);
                    }
                    else if ("step_up51" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up51, op[j], intPar[j]);
                    }
                    else if ("step_up52" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up52, op[j], intPar[j]);
                    }
                    else if ("step_up53" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up53, op[j], intPar[j]);
                    }
                    else if ("step_up54" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up54, op[j], intPar[j]);
                    }
                    else if ("step_up55" == item)
                    {
                        judge = judge && IntJudge(dataList[i].step_up55, op[j], intPar[j]);
                    }
                    else if ("role_type" == item)
                    {
                        judge = judge && IntJudge(dataList[i].role_type, op[j], intPar[j]);
                    }
                    else if ("role_name" == item)
                    {
                        // As in GetFirstDataByQuery, role_name and the three columns after it are
                        // numeric here, matched against intPar.
                        judge = judge && IntJudge(dataList[i].role_name, op[j], intPar[j]);
                    }
                    else if ("nickname" == item)
                    {
                        judge = judge && IntJudge(dataList[i].nickname, op[j], intPar[j]);
                    }
                    else if ("role_describe" == item)
                    {
                        judge = judge && IntJudge(dataList[i].role_describe, op[j], intPar[j]);
                    }
                    else if ("hero_des" == item)
                    {
                        judge = judge && IntJudge(dataList[i].hero_des, op[j], intPar[j]);
                    }
                    else if ("icon_name" == item)
                    {
                        // With "=" and a null entry in value, StringJudge matches records whose
                        // icon_name is also null, because two null strings compare equal.
                        judge = judge && StringJudge(dataList[i].icon_name, op[j], value[j]);
                    }
                    else if ("avatar_name" == item)
                    {
                        judge = judge && StringJudge(dataList[i].avatar_name, op[j], value[j]);
                    }
                    else if ("scale_factor_menu" == item)
                    {
                        judge = judge && IntJudge(dataList[i].scale_factor_menu, op[j], intPar[j]);
                    }
                    else if ("scale_factor_battle" == item)
                    {
                        judge = judge && IntJudge(dataList[i].scale_factor_battle, op[j], intPar[j]);
                    }
                    else if ("action_name" == item)
                    {
                        judge = judge && StringJudge(dataList[i].action_name, op[j], value[j]);
                    }
                    else if ("line_rush" == item)
                    {
                        judge = judge && StringJudge(dataList[i].line_rush, op[j], value[j]);
                    }
                    else if ("line_retreat" == item)
                    {
                        judge = judge && StringJudge(dataList[i].line_retreat, op[j], value[j]);
                    }
                    else if ("line_skill" == item)
                    {
                        judge = judge && StringJudge(dataList[i].line_skill, op[j], value[j]);
                    }
                    else if ("bullet_res" == item)
                    {
                        judge = judge && StringJudge(dataList[i].bullet_res, op[j], value[j]);
                    }
                    else if ("skill_id1" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_id1, op[j], intPar[j]);
                    }
                    else if ("skill_id2" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_id2, op[j], intPar[j]);
                    }
                    else if ("skill_id3" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_id3, op[j], intPar[j]);
                    }
                    else if ("skill_id4" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_id4, op[j], intPar[j]);
                    }
                    else if ("skill_id5" == item)
                    {
                        judge = judge && IntJudge(dataList[i].skill_id5, op[j], intPar[j]);
                    }
                    else if ("atk_anger" == item)
                    {
                        judge = judge && IntJudge(dataList[i].atk_anger, op[j], intPar[j]);
                    }
                    else if ("kill_anger" == item)
                    {
                        judge = judge && IntJudge(dataList[i].kill_anger, op[j], intPar[j]);
                    }
                    else if ("hit_anger" == item)
                    {
                        judge = judge && IntJudge(dataList[i].hit_anger, op[j], intPar[j]);
                    }
                    else if ("title" == item)
                    {
                        judge = judge && IntJudge(dataList[i].title, op[j], intPar[j]);
                    }
                    else if ("background" == item)
                    {
                        judge = judge && IntJudge(dataList[i].background, op[j], intPar[j]);
                    }

                    // Ends this record's checks at the first failed condition. Later conditions,
                    // including any with a too-short op or value array, are then never reached for
                    // this record.
                    if (!judge)
                        break;
                }

                // The records added are the cached instances themselves. Changing a field on a
                // returned record changes what later queries over the cache see.
                if (judge)
                    resultList.Add(dataList[i]);

            }
            // At this point the result is never null. It is empty when no record matched.
            return resultList;
        }

        /// <summary>
        /// Sorting by more than one column goes to SQL through readData, which also merges the rows
        /// into the cache and closes the accessor. Sorting by one column filters and sorts the
        /// cached list in memory. orderItem and orderOp must hold at least one element.
        /// </summary>
        public static List<role_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp)
        {
            // With two or more order columns the in-memory path is skipped entirely. With exactly
            // one, the in-memory path is used; with none, orderItem[0] below throws
            // IndexOutOfRangeException.
            if (orderItem.Length > 1)
            {
                // The filter values go to SelectWhere as the same strings; how they are quoted or
                // combined is decided by that accessor.
                SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.SelectWhere(tableName, new string[] { "*" }, col, op, value, orderItem, orderOp);
                // The reader is handed to readData, and the list it builds from that reader is the
                // result of this call.
                return readData(reader);
            }

            // This can be null when the cache is empty, and null is then returned without sorting.
            List<role_info_data> list = GetDataByQuery(col, op, value);
            // Sorting is skipped only on null. An empty list goes on to Sort, which leaves it
            // unchanged.
            if (list == null)
                return null;
            // Only the first order column and the first direction are used on this path. Extra
            // entries are ignored, and an empty orderOp throws at orderOp[0].
            string itemName = orderItem[0];
            // A null direction makes orderName.ToUpper() below throw NullReferenceException. By
            // then sortField has already been set.
            string orderName = orderOp[0];

            // Only public instance fields of role_info_data resolve. A wrong or miscased name
            // leaves sortField null, and every comparison then returns 1.
            sortField = typeof(role_info_data).GetField(itemName);

            // Any direction other than ASC (in any case) sorts descending.
            if ("ASC" == orderName.ToUpper())
                list.Sort(AscSort);
            else
                list.Sort(DescSort);

            // List.Sort is not stable. Records with equal sort keys can come back in a different
            // relative order from the one they had in dataList.
            return list;
        }

        /// <summary>
        /// Filters, then returns the page of count records starting at 1-based position start.
        /// </summary>
        public static List<role_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count)
        {

            // Example: start 11 and count 10 on 25 matches give matches 11 to 20. Start 21 with
            // the same count gives the last five.
            return GetListByIndex(GetDataByQuery(col, op, value), start, count);


        }

        /// <summary>
        /// Paging runs after ordering, so each page follows the requested sort. On the multi-column
        /// path the whole ordered result is fetched first and then sliced in memory.
        /// </summary>
        public static List<role_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count)
        {
            return GetListByIndex(GetDataByQuery(col, op, value, orderItem, orderOp), start, count);
        }

        /// <summary>
        /// The items dictionary is ignored by this and the overloads below. They forward to the
        /// overload without it.
        /// </summary>
        public static List<role_info_data> GetDataByQuery(string[] col, string[] op, string[] value, Dictionary<string, string> items)
        {
            // Gives the unordered, unpaged result, which is null for an empty cache.
            return GetDataByQuery(col, op, value);
        }

        public static List<role_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, Dictionary<string, string> items)
        {
            // Forwards to the ordered overload, so the one-column and multi-column rules above
            // still apply.
            return GetDataByQuery(col, op, value, orderItem, orderOp);
        }

        public static List<role_info_data> GetDataByQuery(string[] col, string[] op, string[] value, int start, int count, Dictionary<string, string> items)
        {
            // start stays 1-based and count keeps its meaning after forwarding.
            return GetDataByQuery(col, op, value, start, count);
        }

        public static List<role_info_data> GetDataByQuery(string[] col, string[] op, string[] value, string[] orderItem, string[] orderOp, int start, int count, Dictionary<string, string> items)
        {
            // None of the items overloads reads the dictionary, so passing null for it works the
            // same as passing an empty one.
            return GetDataByQuery(col, op, value, orderItem, orderOp, start, count);
        }


        /// <summary>
        /// Replaces the whole cache with the full table. Clearing first matters because dataMap.Add
        /// throws on an id that is already present.
        /// </summary>
        public static void LoadAllData()
        {
            // The cache is cleared before the read. If ReadFullTable or a later step throws, the
            // cache is left empty or partly filled rather than holding the previous data.
            UnLoadAllData();
            // Reads every row and column of the table with no filter. Rows come in the order the
            // database returns them, which sets dataList's order.
            SqliteDataReader reader = DataBaseMgr.GetInstance().staticDBA.ReadFullTable(tableName);
            // Ordinals are looked up by name once, before the loop. The row reads then use
            // positions, so the order of columns in the table does not matter.
            int idIndex = reader.GetOrdinal("id");
            int base_nameIndex = reader.GetOrdinal("base_name");
            int restrictionIndex = reader.GetOrdinal("restriction");
            int brain_typeIndex = reader.GetOrdinal("brain_type");
            int ph_atkIndex = reader.GetOrdinal("ph_atk");
            int mg_atkIndex = reader.GetOrdinal("mg_atk");
            int ph_defIndex = reader.GetOrdinal("ph_def");
            int mg_defIndex = reader.GetOrdinal("mg_def");
            int hpIndex = reader.GetOrdinal("hp");
            int hit_rateIndex = reader.GetOrdinal("hit_rate");
            int dodgeIndex = reader.GetOrdinal("dodge");
            int critIndex = reader.GetOrdinal("crit");
            int anti_critIndex = reader.GetOrdinal("anti_crit");
            int common_atk_typeIndex = reader.GetOrdinal("common_atk_type");
            int common_atk_ph_ratioIndex = reader.GetOrdinal("common_atk_ph_ratio");
            int common_atk_mg_ratioIndex = reader.GetOrdinal("common_atk_mg_ratio");
            int skill_atk_typeIndex = reader.GetOrdinal("skill_atk_type");
            int skill_atk_ph_ratioIndex = reader.GetOrdinal("skill_atk_ph_ratio");
            int skill_atk_mg_ratioIndex = reader.GetOrdinal("skill_atk_mg_ratio");
            int move_speedIndex = reader.GetOrdinal("move_speed");
            int attack_speedIndex = reader.GetOrdinal("attack_speed");
            int max_attack_scopeIndex = reader.GetOrdinal("max_attack_scope");
            int min_attack_scopeIndex = reader.GetOrdinal("min_attack_scope");
            int damage_radiusIndex = reader.GetOrdinal("damage_radius");
            int search_scopeIndex = reader.GetOrdinal("search_scope");
            int spaceIndex = reader.GetOrdinal("space");
            int ph_atk_upIndex = reader.GetOrdinal("ph_atk_up");
            int mg_atk_upIndex = reader.GetOrdinal("mg_atk_up");
            int ph_def_upIndex = reader.GetOrdinal("ph_def_up");
            int mg_def_upIndex = reader.GetOrdinal("mg_def_up");
            int health_upIndex = reader.GetOrdinal("health_up");
            int army_limit0Index = reader.GetOrdinal("army_limit0");
            int army_limit1Index = reader.GetOrdinal("army_limit1");
            int army_limit2Index = reader.GetOrdinal("army_limit2");
            int army_limit3Index = reader.GetOrdinal("army_limit3");
            int army_limit4Index = reader.GetOrdinal("army_limit4");
            int army_limit5Index = reader.GetOrdinal("army_limit5");
            int up_star1Index = reader.GetOrdinal("up_star1");
            int up_star2Index = reader.GetOrdinal("up_star2");
            int up_star3Index = reader.GetOrdinal("up_star3");
            int up_star4Index = reader.GetOrdinal("up_star4");
            int up_star5Index = reader.GetOrdinal("up_star5");
            int soldiers_careerIndex = reader.GetOrdinal("soldiers_career");
            int step_up10Index = reader.GetOrdinal("step_up10");
            int step_up11Index = reader.GetOrdinal("step_up11");
            int step_up12Index = reader.GetOrdinal("step_up12");
            int step_up13Index = reader.GetOrdinal("step_up13");
            int step_up14Index = reader.GetOrdinal("step_up14");
            int step_up15Index = reader.GetOrdinal("step_up15");
            int step_up20Index = reader.GetOrdinal("step_up20");
            int step_up21Index = reader.GetOrdinal("step_up21");
            int step_up22Index = reader.GetOrdinal("step_up22");
            int step_up23Index = reader.GetOrdinal("step_up23");
            int step_up24Index = reader.GetOrdinal("step_up24");
            int step_up25Index = reader.GetOrdinal("step_up25");
            int step_up30Index = reader.GetOrdinal("step_up30");
            int step_up31Index = reader.GetOrdinal("step_up31");
            int step_up32Index = reader.GetOrdinal("step_up32");
            int step_up33Index = reader.GetOrdinal("step_up33");
            int step_up34Index = reader.GetOrdinal("step_up34");
            int step_up35Index = reader.GetOrdinal("step_up35");
            int step_up40Index = reader.GetOrdinal("step_up40");
            int step_up41Index = reader.GetOrdinal("step_up41");
            int step_up42Index = reader.GetOrdinal("step_up42");
            int step_up43Index = reader.GetOrdinal("step_up43");
            int step_up44Index = reader.GetOrdinal("step_up44");
            int step_up45Index = reader.GetOrdinal("step_up45");
            int step_up50Index = reader.GetOrdinal("step_up50");
            int step_up51Index = reader.GetOrdinal("step_up51");
            int step_up52Index = reader.GetOrdinal("step_up52");
            int step_up53Index = reader.GetOrdinal("step_up53");
            int step_up54Index = reader.GetOrdinal("step_up54");
            int step_up55Index = reader.GetOrdinal("step_up55");
            int role_typeIndex = reader.GetOrdinal("role_type");
            int role_nameIndex = reader.GetOrdinal("role_name");
            int nicknameIndex = reader.GetOrdinal("nickname");
            int role_describeIndex = reader.GetOrdinal("role_describe");
            int hero_desIndex = reader.GetOrdinal("hero_des");
            int icon_nameIndex = reader.GetOrdinal("icon_name");
            int avatar_nameIndex = reader.GetOrdinal("avatar_name");
            int scale_factor_menuIndex = reader.GetOrdinal("scale_factor_menu");
            int scale_factor_battleIndex = reader.GetOrdinal("scale_factor_battle");
            int action_nameIndex = reader.GetOrdinal("action_name");
            int line_rushIndex = reader.GetOrdinal("line_rush");
            int line_retreatIndex = reader.GetOrdinal("line_retreat");
            int line_skillIndex = reader.GetOrdinal("line_skill");
            int bullet_resIndex = reader.GetOrdinal("bullet_res");
            int skill_id1Index = reader.GetOrdinal("skill_id1");
            int skill_id2Index = reader.GetOrdinal("skill_id2");
            int skill_id3Index = reader.GetOrdinal("skill_id3");
            int skill_id4Index = reader.GetOrdinal("skill_id4");
            int skill_id5Index = reader.GetOrdinal("skill_id5");
            int atk_angerIndex = reader.GetOrdinal("atk_anger");
            int kill_angerIndex = reader.GetOrdinal("kill_anger");
            int hit_angerIndex = reader.GetOrdinal("hit_anger");
            int titleIndex = reader.GetOrdinal("title");
            int backgroundIndex = reader.GetOrdinal("background");
            // Each Read moves to the next row and returns false after the last. An empty table
            // leaves both collections empty, and the accessor is still closed below.
            while (reader.Read())
            {
                // Each column uses the getter that matches the judge used for it in the queries:
                // GetInt32 for columns tested with IntJudge and GetString for those tested with
                // StringJudge. Changing a column's type means changing it here and in both
                // dispatch chains.
                int id = reader.GetInt32(idIndex);
                // base_name is the first of eight text columns. The others are icon_name,
                // avatar_name, action_name, line_rush, line_retreat, line_skill and bullet_res.
                string base_name = reader.GetString(base_nameIndex);
                int restriction = reader.GetInt32(restrictionIndex);
                int brain_type = reader.GetInt32(brain_typeIndex);
                int ph_atk = reader.GetInt32(ph_atkIndex);
                int mg_atk = reader.GetInt32(mg_atkIndex);
                int ph_def = reader.GetInt32(ph_defIndex);
                int mg_def = reader.GetInt32(mg_defIndex);
                int hp = reader.GetInt32(hpIndex);
                int hit_rate = reader.GetInt32(hit_rateIndex);
                int dodge = reader.GetInt32(dodgeIndex);
                int crit = reader.GetInt32(critIndex);
                int anti_crit = reader.GetInt32(anti_critIndex);
                int common_atk_type = reader.GetInt32(common_atk_typeIndex);
                int common_atk_ph_ratio = reader.GetInt32(common_atk_ph_ratioIndex);
                int common_atk_mg_ratio = reader.GetInt32(common_atk_mg_ratioIndex);
                int skill_atk_type = reader.GetInt32(skill_atk_typeIndex);
                int skill_atk_ph_ratio = reader.GetInt32(skill_atk_ph_ratioIndex);
                int skill_atk_mg_ratio = reader.GetInt32(skill_atk_mg_ratioIndex);
                int move_speed = reader.GetInt32(move_speedIndex);
                int attack_speed = reader.GetInt32(attack_speedIndex);
                int max_attack_scope = reader.GetInt32(max_attack_scopeIndex);
                int min_attack_scope = reader.GetInt32(min_attack_scopeIndex);
                int damage_radius = reader.GetInt32(damage_radiusIndex);
                int search_scope = reader.GetInt32(search_scopeIndex);
                int space = reader.GetInt32(spaceIndex);
                int ph_atk_up = reader.GetInt32(ph_atk_upIndex);
                int mg_atk_up = reader.GetInt32(mg_atk_upIndex);
                int ph_def_up = reader.GetInt32(ph_def_upIndex);
                int mg_def_up = reader.GetInt32(mg_def_upIndex);
                int health_up = reader.GetInt32(health_upIndex);
                int army_limit0 = reader.GetInt32(army_limit0Index);
                int army_limit1 = reader.GetInt32(army_limit1Index);
                int army_limit2 = reader.GetInt32(army_limit2Index);
                int army_limit3 = reader.GetInt32(army_limit3Index);
                int army_limit4 = reader.GetInt32(army_limit4Index);
                int army_limit5 = reader.GetInt32(army_limit5Index);
                int up_star1 = reader.GetInt32(up_star1Index);
                int up_star2 = reader.GetInt32(up_star2Index);
                int up_star3 = reader.GetInt32(up_star3Index);
                int up_star4 = reader.GetInt32(up_star4Index);
                int up_star5 = reader.GetInt32(up_star5Index);
                int soldiers_career = reader.GetInt32(soldiers_careerIndex);
                int step_up10 = reader.GetInt32(step_up10Index);
                int step_up11 = reader.GetInt32(step_up11Index);
                int step_up12 = reader.GetInt32(step_up12Index);
                int step_up13 = reader.GetInt32(step_up13Index);
                int step_up14 = reader.GetInt32(step_up14Index);
                int step_up15 = reader.GetInt32(step_up15Index);
                int step_up20 = reader.GetInt32(step_up20Index);
                int step_up21 = reader.GetInt32(step_up21Index);
                int step_up22 = reader.GetInt32(step_up22Index);
                int step_up23 = reader.GetInt32(step_up23Index);
                int step_up24 = reader.GetInt32(step_up24Index);
                int step_up25 = reader.GetInt32(step_up25Index);
                int step_up30 = reader.GetInt32(step_up30Index);
                int step_up31 = reader.GetInt32(step_up31Index);
                int step_up32 = reader.GetInt32(step_up32Index);
                int step_up33 = reader.GetInt32(step_up33Index);
                int step_up34 = reader.GetInt32(step_up34Index);
                int step_up35 = reader.GetInt32(step_up35Index);
                int step_up40 = reader.GetInt32(step_up40Index);
                int step_up41 = reader.GetInt32(step_up41Index);
                int step_up42 = reader.GetInt32(step_up42Index);
                int step_up43 = reader.GetInt32(step_up43Index);
                int step_up44 = reader.GetInt32(step_up44Index);
                int step_up45 = reader.GetInt32(step_up45Index);
                int step_up50 = reader.GetInt32(step_up50Index);
                int step_up51 = reader.GetInt32(step_up51Index);
                int step_up52 = reader.GetInt32(step_up52Index);
                int step_up53 = reader.GetInt32(step_up53Index);
                int step_up54 = reader.GetInt32(step_up54Index);
                int step_up55 = reader.GetInt32(step_up55Index);
                int role_type = reader.GetInt32(role_typeIndex);
                // role_name is read as an integer, as are nickname, role_describe and hero_des
                // after it. This is why the query methods test them with IntJudge.
                int role_name = reader.GetInt32(role_nameIndex);
                int nickname = reader.GetInt32(nicknameIndex);
                int role_describe = reader.GetInt32(role_describeIndex);
                int hero_des = reader.GetInt32(hero_desIndex);
                // icon_name and avatar_name are read as text, and so is the block of five names
                // that follows the two scale factors.
                string icon_name = reader.GetString(icon_nameIndex);
                string avatar_name = reader.GetString(avatar_nameIndex);
                int scale_factor_menu = reader.GetInt32(scale_factor_menuIndex);
                int scale_factor_battle = reader.GetInt32(scale_factor_battleIndex);
                string action_name = reader.GetString(action_nameIndex);
                string line_rush = reader.GetString(line_rushIndex);
                string line_retreat = reader.GetString(line_retreatIndex);
                string line_skill = reader.GetString(line_skillIndex);
                string bullet_res = reader.GetString(bullet_resIndex);
                int skill_id1 = reader.GetInt32(skill_id1Index);
                int skill_id2 = reader.GetInt32(skill_id2Index);
                int skill_id3 = reader.GetInt32(skill_id3Index);
                int skill_id4 = reader.GetInt32(skill_id4Index);
                int skill_id5 = reader.GetInt32(skill_id5Index);
                int atk_anger = reader.GetInt32(atk_angerIndex);
                int kill_anger = reader.GetInt32(kill_angerIndex);
                int hit_anger = reader.GetInt32(hit_angerIndex);
                int title = reader.GetInt32(titleIndex);
                int background = reader.GetInt32(backgroundIndex);

                // The constructor takes these values by position, so its parameter order must
                // match this list exactly. Swapping two int arguments still compiles but stores
                // each value in the other's field.
                role_info_data data = new role_info_data(
                    id,base_name,restriction,brain_type,ph_atk,mg_atk,ph_def,mg_def,hp,hit_rate,dodge,crit,anti_crit,common_atk_type,common_atk_ph_ratio,common_atk_mg_ratio,skill_atk_type,skill_atk_ph_ratio,skill_atk_mg_ratio,move_speed,attack_speed,max_attack_scope,min_attack_scope,damage_radius,search_scope,space,ph_atk_up,mg_atk_up,ph_def_up,mg_def_up,health_up,army_limit0,army_limit1,army_limit2,army_limit3,army_limit4,army_limit5,up_star1,up_star2,up_star3,up_star4,up_star5,soldiers_career,step_up10,step_up11,step_up12,step_up13,step_up14,step_up15,step_up20,step_up21,step_up22,step_up23,step_up24,step_up25,step_up30,step_up31,step_up32,step_up33,step_up34,step_up35,step_up40,step_up41,step_up42,step_up43,step_up44,step_up45,step_up50,step_up51,step_up52,step_up53,step_up54,step_up55,role_type,role_name,nickname,role_describe,hero_des,icon_name,avatar_name,scale_factor_menu,scale_factor_battle,action_name,line_rush,line_retreat,line_skill,bullet_res,skill_id1,skill_id2,skill_id3,skill_id4,skill_id5,atk_anger,kill_anger,hit_anger,title,background
                );
                // Add throws ArgumentException when a row's id repeats, which leaves a partly
                // filled cache and the accessor still open.
                dataMap.Add(id, data);
                // The map entry goes in first. A repeated id throws before the list add, so
                // dataList never holds a record that dataMap lacks.
                dataList.Add(data);
            }

            // Runs only when every row loaded; an exception during the loop skips this Close.
            DataBaseMgr.GetInstance().staticDBA.Close();
        }

        /// <summary>
        /// Empties both collections in place. Other code holding a reference to dataMap or dataList
        /// sees them become empty.
        /// </summary>
        public static void UnLoadAllData()
        {
            // Both collections must be emptied together. LoadAllData adds every record to both,
            // and the query methods read only dataList.
            dataMap.Clear();
            dataList.Clear();
        }


        /// <summary>
        /// Returns up to count records starting at 1-based position star. Example: star 3, count 2
        /// on 10 items gives items at indexes 2 and 3. A short list gives a shorter result, and a
        /// null list gives null.
        /// </summary>
        private static List<role_info_data> GetListByIndex(List<role_info_data> list, int star, int count)
        {
            // Passes on the null that GetDataByQuery gives for an empty cache, so paged callers
            // must also check for null.
            if (list == null)
                return null;

            // The result is a new list. The input list is not changed, and the records in it are
            // shared, not copied.
            List<role_info_data> tempList = new List<role_info_data>();

            // i counts the items taken so far and stops the loop at count.
            int i = 0;
            // star is 1-based. Passing 0 or less makes index negative, and list[index] then
            // throws.
            int index = star - 1;//数据从0开始
            // A count of zero or less gives an empty list.
            while (i < count)
            {
                // Stops early once index runs past the end. Example: star 9, count 5 on 10 items
                // takes indexes 8 and 9, then returns those two items.
                if (list.Count <= index)
                    return tempList;
                tempList.Add(list[index]);
                i++;
                // index moves forward with i, so the slice covers consecutive positions.
                index++;
            }
            // Reached once count items have been taken, or at once when count is zero or less.
            return tempList;
        }

        /// <summary>
        /// Compares value with parvalue using an SQL-style operator. Both "&lt;&gt;" and "!=" mean
        /// not-equal. An unknown or null operator returns false, so the record is excluded.
        /// </summary>
        private static bool IntJudge(int value, string op, int parvalue)
        {
            // op is compared exactly, so spellings such as " = " or "==" count as unknown and
            // leave result false.
            bool result = false;
            if ("=" == op)
            {
                // Example: value 5, op "=", parvalue 5 gives true. With op ">" the same values
                // give false.
                result = value == parvalue;
            }
            else if (">" == op)
            {
                result = value > parvalue;
            }
            else if (">=" == op)
            {
                result = value >= parvalue;
            }
            else if ("<" == op)
            {
                result = value < parvalue;
            }
            else if ("<=" == op)
            {
                result = value <= parvalue;
            }
            else if ("<>" == op || "!=" == op)
            {
                // Both spellings run the same test. Example: value 5, parvalue 0 gives true for
                // either spelling.
                result = value != parvalue;
            }
            return result;
        }

        /// <summary>
        /// Same operators as IntJudge, for float fields. No field in role_info_data is a float, so
        /// nothing shown calls this.
        /// </summary>
        private static bool FloatJudge(float value, string op, float parvalue)
        {
            // The default false covers any op not listed, as in IntJudge.
            bool result = false;
            if ("=" == op)
            {
                // float.Epsilon is the smallest positive float, so this is true only when the
                // difference is exactly 0; no tolerance is applied.
                result = (float)Math.Abs(value - parvalue) < float.Epsilon;
            }
            else if (">" == op)
            {
                // With NaN on either side every operator here gives false, "!=" included, because
                // every comparison involving NaN is false.
                result = value > parvalue;
            }
            else if (">=" == op)
            {
                result = value >= parvalue;
            }
            else if ("<" == op)
            {
                result = value < parvalue;
            }
            else if ("<=" == op)
            {
                result = value <= parvalue;
            }
            else if ("<>" == op || "!=" == op)
            {
                result = (float)Math.Abs(value - parvalue) > float.Epsilon;
            }
            return result;
        }

        /// <summary>
        /// Only equality and inequality are supported for strings, using ordinal == comparison.
        /// Ordering operators return false.
        /// </summary>
        private static bool StringJudge(string value, string op, string parvalue)
        {
            // op is matched exactly, as in IntJudge. "=", "<>" and "!=" are the only spellings
            // that can give true.
            bool result = false;
            if ("=" == op)
            {
                // C# string == is ordinal and case-sensitive. Two nulls are equal, and a null
                // field never equals non-null text.
                result = value == parvalue;
            }
            else if ("<>" == op || "!=" == op)
            {
                // A null field with "!=" and any non-null text gives true, so such records are
                // included by an inequality filter.
                result = value != parvalue;
            }
            return result;
        }
    }
}
