using System;
using System.Collections.Generic;
using Game.Domain;

namespace Game.Logic {
    /// <summary>
    /// Runs callbacks once after a delay, counted in TICK time, so a paused game holds them.
    /// </summary>
    public class GameTimer : IInitialize {

        private class TimerCallback {
            public Action Callback;
            public float Time;
        }

        private IList<TimerCallback> callbacks = new List<TimerCallback>();
        private float time;

        public void Initialize() {
            BeanFactory.GetBean<GameEventManager>().AddListener(GameEvent.TICK, OnTick);
        }

        public void AddCallback(Action callback, float delay) {
            callbacks.Add(new TimerCallback { Callback = callback, Time = time + delay });
        }

        private void OnTick(GameEvent gameEvent) {
            time += (float) gameEvent.Data;
            // A copy, so callbacks may add callbacks.
            foreach (TimerCallback callback in new List<TimerCallback>(callbacks)) {
                if (callback.Time > time) continue;
                callbacks.Remove(callback);
                callback.Callback();
            }
        }
    }

}
