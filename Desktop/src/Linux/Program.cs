using Avalonia;
using System;

namespace Remotely.Desktop.Linux
{
    public class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            AppBuilder.Configure<App>()
                .UsePlatformDetect()
                .StartWithClassicDesktopLifetime(args);
        }
    }
}
