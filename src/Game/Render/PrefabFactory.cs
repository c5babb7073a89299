/*
 * Caches prefabs loaded from Resources by path, so each path is loaded at most once per factory
 * instance.
 */
using System.Collections.Generic;
using Game.Util;
using UnityEngine;

namespace Game.Render {
    public class PrefabFactory {

        private IDictionary<string, GameObject> prefabs;

        public PrefabFactory() {
            prefabs = new Dictionary<string, GameObject>();
        }

        public GameObject GetPrefab(string name) {
            if (!prefabs.ContainsKey(name)) {
                Debug.Log("load prefab : " + name);
                // A missing resource is cached as null too, so it is not looked up again and later
                // callers also receive null.
                GameObject prefab = ResourceLoader.Load<GameObject>(name);
                prefabs.Add(name, prefab);
            }
            return prefabs[name];
        }
    }

}
