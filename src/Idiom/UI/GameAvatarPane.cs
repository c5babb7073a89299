/*
 * Switches the avatar image between a thinking and a smiling sprite, depending on whether the
 * current level is won. It also wires the avatar's button to InputManager.Tips. The image is
 * looked up in InitUI, which must run before the first refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Domain;
using Game.UI;
using Game.Logic;
using Game.Util;
using Idiom.Domain;
using Idiom.Logic;

namespace Idiom.UI
{
    public class GameAvatarPane : UISupport
    {

        /// <summary>
        /// 头像图片
        /// </summary>
        /// <value></value>
        private static readonly Sprite avatarThinking = ResourceLoader.Load<Sprite>("UI/avatar_thinking");

        /// <summary>
        /// 头像图片
        /// </summary>
        /// <value></value>
        private static readonly Sprite avatarSmiling = ResourceLoader.Load<Sprite>("UI/avatar_smiling");

        /// <summary>
        /// 图像
        /// </summary>
        /// <value></value>
        private Image image; 

        /// <summary>
        /// 关卡管理器
        /// </summary>
        /// <value></value>
        private LevelManager levelManager;

        /// <summary>
        /// 输入管理器
        /// </summary>
        /// <value></value>
        private InputManager inputManager;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public GameAvatarPane()
        {
            levelManager = BeanFactory.GetBean<LevelManager>();
            inputManager = BeanFactory.GetBean<InputManager>();
            GetGameEventManager().AddListener(IdiomGameEvent.LEVEL_CHANGE, UpdateUI);
            // The face is re-evaluated whenever the game status changes, not only when the level
            // changes.
            GetGameEventManager().AddListener(GameEvent.GAME_STATUS_CHANGE, UpdateUI);
        }

        /// <summary>
        /// 重载初始化
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void InitUI(GameEvent gameEvent = null)
        {
            var pane = GameObject.Find("/Canvas/AvatarPane").transform;
            image = pane.GetComponent<Image>();

            var buttonObj = pane.Find("Button");
            var button = buttonObj.GetComponent<Button>();
            button.onClick.AddListener(inputManager.Tips);
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void UpdateUI(GameEvent gameEvent = null)
        {
            base.UpdateUI(gameEvent);
            // Both events refresh the same way: smiling while IsWin is true, thinking otherwise.
            image.sprite = levelManager.IsWin() ? avatarSmiling : avatarThinking;
        }
    }
}
