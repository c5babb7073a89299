/*
 * Drives the scene's background music from game events. InitUI finds the AudioSource on the
 * "GameController" object and stops it. The status, pause and resume listeners registered in the
 * constructor then start or stop that same source, so they rely on InitUI having run first.
 */
using UnityEngine;
using Game.Domain;
using Game.UI;
using Game.Logic;
using Game.Util;

namespace Idiom.UI
{
    public class BgMusicHandler : UISupport
    {
        /// <summary>
        /// 背景音源
        /// </summary>
        /// <value></value>
        private AudioSource bgAudioSource;

        /// <summary>
        /// 游戏计时器
        /// </summary>
        /// <value></value>
        GameTimer gameTimer;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public BgMusicHandler()
        {
            gameTimer = BeanFactory.GetBean<GameTimer>();
            GetGameEventManager().AddListener(GameEvent.GAME_STATUS_CHANGE, OnStatusChange);
            GetGameEventManager().AddListener(GameEvent.GAME_PAUSE, OnPause);
            GetGameEventManager().AddListener(GameEvent.GAME_RESUME, OnResume);
        }

        /// <summary>
        /// 重载初始化
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        protected override void InitUI(GameEvent gameEvent = null)
        {
            base.InitUI(gameEvent);
            bgAudioSource = GameObject.Find("GameController").GetComponent<AudioSource>();
            // Stopped here so nothing plays until the game reports RUNNING.
            bgAudioSource.Stop();
        }

        /// <summary>
        /// 游戏状态改变
        /// </summary>
        /// <param name="gameEvent"></param>
        /// <returns></returns>
        private void OnStatusChange(GameEvent gameEvent)
        {
            // Data is cast directly, so this event must carry a GameStatus; every other status
            // leaves playback unchanged.
            var status = (GameStatus)gameEvent.Data;
            if (status == GameStatus.RUNNING)
            {
                bgAudioSource.Play();
            }
        }

        private void OnPause(GameEvent gameEvent)
        {
            // Stop rather than Pause, so by Unity's AudioSource behaviour the next Play restarts
            // the clip from the beginning.
            bgAudioSource.Stop();
        }

        private void OnResume(GameEvent gameEvent)
        {
            bgAudioSource.Play();
        }
    }
}
