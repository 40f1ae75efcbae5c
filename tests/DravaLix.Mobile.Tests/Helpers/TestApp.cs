using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DravaLix.Mobile.Framework.IoC;
using DravaLix.StandIn.Server;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Plugin.Settings;

namespace DravaLix.Mobile.Tests.Helpers
{
    /// <summary>Gives the test run its own app data folder, the stand-in server, and a head's settings pointed at it.</summary>
    public static class TestApp
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));

        [ModuleInitializer]
        internal static void UseOwnDataFolder() =>
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("dravalix-tests-").FullName);

        /// <summary>
        /// Starts the next app as a new process would: a new data folder, no open database
        /// connection and no cached push token (both are static in the app).
        /// </summary>
        public static void UseNewDataFolder()
        {
            UseOwnDataFolder();
            const System.Reflection.BindingFlags statics = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
            typeof(Mobile.Database.Implementations.LocalDatabaseFactory).GetField("database", statics).SetValue(null, null);
            typeof(Mobile.ServiceLibrary.Services.Implementations.PushTokenService).GetField("currentToken", statics).SetValue(null, null);
        }

        public static async Task<WebApplication> StartServerAsync(params string[] args)
        {
            var port = TestHttpServer.FreePort();
            var server = StandInServer.Build([.. args, "--Port", port.ToString()]);
            await server.StartAsync();
            return server;
        }

        /// <summary>Loads a head's Assets/appsettings.json as the app does at start, with the servers at the given address.</summary>
        public static void LoadSettings(string head, string serverUrl, params (string Key, string Value)[] overrides)
        {
            var text = File.ReadAllText(Path.Combine(Root, head, "Assets", "appsettings.json")).Replace("http://127.0.0.1:5080", serverUrl.TrimEnd('/'));
            var settings = JsonConvert.DeserializeObject<Dictionary<string, string>>(text);
            foreach (var (key, value) in overrides)
                settings[key] = value;
            foreach (var setting in settings)
                CrossSettings.Current.AddOrUpdateValue(setting.Key, JsonConvert.SerializeObject(setting.Value));
        }

        /// <summary>The modules the shared start registers below the screens, then the test's own.</summary>
        public static void RegisterServices() =>
            ServiceLocator.Register(new Serialization.Standard.IoC.IoCModule(), new Rest.Standard.IoC.IoCModule(),
                new Mobile.Framework.IoC.IoCModule(), new Mobile.DataAccess.IoC.IoCModule(), new Mobile.ServiceLibrary.IoC.IoCModule(), new TestModule());
    }
}
