// Stand-in for Plugin.Settings: the app's key/value settings, kept in a JSON file in the app's data
// folder (LocalApplicationData, which the Android host stand-in sets per app), so values survive a
// restart. Only the members the app calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);

        int GetValueOrDefault(string key, int defaultValue, string fileName = null);

        bool AddOrUpdateValue(string key, string value, string fileName = null);

        bool AddOrUpdateValue(string key, int value, string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    internal class FileSettings : ISettings
    {
        private readonly object gate = new object();

        /// <summary>Each settings file's values, read once; every write goes through to the file.</summary>
        private readonly Dictionary<string, Dictionary<string, string>> loaded = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Values go to a JSON file named after fileName (Settings.json when it is null) under
        /// LocalApplicationData, while Plugin.Settings on Android keeps them in shared preferences.
        /// </summary>
        private static string PathOf(string fileName) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                (fileName ?? "Settings") + ".json");

        private Dictionary<string, string> Load(string path)
        {
            if (!loaded.TryGetValue(path, out var values))
            {
                values = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                    : new Dictionary<string, string>();
                loaded[path] = values;
            }
            return values;
        }

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null)
        {
            lock (gate)
                return Load(PathOf(fileName)).TryGetValue(key, out var value) ? value : defaultValue;
        }

        public int GetValueOrDefault(string key, int defaultValue, string fileName = null)
        {
            var value = GetValueOrDefault(key, (string)null, fileName);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public bool AddOrUpdateValue(string key, string value, string fileName = null)
        {
            lock (gate)
            {
                var path = PathOf(fileName);
                var values = Load(path);
                values[key] = value;
                File.WriteAllText(path, JsonConvert.SerializeObject(values, Formatting.Indented));
            }
            return true;
        }

        public bool AddOrUpdateValue(string key, int value, string fileName = null) =>
            AddOrUpdateValue(key, value.ToString(CultureInfo.InvariantCulture), fileName);
    }
}
