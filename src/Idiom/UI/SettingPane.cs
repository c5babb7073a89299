/*
 * Runs the settings pane, which holds the volume slider, cache clearing and links to the privacy
 * and user service pages. The pane starts hidden. SHOW_SETTING refreshes the slider from
 * AudioManager and shows the pane. Closing hides it and broadcasts SHOW_INTRO_MENU so IntroMenuUI
 * shows its menu again.
 */
using Game.Domain;
using Game.Logic;
using Game.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Idiom.UI
{
    public class SettingPane : UISupport
    {
        Transform pane;
        Slider masterVolumeSlider;
        AudioManager audioManager;

        public SettingPane()
        {
            audioManager = BeanFactory.GetBean<AudioManager>();
            GetGameEventManager().AddListener(Domain.IdiomGameEvent.SHOW_SETTING, OnShow);
        }

        protected override void InitUI(GameEvent gameEvent = null)
        {
            Transform canvas = GameObject.Find("/Canvas").transform;
            pane = canvas.Find("SettingPane");
            Hide(pane);
            pane.Find("CenterPane/CloseButton").GetComponent<Button>().onClick.AddListener(OnHide);
            masterVolumeSlider = pane.Find("CenterPane/VLayout/SoundControl/Slider").GetComponent<Slider>();
            masterVolumeSlider.onValueChanged.AddListener((float value) =>
            {
                audioManager.SetMasterVolume(value);
            });
            pane.Find("CenterPane/VLayout/OtherControl/CleanCache").GetComponent<Button>().onClick.AddListener(() =>
            {
                // Removes every PlayerPrefs key and value, not only the settings.
                PlayerPrefs.DeleteAll();
            });

            pane.Find("CenterPane/VLayout/OtherControl/Privacy").GetComponent<Button>().onClick.AddListener(() =>
            {
                // PrivacyPane handles this broadcast and the next one, opening the matching
                // details page.
                GetGameEventManager().Broadcast(Domain.IdiomGameEvent.SHOW_PRIVACY_DETAILS, null);
            });

            pane.Find("CenterPane/VLayout/OtherControl/UserService").GetComponent<Button>().onClick.AddListener(() =>
            {
                GetGameEventManager().Broadcast(Domain.IdiomGameEvent.SHOW_USER_SERVICE_DETAILS, null);
            });
        }

        private void OnShow(GameEvent gameEvent = null)
        {
            // Setting the slider value raises onValueChanged when the value changes, so
            // SetMasterVolume is called again with the value just read. The value is set before
            // Show so the pane never appears with a stale slider position.
            masterVolumeSlider.value = audioManager.GetMasterVolume();
            Show(pane);
        }

        private void OnHide()
        {
            Hide(pane);
            GetGameEventManager().Broadcast(Domain.IdiomGameEvent.SHOW_INTRO_MENU, null);
        }
    }
}
