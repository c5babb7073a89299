/*
 * Supplies levels from the image level list, keeping at most its first 1000 entries unfiltered.
 * Random selection and saved progress come from the base class.
 */
using System.Collections.Generic;
using Game.Util;
using Idiom.Domain;

namespace Idiom.Logic
{
    public class ImgLevelManager : LevelManager
    {
        private static readonly int MAX_LEVELS = 1000;

        public ImgLevelManager()
        {
        }

        protected override IList<LevelInfo> LoadLevels()
        {
            IList<LevelInfo> levels = JsonUtils.FromResource<List<LevelInfo>>("img_list");
            levels = SubLevels(levels, MAX_LEVELS);
            return levels;
        }

    }
}
