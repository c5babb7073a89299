namespace Game.Domain {
    public class GameEvent {

        /// <summary>
        /// TICK and FIXED_TICK carry the frame's delta time as a float.
        /// </summary>
        public static readonly string TICK = "tick";
        public static readonly string FIXED_TICK = "fixed_tick";
        public static readonly string SCENE_LOAD = "scene_load";
        public static readonly string SCENE_DESTROY = "scene_destroy";
        /// <summary>
        /// Carries the new GameStatus.
        /// </summary>
        public static readonly string GAME_STATUS_CHANGE = "game_status_change";
        public static readonly string GAME_PAUSE = "game_pause";
        public static readonly string GAME_RESUME = "game_resume";

        public string Type { get; private set; }
        public object Data { get; private set; }

        public GameEvent(string type, object data) {
            Type = type;
            Data = data;
        }
    }

}
