/*
 * Builds each scene's object tree by hand when the engine loads a scene by name. Load creates a
 * root object carrying the scene's behaviour class, then adds the path lists that scene needs,
 * combining the shared lists Game, Dict, Picture and Note with scene-specific paths. A segment
 * such as "0..23" expands into numbered children. Objects that already exist are reused, so
 * overlapping lists create no duplicates. Afterwards, game scenes get their background clip on
 * GameController, and some panes start inactive.
 */
using System.Collections.Generic;
using Idiom.Scene;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The scenes' objects, named as the scripts look them up. Unity would read them from the
    /// scene files; here the stand-in's scene loader builds them.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Paths shared by ImgGame, NoteGame and ChainGame; each of these scenes adds its own panes
        /// in the same Add call.
        /// </summary>
        private static readonly string[] Game =
        {
            "GameController", "Canvas/ControlPane/NextButton", "Canvas/ControlPane/ReturnButton",
            "Canvas/LevelLabel", "Canvas/AchievementLabel", "Canvas/PassAllPane/Button",
            "Canvas/AchievemanetChangePane/Button", "Canvas/AchievemanetChangePane/Text",
            "Canvas/InputPane/Chars/0..23/Text", "Canvas/AnswerPane/Chars/0..3/Text", "Canvas/AvatarPane/Button",
        };
        private static readonly string[] Dict =
        {
            "GameController", "Canvas/ControlPane/NextButton", "Canvas/ControlPane/PrevButton",
            "Canvas/ControlPane/ReturnButton", "Canvas/LevelLabel", "Canvas/AnswerPane/Chars/0..3/Text",
        };
        /// <summary>
        /// Picture goes with ImgGame and ImgDict, Note with NoteGame and NoteDict; each follows
        /// Game or Dict.
        /// </summary>
        private static readonly string[] Picture = { "Canvas/QuestionPane/Image", "Canvas/QuestionPane/Loading", "Canvas/ExplainPane/Text" };
        private static readonly string[] Note = { "Canvas/QuestionPane/Text", "Canvas/DetailPane/CenterPane/Text" };
        private static readonly string[] Menu =
        {
            "Canvas/Title", "Canvas/Version", "Canvas/ButtonPane/ImgGameButton", "Canvas/ButtonPane/NoteGameButton",
            "Canvas/ButtonPane/ChainGameButton", "Canvas/ButtonPane/ExitButton", "Canvas/ButtonPane/SettingButton",
            "Canvas/SettingPane/CenterPane/CloseButton", "Canvas/SettingPane/CenterPane/VLayout/SoundControl/Slider",
            "Canvas/SettingPane/CenterPane/VLayout/OtherControl/CleanCache",
            "Canvas/SettingPane/CenterPane/VLayout/OtherControl/Privacy",
            "Canvas/SettingPane/CenterPane/VLayout/OtherControl/UserService",
            "Canvas/PrivacyPane/CenterPane/AgreeButton", "Canvas/PrivacyPane/CenterPane/RejectButton",
            "Canvas/PrivacyPane/CenterPane/PrivacyButton", "Canvas/PrivacyPane/CenterPane/UserServiceButton",
            "Canvas/PrivacyDetails/CenterPane/CloseButton", "Canvas/UserServiceDetails/CenterPane/CloseButton",
        };

        /// <summary>Builds the named scene: its root object with the scene's class, then its objects.</summary>
        public static void Load(string scene)
        {
            GameObject root = new GameObject(scene);
            switch (scene)
            {
                case "Splash":
                    root.AddComponent<SplashScene>();
                    break;
                case "IntroMenu":
                    root.AddComponent<IntroMenuScene>();
                    Add(Menu);
                    // These panes exist for their close buttons but start inactive, so they are
                    // neither found nor shown until something activates them.
                    Hide("Canvas/PrivacyDetails", "Canvas/UserServiceDetails");
                    break;
                case "ImgGame":
                    root.AddComponent<ImgGameScene>();
                    Add(Game, Picture, new[] { "Canvas/ControlPane/DictButton" });
                    break;
                case "NoteGame":
                    root.AddComponent<NoteGameScene>();
                    Add(Game, Note, new[] { "Canvas/ControlPane/DictButton" });
                    break;
                case "ChainGame":
                    root.AddComponent<ChainGameScene>();
                    // Three history rows of four slots each: the ranges 0..2 and 0..3 give 12 Text
                    // objects and 12 AnchorFlag objects.
                    Add(Game, new[] { "Canvas/HistoryPane/0..2/Chars/0..3/Text", "Canvas/HistoryPane/0..2/Chars/0..3/AnchorFlag",
                        "Canvas/AnswerPane/Chars/0..3/AnchorFlag", "Canvas/DetailPane/CenterPane/Text" });
                    break;
                case "ImgDict":
                    root.AddComponent<ImgDictScene>();
                    Add(Dict, Picture);
                    break;
                case "NoteDict":
                    root.AddComponent<NoteDictScene>();
                    Add(Dict, Note);
                    break;
            }
            // The game scenes' background clip, which Unity's scene would give GameController's AudioSource.
            if (scene.EndsWith("Game")) GameObject.Find("GameController").GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/bg");
            // Closed only by its own button, so it starts closed.
            Hide("Canvas/AchievemanetChangePane");
        }

        private static void Add(params string[][] pathLists)
        {
            foreach (string[] paths in pathLists)
            {
                foreach (string path in paths) Add(null, path.Split('/'), 0);
            }
        }

        /// <summary>Makes each missing object along the path; "0..23" stands for the children 0 to 23.</summary>
        private static void Add(Transform parent, string[] names, int index)
        {
            if (index == names.Length) return;
            List<string> expanded = new List<string>();
            // A segment containing ".." is an inclusive range: "0..3" expands to 0, 1, 2 and 3,
            // and each of them continues with the rest of the path.
            string[] range = names[index].Split("..");
            if (range.Length == 1) expanded.Add(names[index]);
            else for (int i = int.Parse(range[0]); i <= int.Parse(range[1]); i++) expanded.Add(i.ToString());
            foreach (string name in expanded)
            {
                // A top-level name is looked up among the scene roots through the leading '/', and
                // a deeper name among the parent's children. An existing object is reused, so
                // paths that start with the same names share those objects.
                Transform child = parent != null ? parent.Find(name) : GameObject.Find("/" + name)?.transform;
                if (child == null)
                {
                    child = new GameObject(name).transform;
                    // A new object starts as a scene root; setting its parent moves it under that
                    // parent.
                    if (parent != null) child.parent = parent;
                }
                Add(child, names, index + 1);
            }
        }

        private static void Hide(params string[] paths)
        {
            foreach (string path in paths)
            {
                GameObject obj = GameObject.Find(path);
                // Missing paths are ignored; because Find sees only active objects, hiding an
                // object that is already inactive also does nothing.
                if (obj != null) obj.SetActive(false);
            }
        }
    }
}
