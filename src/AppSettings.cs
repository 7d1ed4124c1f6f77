using System;
using System.IO;
using System.Text.Json;

namespace SimConnect3
{
    /// <summary>
    /// User settings kept as settings.json in the per-user panelAIR1000 folder. A missing or
    /// unreadable file gives the defaults.
    /// </summary>
    public class AppSettings
    {
        private static readonly string FilePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "panelAIR1000", "settings.json");

        public static AppSettings Instance { get; } = Load();

        public bool FirstConfigShown { get; set; }
        public bool SfsMonitorAutoLaunch { get; set; }
        public string SfsMonitorPath { get; set; } = "";

        private static AppSettings Load()
        {
            try
            {
                if (File.Exists(FilePath))
                    return JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(FilePath)) ?? new AppSettings();
            }
            catch { }
            return new AppSettings();
        }

        // Failures are swallowed; the settings then stay in memory for this run only.
        public void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath,
                    JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true }));
            }
            catch { }
        }
    }
}
