/*
 * Lets the player browse passed levels in the order they were passed by selecting each one in the
 * level manager. The position is an index into the passed list, saved in PlayerPrefs under the
 * mission name plus a dictionary suffix. This keeps it apart from the level manager's own
 * last-level key.
 */
using UnityEngine;
using Game.Logic;
using Game.Util;
using Idiom.Domain;
using System;
using System.Collections.Generic;

namespace Idiom.Logic
{
    public class DictManager : IInitialize
    {
        private LevelManager levelManager;

        public DictManager()
        {
        }

        public void Initialize()
        {
            levelManager = BeanFactory.GetBean<LevelManager>();
            IList<int> passedLevels = levelManager.GetPassedLevels();
            if (passedLevels.Count == 0) return;
            int lastIndex = LoadLastLevel();
            // The stored index is clamped to the passed list. For example, a stored 7 with 5
            // passed levels becomes 4.
            lastIndex = Math.Max(lastIndex, 0);
            lastIndex = Math.Min(lastIndex, passedLevels.Count - 1);
            levelManager.SelectLevel(passedLevels[lastIndex]);
        }

        private void SaveLastLevel(int index)
        {
			PlayerPrefs.SetInt(GetLastLevelStoreKey(), index);
        }

        private int LoadLastLevel()
        {
            return PlayerPrefs.GetInt(GetLastLevelStoreKey(), 0);
        }

        private string GetLastLevelStoreKey()
        {
            return levelManager.GetMissionName() + "_dict_last_level";
        }

        public void Next()
        {
            Move(1);
        }

        public void Prev()
        {
            Move(-1);
        }

        private void Move(int d)
        {
            // If the current level is not passed, GetCurrentIndex is -1, so Next goes to index 0
            // and Prev is ignored.
            int index = GetCurrentIndex() + d;
            IList<int> passedLevels = levelManager.GetPassedLevels();
            // A move past either end is ignored and nothing is saved.
            if (index < 0 || index > passedLevels.Count - 1) return;
            levelManager.SelectLevel(passedLevels[index]);
            SaveLastLevel(index);
        }

        public LevelInfo GetCurrentLevel()
        {
            return levelManager.GetCurrentLevel();
        }

        public int GetCurrentIndex()
        {
            int id = GetCurrentLevel().id;
            return levelManager.GetPassedLevels().IndexOf(id);
        }

        public int GetPassedCount()
        {
            return levelManager.GetPassedCount();
        }

    }
}
