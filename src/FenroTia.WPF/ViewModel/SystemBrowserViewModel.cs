/*
 * Supplies the address shown in a browser frame for the currently selected TCP solar system. When
 * the browser tab is selected, SelectUri resolves the MainViewModel through the service locator.
 * It then reads the server name and IP address from the current SerialViewModel's TCP connection
 * and sets BrowserFrameSource. One URI per server name is kept in UriList and reused on later
 * selections.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ServiceLocation;

namespace FenroTia.WPF.ViewModel
{
    public class SystemBrowserViewModel : ViewModelBase
    {
        public SystemBrowserViewModel()
        {
            BrowserTabItemSelected = new RelayCommand(BrowserTabItemExecuted, () => true);
            UriList = new List<SystemBrowser>();
            // With this value, ShowContent reads "Show the SOLYS in the default web browser".
            ShowContent = "the SOLYS";
        }

        private System.Uri _browserFrameSource;

        public ICommand BrowserTabItemSelected { get; set; }

        public void BrowserTabItemExecuted()
        {
            SelectUri();
        }

        public System.Uri BrowserFrameSource
        {
            get { return _browserFrameSource; }
            set
            {
                _browserFrameSource = value;
                RaisePropertyChanged("BrowserFrameSource");
            }
        }

        private string _showContent;

        public string ShowContent
        {
            get
            {
                // Wraps the stored text in a sentence; a null or empty value gives an empty
                // string.
                return (string.IsNullOrEmpty(_showContent))
                    ? ""
                    : string.Format("Show {0} in the default web browser", _showContent);
            }
            set
            {
                _showContent = value;
                RaisePropertyChanged("ShowContent");
            }
        }

        public class SystemBrowser
        {
            public System.Uri Uri { get; set; }
            public string SystemName { get; set; }
        }

        public List<SystemBrowser> UriList { get; set; }

        private string _BrowserVisibility;

        public string BrowserVisibility
        {
            get { return _BrowserVisibility; }
            set
            {
                _BrowserVisibility = value;
                RaisePropertyChanged("BrowserVisibility");
            }
        }

        /// <summary>
        /// Requires the main view model's CurrentViewModel to be a SerialViewModel with an assigned
        /// system. The GetType comparison means only an exact SolarTcp is handled; for any other
        /// system the frame source stays unchanged.
        /// </summary>
        public void SelectUri()
        {
            MainViewModel mainViewModel = ServiceLocator.Current.GetInstance<MainViewModel>();
            if (((SerialViewModel) mainViewModel.CurrentViewModel).SolarSystem.GetType() ==
                typeof (Model.SolarTcp))
            {
                string serverName =
                    ((Infrastructure.Boundary.TcpClientConnection)
                        ((SerialViewModel) mainViewModel.CurrentViewModel).SolarSystem.SolarGD).
                        ServerName;
                string serverIpAddress =
                    ((Infrastructure.Boundary.TcpClientConnection)
                        ((SerialViewModel) mainViewModel.CurrentViewModel).SolarSystem.SolarGD).
                        ServerIPAddress;

                // Entries are keyed by server name. The Any check keeps at most one entry per
                // name, so Single finds exactly one.
                if (UriList.Any(x => x.SystemName == serverName))
                {
                    BrowserFrameSource = UriList.Single(x => x.SystemName == serverName).Uri;
                }
                else
                {
                    // The host part is the IP address when it is known and the server name
                    // otherwise, giving an http URI with a trailing slash. The first URI built for
                    // a name is the one reused afterwards.
                    UriList.Add(new SystemBrowser()
                    {
                        SystemName = serverName,
                        Uri = new System.Uri("http://" + (string.IsNullOrEmpty(serverIpAddress) ? serverName : serverIpAddress) + "/")
                    });
                    BrowserFrameSource = UriList.Single(x => x.SystemName == serverName).Uri;
                }
            }
        }
    }
}
