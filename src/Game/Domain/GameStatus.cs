/*
 * Lists the game states: RUNNING and WIN.
 */
namespace Game.Domain {
    public enum GameStatus {
        RUNNING,
        WIN
    }

}
