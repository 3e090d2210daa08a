/*
 * Owns the SolarController and keeps its solar systems in step with the stored settings and the
 * UI. Construction starts each stored system, wires the add dialog's serial and TCP events to
 * build new systems, and selects the first system. Adding or removing a system saves the whole
 * list through SettingsFactory, raises PropertyChanged for SolarSystems and moves the selection. A
 * selected system is shown through a SerialViewModel, and a null selection clears
 * CurrentViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using FenroTia.Infrastructure.Factory;
using FenroTia.Model;
using FenroTia.WPF.Controllers;

namespace FenroTia.WPF.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        private ViewModelBase _currentViewModel;
        private ISolarSystem _selectedSolarSystem;

        public MainViewModel()
        {
            SolarController = new SolarController();
            SettingsFactory.GetLogPath();
            foreach (var solarSystem in SettingsFactory.LoadSolarSystems())
            {
                StartSolarSystem(solarSystem);
            }

            AddSolysDialogViewModel = new AddSolysDialogViewModel(this);
            AddSolysDialogViewModel.OnAddSerialPort += OnAddSerialPort;
            AddSolysDialogViewModel.OnAddTcpPort += OnAddTcpPort;
            RemoveSolys = new RelayCommand(RemoveSolysExecute, () => true);
            // FirstOrDefault gives null when no system was stored, which leaves CurrentViewModel
            // null.
            SelectedSolarSystem = SolarController.SolarSystems.FirstOrDefault();
        }

        public SolarController SolarController { get; set; }

        public AddSolysDialogViewModel AddSolysDialogViewModel { get; set; }

        public List<ISolarSystem> SolarSystems
        {
            // ToList returns a new copy on every get. Raising SolarSystems therefore makes
            // bindings read the current list, and changes made to a copy never reach the
            // controller.
            get { return SolarController.SolarSystems.ToList(); }
        }

        public ViewModelBase CurrentViewModel
        {
            get { return _currentViewModel; }
            set
            {
                _currentViewModel = value;
                RaisePropertyChanged("CurrentViewModel");
            }
        }

        public ISolarSystem SelectedSolarSystem
        {
            get { return _selectedSolarSystem; }
            set
            {
                _selectedSolarSystem = value;
                RaisePropertyChanged("SelectedSolarSystem");
                if (value == null)
                {
                    CurrentViewModel = null;
                }
                else
                {
                    // An existing SerialViewModel is reused and only its SolarSystem is swapped; a
                    // new one is made only at first or after a null selection.
                    if (!(CurrentViewModel is SerialViewModel))
                    {
                        CurrentViewModel = new SerialViewModel();
                    }
                    ((SerialViewModel) CurrentViewModel).SolarSystem = value;
                }
            }
        }

        /// <summary>
        /// Gives the solar system an Id of its own, adds it to the controller and starts it.
        /// </summary>
        private void StartSolarSystem(ISolarSystem solarSystem)
        {
            // The Id is worked out before the Add so the new system does not count itself: with
            // Ids 0 and 3 present it gets 4, and the first system gets 0. StartSolar is then given
            // that Id.
            solarSystem.Id = SolarController.SolarSystems.Any() ? SolarController.SolarSystems.Max(x => x.Id) + 1 : 0;
            SolarController.SolarSystems.Add(solarSystem);
            SolarController.StartSolar(solarSystem.Id);
        }

        private void AddSolarSystem(ISolarSystem solarSystem)
        {
            StartSolarSystem(solarSystem);
            SettingsFactory.SaveSolarSystems(SolarController.SolarSystems);
            RaisePropertyChanged("SolarSystems");
            SelectedSolarSystem = solarSystem;
        }

        private void OnAddSerialPort(object sender, EventArgs e)
        {
            // The sender must be the AddSolysDialogViewModel, whose fields feed the factory along
            // with the current logging setting.
            var dialog = (AddSolysDialogViewModel) sender;
            AddSolarSystem(ConnectionFactory.GetSolarSerialConnection(dialog.SerialPortSelected, dialog.Baudrate,
                dialog.ParitySelection, dialog.DataBits, dialog.StopBits, SettingsFactory.GetLogging()));
        }

        private void OnAddTcpPort(object sender, EventArgs e)
        {
            var dialog = (AddSolysDialogViewModel) sender;
            AddSolarSystem(ConnectionFactory.GetSolarTcpConnection(dialog.TcpServerName, dialog.TcpServerIpAddress,
                dialog.TcpPortNumber, SettingsFactory.GetLogging()));
        }

        public ICommand RemoveSolys { get; set; }

        public void RemoveSolysExecute()
        {
            var solarSystem = SelectedSolarSystem;
            if (solarSystem == null)
            {
                return;
            }
            // The system is stopped and its logger removed before it leaves the list. The saved
            // list then no longer holds it, and the selection moves to the first system left, or
            // to null.
            solarSystem.Stop();
            ConnectionFactory.RemoveLogger(solarSystem.Logger);
            SolarController.SolarSystems.Remove(solarSystem);
            SettingsFactory.SaveSolarSystems(SolarController.SolarSystems);
            RaisePropertyChanged("SolarSystems");
            SelectedSolarSystem = SolarController.SolarSystems.FirstOrDefault();
        }
    }
}
