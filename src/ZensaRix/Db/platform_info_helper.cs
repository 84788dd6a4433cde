/*
 * Provides the in-memory helpers behind the platform_info queries: paging from a 1-based start,
 * comparers that sort by one field chosen through reflection, and per-type tests that decide
 * whether a field value meets one filter condition.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;
using Mono.Data.Sqlite;
using ZensaRix.Util;

namespace ZensaRix.Db
{
	public partial class platform_info
	{
		/// <summary>
		/// The field the comparers sort by. GetDataByQuery sets it just before each Sort, and its
		/// value is shared by all callers.
		/// </summary>
		static FieldInfo sortField;
		
		/// <summary>
		/// Copies up to count items starting at the 1-based position star and stops early at the
		/// end of the list. A null list gives null, and a count of 0 or less gives an empty list.
		/// </summary>
		static List<platform_info_data> GetListByIndex (List<platform_info_data> list, int star, int count)
		{
		    if (null == list)
		        return null;
		
		    List<platform_info_data> valueList = new List<platform_info_data>();
		
		    for (int i = 0, tmpStart = star - 1; i < count; ++i, ++tmpStart)
		    {
		        if (list.Count <= tmpStart)
		            return valueList;
		
		        valueList.Add(list[tmpStart]);
		    }
		
		    return valueList;
		}
		
		///<summary>
		/// sort(升序)操作的比较方法.
		///</summary>
		static int AscSort (platform_info_data one, platform_info_data two)
		{
		    if (null == sortField)
		        return 1;
		
		    object oneValue = sortField.GetValue(one);
		
		    // Compares one's value with two's boxed value. Only string, float and int fields are
		    // ordered; any other field type returns 1.
		    if (sortField.FieldType == typeof(string))
		        return oneValue.ToString().CompareTo(sortField.GetValue(two));
		    else if (sortField.FieldType == typeof(float))
		        return Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
		    else if (sortField.FieldType == typeof(int))
		        return Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
		
		    return 1;
		}
		
		///<summary>
		/// sort(降序)操作的比较方法.
		///</summary>
		static int DescSort (platform_info_data one, platform_info_data two)
		{
		    if (null == sortField)
		        return 1;
		
		    int retVal = 0;
		    object oneValue = sortField.GetValue(one);
		
		    if (sortField.FieldType == typeof(string))
		        retVal = oneValue.ToString().CompareTo(sortField.GetValue(two));
		    else if (sortField.FieldType == typeof(float))
		        retVal = Convert.ToSingle(oneValue).CompareTo(sortField.GetValue(two));
		    else if (sortField.FieldType == typeof(int))
		        retVal = Convert.ToInt32(oneValue).CompareTo(sortField.GetValue(two));
		    
		    // Flips the sign of the ascending result. Example: 5 against 2 compares as 1
		    // ascending, becomes -1 here, and 5 is placed first.
		    if (retVal > 0)
		        return -1;
		    else if (retVal < 0)
		        return 1;
		
		    return 0;
		}
		
		///<summary>
		/// 整型数值的判断.
		///</summary>
		static bool IntJudge(int value, string op, int parvalue)
		{
		    // Any operator other than the six listed leaves false, so the row fails the condition.
		    bool retVal = false;
		    if ("=" == op)
		        retVal = value == parvalue;
		    else if (">" == op)
		        retVal = value > parvalue;
		    else if (">=" == op)
		        retVal = value >= parvalue;
		    else if ("<" == op)
		        retVal = value < parvalue;
		    else if ("<=" == op)
		        retVal = value <= parvalue;
		    else if ("<>" == op || "!=" == op)
		        retVal = value != parvalue;
		
		    return retVal;
		}
		
		///<summary>
		/// 浮点型的判断.
		///</summary>
		static bool FloatJudge(float value, string op, float parvalue)
		{
		    bool retVal = false;
		    // float.Epsilon is the smallest positive float, so a gap below it means the difference
		    // is zero.
		    if ("=" == op)
		        retVal = Math.Abs(value - parvalue) < float.Epsilon;
		    else if (">" == op)
		        retVal = value > parvalue;
		    else if (">=" == op)
		        retVal = value >= parvalue;
		    else if ("<" == op)
		        retVal = value < parvalue;
		    else if ("<=" == op)
		        retVal = value <= parvalue;
		    else if ("<>" == op || "!=" == op)
		        retVal = Math.Abs(value - parvalue) > float.Epsilon;
		
		    return retVal;
		}
		
		///<summary>
		/// 字符串类型的判断.
		///</summary>
		static bool StringJudge(string value, string op, string parvalue)
		{
		    // Strings support only equality and inequality; ">" or any other operator returns
		    // false.
		    bool retVal = false;
		    if ("=" == op)
		        retVal = value == parvalue;
		    else if ("<>" == op || "!=" == op)
		        retVal = value != parvalue;
		
		    return retVal;
		}
	}
}
