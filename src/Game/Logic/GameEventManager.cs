using System;
using System.Collections.Generic;
using Game.Domain;

namespace Game.Logic {
    /// <summary>
    /// Sends events to listeners by type, in the order they were added. An event that is not
    /// immediate waits in a queue until BroadcastPendingEvents, which the scene calls every frame.
    /// </summary>
    public class GameEventManager {

        private IDictionary<string, IList<Action<GameEvent>>> listeners;
        private Queue<GameEvent> pendingEvents;

        public GameEventManager() {
            listeners = new Dictionary<string, IList<Action<GameEvent>>>();
            pendingEvents = new Queue<GameEvent>();
        }

        public void AddListener(string type, Action<GameEvent> listener) {
            if (!listeners.ContainsKey(type)) {
                listeners.Add(type, new List<Action<GameEvent>>());
            }
            listeners[type].Add(listener);
        }

        public void Broadcast(string type, object data, bool immediately = false) {
            Broadcast(new GameEvent(type, data), immediately);
        }

        public void Broadcast(GameEvent gameEvent, bool immediately = false) {
            if (!immediately) {
                pendingEvents.Enqueue(gameEvent);
                return;
            }
            if (!listeners.ContainsKey(gameEvent.Type)) return;
            // A copy, so listeners added while sending wait for the next event.
            foreach (Action<GameEvent> listener in new List<Action<GameEvent>>(listeners[gameEvent.Type])) {
                listener(gameEvent);
            }
        }

        /// <summary>
        /// Events queued while the queue is sent go out in the same call.
        /// </summary>
        public void BroadcastPendingEvents() {
            while (pendingEvents.Count > 0) {
                Broadcast(pendingEvents.Dequeue(), true);
            }
        }
    }

}
