/*
 * Runs the main game screen's controls and status labels. InitUI binds the next, dictionary,
 * return, restart and achievement-dismiss buttons to LevelManager and SceneManager actions.
 * UpdateUI, run on each level or status change, recomputes the label texts and which optional
 * controls are visible. Achievement changes are handled separately, showing a dismissable pane
 * through a timer callback. Several children may be absent from a scene; their fields stay null,
 * and every method that touches them checks for that first.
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
    public class GameUI : UISupport
    {
        /// <summary>
        /// 下一题按钮
        /// </summary>
        /// <value></value>
        private Transform nextButton;

        /// <summary>
        /// 词典按钮
        /// </summary>
        /// <value></value>
        private Transform dictButton;

        /// <summary>
        /// 通关面板
        /// </summary>
        /// <value></value>
        private Transform passAllPane;

        /// <summary>
        /// 成就变更面板
        /// </summary>
        /// <value></value>
        private Transform achievementChangePane;

        /// <summary>
        /// 关卡文字
        /// </summary>
        /// <value></value>
        private Text levelLabel;

        /// <summary>
        /// 成就文字
        /// </summary>
        /// <value></value>
        private Text achievementLabel;

        /// <summary>
        /// 关卡管理器
        /// </summary>
        /// <value></value>

        private LevelManager levelManager;

        /// <summary>
        /// 场景管理器
        /// </summary>
        /// <value></value>

        private SceneManager sceneManager;

        /// <summary>
        /// 游戏计时器
        /// </summary>
        /// <value></value>
        GameTimer gameTimer;
        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>

        public GameUI()
        {
            levelManager = BeanFactory.GetBean<LevelManager>();
            sceneManager = BeanFactory.GetBean<SceneManager>();
            gameTimer = BeanFactory.GetBean<GameTimer>();
            GetGameEventManager().AddListener(IdiomGameEvent.LEVEL_CHANGE, UpdateUI);
            GetGameEventManager().AddListener(GameEvent.GAME_STATUS_CHANGE, UpdateUI);
            GetGameEventManager().AddListener(IdiomGameEvent.ACHIEVEMENT_CHANGE, OnAchievementChange);
        }

        /// <summary>
        /// 重载初始化
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void InitUI(GameEvent gameEvent = null)
        {
            var canvas = GameObject.Find("/Canvas").transform;
            var controlPane = canvas.Find("ControlPane");

            nextButton = controlPane.Find("NextButton");
            // Transform.Find returns null for a missing child, so NextButton is optional. The
            // return button and both labels below are looked up without a check and must exist.
            if (nextButton != null)
            {
                nextButton.GetComponent<Button>().onClick.AddListener(levelManager.Next);
            }

            dictButton = controlPane.Find("DictButton");
            if (dictButton != null)
            {
                dictButton.GetComponent<Button>().onClick.AddListener(sceneManager.Dict);
            }

            var returnButton = controlPane.Find("ReturnButton").GetComponent<Button>();
            returnButton.onClick.AddListener(sceneManager.IntroMenu);

            levelLabel = canvas.Find("LevelLabel").GetComponent<Text>();
            achievementLabel = canvas.Find("AchievementLabel").GetComponent<Text>();

            passAllPane = canvas.Find("PassAllPane");
            if (passAllPane != null)
            {
                var button = passAllPane.Find("Button").GetComponent<Button>();
                // The pass-all pane's button calls LevelManager.Reset.
                button.onClick.AddListener(levelManager.Reset);
            }

            achievementChangePane = canvas.Find("AchievemanetChangePane");
            if (achievementChangePane != null)
            {
                var button = achievementChangePane.Find("Button").GetComponent<Button>();
                button.onClick.AddListener(() =>
                {
                    // Dismissing only hides the pane; the next achievement change shows it again.
                    achievementChangePane.gameObject.SetActive(false);
                });
            }
        }


        /// <summary>
        /// 成就改变
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        void OnAchievementChange(GameEvent gameEvent = null)
        {
            if (achievementChangePane == null)
            {
                return;
            }

            // No level-up pane appears on the last level, where UpdatePassAllPane shows the
            // pass-all pane once that level is won.
            if (levelManager.IsLast())
            {
                return;
            }

            // The pane is shown through the game timer, with an argument of 1f, instead of at
            // once. The achievement text is read when the callback runs, not when the event
            // arrives.
            gameTimer.AddCallback(() =>
            {
                achievementChangePane.gameObject.SetActive(true);
                var textObj = achievementChangePane.Find("Text").GetComponent<Text>();
                textObj.text = string.Format("<color=#FFFFFF>等级提升</color> {0}", levelManager.GetAchievement());
            }, 1f);
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void UpdateUI(GameEvent gameEvent = null)
        {
            base.UpdateUI(gameEvent);
            // Each step reads LevelManager on its own, so their order does not matter; all of them
            // run on both level and status changes.
            UpdateNextButton();
            UpdateDictButton();
            UpdateLevelLabel();
            UpdatePassAllPane();
            UpdateAchievementLabel();
        }

        /// <summary>
        /// 刷新词典按钮
        /// </summary>
        /// <returns></returns>
        void UpdateDictButton()
        {
            if (dictButton == null)
            {
                return;
            }

            // The dictionary button appears only after at least one level has been passed.
            dictButton.gameObject.SetActive(levelManager.GetPassedCount() > 0);
        }
        
        /// <summary>
        /// 刷新下一题
        /// </summary>
        /// <returns></returns>
        void UpdateNextButton()
        {
            if (nextButton == null)
            {
                return;
            }

            // Next is visible only while the current level is won.
            nextButton.gameObject.SetActive(levelManager.IsWin());
        }

        /// <summary>
        /// 刷新成就显示
        /// </summary>
        /// <returns></returns>
        void UpdateAchievementLabel()
        {
            achievementLabel.text = string.Format("<color=#000000>等级:</color> {0}", levelManager.GetAchievement());
        }

        /// <summary>
        /// 刷新关卡
        /// </summary>
        /// <returns></returns>
        void UpdateLevelLabel()
        {
            var count = levelManager.GetPassedCount();
            // The label shows the number of the level in play. With 4 passed and the current level
            // unpassed it reads 5; if the current level is already passed it stays 4.
            if (!levelManager.IsPassed(levelManager.GetCurrentLevel()))
            {
                count += 1;
            }

            if (levelManager.IsShowTotalLevels())
            {
                // With totals shown, the same example reads "5/20" for a level count of 20;
                // otherwise it reads just "5".
                levelLabel.text = count + "/" + levelManager.GetLevelsCount();
            }
            else
            {
                levelLabel.text = count + "";
            }
        }

        /// <summary>
        /// 刷新通关
        /// </summary>
        /// <returns></returns>
        void UpdatePassAllPane()
        {
            if (passAllPane == null)
            {
                return;
            }

            // Shown only when the last level is won, so the reset button is reachable only at the
            // end.
            passAllPane.gameObject.SetActive(levelManager.IsWin() && levelManager.IsLast());
        }
    }
}
