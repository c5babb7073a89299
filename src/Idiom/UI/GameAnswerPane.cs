/*
 * Shows the player's current answer in the cells under "/Canvas/AnswerPane/Chars", and a click on
 * a cell removes its character through InputManager. The cells are redrawn on every INPUT_CHANGE
 * from the manager's answer characters, prefilled flags and anchor flags, so they only mirror
 * InputManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Domain;
using Game.UI;
using Game.Logic;
using Idiom.Domain;
using Idiom.Logic;

namespace Idiom.UI
{
    public class GameAnswerPane : UISupport
    {
        /// <summary>
        /// 文字按钮
        /// </summary>
        /// <value></value>
        private Transform charsPane;

        /// <summary>
        /// 输入管理器
        /// </summary>
        /// <value></value>
        private InputManager inputManager;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public GameAnswerPane()
        {
            inputManager = BeanFactory.GetBean<InputManager>();
            GetGameEventManager().AddListener(IdiomGameEvent.INPUT_CHANGE, UpdateUI);
        }

        /// <summary>
        /// 重载初始化
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void InitUI(GameEvent gameEvent = null)
        {
            charsPane = GameObject.Find("/Canvas/AnswerPane/Chars").transform;
            for (var i = 0; i < charsPane.childCount; i++)
            {
                // A separate method per index gives each click handler its own copy of i. A lambda
                // written in this loop would capture the single loop variable, and every button
                // would see its final value.
                InitFilledButton(i);
            }
        }

        /// <summary>
        /// 初始化文字按键
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        void InitFilledButton(int i)
        {
            var charObj = charsPane.GetChild(i);
            var button = charObj.GetComponent<Button>();
            button.onClick.AddListener(() =>
            {
                inputManager.Remove(i);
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

            var chars = inputManager.GetAnswerChars();
            // Loops over the answer length, so the panel needs at least that many children or
            // GetChild fails.
            for (var i = 0; i < chars.Length; ++i)
            {
                var charObj = charsPane.GetChild(i);
                var text = charObj.Find("Text").GetComponent<Text>();
                text.text = chars[i] + "";

                var button = charObj.GetComponent<Button>();
                // Prefilled cells cannot be clicked, so Remove is only reachable for characters
                // the player entered.
                button.interactable = !inputManager.IsPrefilled(i);
                
                var anchor = charObj.Find("AnchorFlag");
                // Cells without an AnchorFlag child are skipped instead of failing.
                if (anchor != null)
                {
                    anchor.gameObject.SetActive(inputManager.IsAnchor(i));
                }
            }
        }
    }
}
