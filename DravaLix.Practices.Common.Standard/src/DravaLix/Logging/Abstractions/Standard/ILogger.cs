/*
 * Logging contract with four levels; an error can be logged as text, as an exception, or as both.
 */
using System;

namespace DravaLix.Logging.Abstractions.Standard
{
    public interface ILogger
    {
        void LogDebug(string message);

        void LogInfo(string message);

        void LogWarning(string message);

        void LogError(string message);

        void LogError(Exception exception);

        void LogError(Exception exception, string message);
    }
}
