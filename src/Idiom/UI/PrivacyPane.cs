/*
 * Controls the privacy consent pane and its two detail pages. InitUI shows the pane unless
 * PrivacyManager already records consent. Agreeing saves consent and hides the pane; rejecting
 * quits the application. Each detail page opens from a button on the pane or from its show event,
 * which SettingPane broadcasts, and closes with its own button.
 */
using Game.Domain;
using Game.Logic;
using Game.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Idiom.UI
{
    public class PrivacyPane : UISupport
    {
        Transform pane;
        PrivacyManager privacyManager;

        public PrivacyPane()
        {
            privacyManager = BeanFactory.GetBean<PrivacyManager>();
            GetGameEventManager().AddListener(Domain.IdiomGameEvent.SHOW_PRIVACY, OnShow);
        }

        protected override void InitUI(GameEvent gameEvent = null)
        {
            Transform canvas = GameObject.Find("/Canvas").transform;
            pane = canvas.Find("PrivacyPane");
            pane.Find("CenterPane/AgreeButton").GetComponent<Button>().onClick.AddListener(OnAgree);
            pane.Find("CenterPane/RejectButton").GetComponent<Button>().onClick.AddListener(()=>
            {
                Application.Quit();
            });

            // These calls read pane, so they must stay after pane is found.
            InitDetailsPage("Privacy", Domain.IdiomGameEvent.SHOW_PRIVACY_DETAILS);
            InitDetailsPage("UserService", Domain.IdiomGameEvent.SHOW_USER_SERVICE_DETAILS);

            if (privacyManager.IsAgreed())
            {
                Hide(pane);
            }
            else
            {
                Show(pane);
            }
        }

        /// <summary>
        /// The name selects the objects: UserService picks the UserServiceDetails page and the
        /// CenterPane/UserServiceButton on the pane.
        /// </summary>
        private void InitDetailsPage(string name, string showEvent)
        {
            Transform canvas = GameObject.Find("/Canvas").transform;
            Transform page = canvas.Find(name + "Details");
            page.Find("CenterPane/CloseButton").GetComponent<Button>().onClick.AddListener(() =>
            {
                Hide(page);
            });

            pane.Find("CenterPane/" + name + "Button").GetComponent<Button>().onClick.AddListener(() =>
            {
                Show(page);
            });

            // Registered only when InitUI runs, so a show event broadcast before then opens
            // nothing.
            GetGameEventManager().AddListener(showEvent, (GameEvent gameEvent) =>
            {
                Show(page);
            });
        }

        private void OnShow(GameEvent gameEvent = null)
        {
            Show(pane);
        }

        private void OnAgree()
        {
            privacyManager.SaveAgreed();
            Hide(pane);
        }
    }
}
