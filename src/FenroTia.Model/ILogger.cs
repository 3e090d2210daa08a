/*
 * Declares logging at info, error and warning level, each with an optional exception, plus
 * shutdown.
 */
using System;

namespace FenroTia.Model
{
    public interface ILogger
    {
        void LogInfo(string message, Exception ex = null);
        void LogError(string message, Exception ex = null);
        void LogWarning(string message, Exception ex = null);
        void shutdown();
    }
}
