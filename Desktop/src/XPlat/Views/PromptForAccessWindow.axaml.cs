#pragma warning disable 1591
namespace Remotely.Desktop.XPlat.Views
{
    using Avalonia;
    using System;
    using Avalonia.Controls;
    using Avalonia.Controls.Primitives;
    using Avalonia.Data;
    using Avalonia.Data.Converters;
    using Avalonia.Input;
    using Avalonia.Interactivity;
    using Avalonia.Layout;
    using Avalonia.Markup.Xaml;
    using Avalonia.Markup.Xaml.MarkupExtensions;
    using Avalonia.Markup.Xaml.Styling;
    using Avalonia.Markup.Xaml.Templates;
    using Avalonia.Media;
    using Avalonia.Media.Immutable;
    using Avalonia.Styling;
    using Avalonia.Controls.Shapes;

    
    
    public class PromptForAccessWindow : global::Avalonia.Controls.Window
    {
        
        
        public PromptForAccessWindow()
        {
            this.InitializeComponent();
        }
        
        private void InitializeComponent()
        {
            global::Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);
            this.Opened += this.Window_Opened;

            var titleBanner = this.FindControl<Border>("TitleBanner");
            titleBanner.PointerPressed += this.TitleBanner_PointerPressed;
        }

        private void Window_Opened(object sender, EventArgs e)
        {
            this.Topmost = false;
        }

        private void TitleBanner_PointerPressed(object sender, PointerPressedEventArgs e)
        {
            var properties = e.GetCurrentPoint(this).Properties;
            if (properties.PointerUpdateKind == PointerUpdateKind.LeftButtonPressed)
            {
                BeginMoveDrag(e);
            }
        }
    }
}
