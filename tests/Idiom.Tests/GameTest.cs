using System;
using System.IO;
using Game.Logic;
using Idiom.Logic;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Idiom.Tests
{
    /// <summary>
    /// Starts the game in the Player at Splash, with PlayerPrefs of its own and the log captured.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private readonly TextWriter stdout = Console.Out;
        protected readonly StringWriter log = new StringWriter();
        protected Host host;

        protected GameTest()
        {
            PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "idiom-test-" + Guid.NewGuid() + ".txt");
            Console.SetOut(log);
            host = new Host();
        }

        public void Dispose()
        {
            Console.SetOut(stdout);
            File.Delete(PlayerPrefs.path);
        }

        /// <summary>Runs the commands, and a frame after them so that their events arrive.</summary>
        protected void Run(params string[] commands)
        {
            foreach (string command in commands) host.Run(command);
            host.Frame();
        }

        /// <summary>Starts the game again, as a user would after closing it.</summary>
        protected void Restart()
        {
            host = new Host();
        }

        protected void OpenMode(string button)
        {
            Run("wait 2.1", "click Canvas/ButtonPane/" + button);
        }

        protected string Scene()
        {
            return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        }

        protected bool Shown(string path)
        {
            GameObject obj = GameObject.Find(path);
            return obj != null && Host.IsShown(obj.transform);
        }

        protected string Text(string path)
        {
            return GameObject.Find(path).GetComponent<Text>().text;
        }

        protected LevelManager Levels()
        {
            return BeanFactory.GetBean<LevelManager>();
        }

        /// <summary>Clicks the board's tiles that spell the word, as they are shown.</summary>
        protected void Spell(string word)
        {
            foreach (char c in word)
            {
                int tile = 0;
                while (Text("Canvas/InputPane/Chars/" + tile + "/Text") != c.ToString()) tile++;
                Run("click Canvas/InputPane/Chars/" + tile);
            }
        }

        /// <summary>Solves the level with the hint and moves on.</summary>
        protected void PassLevels(int count)
        {
            for (int i = 0; i < count; i++) Run("click Canvas/AvatarPane/Button", "click Canvas/ControlPane/NextButton");
        }
    }
}
