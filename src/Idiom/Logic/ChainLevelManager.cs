/*
 * Builds a chained run of up to 100 idiom levels, where each level after the first shares a
 * character with the one before it. LoadLevels reads the level list and keeps entries with pinyin
 * and a source. It gives each entry 24 candidate characters and indexes the levels by answer
 * character. It then walks the chain through SelectNext, marking the shared character as the next
 * level's anchor, and BuildPrefilled reveals slots. Levels are played in generated order and
 * nothing is saved, so each load builds a new chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Util;
using Idiom.Domain;

namespace Idiom.Logic
{
    public class ChainLevelManager : LevelManager
    {
        private static readonly int MAX_LEVELS = 100;

        public ChainLevelManager() {
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override string GetAchievement(int levels = -1)
        {
            if (levels < 0) levels = GetPassedCount();
			// There are three tiers of 30 passed levels, each split into grades of 10. For
			// example, 45 passed gives 45-30=15 and floor(15/10)+1=2 in the second tier. 90 or
			// more reaches the final label.
			if (levels < 30) return "初级" + (Math.Floor(levels / 10.0) + 1);
			levels -= 30;
			if (levels < 30) return "中级" + (Math.Floor(levels / 10.0) + 1);
			levels -= 30;
			if (levels < 30) return "高级" + (Math.Floor(levels / 10.0) + 1);
			levels -= 30;
			return "终级";
        }

        protected override IList<LevelInfo> LoadLevels()
        {
            IList<LevelInfo> levels = JsonUtils.FromResource<List<LevelInfo>>("img_list");
            levels = FilterNotDetailsLevels(levels);
            InitConfound(levels);
            IDictionary<char, IList<LevelInfo>> charMap = BuildCharMap(levels);

            IList<LevelInfo> newLevels = new List<LevelInfo>();
            LevelInfo current = null;
            // Each round appends the current level and removes it from the pool. When SelectNext
            // finds no successor, current becomes null, and the next round restarts from a random
            // remaining level with no anchor.
            while (newLevels.Count < MAX_LEVELS)
            {
                if (current == null) {
                    current = RandomUtils.Select(levels);
                    current.prefilled = BuildPrefilled(current);
                }
                newLevels.Add(current);
                levels.Remove(current);
                current = SelectNext(current, charMap);
            }

            return newLevels;
        }

        private LevelInfo SelectNext(LevelInfo current, IDictionary<char, IList<LevelInfo>> charMap)
        {
            // The level just used is removed from each of its characters' lists, so it can't be
            // picked again as a successor.
            IList<char> charList = new List<char>(current.answer.ToCharArray());
            foreach (var c in charList)
            {
                charMap[c].Remove(current);
            }
            // Characters are tried in random order, each at most once. The first one that still
            // has candidate levels decides the successor, and null is returned when none do.
            while (charList.Count > 0)
            {
                char c = RandomUtils.Select(charList);
                charList.Remove(c);
                if (charMap[c].Count > 0)
                {
                    LevelInfo next = RandomUtils.Select(charMap[c]);
                    // The shared character becomes the anchor, which BuildPrefilled and
                    // InputManager.IsAnchor use to locate it in the new answer.
                    next.anchor = c.ToString();
                    next.prefilled = BuildPrefilled(next);
                    return next;
                }
            }
            return null;
        }

        private string[] BuildPrefilled(LevelInfo level)
        {
            char[] answerChars = level.answer.ToCharArray();
            string[] prefilled = new string[answerChars.Length];
            // A chain start has no anchor, so a random slot is revealed. Otherwise the first
            // position of the anchor in the answer is revealed.
            if (level.anchor == null)
            {
                int index = RandomUtils.Range(0, answerChars.Length);
                prefilled[index] = answerChars[index].ToString();
            }
            else
            {
                int index = level.answer.IndexOf(level.anchor);
                prefilled[index] = answerChars[index].ToString();
            }
            // A second random slot is also revealed and may coincide with the first, leaving one
            // revealed character. Unrevealed slots stay null for the player to fill.
            int secondIndex = RandomUtils.Range(0, answerChars.Length);
            prefilled[secondIndex] = answerChars[secondIndex].ToString();
            return prefilled;
        }

        private void InitConfound(IList<LevelInfo> levels)
        {
            // Only levels whose JSON gave no confound get one generated.
            IList<string> charDict = BuildCharDict(levels);
            foreach (LevelInfo level in levels)
            {
                if (level.confound == null) level.confound = BuildConfound(level.answer, charDict);
            }
        }

        private string BuildConfound(string answer, IList<string> charDict)
        {
            // 24 slots are filled with random dictionary characters. Then each answer character
            // overwrites a distinct random slot, so all of them are present. A four-character
            // answer leaves 20 filler slots.
            string[] confound = new string[24];
            for (int i = 0; i < confound.Length; i++) confound[i] = RandomUtils.Select(charDict);
            char[] answerChars = answer.ToCharArray();
            IList<int> indexes = new List<int>();
            for (int i = 0; i < confound.Length; i++) indexes.Add(i);
            for (int i = 0; i < answerChars.Length; i++)
            {
                int index = RandomUtils.Select(indexes);
                indexes.Remove(index);
                confound[index] = answerChars[i].ToString();
            }
            return string.Join(",", confound);
        }

        private IList<string> BuildCharDict(IList<LevelInfo> levels)
        {
            IList<string> charDict = new List<string>();
            foreach (LevelInfo level in levels) {
                // Characters are pooled from each level's answer, source and explanation with
                // duplicates kept, so frequent characters take more of the list. Listed
                // punctuation is skipped.
                char[] chars = (level.answer + level.from + level.explain).ToCharArray();
                for (int i = 0; i < chars.Length; i++) {
                    string c = chars[i].ToString();
                    if ("，。“”《》：,.\"<>:".Contains(c)) continue;
                    charDict.Add(c);
                }
            }
            return charDict;
        }

        private IDictionary<char, IList<LevelInfo>> BuildCharMap(IList<LevelInfo> levels)
        {
            IDictionary<char, IList<LevelInfo>> charMap = new Dictionary<char, IList<LevelInfo>>();
            foreach (var level in levels)
            {
                char[] chars = level.answer.ToCharArray();
                foreach (var c in chars)
                {
                    // A character repeated within one answer adds that level to its list twice.
                    if (!charMap.ContainsKey(c)) charMap.Add(c, new List<LevelInfo>());
                    charMap[c].Add(level);
                }
            }
            return charMap;
        }

        private IDictionary<string, LevelInfo> BuildAnswerMap(IList<LevelInfo> levels)
        {
            IDictionary<string, LevelInfo> answerMap = new Dictionary<string, LevelInfo>();
            foreach (LevelInfo level in levels)
            {
                answerMap[level.answer] = level;
            }
            return answerMap;
        }

        public override bool IsShowTotalLevels()
        {
            return true;
        }

        public override bool IsRandomLevel()
        {
            // The base class then takes the first unpassed level, which follows the generated
            // chain order.
            return false;
        }

        public override bool SaveGameState()
        {
            // Passed and last levels are never written, and Reset clears no stored keys for this
            // mission.
            return false;
        }
    }
}
