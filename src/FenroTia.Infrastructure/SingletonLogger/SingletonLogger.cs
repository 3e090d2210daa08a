/*
 * Gives the process one shared StandardLogger named "SystemLog", created on first access to
 * Instance through Lazy<T>, whose default mode makes that creation thread-safe. The public setter
 * lets callers replace the logger.
 */
using FenroTia.Infrastructure.Loggers;
using System;

namespace FenroTia.Infrastructure.SingletonLogger
{
    public class SingletonLogger
    {
        private const string SystemLog = "SystemLog";

        // Make the class thread safe
        private static readonly Lazy<SingletonLogger> _instance =
            new Lazy<SingletonLogger>(() => new SingletonLogger());

        public StandardLogger StandardLogger { get; set; }

        // Default constructor, need by System.Lazy<>

        private SingletonLogger()
        {
            StandardLogger = new StandardLogger(SystemLog);
 
        }

        public static SingletonLogger Instance
        {
            get { return _instance.Value; }
        }
    }
}
