/*
 * Keeps a registry of agents keyed by their ID and, once initialized, forwards every TICK event to
 * a per-agent hook along with the tick's delta time. Initialize must run before any tick is
 * handled, because it fetches the timer and event manager from BeanFactory and registers the
 * listener. Subclasses reach both services through the protected getters.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Domain;

namespace Game.Logic {
    public abstract class AgentManager<T> : IInitialize where T : Agent {

        private IDictionary<string, T> agents;
        private GameTimer gameTimer;
        private GameEventManager gameEventManager;

        public AgentManager() {
            agents = new Dictionary<string, T>();
        }

        public virtual void Initialize() {
            gameTimer = BeanFactory.GetBean<GameTimer>();
            gameEventManager = BeanFactory.GetBean<GameEventManager>();

            gameEventManager.AddListener(GameEvent.TICK, OnTick);
        }

        protected virtual void OnTick(GameEvent gameEvent) {
            // The TICK event's Data must hold a boxed float; the cast throws if it holds anything
            // else.
            float deltaTime = (float) gameEvent.Data;
            // Iterates the copy returned by GetAgents, so an OnTick override may add or remove
            // agents without breaking the loop.
            foreach (T agent in GetAgents()) {
                OnTick(agent, deltaTime);
            }
        }

        protected virtual void OnTick(T agent, float deltaTime) {
        }

        protected GameEventManager GetGameEventManager() {
            return gameEventManager;
        }

        protected GameTimer GetGameTimer() {
            return gameTimer;
        }

        public virtual ICollection<T> GetAgents() {
            // Returns a fresh list, so callers cannot change the registry through it.
            return new List<T>(agents.Values);
        }


        public void AddAgent(T agent, Vector3 position) {
            agent.Position = position;
            AddAgent(agent);
        }
        public virtual void AddAgent(T agent) {
            // Dictionary.Add throws when an agent with the same ID is already registered.
            agents.Add(agent.ID, agent);
        }
        public virtual void RemoveAgent(T agent) {
            agents.Remove(agent.ID);
        }
        public virtual T GetAgent(string id) {
            if (agents.ContainsKey(id)) {
                return agents[id];
            }
            return null;
        }
        public virtual bool ContainsAgent(string id) {
            return agents.ContainsKey(id);
        }

        public bool HasAgent(Vector3 position, float r) {
            foreach (T agent in agents.Values) {
                // The comparison is strict: an agent exactly r away does not count, and with r of
                // zero this always returns false.
                if ((agent.Position - position).magnitude < r) return true;
            }
            return false;
        }
    }

}
