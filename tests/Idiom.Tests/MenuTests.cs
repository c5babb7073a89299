/*
 * Drives the menu scenes through the Host: the splash delay, the consent gate and its pages, the
 * three mode buttons, exit, and the settings pane. Several tests call Restart to start a new Host
 * over the same PlayerPrefs file. That is how they check which choices last across launches. Time
 * passes only through wait commands, so 2.1 seconds is used to get past the two-second splash.
 */
using Game.Logic;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

namespace Idiom.Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void SplashGivesWayToTheMenuAfterTwoSecondsWithAnAdOnceConsentIsSaved()
        {
            Run("wait 1.9");
            Assert.Equal("Splash", Scene());
            // The total is now 1.9 + 0.2 = 2.1 seconds, just past the two-second splash, so the
            // menu is up.
            Run("wait 0.2");
            Assert.Equal("IntroMenu", Scene());
            // No ad is shown on a first launch before consent is given.
            Assert.DoesNotContain("interstitial shown", log.ToString());

            Run("click Canvas/PrivacyPane/CenterPane/AgreeButton");
            Restart();
            // Once consent is saved, the next launch shows the ad within its first second, while
            // the splash is still up.
            Run("wait 1");
            Assert.Contains("interstitial shown", log.ToString());
        }

        [Fact]
        public void MenuOpensEachModeShowsItsVersionAndExits()
        {
            Run("wait 2.1");
            // The version label wraps Application.version, which this setup reads from the entry
            // assembly.
            Assert.Equal("V" + Application.version + " taptap", Text("Canvas/Version"));
            foreach (string mode in new[] { "ImgGame", "NoteGame", "ChainGame" })
            {
                // Each mode scene is opened and then left again, with a short wait after each
                // click.
                Run("click Canvas/ButtonPane/" + mode + "Button", "wait 0.1");
                Assert.Equal(mode, Scene());
                Run("click Canvas/ControlPane/ReturnButton", "wait 0.1");
                Assert.Equal("IntroMenu", Scene());
            }
            Run("click Canvas/ButtonPane/ExitButton");
            // Exit only sets quitRequested, so the test process keeps running.
            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void ConsentGateStaysUntilAgreedAndItsPagesOpenAndClose()
        {
            Run("wait 2.1");
            Assert.True(Shown("Canvas/PrivacyPane"));
            Run("click Canvas/PrivacyPane/CenterPane/PrivacyButton");
            Assert.True(Shown("Canvas/PrivacyDetails"));
            Run("click Canvas/PrivacyDetails/CenterPane/CloseButton");
            Assert.False(Shown("Canvas/PrivacyDetails"));
            Run("click Canvas/PrivacyPane/CenterPane/UserServiceButton");
            Assert.True(Shown("Canvas/UserServiceDetails"));
            Run("click Canvas/UserServiceDetails/CenterPane/CloseButton");
            Assert.False(Shown("Canvas/UserServiceDetails"));

            // Without agreeing, the consent gate comes back on the next launch. After agreeing it
            // is hidden and stays hidden after another restart.
            Restart();
            Run("wait 2.1");
            Assert.True(Shown("Canvas/PrivacyPane"));
            Run("click Canvas/PrivacyPane/CenterPane/AgreeButton");
            Assert.False(Shown("Canvas/PrivacyPane"));

            Restart();
            Run("wait 2.1");
            Assert.False(Shown("Canvas/PrivacyPane"));
        }

        [Fact]
        public void RejectingConsentQuits()
        {
            Run("wait 2.1", "click Canvas/PrivacyPane/CenterPane/RejectButton");
            Assert.True(Application.quitRequested);
        }

        [Fact]
        public void SettingsSaveTheVolumeCleanTheCacheAndCloseBackToTheMenu()
        {
            Run("wait 2.1", "click Canvas/PrivacyPane/CenterPane/AgreeButton", "click Canvas/ButtonPane/SettingButton");
            Assert.True(Shown("Canvas/SettingPane"));
            Assert.True(Shown("Canvas/ButtonPane"));
            // With no saved volume the slider starts at 1.
            Assert.Equal(1f, GameObject.Find("Canvas/SettingPane/CenterPane/VLayout/SoundControl/Slider").GetComponent<UnityEngine.UI.Slider>().value);

            // Sliding to 0 sets the mixer's MasterVolume to -80 and stores the slider value 0
            // under MasterVolume.
            Run("slide Canvas/SettingPane/CenterPane/VLayout/SoundControl/Slider 0");
            float volume;
            Resources.Load<AudioMixer>("Audio/MainAudioMixer").GetFloat("MasterVolume", out volume);
            Assert.Equal(-80f, volume);
            Assert.Equal(0f, PlayerPrefs.GetFloat("MasterVolume", -1f));

            Run("click Canvas/SettingPane/CenterPane/VLayout/OtherControl/Privacy");
            Assert.True(Shown("Canvas/PrivacyDetails"));
            Run("click Canvas/PrivacyDetails/CenterPane/CloseButton");

            // Cleaning the cache drops both the consent and the saved volume, so the GetFloat
            // default of -1 comes back.
            Run("click Canvas/SettingPane/CenterPane/VLayout/OtherControl/CleanCache");
            Assert.False(BeanFactory.GetBean<PrivacyManager>().IsAgreed());
            Assert.Equal(-1f, PlayerPrefs.GetFloat("MasterVolume", -1f));

            // The button pane and title stay shown under the settings pane and remain after it
            // closes.
            Run("click Canvas/SettingPane/CenterPane/CloseButton");
            Assert.False(Shown("Canvas/SettingPane"));
            Assert.True(Shown("Canvas/ButtonPane"));
            Assert.True(Shown("Canvas/Title"));

            // Because the cache clean removed consent, the consent gate shows again on the next
            // launch.
            Restart();
            Run("wait 2.1");
            Assert.True(Shown("Canvas/PrivacyPane"));
        }
    }
}
