/*
 * Minimal set built on a Dictionary whose keys are the members and whose values are all one shared
 * placeholder object; Add and Remove check Contains first, so they return whether the set changed.
 */
using System.Collections.Generic;

namespace g.utils
{
    public class HashSet<TKey>
    {
        private Dictionary<TKey,object> dictionary;
        
        /// <summary>
        /// Every key maps to this one instance, and Contains compares against it by reference.
        /// </summary>
        private static object FillObject = new object();

        public HashSet()
        {
            dictionary = new Dictionary<TKey, object>();
        }

        public HashSet(int capacity)
        {
            dictionary = new Dictionary<TKey, object>(capacity);
        }

        public int Count
        {
            get { return dictionary.Count; }
        }

        public bool Contains(TKey t) {
            bool contain ;
            try
            {
                // The indexer throws KeyNotFoundException for a missing key, which is caught and
                // turned into false.
                contain = dictionary[t] == FillObject; 
            }
            catch (KeyNotFoundException)
            {
                contain= false; 
            }
            return contain;
        }

        public bool Add(TKey t) {
            if (!Contains(t))
            {
                dictionary[t] = FillObject;
                return true;
            }
            return false;
        }

        public bool Remove(TKey t) {
            if (Contains(t))
            {
                dictionary.Remove(t);
                return true;
            }
            return false;
        }

        public void Clear()
        {
            dictionary.Clear();
        }

        public Dictionary<TKey,object>.KeyCollection Values()
        {
            // Returns the dictionary's live key collection, so it reflects later Add and Remove
            // calls.
            return dictionary.Keys;
        }
    }
}
