/*
 * Base MonoBehaviour that drives a scene's game loop through the GameEventManager. Start resets
 * the time scale, keeps the screen awake, runs the logic, renderer and UI init hooks in that
 * order, and then broadcasts SCENE_LOAD. Update and FixedUpdate broadcast TICK and FIXED_TICK with
 * the frame's delta time, then flush pending events. OnDestroy broadcasts SCENE_DESTROY and then
 * tears down BeanFactory.
 */
using Game.Domain;
using Game.Logic;
using Game.UI;
using Game.Util;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Game.Scene {
    public class SceneSupport : MonoBehaviour {

        protected virtual void Start() {
            Debug.Log("scene start : " + GetCurrentScene());
            // Restores normal time speed so deltaTime is non-zero and TICK is sent.
            Time.timeScale = 1f;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            LogExistsScenes();
            DebugScreenInfo();

            InitLogic();
            InitRenderer();
            InitUI();

            // Sent after all init hooks, so listeners registered by logic, renderers and UI all
            // receive it; UISupport builds its UI on this event.
            GetGameEventManager().Broadcast(GameEvent.SCENE_LOAD, null, true);
            Debug.Log("scene init compelte : " + GetCurrentScene());
        }
        protected virtual void Update() {
            float deltaTime = Time.deltaTime;
            // With a zero delta, for example at time scale 0, no TICK is sent, so agents,
            // renderers and input handling pause, but pending events are still flushed.
            if (deltaTime > 0) {
                GetGameEventManager().Broadcast(new GameEvent(GameEvent.TICK, deltaTime), true);
            }
            GetGameEventManager().BroadcastPendingEvents();
        }
        protected virtual void FixedUpdate() {
            float deltaTime = Time.fixedDeltaTime;
            if (deltaTime > 0) {
                GetGameEventManager().Broadcast(new GameEvent(GameEvent.FIXED_TICK, deltaTime), true);
            }
            GetGameEventManager().BroadcastPendingEvents();
        }
        protected virtual void OnDestroy() {
            Debug.Log("scene destroy : " + GetCurrentScene());
            GetGameEventManager().Broadcast(GameEvent.SCENE_DESTROY, null, true);
            // BeanFactory is torn down only after SCENE_DESTROY is sent, so listeners can still
            // use their beans while handling that event.
            BeanFactory.Destroy();
        }

        protected virtual void InitLogic() {}
        protected virtual void InitRenderer() {}
        protected virtual void InitUI() {}

        protected string GetCurrentScene() {
            return SceneManager.GetActiveScene().name;
        }
        private GameEventManager gameEventManager;
        protected GameEventManager GetGameEventManager() {
            if (gameEventManager == null) {
                gameEventManager = BeanFactory.GetBean<GameEventManager>();
            }
            return gameEventManager;
        }

        private void LogExistsScenes() {
            for (int i = 0; i < SceneManager.sceneCount; i ++) {
                Debug.Log("exists scene : idx=" + i + ", name=" + SceneManager.GetSceneAt(i).name);
            }
        }
        private void DebugScreenInfo() {
            Debug.Log("screen : width=" + Screen.width + ", height=" + Screen.height + ", dpi=" + Screen.dpi);
        }
    }

}
