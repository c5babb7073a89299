/*
 * Holds one idiom level as loaded from JSON. confound is a comma-separated candidate list, and
 * prefilled holds fixed characters per slot.
 */
using UnityEngine;

namespace Idiom.Domain
{
    public class LevelInfo
    {
        public int id { get; set; }
        public string answer { get; set; }
        public string confound { get; set; }
        public string explain { get; set; }
		public string pinyin { get; set; }
		public string from { get; set; }
        public string[] prefilled { get; set; }
        public string anchor { get; set; }
    }
}
