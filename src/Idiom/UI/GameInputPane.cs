/*
 * Presents the candidate character buttons under "/Canvas/InputPane/Chars". Each click forwards
 * the button's index to InputManager.Input, and each INPUT_CHANGE or status change redraws the
 * buttons from InputManager's current candidates. Null slots are blanked rather than removed,
 * which keeps positions stable. The whole pane is hidden once the level is won.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Domain;
using Game.UI;
using Game.Logic;
using Idiom.Domain;
using Idiom.Logic;

namespace Idiom.UI
{
    public class GameInputPane : UISupport
    {
        /// <summary>
        /// 输入面板
        /// </summary>
        /// <value></value>
        private Transform pane;

        /// <summary>
        /// 输入
        /// </summary>
        /// <value></value>
        private Transform charObjs;

        /// <summary>
        /// 输入管理器
        /// </summary>
        /// <value></value>
        private InputManager inputManager;

        /// <summary>
        /// 关卡管理器
        /// </summary>
        /// <value></value>

        private LevelManager levelManager;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public GameInputPane()
        {
            levelManager = BeanFactory.GetBean<LevelManager>();
            inputManager = BeanFactory.GetBean<InputManager>();
            GetGameEventManager().AddListener(IdiomGameEvent.INPUT_CHANGE, UpdateUI);
            GetGameEventManager().AddListener(GameEvent.GAME_STATUS_CHANGE, UpdateUI);
        }

        /// <summary>
        /// 重载初始化
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void InitUI(GameEvent gameEvent = null)
        {
            pane = GameObject.Find("/Canvas/InputPane").transform;
            charObjs = pane.Find("Chars");
            for (var i = 0; i < charObjs.childCount; i++)
            {
                // InitInputButton takes the index as a parameter so each lambda keeps its own
                // value. Capturing the for variable directly would give every button the final
                // count.
                InitInputButton(i);
            }
        }

        /// <summary>
        /// 初始化输入按键
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        void InitInputButton(int i)
        {
            var charObj = charObjs.GetChild(i);
            var button = charObj.GetComponent<Button>();
            button.onClick.AddListener(() =>
            {
                inputManager.Input(i);
            });
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void UpdateUI(GameEvent gameEvent = null)
        {
            base.UpdateUI(gameEvent);
            var chars = inputManager.GetInputChars();
            // One child per candidate is assumed; fewer children than candidates makes GetChild
            // fail.
            for (var i = 0; i < chars.Length; i++)
            {
                var charObj = charObjs.GetChild(i);
                var text = charObj.Find("Text").GetComponent<Text>();
                var image = charObj.GetComponent<Image>();
                // A null candidate hides the button's background and clears its label but leaves
                // the object active, so the other buttons keep their positions.
                if (chars[i] == null)
                {
                    image.enabled = false;
                    text.text = "";
                    continue;
                }

                image.enabled = true;
                text.text = chars[i];
            }

            // Checked after the loop, so the buttons are redrawn even when the pane is about to be
            // hidden.
            pane.gameObject.SetActive(!levelManager.IsWin());
        }
    }
}
