using System;
using System.Linq;
using log4net;
using log4net.Core;
using log4net.Repository;
using FenroTia.Model;


namespace FenroTia.Infrastructure.Loggers
{


    /// <summary>
	/// This is the Standardlogger used in the application.
	/// The logger gets encapsulated in the infrastructure class
	/// to prevent the application model to use any hard wired log
	/// technology .
	/// </summary>

	public class StandardLogger : FenroTia.Model.ILogger
    {
        private const string _LogInfo = "LogInfo_";
        private const string _LogError = "LogError_";
        private const string _LogWarning = "LogWarning_";
        public Level level = Level.All;
        public ILog log;
        private string _logName;
        private ILoggerRepository loggerRepository  ;


        /// <summary>
        /// logName names the log4net repository and is the suffix of the LogName property.
        /// </summary>
        public StandardLogger(string logName )
        {
            _logName = logName;
            // Does the repository exist ?
            ILoggerRepository[] repositories = LogManager.GetAllRepositories();
            // Repository names are unique in log4net, so an existing one is reused, because
            // creating a second under the same name fails.
            if (repositories.Any(x => x.Name == _logName))
            {
                loggerRepository = LogManager.GetAllRepositories().Single(x => x.Name == _logName);
            }
            else
            {
                // Create a repository (placeholder) for the log
                loggerRepository = LogManager.CreateRepository(_logName);
            }

            // Dynamically contruct the Logname for this format for Log4NEt
            log4net.ThreadContext.Properties["LogName"] = _LogInfo + _logName;

            // Add filename extension to logname to have different logfiles for different comports
            log4net.Config.XmlConfigurator.Configure(loggerRepository);
            // Grab the log object
            log = LogManager.GetLogger(_logName, typeof(StandardLogger).Name);
            log.Logger.Repository.Shutdown();

        }


        public string GetLogName()
        {
            return _logName;
        }


		public void shutdown()
        {
            log.Logger.Repository.Shutdown();
            

        }
        public ILog GetLog()
        {
            return log;
        }

        public void LogInfo(string message, Exception ex = null)
        {
            // Only Level.Off suppresses output here; any other level lets every message through.
            if (level != Level.Off)
            {
                // The property is set before Configure so this configuration sees the "LogInfo_"
                // prefix; ThreadContext values apply only to the calling thread.
                log4net.ThreadContext.Properties["LogName"] = _LogInfo + _logName;
                log4net.Config.XmlConfigurator.Configure(loggerRepository);
                log.Info(message, ex);
            }
        }

        public void LogError(string message, Exception ex = null)
        {
            if (level != Level.Off)
            {
                // Same order as in LogInfo, with the "LogError_" prefix.
                log4net.ThreadContext.Properties["LogName"] = _LogError + _logName;
                log4net.Config.XmlConfigurator.Configure(loggerRepository);
                log.Error(message, ex);
            }

        }

        public void LogWarning(string message, Exception ex = null)
        {
            if (level != Level.Off)
            {
                // Same order as in LogInfo, with the "LogWarning_" prefix.
                log4net.ThreadContext.Properties["LogName"] = _LogWarning + _logName;
                log4net.Config.XmlConfigurator.Configure(loggerRepository);
                log.Warn(message, ex);

            }


        }


	}


}
