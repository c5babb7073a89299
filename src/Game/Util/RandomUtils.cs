/*
 * Picks random list elements using Unity's random generator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Util {

    public class RandomUtils {

        public static T Select<T>(IList<T> list) {
            // A null or empty list yields the type's default value instead of throwing.
            if (list == null) return default(T);
            if (list.Count == 0) return default(T);
            // Unity's integer Range excludes max, so the index runs from 0 to Count - 1.
            return list[Range(0, list.Count)];
        }

        public static int Range(int min, int max) {
            return UnityEngine.Random.Range(min, max);
        }
    }

}
