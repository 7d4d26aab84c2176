/*
 * Keeps one shared console logger factory that drops messages below Information, and creates
 * loggers from it that are named after the given type.
 */
using System;
using Microsoft.Extensions.Logging;

namespace PELDEBEX.Utils.Common
{
    /// <summary>
    /// The client's loggers, writing to the console.
    /// </summary>
    public static class AppLogger
    {
        private static readonly ILoggerFactory s_factory =
            LoggerFactory.Create(builder => builder.AddConsole().SetMinimumLevel(LogLevel.Information));

        public static ILogger CreateLogger(Type type)
        {
            return s_factory.CreateLogger(type);
        }
    }
}
