/*
 * Loads the main audio mixer and keeps its master volume in step with a value saved in
 * PlayerPrefs, reapplying the saved value on Initialize.
 */
using Game.Util;
using UnityEngine;
using UnityEngine.Audio;

namespace Game.Logic {
    public class AudioManager : IInitialize {

        private static readonly string masterVolumeKey = "MasterVolume";

        private AudioMixer gameMixer;

        public void Initialize() {
            gameMixer = ResourceLoader.Load<AudioMixer>("Audio/MainAudioMixer");
            SetMasterVolume(GetMasterVolume());
        }

        public float GetMasterVolume() {
            return PlayerPrefs.GetFloat(masterVolumeKey, 1f);
        }
        public void SetMasterVolume(float value) {
            Debug.Log("SetMasterVolume : " + value);
            gameMixer.SetFloat(masterVolumeKey, LogarithmicDbTransform(Mathf.Clamp01(value)));
            // The unclamped value is saved, so a value outside 0..1 persists while the mixer
            // receives the clamped one.
            PlayerPrefs.SetFloat(masterVolumeKey, value);
        }

        private float LogarithmicDbTransform(float volume) {
            // Maps 0..1 onto -80..0 dB along a log curve: 0 gives log(1) = 0, so -80 dB; 1 gives
            // log(90) / log(90) * 80 = 80, so 0 dB.
            volume = Mathf.Log(89f * volume + 1f) / Mathf.Log(90f) * 80f;
            return volume - 80f;
        }
    }

}
