/*
 * Loads its XAML, clears Topmost once the window has opened, and lets a left-button press on the
 * TitleBanner border drag the window.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using System;

namespace Remotely.Desktop.XPlat.Views
{
    public class PromptForAccessWindow : Window
    {
        public PromptForAccessWindow()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            this.Opened += this.Window_Opened;
            this.FindControl<Border>("TitleBanner").PointerPressed += this.TitleBanner_PointerPressed;
        }

        private void Window_Opened(object sender, EventArgs e)
        {
            this.Topmost = false;
        }

        private void TitleBanner_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            // Presses of other mouse buttons on the banner do nothing.
            if (e.GetCurrentPoint(this).Properties.PointerUpdateKind == PointerUpdateKind.LeftButtonPressed)
            {
                BeginMoveDrag(e);
            }
        }
    }
}
