/*
 * Dialog code-behind that sets its owner to the current main window before loading its XAML and
 * exposes a typed view model.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Remotely.Desktop.Linux.Views;
using Remotely.Desktop.XPlat.ViewModels;

namespace Remotely.Desktop.XPlat.Views
{
    public class HostNamePrompt : Window
    {

        public HostNamePrompt()
        {
            Owner = MainWindow.Current;
            InitializeComponent();
        }

        /// <summary>
        /// This is null when DataContext is unset or holds a different type.
        /// </summary>
        public HostNamePromptViewModel? ViewModel => DataContext as HostNamePromptViewModel;


        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
