/*
 * Code-behind for the commands view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace FenroTia.WPF.Views
{
    public partial class CommandsView : UserControl
    {
        public CommandsView()
        {
            InitializeComponent();
        }
    }
}
