/*
 * Exposes the log path and the logging switch to the view. Both are read from SettingsFactory at
 * construction, and each set writes the value back through it before raising PropertyChanged.
 */
using GalaSoft.MvvmLight;
using Microsoft.Practices.ServiceLocation;
using FenroTia.Infrastructure.Factory;

namespace FenroTia.WPF.ViewModel
{
    public class ConfigurationViewModel : ViewModelBase
    {
        private string _logPath;
        private bool _logging;

        public ConfigurationViewModel()
        {
            _logPath = SettingsFactory.GetLogPath();
            _logging = SettingsFactory.GetLogging();
        }

        public string LogPath
        {
            get { return _logPath; }
            set
            {
                _logPath = value;
                SettingsFactory.SetLogPath(value);
                RaisePropertyChanged("LogPath");
            }
        }

        public bool Logging
        {
            get { return _logging; }
            set
            {
                _logging = value;
                SettingsFactory.SetLogging(value);
                // Passes the new switch and the MainViewModel's solar systems, fetched from the
                // service locator, to SetLog4NetLogger, so that view model must be resolvable
                // whenever Logging is set.
                SettingsFactory.SetLog4NetLogger(ServiceLocator.Current.GetInstance<MainViewModel>().SolarController.SolarSystems, value);
                RaisePropertyChanged("Logging");
            }
        }
    }
}
