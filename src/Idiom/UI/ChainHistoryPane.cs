/*
 * Redraws a history panel of passed levels on each level change; each child of
 * "/Canvas/HistoryPane" is a line whose "Chars" cells hold one answer. UpdateUI first blanks every
 * line, then fills lines from the most recently passed level downward, and finally flags the
 * character in the top line that matches the current level's anchor. InitUI must have set pane
 * before the first LEVEL_CHANGE arrives.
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
    public class ChainHistoryPane : UISupport
    {
        /// <summary>
        /// 面板
        /// </summary>
        /// <value></value>
        private Transform pane;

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
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public ChainHistoryPane()
        {
            levelManager = BeanFactory.GetBean<LevelManager>();
            GetGameEventManager().AddListener(IdiomGameEvent.LEVEL_CHANGE, UpdateUI);
        }

        /// <summary>
        /// 重载初始化
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void InitUI(GameEvent gameEvent = null)
        {
            pane = GameObject.Find("/Canvas/HistoryPane").transform;
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void UpdateUI(GameEvent gameEvent = null)
        {
            base.UpdateUI(gameEvent);

            // 清空
            for (var i = 0; i < pane.childCount; i++)
            {
                var line = pane.GetChild(i);
                UpdateChars(line, null);
            }

            // 没有通关历史
            var levels = levelManager.GetPassedLevels();
            if (levels.Count == 0)
            {
                return;
            }

            // 追加历史记录
            for (var i = 0; i < levels.Count && i < pane.childCount; i++)
            {
                var levelId = levels[levels.Count - 1 - i];
                var levelInfo = levelManager.GetLevelById(levelId);
                var line = pane.GetChild(i);
                UpdateChars(line, levelInfo.answer);
            }

            var lastLevel = levelManager.GetLastLevel();
            var currentLevel = levelManager.GetCurrentLevel();
            UpdateAnchor(pane.GetChild(0), lastLevel.answer, currentLevel.anchor);
        }

        void UpdateChars(Transform line, string str)
        {
            var charsPane = line.Find("Chars");
            // A null string yields four default characters, so the first four cells are
            // overwritten and their flags hidden. Otherwise there is one cell per answer
            // character, and "Chars" needs at least that many children.
            var chars = str == null ? new char[4] : str.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                var charObj = charsPane.GetChild(i);
                var image = charObj.GetComponent<Image>();
                // Each hex byte is divided by 255 because Color takes components from 0 to 1.
                image.color = new Color(0x78 / 255f, 0x65 / 255f, 0x4e / 255f);
                var text = charObj.Find("Text").GetComponent<Text>();
                text.text = chars[i] + "";

                var anchor = charObj.Find("AnchorFlag");
                anchor.gameObject.SetActive(false);
            }
        }

        void UpdateAnchor(Transform line, string str, string anchor)
        {
            // With no anchor, or no match in the answer, every flag stays hidden as UpdateChars
            // left it.
            if (anchor == null)
            {
                return;
            }
            // IndexOf gives the character offset, which is used as the cell index: answer "ABCD"
            // with anchor "C" gives 2 and flags the third cell.
            var pos = str.IndexOf(anchor);
            if (pos < 0)
            {
                return;
            }

            var charsPane = line.Find("Chars");
            var charObj = charsPane.GetChild(pos);
            var anchorFlag = charObj.Find("AnchorFlag");
            anchorFlag.gameObject.SetActive(true);
        }
    }
}
