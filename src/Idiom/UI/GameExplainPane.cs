/*
 * Shows the current level's explanation in "ExplainPane" once the level is won, updating on level
 * and status changes. pane and explainText come from InitUI, so it must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Domain;
using Game.UI;
using Game.Logic;
using Idiom.Domain;
using Idiom.Logic;
using Idiom.UI;

namespace Idiom.UI
{
    public class GameExplainPane : UISupport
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
        private Text explainText;

        /// <summary>
        /// 关卡管理器
        /// </summary>
        /// <value></value>
        private LevelManager levelManager;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public GameExplainPane()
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
            pane = canvas.Find("ExplainPane");
            explainText = pane.Find("Text").GetComponent<Text>();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void UpdateUI(GameEvent gameEvent = null)
        {
            base.UpdateUI(gameEvent);

            // Hidden while the level is unsolved. The explanation is still assigned, so the pane
            // shows the right level when it becomes visible.
            pane.gameObject.SetActive(levelManager.IsWin());
            // Reads the explain field of whatever level is current at refresh time.
            explainText.text = levelManager.GetCurrentLevel().explain;
        }
    }
}
