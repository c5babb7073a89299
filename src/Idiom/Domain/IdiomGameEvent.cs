/*
 * Names the string event keys that the managers broadcast and listen for through the game event
 * manager. These cover screen switches, level and input changes, and answer results.
 */
using UnityEngine;

namespace Idiom.Domain
{
    public class IdiomGameEvent
    {
        public IdiomGameEvent()
        {
        }

        public static readonly string SHOW_LEVEL_SELECT = "show_level_select";
        public static readonly string SHOW_INTRO_MENU = "show_intro_menu";
        public static readonly string SHOW_SETTING = "show_setting";
        public static readonly string SHOW_PRIVACY = "show_privacy";
        public static readonly string SHOW_PRIVACY_DETAILS = "show_privacy_details";
        public static readonly string SHOW_USER_SERVICE_DETAILS = "show_user_service_details";
        /// <summary>
        /// LevelManager broadcasts this after selecting a level, and InputManager listens for it to
        /// rebuild its slots.
        /// </summary>
        public static readonly string LEVEL_CHANGE = "level_change";
        public static readonly string INPUT_CHANGE = "input_change";
        public static readonly string ANSWER_RIGHT = "answer_right";
        public static readonly string ANSWER_WRONG = "answer_wrong";
        public static readonly string ACHIEVEMENT_CHANGE = "achievement_change";
    }
}
