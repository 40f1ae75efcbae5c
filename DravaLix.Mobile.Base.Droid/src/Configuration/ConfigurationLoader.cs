/*
 * Copies the bundled appsettings.json asset into the app's persistent settings store. ReadAsString
 * opens the asset through the application context and reads all of it. LoadInitial parses the text
 * as a flat JSON object of string values and writes each entry under its own key, replacing any
 * value already stored there.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using DravaLix.Practices.Common.Standard;
using DravaLix.Practices.Common.Standard.Utility;
using Newtonsoft.Json.Linq;
using System.IO;
using Plugin.Settings;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DravaLix.Mobile.Base.Droid.Configuration
{
    public static class ConfigurationLoader
    {

        public static void LoadInitial()
        {
            Dictionary<string, string> response = JsonConvert.DeserializeObject<Dictionary<string, string>>(ReadAsString("appsettings.json"));

            foreach (KeyValuePair<string, string> configKeyValuePair in response)
            {
                // Each value is saved in its JSON-serialized form, so the text abc is stored with
                // its quotes as "abc", and whoever reads it back must deserialize it.
                var configValue = JsonConvert.SerializeObject(configKeyValuePair.Value);
                CrossSettings.Current.AddOrUpdateValue(configKeyValuePair.Key, configValue);
            }
        }

        private static string ReadAsString(string filename)
        {
            using (Stream stream = global::Android.App.Application.Context.Assets.Open(filename))
            using (var reader = new StreamReader(stream))
            {
                // Waiting on Result blocks the calling thread until the whole asset has been read.
                return reader.ReadToEndAsync().Result;
            }           
        }
    }
}
