using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System;

namespace Remotely.Desktop.XPlat.ViewModels
{
    /// <summary>
    /// The icon, title colours and title bar commands that the windows share.
    /// </summary>
    public partial class BrandedViewModelBase : ObservableObject
    {
        public WindowIcon WindowIcon { get; } = new WindowIcon(AssetLoader.Open(new Uri("avares://Remotely_Desktop/Assets/Remotely_Icon.png")));

        public Bitmap Icon { get; } = new Bitmap(AssetLoader.Open(new Uri("avares://Remotely_Desktop/Assets/Remotely_Icon.png")));

        public IBrush TitleBackgroundColor { get; } = Brush.Parse("#FF464646");

        public IBrush TitleForegroundColor { get; } = Brush.Parse("#FF1D90F1");

        public IBrush TitleButtonForegroundColor { get; } = Brushes.White;

        [RelayCommand]
        private void Close(Window window)
        {
            window.Close();
        }

        [RelayCommand]
        private void Minimize(Window window)
        {
            window.WindowState = WindowState.Minimized;
        }
    }
}
