/*
 * Moves the main camera up or down by the input's zoom amount on each tick, keeping its height
 * between 10 and 36.
 */
using Game.Domain;
using Game.Logic;
using UnityEngine;

namespace Game.UI {
    public class ScreenZoom : UISupport {

        private static readonly float ZOOM_SCALE = 10f;
        private static readonly float Y_MAX = 36f;
        private static readonly float Y_MIN = 10f;

        public ScreenZoom() {
            GetGameEventManager().AddListener(GameEvent.TICK, OnTick);
        }

        private void OnTick(GameEvent gameEvent) {
            float zoom = GetInputController().GetZoom();
            // An exact zero means there was no pinch or scroll this tick.
            if (zoom == 0) return;
            Debug.Log("screen zoom : " + zoom);
            Vector3 position = GetCamera().localPosition;
            // A zoom of 0.5 raises y by 5, and the result is then clamped: a y of 34 + 5 = 39
            // becomes 36.
            float y = position.y + zoom * ZOOM_SCALE;
            y = Mathf.Max(y, Y_MIN);
            y = Mathf.Min(y, Y_MAX);
            position = new Vector3(position.x, y, position.z);
            GetCamera().localPosition = position;
        }

        private Transform GetCamera() {
            return Camera.main.transform;
        }
    }
}
