// Stand-in for Unity's assets and audio (not Unity's code): Resources reads files from the
// Resources folder beside the program, and audio is written to the log instead of played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Null when no file at the path, any extension, holds an asset of type T.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(root, Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                T asset = LoadFile(file, typeof(T)) as T;
                if (asset != null) return asset;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> assets = new List<T>();
            string dir = Path.Combine(root, path);
            if (!Directory.Exists(dir)) return assets.ToArray();
            foreach (string file in Directory.GetFiles(dir))
            {
                T asset = LoadFile(file, typeof(T)) as T;
                if (asset != null) assets.Add(asset);
            }
            return assets.ToArray();
        }

        /// <summary>Like Unity, a file loads once as each type, and later loads give that asset.</summary>
        private static Object LoadFile(string file, Type type)
        {
            Object asset;
            if (!loaded.TryGetValue(file + ":" + type, out asset)) loaded[file + ":" + type] = asset = ReadFile(file, type);
            return asset;
        }

        private static Object ReadFile(string file, Type type)
        {
            string extension = Path.GetExtension(file);
            Object asset = null;
            if (type.IsAssignableFrom(typeof(TextAsset)) && (extension == ".txt" || extension == ".json" || extension == ".bytes"))
            {
                asset = new TextAsset { bytes = File.ReadAllBytes(file) };
            }
            else if (type.IsAssignableFrom(typeof(Sprite)) && extension == ".png")
            {
                Texture2D texture = new Texture2D(0, 0);
                texture.LoadImage(File.ReadAllBytes(file));
                asset = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one / 2);
            }
            else if (type.IsAssignableFrom(typeof(AudioClip)) && extension == ".wav")
            {
                asset = new AudioClip();
            }
            else if (type.IsAssignableFrom(typeof(Audio.AudioMixer)) && extension == ".mixer")
            {
                asset = new Audio.AudioMixer();
            }
            if (asset != null) asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>Takes the size from the PNG header; false when the bytes are no PNG.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only checks the signature letters and reads width and height from the header; Unity
            // decodes the pixels and also accepts JPG.
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Rect and pivot are ignored here, while Unity's sprite covers the given rect around
            // the pivot.
            return new Sprite { texture = texture, name = "" };
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public void Play()
        {
            Debug.Log("audio play : " + name + ", clip=" + (clip == null ? "none" : clip.name));
        }

        public void Stop()
        {
            Debug.Log("audio stop : " + name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("audio play one shot : " + name + ", clip=" + (clip == null ? "none" : clip.name));
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            // Any name is stored and true is returned; Unity returns false when the mixer exposes
            // no parameter of that name.
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            // False until SetFloat has set the name; Unity reads the current value of any exposed
            // parameter.
            return parameters.TryGetValue(name, out value);
        }
    }
}
