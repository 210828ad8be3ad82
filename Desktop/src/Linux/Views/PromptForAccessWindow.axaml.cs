/*
 * Code-behind for an Avalonia window that loads its XAML layout, drops always-on-top once shown,
 * and lets the user drag the window by its TitleBanner border.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace Remotely.Desktop.Linux.Views
{
    public class PromptForAccessWindow : Window
    {
        public PromptForAccessWindow()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            this.Opened += Window_Opened;
            this.FindControl<Border>("TitleBanner").PointerPressed += TitleBanner_PointerPressed;
        }

        private void Window_Opened(object sender, System.EventArgs e)
        {
            // Cleared on Opened, so the window can stay on top only while first appearing.
            Topmost = false;
        }

        private void TitleBanner_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            // Only left-button presses start a drag; other buttons on the banner do nothing.
            if (e.GetCurrentPoint(this).Properties.PointerUpdateKind == PointerUpdateKind.LeftButtonPressed)
            {
                BeginMoveDrag(e);
            }
        }
    }
}
