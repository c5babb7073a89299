/*
 * Switches Unity scenes by name and remembers the scene left behind so Back can return to it.
 * lastScene is static, so every instance shares it.
 */
using UnityEngine;

namespace Idiom.Logic
{
    public class SceneManager
    {
		private static string lastScene;

        public bool IsGameScene()
        {
            string sceneName = GetSceneName();
            return sceneName.EndsWith("Game") || sceneName.EndsWith("Level");
        }

        public void IntroMenu()
        {
            LoadScene("IntroMenu");
        }

        public void ImgGame()
        {
            LoadScene("ImgGame");
        }

        public void NoteGame()
        {
            LoadScene("NoteGame");
        }

        public void ChainGame()
        {
            LoadScene("ChainGame");
        }

        public void Dict()
        {
            string sceneName = GetSceneName();
            // Replaces the "Game" suffix with "Dict", so ImgGame becomes ImgDict. The active scene
            // name must contain "Game".
            int index = sceneName.IndexOf("Game");
            LoadScene(sceneName.Substring(0, index) + "Dict");
        }

        public void Back()
        {
			if (lastScene != null) LoadScene(lastScene, true);
        }

        public string GetSceneName()
        {
            return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        }

        private void LoadScene(string name, bool back = false)
        {
            // A back move does not overwrite lastScene, so the remembered scene stays as it was.
            if (!back) lastScene = GetSceneName();
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name);
        }
    }
}
