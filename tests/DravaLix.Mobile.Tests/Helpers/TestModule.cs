/*
 * Supplies test doubles for the device logger and for messaging, both registered as singletons.
 * Both record into static lists under a lock, so entries pile up across every container and test
 * in the run; tests find their own entries with Contains. Subscriptions are ignored, so nothing
 * subscribed through this messaging is ever called back.
 */
using System;
using System.Collections.Generic;
using DravaLix.DependencyInjection.Abstractions.Standard;
using DravaLix.Mobile.Framework.Events;
using DravaLix.Mobile.Framework.Logging;

namespace DravaLix.Mobile.Tests.Helpers
{
    /// <summary>Registers what the device head and the screens would: a logger that records, and messaging that records what is sent.</summary>
    public class TestModule : IModule
    {
        public void Register(IServiceCollection services)
        {
            // The lines are kept in a static list, so the singleton lifetime does not change what
            // is recorded.
            services.AddSingleton<IDeviceLogger, RecordingDeviceLogger>();
            services.AddSingleton<IMessaging, RecordingMessaging>();
        }

        public class RecordingMessaging : IMessaging
        {
            /// <summary>
            /// Holds message names only; senders and arguments are dropped. Add locks on this list,
            /// so a reader taking the same lock sees a consistent list.
            /// </summary>
            public static readonly List<string> Sent = new List<string>();
            private static void Add(string message) { lock (Sent) Sent.Add(message); }
            public void Send<TSender>(TSender sender, string message) where TSender : class => Add(message);
            public void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class => Add(message);
            /// <summary>
            /// Subscribe and Unsubscribe do nothing, so sends are recorded but never delivered.
            /// </summary>
            public void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class { }
            public void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class { }
            public void Unsubscribe<TSender>(object subscriber, string message) where TSender : class { }
            public void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class { }
        }

        public class RecordingDeviceLogger : IDeviceLogger
        {
            /// <summary>
            /// Each entry is the level, a colon and a space, then the text; for example,
            /// LogWarn("x") records "Warn: x".
            /// </summary>
            public static readonly List<string> Lines = new List<string>();
            private static void Add(string level, string text) { lock (Lines) Lines.Add(level + ": " + text); }
            public void LogDebug(string message) => Add("Debug", message);
            public void LogDebug(Exception exception) => Add("Debug", exception.Message);
            /// <summary>
            /// Overloads taking both an exception and a message keep only the message; those taking
            /// only an exception keep its Message.
            /// </summary>
            public void LogDebug(Exception exception, string message) => Add("Debug", message);
            public void LogInfo(string message) => Add("Info", message);
            public void LogInfo(Exception exception) => Add("Info", exception.Message);
            public void LogInfo(Exception exception, string message) => Add("Info", message);
            public void LogWarn(string message) => Add("Warn", message);
            public void LogWarn(Exception exception) => Add("Warn", exception.Message);
            public void LogWarn(Exception exception, string message) => Add("Warn", message);
            public void LogError(string message) => Add("Error", message);
            public void LogError(Exception exception) => Add("Error", exception.Message);
            public void LogError(Exception exception, string message) => Add("Error", message);
            public void LogFatal(string message) => Add("Fatal", message);
            public void LogFatal(Exception exception) => Add("Fatal", exception.Message);
            public void LogFatal(Exception exception, string message) => Add("Fatal", message);
        }
    }
}
