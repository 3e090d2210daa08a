// Stand-in for MVVM Light (GalaSoft.MvvmLight) and CommonServiceLocator 1.3 (Microsoft.Practices.ServiceLocation),
// which no registry here serves: only the members FenroTia calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;

namespace GalaSoft.MvvmLight
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace GalaSoft.MvvmLight.Command
{
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        /// <summary>
        /// No null check on execute, where MVVM Light throws ArgumentNullException.
        /// </summary>
        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Handlers are discarded, so CanExecuteChanged never fires, unlike MVVM Light's
        /// RelayCommand, which raises it through RaiseCanExecuteChanged.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                _execute();
            }
        }
    }
}

namespace GalaSoft.MvvmLight.Ioc
{
    /// <summary>
    /// Registers classes and creates each one once, on its first request.
    /// </summary>
    public class SimpleIoc : IServiceLocator
    {
        private readonly HashSet<Type> _registered = new HashSet<Type>();
        private readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public static SimpleIoc Default { get; } = new SimpleIoc();

        public void Register<TClass>() where TClass : class
        {
            lock (_registered)
            {
                _registered.Add(typeof(TClass));
            }
        }

        public TService GetInstance<TService>()
        {
            lock (_registered)
            {
                object instance;
                if (!_instances.TryGetValue(typeof(TService), out instance))
                {
                    if (!_registered.Contains(typeof(TService)))
                    {
                        throw new InvalidOperationException("Type not registered: " + typeof(TService).FullName);
                    }
                    // Needs a public parameterless constructor; MVVM Light's SimpleIoc also fills
                    // constructor parameters from its registrations.
                    instance = Activator.CreateInstance(typeof(TService));
                    _instances[typeof(TService)] = instance;
                }
                return (TService)instance;
            }
        }
    }
}

namespace Microsoft.Practices.ServiceLocation
{
    public interface IServiceLocator
    {
        TService GetInstance<TService>();
    }

    public delegate IServiceLocator ServiceLocatorProvider();

    public static class ServiceLocator
    {
        private static ServiceLocatorProvider _provider;

        public static IServiceLocator Current => _provider();

        public static void SetLocatorProvider(ServiceLocatorProvider newProvider)
        {
            _provider = newProvider;
        }
    }
}
