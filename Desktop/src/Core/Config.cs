/*
 * Keeps the server host as JSON in Remotely/Config.json under the application data folder, and
 * Load gives a new Config with no host when that file is absent.
 */
using System;
using System.IO;
using System.Text.Json;

namespace Remotely.Desktop.Core
{
    /// <summary>
    /// The saved server URL, in a JSON file under the user's config folder.
    /// </summary>
    public class Config
    {
        private static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Remotely", "Config.json");

        public string Host { get; set; }

        public static Config Load()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Config>(File.ReadAllText(FilePath)) : new Config();
        }

        public void Save()
        {
            // Creates the folder first, because WriteAllText throws when its directory is missing.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(this));
        }
    }
}
