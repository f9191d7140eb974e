/*
 * Keeps one AppConfig in memory, backed by config.json in a FenneTia folder under the user's
 * roaming application data. GetConfig loads the file on its first call or when reload is true.
 * SaveConfiguration writes the file and then caches the object it was given, so later non-reload
 * calls return that same object without reading the disk.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Sentry;

namespace FenneTia.Agent.Config
{
    /// <summary>
    /// Хранит настройки агента в папке данных пользователя, чтобы они пережили перезапуск и обновление.
    /// </summary>
    public class ConfigManager
    {
        private static readonly string ConfigPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FenneTia", "config.json");

        private AppConfig _config;

        public AppConfig GetConfig(bool reload)
        {
            if (_config == null || reload)
            {
                // A missing file, or a file whose JSON is null, gives a new default AppConfig,
                // while malformed JSON makes the deserializer throw.
                _config = File.Exists(ConfigPath)
                    ? JsonConvert.DeserializeObject<AppConfig>(File.ReadAllText(ConfigPath)) ?? new AppConfig()
                    : new AppConfig();
            }

            return _config;
        }

        public void SaveConfiguration(AppConfig config)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            File.WriteAllText(ConfigPath, JsonConvert.SerializeObject(config, Formatting.Indented));
            _config = config;
            SentrySdk.AddBreadcrumb("Configuration saved", "Config");
        }
    }
}
