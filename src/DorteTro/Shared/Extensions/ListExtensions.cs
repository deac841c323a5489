/*
 * List helpers for wrap-around stepping through items and indices, integer ranges, an in-place
 * shuffle and a bracketed string form. Next and Previous find the entry with IndexOf, then step
 * with NextIndex or PreviousIndex. The shuffle draws from one shared System.Random.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace DorteTro.Shared.Extensions
{
    public static class ListExtensions
    {
        private static System.Random rng = new System.Random();

        /// <summary>
        /// With duplicates, the first match is used; for an absent entry IndexOf gives -1, so Next
        /// returns the first item.
        /// </summary>
        public static T Next<T>(this List<T> list, T entry)
        {
            int index = list.IndexOf(entry);
            return list[list.NextIndex(index)];
        }

        /// <summary>
        /// For an absent entry, PreviousIndex(-1) gives -2, and the indexer throws.
        /// </summary>
        public static T Previous<T>(this List<T> list, T entry)
        {
            int index = list.IndexOf(entry);
            return list[list.PreviousIndex(index)];
        }

        /// <summary>
        /// Wraps at both ends: with three items, NextIndex(2) is 0 and PreviousIndex(0) is 2.
        /// </summary>
        public static int NextIndex(this IList list, int index)
        {
            return (index == list.Count - 1) ? 0 : index + 1;
        }

        public static int PreviousIndex(this IList list, int index)
        {
            return (index == 0) ? list.Count - 1 : index - 1;
        }

        /// <summary>
        /// GetRange(2, 5) gives [2, 3, 4]; a start at or past exclusiveEnd gives an empty list.
        /// </summary>
        public static List<int> GetRange(int start, int exclusiveEnd)
        {
            List<int> range = new List<int>();
            for (int i = start; i < exclusiveEnd; i++)
            {
                range.Add(i);
            }
            return range;
        }

        public static List<int> GetRange(int exclusiveEnd)
        {
            return GetRange(0, exclusiveEnd);
        }

        /// <summary>
        /// Fisher–Yates: walks n down from the last index and swaps it with a random index from 0
        /// to n, so every order is equally likely; lists of zero or one items are untouched.
        /// </summary>
        public static void Shuffle(this IList list) 
        {
            int n = list.Count;
            while (n > 1) 
            {
                n--;  
                int k = rng.Next(n + 1);  
                   
                object value = list[k];  
                list[k] = list[n];  
                list[n] = value;  
            }  
    
        }

        /// <summary>
        /// Example: a list of 1, 2, 3 gives "[1, 2, 3]"; an empty list gives "[]".
        /// </summary>
        public static string ToFormattedString(this IList list)
        {
            string seperator = string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            foreach (var item in list)
            {
                sb.Append(string.Format("{0}{1}", seperator, item));
                seperator = ", ";
            }
            sb.Append("]");
            return sb.ToString();
        }
    }
}
