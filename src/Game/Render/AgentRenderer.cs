/*
 * Mirrors each agent of an AgentManager as a child GameObject of a per-type container, named by
 * the agent's ID. On each TICK it first destroys children whose ID is no longer registered, then
 * finds or creates the object for every agent and passes it to Render. The manager, container,
 * event manager and prefab factory are fetched lazily. SCENE_LOAD drops the cached container so it
 * is looked up again in the new scene.
 */
using System;
using Game.Domain;
using Game.Logic;
using Game.UI;
using UnityEngine;

namespace Game.Render {
    public abstract class AgentRenderer<T, TM> where T : Agent where TM : AgentManager<T> {

        private TM agentManager;
        private Transform objContainer;
        private GameEventManager gameEventManager;
        private PrefabFactory prefabFactory;

        public AgentRenderer() {
            agentManager = default(TM);
            objContainer = null;
            // Listeners are registered in the constructor, so the GameEventManager bean must
            // already be obtainable when a renderer is built.
            GetGameEventManager().AddListener(GameEvent.TICK, OnTick);
            GetGameEventManager().AddListener(GameEvent.SCENE_LOAD, OnSceneLoad);
        }

        protected virtual void OnSceneLoad(GameEvent gameEvent) {
            objContainer = null;
        }

        protected virtual void OnTick(GameEvent gameEvent) {
            RemoveInvalidAgentObjs();
            foreach (T agent in GetAgentManager().GetAgents()) {
                Transform agentObj = GetAgentObj(agent);
                if (agentObj != null) {
                    Render(agent, agentObj);
                }
            }
        }

        protected virtual void Render(T agent, Transform obj) {}
        protected virtual void RemoveInvalidAgentObjs() {
            // childCount is read on every pass. Object.Destroy is deferred to the end of the
            // frame, so children do not disappear during the loop and the indexes stay valid.
            for (int i = 0; i < GetObjContainer().childCount; i ++) {
                Transform child = GetObjContainer().GetChild(i);
                string agentId = child.name;
                if (!GetAgentManager().ContainsAgent(agentId)) {
                    Debug.Log("destroy agent : id=" + agentId + ", type=" + typeof(T));
                    UnityEngine.Object.Destroy(child.gameObject);
                }
            }
        }

        protected Transform GetAgentObj(T agent) {
            // Find matches by child name, which CreateAgentObj sets to the agent ID.
            Transform obj = GetObjContainer().Find(agent.ID);
            if (obj == null) {
                // CreateAgentObj returns null when the agent has no prefab. That null is stored in
                // the "agentObj" attribute, OnTick skips the agent, and creation is attempted
                // again on the next tick.
                obj = CreateAgentObj(agent);
                agent.SetAttr("agentObj", obj);
            }
            return obj;
        }

        protected virtual Transform CreateAgentObj(T agent) {
            string agentId = agent.ID;
            string prefab = GetAgentPrefabName(agent);
            if (prefab == null) return null;
            Debug.Log("create obj : type=" + typeof(T) + ", id=" + agentId + ", prefab=" + prefab);
            GameObject obj = UnityEngine.Object.Instantiate(GetPrefabFactory().GetPrefab(prefab), GetObjContainer());
            // GetLayerMask supplies a layer index, as returned by LayerMask.NameToLayer, which is
            // what GameObject.layer expects.
            obj.layer = GetLayerMask();
            obj.name = agentId;
            obj.transform.localPosition = agent.Position;
            obj.transform.localRotation = agent.Rotation;
            obj.transform.localScale = agent.Scale;
            return obj.transform;
        }

        protected Transform GetObjContainer() {
            if (objContainer == null) {
                // The leading slash limits the search to root objects in the scene.
                GameObject container = GameObject.Find("/" + GetObjContainerName());
                if (container == null) {
                    container = new GameObject(GetObjContainerName());
                    container.layer = GetLayerMask();
                }
                objContainer = container.transform;
            }
            return objContainer;
        }

        protected TM GetAgentManager() {
            if (agentManager == null) {
                agentManager = BeanFactory.GetBean<TM>();
            }
            return agentManager;
        }


        protected virtual string GetObjContainerName() {
            // For an agent type named Bot this gives "BotContainer".
            return typeof(T).Name + "Container";
        }
        protected virtual int GetLayerMask() {
            return SceneLayers.Default;
        }
        protected virtual string GetAgentPrefabName(T agent) {
            // A null Prefab means the agent gets no visual object; a Prefab of "Tree" becomes the
            // Resources path "Prefabs/Tree".
            if (agent.Prefab == null) return null;
            return "Prefabs/" + agent.Prefab;
        }


        protected GameEventManager GetGameEventManager() {
            if (gameEventManager == null) {
                gameEventManager = BeanFactory.GetBean<GameEventManager>();
            }
            return gameEventManager;
        }
        protected PrefabFactory GetPrefabFactory() {
            if (prefabFactory == null) {
                prefabFactory = BeanFactory.GetBean<PrefabFactory>();
            }
            return prefabFactory;
        }
    }

    /// <summary>
    /// Agent renderer restricted to bots held by a BotManager; it keeps the base object creation
    /// and draws nothing extra in Render.
    /// </summary>
    public abstract class BotRenderer<T, TM> : AgentRenderer<T, TM> where T : Bot where TM : BotManager<T> {

        public BotRenderer() { }

        protected override Transform CreateAgentObj(T agent) {
            return base.CreateAgentObj(agent);
        }

        protected override void Render(T bot, Transform botObj) {}
    }
}
