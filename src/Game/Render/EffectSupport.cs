/*
 * Spawns short-lived visual effects and positional sounds under a shared root object named
 * "EffectContainer", then schedules their destruction through the GameTimer. Prefabs come from
 * PrefabFactory. All three services are fetched from BeanFactory in the constructor, so they must
 * be registered before a subclass is created. Each spawned object is destroyed by RemoveEffect
 * after its duration, which defaults to 1.5 seconds.
 */
using System;
using System.Collections.Generic;
using Game.Domain;
using Game.Logic;
using Game.Util;
using UnityEngine;
using UnityEngine.Audio;

namespace Game.Render {

    public class EffectSupport {

        private GameTimer gameTimer;
        private PrefabFactory prefabFactory;
        private GameEventManager gameEventManager;

        public EffectSupport() {
            gameTimer = BeanFactory.GetBean<GameTimer>();
            prefabFactory = BeanFactory.GetBean<PrefabFactory>();
            gameEventManager = BeanFactory.GetBean<GameEventManager>();
        }

        protected void AddEffect(
            Vector3 position,
            string prefabName,
            IList<AudioClip> audioClips = null,
            string effectName = null,
            float duration = 1.5f
            ) {
            // The prefab copy is created as a child of the effect container.
            GameObject effect = GameObject.Instantiate(prefabFactory.GetPrefab(prefabName), GetEffectContainer());
            if (effectName == null) {
                // Without an explicit name the object takes the last path segment, so
                // "Effects/Smoke" becomes "Smoke". A name with no slash is kept whole, because
                // LastIndexOf returns -1 and Substring starts at 0.
                effectName = prefabName.Substring(prefabName.LastIndexOf('/') + 1);
            }
            effect.name = effectName;
            effect.transform.position = position;
            ParticleSystem ps = effect.GetComponent<ParticleSystem>();
            if (ps != null) {
                ps.Play();
            }
            AudioSource source = effect.GetComponent<AudioSource>();
            if (source != null && audioClips != null) {
                // One clip is picked at random from the list for each effect.
                source.PlayOneShot(RandomUtils.Select(audioClips));
            }
            // The object is destroyed after duration seconds even if its particles or sound are
            // still playing.
            gameTimer.AddCallback<GameObject>(RemoveEffect, duration, effect);
        }

        protected void AddSound(
            Vector3 position,
            AudioClip audioClip,
            AudioMixerGroup audioGroup,
            float duration = 1.5f
            ) {
            // audioClip must be non-null, since its name is read here.
            GameObject gameObject = new GameObject("SFX_" + audioClip.name);
            gameObject.transform.position = position;
            // Assigning Transform.parent keeps the world position set on the line above.
            gameObject.transform.parent = GetEffectContainer();

            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.clip = audioClip;
            audioSource.outputAudioMixerGroup = audioGroup;
            audioSource.Play();

            gameTimer.AddCallback<GameObject>(RemoveEffect, duration, gameObject);
        }

        private void RemoveEffect(GameObject gameObject) {
            GameObject.Destroy(gameObject);
        }

        private Transform effectContainer;
        private Transform GetEffectContainer() {
            // Cached after the first lookup; an existing root object with this name is reused
            // instead of creating a second one.
            if (effectContainer == null) {
                string name = "EffectContainer";
                GameObject container = GameObject.Find("/" + name);
                if (container == null) {
                    container = new GameObject(name);
                }
                effectContainer = container.transform;
            }
            return effectContainer;
        }
        protected GameEventManager GetGameEventManager() {
            return gameEventManager;
        }
        protected GameTimer GetGameTimer() {
            return gameTimer;
        }
        protected PrefabFactory GetPrefabFactory() {
            return prefabFactory;
        }
    }
}
