/*
 * Reads and writes one GameConfig through a single relative file path, so the file lands wherever
 * the process's current directory points. Loading can either tolerate a missing file or require
 * it.
 */
using System.IO;

using Newtonsoft.Json;

using Recover.Config.Models;

namespace Recover.Config
{
    /// <summary>
    /// Keeps the GameConfig as JSON in the config file, in the working directory.
    /// </summary>
    public class Settings
    {
        private static string DEFAULT_CONFIG_FILE = "config.json";

        public static GameConfig LoadDefaultConfigOrNew()
        {
            // A missing file yields a fresh GameConfig with CurrentLevel 0 instead of an
            // exception.
            return File.Exists(DEFAULT_CONFIG_FILE) ? LoadDefaultConfig() : new GameConfig();
        }

        public static GameConfig LoadDefaultConfig()
        {
            // File.ReadAllText throws if the file is absent, so callers without their own check
            // should use LoadDefaultConfigOrNew.
            return JsonConvert.DeserializeObject<GameConfig>(File.ReadAllText(DEFAULT_CONFIG_FILE));
        }

        public static void SaveDefaultConfig(GameConfig config)
        {
            // Overwrites any existing file with the whole serialized config.
            File.WriteAllText(DEFAULT_CONFIG_FILE, JsonConvert.SerializeObject(config));
        }
    }
}
