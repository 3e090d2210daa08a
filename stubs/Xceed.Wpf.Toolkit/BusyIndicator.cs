// Stand-in for the Extended WPF Toolkit's BusyIndicator (Xceed.Wpf.Toolkit): a ContentControl whose
// IsBusy disables its content while busy.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>
    /// No template here, so no overlay or busy content appears; while busy the content is only
    /// disabled.
    /// </summary>
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(BusyIndicator),
                                        new PropertyMetadata(false, (d, e) => ((BusyIndicator)d).UpdateContent()));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);
            UpdateContent();
        }

        private void UpdateContent()
        {
            var content = Content as UIElement;
            if (content != null)
            {
                content.IsEnabled = !IsBusy;
            }
        }
    }
}
