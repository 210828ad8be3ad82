/*
 * Window code-behind that loads its XAML and, each time the window opens, turns off topmost and
 * moves it to the bottom-right corner of the primary screen's working area.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using Microsoft.Extensions.DependencyInjection;
using Remotely.Desktop.Core;
using Remotely.Desktop.Core.Services;
using Remotely.Desktop.Core.ViewModels;
using Remotely.Shared.Models;
using Remotely.Shared.Utilities;
using System;
using System.Collections.Concurrent;
using Remotely.Desktop.XPlat.ViewModels;

namespace Remotely.Desktop.XPlat.Views
{
    public class FileTransferWindow : Window
    {
        public FileTransferWindow()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            Opened += FileTransferWindow_Opened;
        }

        private void FileTransferWindow_Opened(object? sender, EventArgs e)
        {
            Topmost = false;

            // The left edge is the working area's right edge minus the window width; for example,
            // Right 1920 and Width 400 give x = 1520.
            var x = Screens.Primary.WorkingArea.Right - this.Width;
            var y = Screens.Primary.WorkingArea.Bottom - this.Height;

            // The int casts drop any fractional part of the computed coordinates.
            Position = new PixelPoint((int)x, (int)y);
        }
    }
}
