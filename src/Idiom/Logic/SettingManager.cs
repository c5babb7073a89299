/*
 * Loads the main audio mixer, then keeps its master volume and a saved preference in step,
 * converting a 0–1 value to decibels.
 */
using Game.Logic;
using Game.Util;
using UnityEngine;
using UnityEngine.Audio;

namespace Idiom.Logic
{
    public class SettingManager : IInitialize
    {
        private static readonly string masterVolumeKey = "MasterVolume";

        private AudioMixer gameMixer;

        public void Initialize()
        {
            gameMixer = ResourceLoader.Load<AudioMixer>("Audio/MainAudioMixer");
            // Reapplies the saved volume (1 on first run); the mixer must already be loaded.
            SetMasterVolume(GetMasterVolume());
        }


        public float GetMasterVolume()
        {
            return PlayerPrefs.GetFloat(masterVolumeKey, 1);
        }
        public void SetMasterVolume(float value)
        {
            Debug.Log("SetMasterVolume : " + value);
            gameMixer.SetFloat(masterVolumeKey, LogarithmicDbTransform(Mathf.Clamp01(value)));
            PlayerPrefs.SetFloat(masterVolumeKey, value);
        }
        private float LogarithmicDbTransform(float volume)
        {
            // Log curve mapping 0 to -80 dB and 1 to 0 dB; 0.5 gives 80·ln(45.5)/ln(90) ≈ 67.9, so
            // about -12.1 dB.
            volume = Mathf.Log(89 * volume + 1) / Mathf.Log(90) * 80;
            return volume - 80;
        }
    }
}
