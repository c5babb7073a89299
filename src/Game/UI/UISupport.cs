/*
 * Base for UI components that are built when the scene loads and torn down when it is destroyed.
 * The constructor fetches the InputController and GameEventManager and registers for SCENE_LOAD
 * and SCENE_DESTROY. Subclasses must therefore be created before SceneSupport broadcasts
 * SCENE_LOAD. On load the hooks run in the order InitUI, InitStatus, UpdateUI.
 */
using Game.Domain;
using Game.Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI {
    public abstract class UISupport {

        private GameEventManager gameEventManager;
        private InputController inputController;

        public UISupport() {
            inputController = BeanFactory.GetBean<InputController>();
            gameEventManager = BeanFactory.GetBean<GameEventManager>();
            gameEventManager.AddListener(GameEvent.SCENE_LOAD, OnSceneLoad);
            gameEventManager.AddListener(GameEvent.SCENE_DESTROY, OnSceneDestroy);
        }

        protected virtual void OnSceneLoad(GameEvent gameEvent) {
            InitUI();
            InitStatus();
            UpdateUI();
        }
        protected virtual void OnSceneDestroy(GameEvent gameEvent) {
            DestroyUI();
        }

        protected virtual void InitUI(GameEvent gameEvent = null) {}
        protected virtual void InitStatus(GameEvent gameEvent = null) {}
        protected virtual void UpdateUI(GameEvent gameEvent = null) {}
        protected virtual void DestroyUI(GameEvent gameEvent = null) {}
        protected GameEventManager GetGameEventManager() {
            return gameEventManager;
        }
        protected InputController GetInputController() {
            return inputController;
        }

        /// <summary>
        /// Activates the object and, if it has a Canvas, re-enables that too, which undoes either
        /// form of Hide.
        /// </summary>
        protected void Show(Transform transform) {
            transform.gameObject.SetActive(true);
            Canvas canvas = transform.GetComponent<Canvas>();
            if (canvas != null) {
                canvas.enabled = true;
            }
        }

        /// <summary>
        /// With a Canvas present, only the canvas is disabled and the object stays active;
        /// otherwise the whole object is deactivated.
        /// </summary>
        protected void Hide(Transform transform) {
            Canvas canvas = transform.GetComponent<Canvas>();
            if (canvas != null) {
                canvas.enabled = false;
            } else {
                transform.gameObject.SetActive(false);
            }
        }
    }

}
