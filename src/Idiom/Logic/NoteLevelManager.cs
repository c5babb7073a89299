/*
 * Loads the image level list, drops entries missing pinyin or a source, and keeps at most the
 * first 1000. It relies on the base class for random selection and saved progress.
 */
using UnityEngine;
using Idiom.Domain;
using Game.Logic;
using Game.Util;
using System.Collections.Generic;

namespace Idiom.Logic
{
    public class NoteLevelManager : LevelManager
    {
        private static readonly int MAX_LEVELS = 1000;

        public NoteLevelManager()
        {
        }

        protected override IList<LevelInfo> LoadLevels()
        {
            IList<LevelInfo> levels = JsonUtils.FromResource<List<LevelInfo>>("img_list");
            levels = FilterNotDetailsLevels(levels);
            levels = SubLevels(levels, MAX_LEVELS);
            return levels;
        }

    }
}
