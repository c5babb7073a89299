/*
 * Pans the main camera across the ground plane during an active drag, moving it against the
 * pointer's per-tick screen movement.
 */
using Game.Domain;
using Game.Logic;
using UnityEngine;

namespace Game.UI {
    public class ScreenDrag : UISupport {

        /// <summary>
        /// Every 45 screen pixels of drag move the camera one unit.
        /// </summary>
        private static readonly float MOVE_SCALE = (1 / 45f);

        public ScreenDrag() {
            GetGameEventManager().AddListener(GameEvent.TICK, OnTick);
        }

        private void OnTick(GameEvent gameEvent) {
            PointerInfo pointer = GetInputController().GetDrag();
            if (pointer == null) return;
            Vector3 delta = pointer.CurrentPosition - pointer.PreviousPosition;
            Vector3 position = GetCamera().localPosition;
            // Screen x maps to world x and screen y to world z, and the height is kept. Dragging
            // 90 pixels to the right moves the camera 2 units toward negative x.
            position = new Vector3(
                position.x - delta.x * MOVE_SCALE,
                position.y,
                position.z - delta.y * MOVE_SCALE
            );
            GetCamera().localPosition = position;
        }

        private Transform GetCamera() {
            return Camera.main.transform;
        }
    }

}
