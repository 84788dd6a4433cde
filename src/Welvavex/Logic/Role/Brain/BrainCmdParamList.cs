/*
 * Keeps a running float score for each key object, with a second list of [key, score] pairs held
 * in ascending score order so the top-scoring key can be read from its end. UpdateValue adds to a
 * key's total by taking its old pair out of the list and inserting a new one with the new total.
 * RemoveData and ClearAllData update both structures together. Adding or removing through the base
 * Dictionary methods changes only the dictionary, so the ordered list would no longer match it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Welvavex.Logic.BattleTeam.Imple;

namespace Welvavex.Logic.Role.Brain
{
    public class BrainCmdParamList : Dictionary<object, float>
    {
        /// <summary>
        /// Each list entry is an object[] of this length, with the key at index 0 and its score at
        /// index 1.
        /// </summary>
        private const int KVP_LEN = 2;
        /// <summary>
        /// Pairs are in ascending score order, so the last pair has the largest score.
        /// </summary>
        private ArrayList sorted = new ArrayList();

        public BrainCmdParamList()
        {

        }
	    /// <summary>
	    /// The first call for a key sets its score and later calls add to it. Example:
	    /// UpdateValue(a, 2) then UpdateValue(a, 3) leaves a at 5 and one pair [a, 5].
	    /// </summary>
	    public void UpdateValue(object _data, float _value)
        {
            if (!this.ContainsKey(_data))
            {
                this.Add(_data, _value);
            }
            else
            {
                // The old pair is removed before the total changes, so a key never has two pairs
                // in the list.
                RemoveFromSorted(_data);
                this[_data] += _value;
            }
            InsertToSorted(_data, this[_data]);
        }
	
        public object GetMaxData()
        {
            if (null == sorted || 0 >= sorted.Count)
            {
                return null;
            }
            // Among tied scores this is the pair inserted earliest, because each new pair goes in
            // front of any pairs with equal scores.
            object[] tagObj = sorted[sorted.Count - 1] as object [];
            if(tagObj == null || tagObj.Length != KVP_LEN)
            {
                return null;
            }
            return tagObj[0];
        }

        public void RemoveData(object _data)
        {
            if (this.ContainsKey(_data))
            {
                this.Remove(_data);
                RemoveFromSorted(_data);
            }
        }

        public void ClearAllData()
        {
            this.Clear();
            sorted.Clear();
        }

        /// <summary>
        /// Scans for the first pair whose score is at least _value and inserts in front of it.
        /// Example: with scores [1, 3], a new 3 goes to index 1, giving [1, 3new, 3old].
        /// </summary>
        private void InsertToSorted(object _data, float _value)
        {
            int _index = 0;
            object[] tagObj = null;

            for (int i = 0, count = sorted.Count; i < count; i ++)
            {
                tagObj = sorted[i] as object [];
                if (float.Parse(tagObj[1].ToString()) >= _value)
                {
                    _index = i;
                    break;
                }

                // If no pair breaks the loop, the index ends one past the last pair and the new
                // pair is appended.
                _index = i + 1;
            }

            sorted.Insert(_index, new object[] {_data, _value});

        }
        private void RemoveFromSorted(object _data)
        {
            object[] tagObj = null;
            for (int i = 0, count = sorted.Count; i < count; i ++)
            {
                tagObj = sorted[i] as object[];
                // Matches by equality, the same way the dictionary compares its keys.
                if (object.Equals(_data, tagObj[0]))
                {
                    // Removes the matched array itself, so only that one pair is taken out.
                    sorted.Remove(tagObj);
                    break;
                }
            }
        }
    }

    public class TargetSortCompare : IComparer
    {
        public TargetSortCompare()
        {

        }
        public int Compare(object obj1, object obj2)
        {
            return -1;
        }
    }
}
