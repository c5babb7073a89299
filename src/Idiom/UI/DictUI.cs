/*
 * Binds the dictionary screen's controls. InitUI wires next and previous to DictManager's paging
 * and the return button to SceneManager.Back. UpdateUI, run on each LEVEL_CHANGE, shows the
 * position among passed entries and enables only the directions that stay in range. Buttons and
 * label are looked up in InitUI, so it must run before the first update.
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
    public class DictUI : UISupport
    {
        /// <summary>
        /// 上一个按键
        /// </summary>
        /// <value></value>
        private Button prevButton;

        /// <summary>
        /// 下一个按键
        /// </summary>
        /// <value></value>
        private Button nextButton;

        /// <summary>
        /// 关卡文本面板
        /// </summary>
        /// <value></value>
        private Text levelLabel;

        /// <summary>
        /// 词典管理器
        /// </summary>
        /// <value></value>
        private DictManager dictManager;

        /// <summary>
        /// 场景管理器
        /// </summary>
        /// <value></value>
        private SceneManager sceneManager;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public DictUI()
        {
            dictManager = BeanFactory.GetBean<DictManager>();
            sceneManager = BeanFactory.GetBean<SceneManager>();
            GetGameEventManager().AddListener(IdiomGameEvent.LEVEL_CHANGE, UpdateUI);
        }

        /// <summary>
        /// 重载初始化
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void InitUI(GameEvent gameEvent = null)
        {
            var controlPane = GameObject.Find("/Canvas/ControlPane").transform;

            var nextButtonObj = controlPane.Find("NextButton");
            nextButton = nextButtonObj.GetComponent<Button>();
            nextButton.onClick.AddListener(dictManager.Next);

            var prevButtonObj = controlPane.Find("PrevButton");
            prevButton = prevButtonObj.GetComponent<Button>();
            prevButton.onClick.AddListener(dictManager.Prev);

            var returnButtonObj = controlPane.Find("ReturnButton");
            var returnButton = returnButtonObj.GetComponent<Button>();
            // Return goes through SceneManager.Back rather than to a fixed scene.
            returnButton.onClick.AddListener(sceneManager.Back);

            levelLabel = GameObject.Find("/Canvas/LevelLabel").GetComponent<Text>();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void UpdateUI(GameEvent gameEvent = null)
        {
            base.UpdateUI(gameEvent);
            var currentIndex = dictManager.GetCurrentIndex();
            var count = dictManager.GetPassedCount();

            // The zero-based index is shown one-based: index 2 of 10 entries reads "3/10".
            levelLabel.text = (currentIndex + 1) + "/" + count;
            // Prev is enabled from index 1 and Next up to index count - 2. With 10 entries, index
            // 0 disables Prev and index 9 disables Next; with a single entry both are disabled.
            prevButton.interactable = (currentIndex > 0);
            nextButton.interactable = (currentIndex < count - 1);
        }
    }
}
