/*
 * Runs the intro menu. InitUI wires the ImgGame, NoteGame and ChainGame buttons straight to the
 * scene manager, the exit button to Application.Quit and the setting button to a SHOW_SETTING
 * broadcast, and it fills in the version label. SHOW_INTRO_MENU, which SettingPane broadcasts when
 * it closes, makes the button and title panes visible again.
 */
using System;
using Game.Domain;
using Game.Logic;
using Game.UI;
using Idiom.Logic;
using UnityEngine;
using UnityEngine.UI;


namespace Idiom.UI
{
    public class IntroMenuUI : UISupport
    {
        private Transform buttonPane;
        private Transform titlePane;
        private SceneManager sceneManager;

        public IntroMenuUI()
        {
            sceneManager = BeanFactory.GetBean<SceneManager>();
            GetGameEventManager().AddListener(Domain.IdiomGameEvent.SHOW_INTRO_MENU, OnShow);
        }

        protected override void InitUI(GameEvent gameEvent = null)
        {
            titlePane = GameObject.Find("Canvas/Title").transform;
            buttonPane = GameObject.Find("Canvas/ButtonPane").transform;
            buttonPane.Find("ImgGameButton").GetComponent<Button>().onClick.AddListener(sceneManager.ImgGame);
            buttonPane.Find("NoteGameButton").GetComponent<Button>().onClick.AddListener(sceneManager.NoteGame);
            buttonPane.Find("ChainGameButton").GetComponent<Button>().onClick.AddListener(sceneManager.ChainGame);
            buttonPane.Find("ExitButton").GetComponent<Button>().onClick.AddListener(ExitGame);
            buttonPane.Find("SettingButton").GetComponent<Button>().onClick.AddListener(ShowSetting);

            Text version = GameObject.Find("Canvas/Version").GetComponent<Text>();
            version.text = GetVersion();
        }

        private string GetVersion()
        {
            // Produces V, then the application version, a space and the channel.
            return "V" + Application.version + " " + Domain.Channel.GetChannel();
        }

        private void ExitGame()
        {
            Application.Quit();
        }

        private void ShowSetting()
        {
            // Both hide flags keep their false defaults, so the buttons and title stay visible
            // under the settings pane.
            ShowPane(Domain.IdiomGameEvent.SHOW_SETTING);
        }

        private void ShowPane(string eventType, bool hideButtons = false, bool hideTitle = false)
        {
            if(hideButtons) {
                Hide(buttonPane);
            }
            if (hideTitle) {
                Hide(titlePane);
            }
            // The menu does not open panes itself; panes such as SettingPane listen for this
            // broadcast.
            GetGameEventManager().Broadcast(eventType, null);
        }

        private void OnShow(GameEvent gameEvent = null)
        {
            Show(buttonPane);
            Show(titlePane);
        }
    }
}
