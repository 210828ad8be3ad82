/*
 * Shows a message box window and returns the user's choice. Show fills the window's view model
 * with caption, message and button visibility, then waits for the window to close and reads the
 * result from that view model. With a classic desktop lifetime that has open windows, it is shown
 * as a dialog owned by the first window; otherwise it is shown unowned and a closed flag is
 * polled.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Markup.Xaml;
using Remotely.Desktop.XPlat.ViewModels;
using Remotely.Shared.Utilities;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Remotely.Desktop.XPlat.Controls
{
    public class MessageBox : Window
    {
        public MessageBox()
        {
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            InitializeComponent();
        }

        public static async Task<MessageBoxResult> Show(string message, string caption, MessageBoxType type)
        {
            var msgBox = new MessageBox();
            // Relies on the XAML-loaded DataContext being a MessageBoxViewModel; otherwise the
            // cast yields null and the next line throws.
            var viewModel = msgBox.DataContext as MessageBoxViewModel;
            viewModel.Caption = caption;
            viewModel.Message = message;

            // Any other type leaves both button groups hidden.
            switch (type)
            {
                case MessageBoxType.OK:
                    viewModel.IsOkButtonVisible = true;
                    break;
                case MessageBoxType.YesNo:
                    viewModel.AreYesNoButtonsVisible = true;
                    break;
            }

            if (Application.Current.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime classicLifetime && 
                classicLifetime.Windows.Count > 0)
            {
                await msgBox.ShowDialog(classicLifetime.Windows.First());
            }
            else
            {
                var isClosed = false;

                msgBox.Closed += (sender, args) => isClosed = true;

                msgBox.Show();

                // TimeSpan.MaxValue means there is no practical timeout, so this waits until the
                // Closed handler sets the flag.
                await TaskHelper.DelayUntilAsync(() => isClosed, TimeSpan.MaxValue, 10);
            }

            // Read only after the window has closed.
            return viewModel.Result;
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
