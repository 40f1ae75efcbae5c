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

        private static string PathOf(string fileName) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                (fileName ?? "Settings") + ".json");

        private Dictionary<string, string> Load(string fileName)
        {
            var path = PathOf(fileName);
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null)
        {
            lock (gate)
                return Load(fileName).TryGetValue(key, out var value) ? value : defaultValue;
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
                var values = Load(fileName);
                values[key] = value;
                File.WriteAllText(PathOf(fileName), JsonConvert.SerializeObject(values, Formatting.Indented));
            }
            return true;
        }

        public bool AddOrUpdateValue(string key, int value, string fileName = null) =>
            AddOrUpdateValue(key, value.ToString(CultureInfo.InvariantCulture), fileName);
    }
}
