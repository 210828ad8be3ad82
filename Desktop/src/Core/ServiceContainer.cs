using System;

namespace Remotely.Desktop.Core
{
    /// <summary>
    /// Holds the service provider that App builds at start, for the view models that XAML creates.
    /// </summary>
    public static class ServiceContainer
    {
        public static IServiceProvider Instance { get; set; }
    }
}
