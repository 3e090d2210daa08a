/*
 * Holds the command reply text that a view binds to. Response appends every reply line of a
 * SolarCommand to CommandResponse, each followed by a newline, and ClearCommands empties it again.
 * The property setters raise PropertyChanged with the property name, so bindings refresh.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using FenroTia.Model;

namespace FenroTia.WPF.ViewModel
{
    public class CommandsViewModel : ViewModelBase
    {
        private string _commandsVisible;
        private string _commandResponse;

        public CommandsViewModel()
        {
            // ClearCommands can always execute, because its check returns true.
            ClearCommands = new RelayCommand(ClearCommandsExecute, () => true);
            CommandResponse = "";
        }

        public string CommandsVisible
        {
            get { return _commandsVisible; }
            set
            {
                _commandsVisible = value;
                RaisePropertyChanged("CommandsVisible");
            }
        }

        public string CommandResponse
        {
            get { return _commandResponse; }
            set
            {
                _commandResponse = value;
                RaisePropertyChanged("CommandResponse");
            }
        }

        /// <summary>
        /// Shows the reply lines gathered for a command below the earlier ones.
        /// </summary>
        public void Response(SolarCommand solarCommand)
        {
            foreach (var line in solarCommand.Response)
            {
                // Each += runs the setter, so a reply of lines a and b raises PropertyChanged
                // twice and adds "a\nb\n" after any earlier text.
                CommandResponse += line + "\n";
            }
        }

        public ICommand ClearCommands { get; set; }

        public void ClearCommandsExecute()
        {
            CommandResponse = "";
        }
    }
}
