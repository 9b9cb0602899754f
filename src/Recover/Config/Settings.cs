using Recover.Config.Models;

namespace Recover.Config
{
    /// <summary>
    /// Every load returns a new GameConfig and saving does nothing, so the config file name is
    /// never read.
    /// </summary>
    public class Settings
    {
        private static string DEFAULT_CONFIG_FILE = "config.json";

        public static GameConfig LoadDefaultConfigOrNew()
        {
            return new GameConfig();
        }

        public static GameConfig LoadDefaultConfig()
        {
            return new GameConfig();
        }

        public static void SaveDefaultConfig(GameConfig config)
        {
        }
    }
}
