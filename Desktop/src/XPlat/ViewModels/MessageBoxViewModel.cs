using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Remotely.Desktop.XPlat.Controls;

namespace Remotely.Desktop.XPlat.ViewModels
{
    public partial class MessageBoxViewModel : BrandedViewModelBase
    {
        [ObservableProperty]
        private string _caption;

        [ObservableProperty]
        private string _message;

        [ObservableProperty]
        private bool _isOkButtonVisible;

        [ObservableProperty]
        private bool _areYesNoButtonsVisible;

        public MessageBoxResult Result { get; set; }

        [RelayCommand]
        private void OK(Window window)
        {
            SetResult(window, MessageBoxResult.OK);
        }

        [RelayCommand]
        private void Yes(Window window)
        {
            SetResult(window, MessageBoxResult.Yes);
        }

        [RelayCommand]
        private void No(Window window)
        {
            SetResult(window, MessageBoxResult.No);
        }

        private void SetResult(Window window, MessageBoxResult result)
        {
            Result = result;
            window.Close();
        }
    }
}
