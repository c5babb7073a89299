/*
 * Resolves the layer indices of the built-in Default, UI and Ignore Raycast layers once, when the
 * class is first used.
 */
using UnityEngine;

namespace Game.UI {
    public class SceneLayers {

        public static readonly int Default = LayerMask.NameToLayer("Default");
        public static readonly int UI = LayerMask.NameToLayer("UI");
        public static readonly int IGNORE_RAYCAST = LayerMask.NameToLayer("Ignore Raycast");

    }

}
