/*
 * Loads and writes JSON with LitJson and reads JSON text assets from resources.
 */
using UnityEngine;
using System;
using LitJson;

namespace Game.Util
{
    public class JsonUtils
    {
        /// <summary>
        /// Floats are written as doubles and read back from doubles, so float members can
        /// round-trip through LitJson.
        /// </summary>
        static JsonUtils() {
			LitJson.JsonMapper.RegisterExporter<float>(delegate (float o, JsonWriter writer) {
		        writer.Write(Convert.ToDouble(o));
		    });
		    LitJson.JsonMapper.RegisterImporter<double, float>(delegate (double input) {
		        return Convert.ToSingle(input);
		    });
        }

        public static T FromResource<T>(string resName) {
            // Names without the "Jsons" prefix get it added. A missing resource throws instead of
            // returning a default.
            if (!resName.StartsWith("Jsons")) resName = "Jsons/" + resName;
            TextAsset textAsset = ResourceLoader.Load<TextAsset>(resName);
            if (textAsset == null) throw new Exception("can not load json resource : " + resName);
            return FromJson<T>(textAsset.text);
		}

        public static T FromJson<T>(string json) {
            return LitJson.JsonMapper.ToObject<T>(json);
		}

        public static string ToJson(object obj) {
            return LitJson.JsonMapper.ToJson(obj);
        }
    }
}
