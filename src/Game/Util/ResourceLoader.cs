/*
 * Thin wrappers over Unity's Resources loading, plus a helper that loads numbered assets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Util {

    public class ResourceLoader {

        public static T Load<T>(string path) where T : UnityEngine.Object {
            return Resources.Load<T>(path);
        }
        public static T[] LoadAll<T>(string path) where T : UnityEngine.Object {
            return Resources.LoadAll<T>(path);
        }

        /// <summary>
        /// Loads path + join + i for each i from startIndex up to count - 1, skipping missing
        /// assets. ("Audio/hit", 3) tries "Audio/hit0", "Audio/hit1" and "Audio/hit2"; with a
        /// nonzero startIndex, count acts as the end index.
        /// </summary>
        public static IList<T> Load<T>(string path, int count, int startIndex = 0, string join="") where T : UnityEngine.Object {
            IList<T> list = new List<T>();
            for (int i = startIndex; i < count; i ++) {
                T t = Load<T>(path + join + i);
                if (t != null) {
                    list.Add(t);
                }
            }
            return list;
        }
    }
}
