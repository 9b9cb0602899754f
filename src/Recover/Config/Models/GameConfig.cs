/*
 * Holds the saved game state that Settings writes to and reads from JSON.
 */
namespace Recover.Config.Models
{
    public class GameConfig
    {
        public int CurrentLevel { get; set; }
    }
}
