using Avalonia.Controls;
using Avalonia.VisualTree;
using Microsoft.AspNetCore.Builder;
using Remotely.Desktop.Core;
using Remotely.Desktop.Linux.ViewModels;
using Remotely.Desktop.XPlat.Views;
using MainWindow = Remotely.Desktop.Linux.Views.MainWindow;
using Remotely.Shared.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace Remotely.Tests
{
    /// <summary>
    /// Finds the app's windows, presses their buttons and runs the stand-in server on a free loopback port.
    /// </summary>
    public static class Ui
    {
        private static readonly List<Window> OpenWindows = new List<Window>();

        private static WebApplication _server;

        public static readonly string ReceivedFiles = Directory.CreateTempSubdirectory().FullName;

        public static readonly string ConfigFolder = Path.Combine(Directory.CreateTempSubdirectory().FullName, "config");

        public static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// Keeps the tests' settings out of the user's folder and tracks open windows; runs before any test.
        /// </summary>
        public static void Setup()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigFolder);
            Window.WindowOpenedEvent.AddClassHandler<Window>((window, _) => OpenWindows.Add(window));
            Window.WindowClosedEvent.AddClassHandler<Window>((window, _) => OpenWindows.Remove(window));
        }

        public static async Task<string> Server()
        {
            if (_server == null)
            {
                _server = SessionServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--files", ReceivedFiles });
                await _server.StartAsync();
            }
            return _server.Urls.First();
        }

        public static async Task Until(Func<bool> condition)
        {
            Assert.True(await TaskHelper.DelayUntilAsync(condition, TimeSpan.FromSeconds(10), 10));
        }

        public static async Task<T> WaitFor<T>(Func<T, bool> match = null) where T : Window
        {
            T found = null;
            await Until(() => (found = OpenWindows.OfType<T>().LastOrDefault(x => match?.Invoke(x) ?? true)) != null);
            return found;
        }

        public static void Press(Window window, string content)
        {
            var button = window.GetVisualDescendants().OfType<Button>().First(x => x.Content as string == content);
            button.Command.Execute(button.CommandParameter);
        }

        /// <summary>
        /// Saves the server URL, opens the main window and waits for its session ID.
        /// </summary>
        public static async Task<(MainWindow, MainWindowViewModel)> OpenMainWindow()
        {
            new Config { Host = await Server() }.Save();
            var window = new MainWindow();
            window.Show();
            var viewModel = (MainWindowViewModel)window.DataContext;
            await Until(() => viewModel.SessionID?.Length == 9 && viewModel.SessionID.All(char.IsDigit));
            return (window, viewModel);
        }

        public static Task<HttpResponseMessage> RequestAccess(string sessionID, string name)
        {
            return Http.GetAsync($"{_server.Urls.First()}/RemoteControl?sessionID={sessionID}&name={name}");
        }

        public static async Task<string> AdmitViewer(string sessionID, string name)
        {
            var answer = RequestAccess(sessionID, name);
            Press(await WaitFor<PromptForAccessWindow>(), "Yes");
            return await (await answer).Content.ReadAsStringAsync();
        }
    }
}
