/*
 * Shows the current level's explain text in the QuestionPane text. The constructor subscribes
 * UpdateUI to LEVEL_CHANGE. Each call runs the base UpdateUI and then replaces the text with what
 * LevelManager reports for the current level.
 */
using Game.Domain;
using Game.Logic;
using Game.UI;
using Idiom.Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Idiom.UI
{
    public class NoteQuestionPane : UISupport
    {
        Text text;
        LevelManager levelManager;

        public NoteQuestionPane()
        {
            levelManager = BeanFactory.GetBean<LevelManager>();
            GetGameEventManager().AddListener(Domain.IdiomGameEvent.LEVEL_CHANGE, UpdateUI);
        }

        protected override void InitUI(GameEvent gameEvent = null)
        {
            Transform panel = GameObject.Find("/Canvas/QuestionPane").transform;
            text = panel.Find("Text").GetComponent<Text>();
        }

        protected override void UpdateUI(GameEvent gameEvent = null)
        {
            base.UpdateUI(gameEvent);
            Domain.LevelInfo levelInfo = levelManager.GetCurrentLevel();
            text.text = levelInfo.explain;
        }
    }
}
