/*
 * Turns raw mouse or touch input into a single pointer state that gameplay and UI code poll each
 * frame. InputController picks TouchController when the device supports touch and MouseController
 * otherwise, and advances it on every TICK. A pointer cycles through DOWN, DRAG, UP and END, so a
 * release is reported for one tick before the pointer goes idle. GetDown, GetClick and GetDrag
 * filter that state by step, elapsed time and distance moved, while zoom and rotate come straight
 * from the handler.
 */
using System;
using System.Collections.Generic;
using Game.Domain;
using Game.Logic;
using UnityEngine;

namespace Game.UI {

    /// <summary>
    /// Mutable state of one pointer in screen pixels; a new pointer starts at STEP_END, which means
    /// idle.
    /// </summary>
    public class PointerInfo {
        public static readonly int STEP_DOWN = 0;
        public static readonly int STEP_DRAG = 1;
        public static readonly int STEP_UP = 2;
        public static readonly int STEP_END = 3;
        /// <summary>
        /// Time.time at the press, checked by GetClick.
        /// </summary>
        public float StartTime;
        public int Step = STEP_END;
        public Vector3 CurrentPosition = Vector3.zero;
        /// <summary>
        /// Position at the previous update, used for per-tick deltas in drags and pinches.
        /// </summary>
        public Vector3 PreviousPosition = Vector3.zero;
        public Vector3 StartPosition = Vector3.zero;
    }

    public class InputController {

        private PointerHandler pointerHandler;

        public InputController() {
            // Stops touches from also being reported as mouse input, so a press is not seen twice.
            Input.simulateMouseWithTouches = false;
            if (Input.touchSupported) {
                pointerHandler = new TouchController();
            } else {
                pointerHandler = new MouseController();
            }
            Debug.Log("use pointer handler : " + pointerHandler.GetType());
            // Handler state advances only on TICK, so the Get methods reflect the most recent
            // tick.
            BeanFactory.GetBean<GameEventManager>().AddListener(GameEvent.TICK, OnTick);
        }

        public float GetAxisX() {
            return Input.GetAxis("Horizontal");
        }
        public float GetAxisY() {
            return Input.GetAxis("Vertical");
        }


        /// <summary>
        /// Click time limit in seconds; the drag threshold below is in screen pixels.
        /// </summary>
        private static readonly float CLICK_TIME_THRESHOLD = 1f;
        private static readonly float DRAG_DIS_THRESHOLD = 10f;

        private void OnTick(GameEvent gameEvent) {
            pointerHandler.Update();
        }

        public PointerInfo GetDown() {
            PointerInfo pointer = pointerHandler.GetPointer();
            if (pointer == null) return null;
            if (pointer.Step != PointerInfo.STEP_DOWN) return null;
            return pointer;
        }

        public PointerInfo GetClick() {
            PointerInfo pointer = pointerHandler.GetPointer();
            if (pointer == null) return null;
            if (pointer.Step != PointerInfo.STEP_UP) return null;
            // A press held longer than one second is not a click: down at 3.0 s and up at 4.2 s
            // gives 1.2 > 1.
            if ((Time.time - pointer.StartTime) > CLICK_TIME_THRESHOLD) return null;
            // Moving more than 10 pixels between press and release makes it a drag, not a click.
            if ((pointer.StartPosition - pointer.CurrentPosition).magnitude > DRAG_DIS_THRESHOLD) return null;
            return pointer;
        }

        public PointerInfo GetDrag() {
            PointerInfo pointer = pointerHandler.GetPointer();
            if (pointer == null) return null;
            if (pointer.Step != PointerInfo.STEP_DRAG) return null;
            // A pointer in the DRAG step that is still within 10 pixels of its start is not
            // reported, which filters small jitter. Past that distance, every tick in the DRAG
            // step is reported.
            if ((pointer.StartPosition - pointer.CurrentPosition).magnitude < DRAG_DIS_THRESHOLD) return null;
            return pointer;
        }

        public float GetZoom() {
            return pointerHandler.GetZoom();
        }
        public float GetRotate() {
            return pointerHandler.GetRotate();
        }
    }

    /// <summary>
    /// Pointer handler for the left mouse button, keeping a single PointerInfo.
    /// </summary>
    public class MouseController : PointerHandler {

        private PointerInfo pointer;

        public MouseController() {
            pointer = new PointerInfo();
        }

        public PointerInfo GetPointer() {
            return pointer;
        }
        public void Update() {
            // The order matters: on the press frame GetMouseButton is also true, so Down must be
            // tested first. Down and Up are true only in the frame of the change, and the final
            // branch runs whenever the button is not held.
            if (Input.GetMouseButtonDown(0)) {
                MouseDown();
            } else if (Input.GetMouseButtonUp(0)) {
                MouseUp();
            } else if (Input.GetMouseButton(0)) {
                MouseDrag();
            } else {
                MouseComplete();
            }
        }

        private void MouseDown() {
            // A press that lands on a UI element is ignored and the pointer keeps its previous
            // step, so UI clicks do not start drags.
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) return;
            pointer.Step = PointerInfo.STEP_DOWN;
            pointer.StartTime = Time.time;
            pointer.StartPosition = Input.mousePosition;
            pointer.CurrentPosition = Input.mousePosition;
            pointer.PreviousPosition = Input.mousePosition;
        }
        private void MouseUp() {
            // Ignored when the press was never accepted, for example because it started over UI.
            if (pointer.Step == PointerInfo.STEP_END) return;
            pointer.CurrentPosition = Input.mousePosition;
            pointer.PreviousPosition = Input.mousePosition;
            pointer.Step = PointerInfo.STEP_UP;
        }
        private void MouseDrag() {
            if (pointer.Step == PointerInfo.STEP_END) return;
            pointer.Step = PointerInfo.STEP_DRAG;
            pointer.PreviousPosition = pointer.CurrentPosition;
            pointer.CurrentPosition = Input.mousePosition;
        }
        /// <summary>
        /// Runs on each tick the button is not held. A pointer that missed its release frame is
        /// first moved to UP, and an UP pointer becomes END on the following tick, so UP lasts
        /// exactly one tick.
        /// </summary>
        private void MouseComplete() {
            if (pointer.Step == PointerInfo.STEP_END) return;
            if (pointer.Step != PointerInfo.STEP_UP) {
                pointer.CurrentPosition = Input.mousePosition;
                pointer.PreviousPosition = Input.mousePosition;
                pointer.Step = PointerInfo.STEP_UP;
                return;
            }
            pointer.Step = PointerInfo.STEP_END;
        }

        public float GetZoom() {
            return Input.GetAxis("Mouse ScrollWheel");
        }
        public float GetRotate() {
            return 0f;
        }
    }

    /// <summary>
    /// Pointer handler for touches, keeping one PointerInfo per finger ID; pointers are never
    /// removed, only returned to END.
    /// </summary>
    public class TouchController : PointerHandler {

        private IDictionary<int, PointerInfo> pointers;

        public TouchController() {
            pointers = new Dictionary<int, PointerInfo>();
        }

        public PointerInfo GetPointer() {
            // Only a single-finger touch counts as a pointer; with two fingers, input goes to
            // GetZoom instead.
            if (Input.touchCount != 1) return null;
            Touch touch = Input.GetTouch(0);
            return GetPointer(touch);
        }

        public void Update() {
            IList<int> touchIds = new List<int>();
            for (int i = 0; i < Input.touchCount; i ++) {
                Touch touch = Input.GetTouch(i);
                touchIds.Add(touch.fingerId);
                Update(touch);
            }
            // A finger absent this tick is completed with a synthetic Touch at its last position,
            // so a lost Ended phase still leads to UP and then END.
            foreach (int touchId in pointers.Keys) {
                if (!touchIds.Contains(touchId)) {
                    PointerInfo pointer = pointers[touchId];
					Touch touch = new Touch();
					touch.position = pointer.CurrentPosition;
                    TouchComplete(pointer, touch);
                }
            }
        }
        public void Update(Touch touch) {
            PointerInfo pointer = GetPointer(touch);
            if (touch.phase == TouchPhase.Began) {
                TouchDown(pointer, touch);
            } else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                TouchUp(pointer, touch);
            } else if (touch.phase == TouchPhase.Moved) {
                TouchDrag(pointer, touch);
            } else if (touch.phase == TouchPhase.Stationary) {
                TouchStationary(pointer, touch);
            } else {
                TouchComplete(pointer, touch);
            }
        }

        private void TouchDown(PointerInfo pointer, Touch touch) {
            // A touch that begins on UI is ignored for that finger.
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(touch.fingerId)) return;
            pointer.Step = PointerInfo.STEP_DOWN;
            pointer.StartTime = Time.time;
            pointer.StartPosition = touch.position;
            pointer.CurrentPosition = touch.position;
            pointer.PreviousPosition = touch.position;
            Debug.Log("touch down : id=" + touch.fingerId + ", position=" + touch.position);
        }
        private void TouchUp(PointerInfo pointer, Touch touch) {
            if (pointer.Step == PointerInfo.STEP_END) return;
            pointer.CurrentPosition = touch.position;
            pointer.PreviousPosition = touch.position;
            pointer.Step = PointerInfo.STEP_UP;
            Debug.Log("touch up : id=" + touch.fingerId + ", position=" + touch.position);
        }
        private void TouchDrag(PointerInfo pointer, Touch touch) {
            if (pointer.Step == PointerInfo.STEP_END) return;
            pointer.Step = PointerInfo.STEP_DRAG;
            pointer.PreviousPosition = pointer.CurrentPosition;
            pointer.CurrentPosition = touch.position;

        }
        private void TouchStationary(PointerInfo pointer, Touch touch) {
            // A finger held still keeps its step but has its delta cleared, so drag and zoom see
            // no movement this tick.
            pointer.PreviousPosition = pointer.CurrentPosition;
        }
        private void TouchComplete(PointerInfo pointer, Touch touch) {
            if (pointer.Step == PointerInfo.STEP_END) return;
            if (pointer.Step != PointerInfo.STEP_UP) {
                pointer.CurrentPosition = touch.position;
                pointer.PreviousPosition = touch.position;
                pointer.Step = PointerInfo.STEP_UP;
                Debug.Log("touch up lose : id=" + touch.fingerId + ", position=" + touch.position);
                return;
            }
            Debug.Log("touch complete : id=" + touch.fingerId + ", position=" + touch.position);
            pointer.Step = PointerInfo.STEP_END;
        }

        public float GetZoom() {
            if (Input.touchCount != 2) return 0f;
            PointerInfo p0 = GetPointer(Input.GetTouch(0));
            if (p0.Step != PointerInfo.STEP_DRAG) return 0f;
            PointerInfo p1 = GetPointer(Input.GetTouch(1));
            if (p1.Step != PointerInfo.STEP_DRAG) return 0f;
            float currentDistance = (p0.CurrentPosition - p1.CurrentPosition).magnitude;
            float previousDistance = (p0.PreviousPosition - p1.PreviousPosition).magnitude;
            // Positive when the fingers move closer: a previous distance of 300 and a current one
            // of 200 give 100 / 200 = 0.5, which ScreenZoom turns into a higher camera.
            return (previousDistance - currentDistance) / (200);
        }

        public float GetRotate() {
            return 0f;
        }

        /// <summary>
        /// Creates an idle PointerInfo the first time a finger ID is seen.
        /// </summary>
        private PointerInfo GetPointer(Touch touch) {
            if (!pointers.ContainsKey(touch.fingerId)) {
                pointers.Add(touch.fingerId, new PointerInfo());
            }
            return pointers[touch.fingerId];
        }
    }

}
