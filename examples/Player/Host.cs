using System;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// Plays Unity's part for the game: starts at Splash, runs the frames and carries out the
    /// commands click, slide, wait and show.
    /// </summary>
    public class Host
    {
        public static readonly float FrameTime = 1f / 60;

        private readonly bool realTime;

        /// <param name="realTime">Whether each frame lasts its 1/60 s, or runs at once (tests).</param>
        public Host(bool realTime = false)
        {
            this.realTime = realTime;
            // Cleared so that a new Host runs even after an earlier one saw a quit request; the
            // wait loop and the standard-input loop both stop on this flag.
            Application.quitRequested = false;
            SceneManager.sceneLoader = Scenes.Load;
            SceneManager.LoadSceneAsync("Splash");
            Frame();
        }

        public void Frame()
        {
            EngineLoop.Frame(FrameTime);
            if (realTime) Thread.Sleep(TimeSpan.FromSeconds(FrameTime));
        }

        /// <summary>Runs one command; a frame runs before it, so commands come between frames.</summary>
        public void Run(string command)
        {
            Frame();
            // Splitting into at most two parts keeps everything after the first space as one
            // argument, so "click Canvas/A B" gives the command click with the path "Canvas/A B".
            string[] words = command.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "click":
                    Button button = Find<Button>(argument);
                    if (button == null) return;
                    if (button.interactable) button.onClick.Invoke();
                    else Console.WriteLine("not interactable : " + argument);
                    break;
                case "slide":
                    // The value follows the last space, so the path itself may hold spaces: "slide
                    // Canvas/X/Slider 0.5" gives the path "Canvas/X/Slider" and the value 0.5.
                    // With no space at all, nothing happens and nothing is printed.
                    int space = argument.LastIndexOf(' ');
                    Slider slider = space < 0 ? null : Find<Slider>(argument.Substring(0, space));
                    if (slider != null) slider.value = float.Parse(argument.Substring(space + 1), CultureInfo.InvariantCulture);
                    break;
                case "wait":
                    float seconds = float.Parse(argument, CultureInfo.InvariantCulture);
                    // Counting starts at one frame's time, so "wait 1" runs about 60 frames (float
                    // sums may drop the last one) and "wait 0" runs none; a quit request ends it
                    // early.
                    for (float time = FrameTime; time <= seconds && !Application.quitRequested; time += FrameTime) Frame();
                    break;
                case "show":
                    StringBuilder screen = new StringBuilder("scene : " + SceneManager.GetActiveScene().name + "\n");
                    foreach (Transform root in Roots()) Show(root, root.name, screen);
                    Console.Write(screen);
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command : " + command + " (click PATH, slide PATH VALUE, wait SECONDS, show)");
                    break;
            }
        }

        /// <summary>The component at the path, when the object is shown and has one.</summary>
        private T Find<T>(string path) where T : Component
        {
            GameObject obj = GameObject.Find(path);
            T component = null;
            // GameObject.Find already skips inactive objects, but an object under a disabled
            // Canvas is still found, so IsShown is checked as well. Each failure prints its reason
            // and returns null.
            if (obj == null || !IsShown(obj.transform)) Console.WriteLine("not shown : " + path);
            else if (!obj.TryGetComponent(out component)) Console.WriteLine("no " + typeof(T).Name + " : " + path);
            return component;
        }

        /// <summary>Hidden is inactive, or under a disabled Canvas.</summary>
        public static bool IsShown(Transform transform)
        {
            for (; transform != null; transform = transform.parent)
            {
                Canvas canvas;
                if (!transform.gameObject.activeSelf) return false;
                if (transform.TryGetComponent(out canvas) && !canvas.enabled) return false;
            }
            return true;
        }

        private static Transform[] Roots()
        {
            return Array.ConvertAll(SceneManager.GetActiveScene().GetRootGameObjects(), root => root.transform);
        }

        private static void Show(Transform transform, string path, StringBuilder screen)
        {
            // A hidden object is skipped together with its whole subtree, because IsShown fails
            // for every descendant too.
            if (!IsShown(transform)) return;
            screen.Append(path);
            Text text;
            // A '\0' draws nothing, as in Unity (the history pane blanks its slots with it).
            if (transform.TryGetComponent(out text) && text.text.Trim('\0') != "") screen.Append(" \"" + text.text.Replace("\0", "").Replace("\n", "\\n") + "\"");
            Image image;
            if (transform.TryGetComponent(out image) && image.enabled && image.sprite != null) screen.Append(" sprite=" + image.sprite.name);
            Button button;
            if (transform.TryGetComponent(out button) && button.interactable) screen.Append(" [button]");
            Slider slider;
            if (transform.TryGetComponent(out slider)) screen.Append(" slider=" + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            screen.Append('\n');
            // Children extend the path with '/', giving the same paths that click and slide
            // accept.
            foreach (Transform child in transform) Show(child, path + "/" + child.name, screen);
        }
    }
}
