/*
 * Fills in the level detail panel with the current level's pinyin and source and shows it only
 * once the level is won. It refreshes on level and status changes and uses the pane and text found
 * in InitUI.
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
    public class GameDetailPane : UISupport
    {
        /// <summary>
        /// 面板
        /// </summary>
        /// <value></value>
        private Transform pane;

        /// <summary>
        /// 文字
        /// </summary>
        /// <value></value>
        private Text detailText;

        /// <summary>
        /// 关卡管理器
        /// </summary>
        /// <value></value>
        private LevelManager levelManager;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public GameDetailPane()
        {
            levelManager = BeanFactory.GetBean<LevelManager>();
            GetGameEventManager().AddListener(IdiomGameEvent.LEVEL_CHANGE, UpdateUI);
            GetGameEventManager().AddListener(GameEvent.GAME_STATUS_CHANGE, UpdateUI);
        }

        /// <summary>
        /// 重载初始化
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void InitUI(GameEvent gameEvent = null)
        {
            var canvas = GameObject.Find("/Canvas").transform;
            pane = canvas.Find("DetailPane");
            detailText = pane.Find("CenterPane/Text").GetComponent<Text>();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void UpdateUI(GameEvent gameEvent = null)
        {
            base.UpdateUI(gameEvent);

            // Visibility follows IsWin alone. The text below is rewritten even while the pane is
            // hidden, so it is current when the pane appears.
            pane.gameObject.SetActive(levelManager.IsWin());
            var level = levelManager.GetCurrentLevel();
            // Rich-text markup colours only the label. {0} is the pinyin, and {1}, on the next
            // line, is the source.
            detailText.text = string.Format("<color=#C0A479>拼音: </color>{0}\n{1}", level.pinyin, level.from);
        }
    }
}
