/*
 * Backs the main window: it keeps the newest instance in a static property, lets a left-button
 * press on the title banner drag the window, and runs the view model's Init when the window opens.
 */
using Remotely.Desktop.Linux.ViewModels;
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Interactivity;

namespace Remotely.Desktop.Linux.Views
{
    public class MainWindow : Window
    {
        public MainWindow()
        {
            // Assigned before the XAML loads, so Current already refers to this window during
            // component loading.
            Current = this;
            InitializeComponent();
        }

        public static MainWindow Current { get; set; }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            this.FindControl<Border>("TitleBanner").PointerPressed += TitleBanner_PointerPressed;

            this.Opened += MainWindow_Opened;
        }

        private async void MainWindow_Opened(object sender, EventArgs e)
        {
            await (DataContext as MainWindowViewModel).Init();
        }

        private void TitleBanner_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            // Only a left-button press starts a move; other buttons pass through unhandled.
            if (e.GetCurrentPoint(this).Properties.PointerUpdateKind == PointerUpdateKind.LeftButtonPressed)
            {
                BeginMoveDrag(e);
            }
        }
    }
}
