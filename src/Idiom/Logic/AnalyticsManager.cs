/*
 * Reports sessions and level progress to TalkingData. The static constructor starts the SDK once
 * with the build channel and uses the device id as the account. Initialize subscribes to level
 * changes, to open a mission, and to game status changes, to close it, but only in game scenes.
 * The mission name is stored in currentMission when the mission begins, so the completion report
 * uses exactly that name.
 */
using Game.Domain;
using Game.Logic;
using Idiom.Domain;
using UnityEngine.SceneManagement;
using UnityEngine;

namespace Idiom.Logic
{
    public class AnalyticsManager : IInitialize
    {
        static AnalyticsManager()
        {
            try
            {
                Debug.Log("TalkingData init begin ");
                TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", Channel.GetChannel());
                TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
                Debug.Log("TalkingData init completed ");
            }
            catch (System.Exception e)
            {
                Debug.LogError("init AnalyticsManager error : " + e.ToString());
            }
        }

        private string currentMission;
        private SceneManager sceneManager;
        private LevelManager levelManager;
        private GameEventManager gameEventManager;
        public AnalyticsManager()
        {
            currentMission = null;
        }

        public void Initialize()
        {
            sceneManager = BeanFactory.GetBean<SceneManager>();
            if (sceneManager.IsGameScene())
            {
                levelManager = BeanFactory.GetBean<LevelManager>();
                gameEventManager = BeanFactory.GetBean<GameEventManager>();
                gameEventManager.AddListener(IdiomGameEvent.LEVEL_CHANGE, OnLevelChange);
                gameEventManager.AddListener(GameEvent.GAME_STATUS_CHANGE, OnStatusChange);
            }

        }

        /// <summary>
        /// A level change that arrives while the level is already won starts no mission. Otherwise
        /// the name is rebuilt: mission name X with 12 levels passed gives X_12.
        /// </summary>
        private void OnLevelChange(GameEvent gameEvent = null)
        {
            if (levelManager.IsWin())
            {
                return;
            }
            currentMission = GetCurrentMission();
            Debug.Log("Missoin begin : " + currentMission);
            TDGAMission.OnBegin(currentMission);
        }

        private void OnStatusChange(GameEvent gameEvent)
        {
            // currentMission stays null until the first mission begins, so a WIN before any level
            // change reports nothing.
            if ((GameStatus)gameEvent.Data == GameStatus.WIN && currentMission != null)
            {
                Debug.Log("Missoin completed : " + currentMission);
                TDGAMission.OnCompleted(currentMission);
            }
        }

        private string GetCurrentMission()
        {
            return levelManager.GetMissionName() + "_" + levelManager.GetPassedCount().ToString();
        }
    }
}
