using Avalonia;
using Avalonia.Dialogs;
using Avalonia.Headless;
using Remotely.Desktop.Linux;
using Xunit;

[assembly: AvaloniaTestApplication(typeof(Remotely.Tests.TestApp))]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Remotely.Tests
{
    /// <summary>
    /// The program's own App, headless, with Avalonia's managed file picker as on a desktop without a native one.
    /// </summary>
    public class TestApp
    {
        public static AppBuilder BuildAvaloniaApp()
        {
            Ui.Setup();
            return AppBuilder.Configure<App>().UseHeadless(new AvaloniaHeadlessPlatformOptions()).UseManagedSystemDialogs();
        }
    }
}
