/*
 * Holds the level flow shared by the game modes. A subclass supplies the list through LoadLevels,
 * and this class tracks passed level ids, the last unfinished level and whether the current level
 * is running or won. Initialize must run first because it fetches the event manager and loads
 * state before any level is selected. Selecting a level or checking an answer broadcasts level,
 * status, answer and achievement events that the input side reacts to. Progress lives in
 * PlayerPrefs under keys prefixed with the mission name unless SaveGameState returns false.
 */
using UnityEngine;
using Game.Domain;
using Game.Logic;
using Game.Util;
using Idiom.Domain;
using System.Collections.Generic;
using System;

namespace Idiom.Logic
{
    public abstract class LevelManager : IInitialize
    {
        /// <summary>
        /// RUNNING for an unpassed level and WIN once passed. IsWin gates input, tips and Next.
        /// </summary>
        private GameStatus status;
        private LevelInfo currentLevel;
        private IList<LevelInfo> levels;
        private IList<LevelInfo> unpassedLevels;
        /// <summary>
        /// This is the id of the last unpassed level selected. A value of -1 makes the
        /// parameterless SelectLevel pick a new level.
        /// </summary>
        private int lastLevel;
        private IList<int> passedLevels;

		private GameEventManager gameEventManager;

        protected abstract IList<LevelInfo> LoadLevels();

        public LevelManager()
        {
        }

        public virtual void Initialize()
        {
            this.gameEventManager = BeanFactory.GetBean<GameEventManager>();
            this.InitLevels();
            this.SelectLevel();
        }

        /// <summary>
        /// The loop walks backwards so RemoveAt doesn't shift entries not yet visited. The given
        /// list is changed in place and returned.
        /// </summary>
        protected IList<LevelInfo> FilterNotDetailsLevels(IList<LevelInfo> levels) {
            for (int i = levels.Count - 1; i >= 0; i--) {
                LevelInfo level = levels[i];
                if (StringUtils.IsEmpty(level.pinyin) || StringUtils.IsEmpty(level.from)) {
                    levels.RemoveAt(i);
                }
            }
            return levels;
        }

        /// <summary>
        /// Keeps the first size entries in order, or all of them if the list is shorter.
        /// </summary>
        protected IList<LevelInfo> SubLevels(IList<LevelInfo> levels, int size) {
            IList<LevelInfo> subLevels = new List<LevelInfo>();
            for (int i = 0; i < size && i < levels.Count; i++) subLevels.Add(levels[i]);
            return subLevels;
        }

        /// <summary>
        /// Stored keys are deleted only for modes that save. After that deletion the last level
        /// reloads as -1, so a fresh level gets selected.
        /// </summary>
        public virtual void Reset()
        {
            if (SaveGameState()) {
                PlayerPrefs.DeleteKey(GetPassedLevelsStoreKey());
                PlayerPrefs.DeleteKey(GetLastLevelStoreKey());
            }
            this.InitLevels();
            this.SelectLevel();
        }

        public virtual string GetAchievement(int levels = -1)
        {
            if (levels < 0) levels = GetPassedCount();
            // Tiers run in order with sizes 48, 30, 36, 80, 75 and 120, each split into grades.
            // For example, 100 passed gives 100-48=52 and 52-30=22, which is under 36, so it is
            // grade floor(22/12)+1=2 of the third tier. Beyond 389 the count runs in groups of 40.
            if (levels < 48) return "小学" + (Math.Floor(levels / 8.0) + 1) + "年级";
            levels -= 48;
            if (levels < 30) return "初中" + (Math.Floor(levels / 10.0) + 1) + "年级";
            levels -= 30;
            if (levels < 36) return "高中" + (Math.Floor(levels / 12.0) + 1) + "年级";
            levels -= 36;
            if (levels < 80) return "大学" + (Math.Floor(levels / 20.0) + 1) + "年级";
            levels -= 80;
            if (levels < 75) return "硕士" + (Math.Floor(levels / 25.0) + 1) + "年级";
            levels -= 75;
            if (levels < 120) return "博士" + (Math.Floor(levels / 30.0) + 1) + "年级";
			levels -= 120;
            return "研究员" + (Math.Floor(levels / 40.0) + 1) + "级";
        }

        /// <summary>
        /// Takes the type name up to "Level" in lower case, so ChainLevelManager gives chain. The
        /// name must contain "Level" or Substring throws.
        /// </summary>
        public string GetMissionName() {
            string name = GetType().Name;
            int index = name.IndexOf("Level");
            return name.Substring(0, index).ToLower();
        }

        /// <summary>
        /// LoadLevels must come first because loading the passed and last levels looks ids up in
        /// the level list.
        /// </summary>
        private void InitLevels() {
            this.levels = this.LoadLevels();
            this.passedLevels = this.LoadPassedLevels();
            this.lastLevel = this.LoadLastLevel();
			unpassedLevels = new List<LevelInfo>();
			foreach (LevelInfo l in levels)
			{
				if (!passedLevels.Contains(l.id))
				unpassedLevels.Add(l);
			}
        }

		private void SavePassedLevels(IList<int> levels)
		{
            if (!SaveGameState()) return;
			PlayerPrefs.SetString(GetPassedLevelsStoreKey(), JsonUtils.ToJson(levels));
		}

        private IList<int> LoadPassedLevels()
        {
            IList<int> levels = JsonUtils.FromJson<List<int>>(PlayerPrefs.GetString(GetPassedLevelsStoreKey(), "[]"));
			// Stored ids missing from the current level list are dropped, so counts match the
			// loaded data.
			for (int i = levels.Count - 1; i >= 0; i--) if (GetLevelById(levels[i]) == null) levels.RemoveAt(i);
			return levels;
		}

		private string GetPassedLevelsStoreKey()
		{
			return GetMissionName() + "_passed_levels";
		}

        private void SaveLastLevel(int id)
        {
            if (!SaveGameState()) return;
			PlayerPrefs.SetInt(GetLastLevelStoreKey(), id);
        }

        private int LoadLastLevel()
        {
            int lastLevel = PlayerPrefs.GetInt(GetLastLevelStoreKey(), -1);
            // A stored id that is no longer in the list falls back to -1.
            if (lastLevel >= 0 && GetLevelById(lastLevel) == null) lastLevel = -1;
            return lastLevel;
        }

        private string GetLastLevelStoreKey()
        {
            return GetMissionName() + "_last_level";
        }

        public virtual bool SaveGameState()
        {
            return true;
        }

        public virtual bool IsShowTotalLevels()
        {
            return true;
        }

        public virtual bool IsRandomLevel()
        {
            return true;
        }

        private void SelectLevel(bool reset = false)
        {
            // Without a resumable last level, or on reset, this picks a random or the first
            // unpassed level depending on IsRandomLevel. When all levels are passed nothing is
            // selected and the current level stays.
            if (reset || lastLevel < 0) {
				if (unpassedLevels.Count <= 0) {
					Debug.Log("all levels passed");
					return;
				}
                LevelInfo level = IsRandomLevel() ? RandomUtils.Select(unpassedLevels) : unpassedLevels[0];
                SelectLevel(level.id);
            }
            else
            {
                SelectLevel(lastLevel);
            }
        }

        public void SelectLevel(int id)
        {
			LevelInfo level = GetLevelById(id);
			if (level == null) return;

			currentLevel = level;
			// Revisiting a passed level shows it as won and leaves the last-level record alone, so
			// resuming still returns to unfinished play.
			if (passedLevels.Contains(id))
			{
				SetStatus(GameStatus.WIN); //过关
			}
			else
			{
				lastLevel = id;
                SaveLastLevel(id);
				SetStatus(GameStatus.RUNNING);
			}
            // The broadcast comes after the status is set, so listeners such as InputManager read
            // the right IsWin value.
            gameEventManager.Broadcast(IdiomGameEvent.LEVEL_CHANGE, null);
        }

        public LevelInfo GetLevelById(int id) {
            foreach (LevelInfo level in levels)
            {
                if (level.id == id) return level;
            }
            return null;
        }

        public virtual void CheckAnswer(string answer)
        {
			// Input shorter than the answer counts as incomplete and raises no event.
			if (answer == null || answer.Length < currentLevel.answer.Length) return;
			if (answer.Equals(currentLevel.answer))
			{
                // Labels are compared before and after the pass, so ACHIEVEMENT_CHANGE fires only
                // when a grade or tier boundary is crossed.
                if (!passedLevels.Contains(currentLevel.id)) { //第一次通过
                    string achievement = this.GetAchievement(this.GetPassedCount());
					passedLevels.Add(currentLevel.id);
					SavePassedLevels(passedLevels);
					unpassedLevels.Remove(currentLevel);
                    string newAchievement = this.GetAchievement(this.GetPassedCount());
                    if (!achievement.Equals(newAchievement)) gameEventManager.Broadcast(IdiomGameEvent.ACHIEVEMENT_CHANGE, null);
                }
				SetStatus(GameStatus.WIN);
				gameEventManager.Broadcast(IdiomGameEvent.ANSWER_RIGHT, null);
			}
			else
			{
				gameEventManager.Broadcast(IdiomGameEvent.ANSWER_WRONG, null);
			}
        }

		private void SetStatus(GameStatus status)
		{
			this.status = status;
			this.gameEventManager.Broadcast(GameEvent.GAME_STATUS_CHANGE, status);
		}

        public void Next()
        {
            if (!IsWin()) return;
            // reset is true because the stored last level is the one just won. Passing true picks
            // a fresh unpassed level instead.
            SelectLevel(true);
        }

        public bool IsWin()
        {
            return this.status == GameStatus.WIN;
        }

        public bool IsLast()
        {
            return this.unpassedLevels.Count == 0;
        }

        public bool IsPassed(LevelInfo level) {
            return passedLevels.Contains(level.id);
        }

        public LevelInfo GetCurrentLevel()
        {
            return this.currentLevel;
        }

        public LevelInfo GetLastLevel() {
            if (passedLevels.Count <= 0) return null;
            int id = passedLevels[passedLevels.Count - 1];
            return GetLevelById(id);
        }

        public int GetLevelsCount()
        {
            return levels.Count;
        }

        public int GetPassedCount()
		{
			return passedLevels.Count;
		}

        public IList<int> GetPassedLevels() {
            // A copy is returned, so callers can't change the stored passed list.
            return new List<int>(passedLevels);
        }
    }
}
