/*
 * Maps playback actor ids to Actor instances, and its lookups treat ids as running from 1 to the
 * entry count.
 */
namespace Welvavex.Logic.PlayBack
{
    using UnityEngine;
    using System.Collections.Generic;

    using Welvavex.Logic.Role.Imple;
    using ZensaRix.Util;

    public class ActorDictionary
    {
        private Dictionary<int, Actor> dictionary;

        public ActorDictionary()
        {
            dictionary = new Dictionary<int, Actor>();
        }

        public void Add(int index, Actor actor)
        {
            // Dictionary.Add throws if index is already present.
            dictionary.Add(index, actor);
        }

        public Actor Get(int index)
        {
            Actor actor = null;
            // Ids outside 1..Count give null. With three actors keyed 1, 2 and 3, Get(0) and
            // Get(4) return null.
            if (index > 0 && index <= dictionary.Count)
            {
                actor = dictionary[index];
            }
            return actor;
        }

        public void Clear()
        {
            dictionary.Clear();
        }

        public void ShowActors()
        {
            foreach (KeyValuePair<int, Actor> kvp in dictionary)
            {
                Logger.LogMsg("Actor ID : " + kvp.Key);
            }
        }

        ~ActorDictionary()
        {
            Clear();
        }
    }
}
