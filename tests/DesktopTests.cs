using Avalonia.Controls;
using Avalonia.VisualTree;
using Avalonia.Dialogs.Internal;
using Remotely.Desktop.Core;
using Remotely.Desktop.Core.Services;
using MainWindow = Remotely.Desktop.Linux.Views.MainWindow;
using MainWindowViewModel = Remotely.Desktop.Linux.ViewModels.MainWindowViewModel;
using Remotely.Desktop.XPlat.Controls;
using Remotely.Desktop.XPlat.ViewModels;
using Remotely.Desktop.XPlat.Views;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Avalonia.Headless.XUnit;
using Xunit;

namespace Remotely.Tests
{
    public class DesktopTests
    {
        [AvaloniaFact]
        public async Task MainWindow_TitleBarAndGearMenu()
        {
            var (window, _) = await Ui.OpenMainWindow();
            var gear = window.GetVisualDescendants().OfType<Button>().Single(x => x.ContextMenu != null);
            gear.Command.Execute(gear.CommandParameter);
            Assert.True(gear.ContextMenu.IsOpen);
            gear.ContextMenu.Close();

            Ui.Press(window, "_");
            Assert.Equal(WindowState.Minimized, window.WindowState);
            Ui.Press(window, "X");
            Assert.False(window.IsVisible);
        }

        [AvaloniaFact]
        public async Task FirstStart_RefusesInvalidUrl_ThenSavesValidOne()
        {
            if (Directory.Exists(Ui.ConfigFolder))
            {
                Directory.Delete(Ui.ConfigFolder, true);
            }
            var window = new MainWindow();
            window.Show();

            var prompt = await Ui.WaitFor<HostNamePrompt>();
            prompt.FindControl<TextBox>("HostTextBox").Text = "not a url";
            Ui.Press(prompt, "OK");
            var messageBox = await Ui.WaitFor<MessageBox>();
            Assert.Null(Config.Load().Host);
            Ui.Press(messageBox, "OK");

            prompt = await Ui.WaitFor<HostNamePrompt>();
            prompt.FindControl<TextBox>("HostTextBox").Text = await Ui.Server();
            Ui.Press(prompt, "OK");
            await Ui.Until(() => ((MainWindowViewModel)window.DataContext).SessionID.All(char.IsDigit));
            Assert.Contains(await Ui.Server(), File.ReadAllText(Path.Combine(Ui.ConfigFolder, "Remotely", "Config.json")));
            window.Close();
        }

        [AvaloniaFact]
        public async Task UnreachableServer_ShowsMessageBoxAndFailedSession()
        {
            new Config { Host = "http://127.0.0.1:1" }.Save();
            var window = new MainWindow();
            window.Show();
            var messageBox = await Ui.WaitFor<MessageBox>();
            Assert.Equal("Connection Failed", messageBox.Title);
            Ui.Press(messageBox, "OK");
            Assert.Equal("Connection failed", ((MainWindowViewModel)window.DataContext).SessionID);
            window.Close();
        }

        [AvaloniaFact]
        public async Task CopyLink_PutsInviteLinkOnClipboard_ThenHidesMessage()
        {
            var (window, viewModel) = await Ui.OpenMainWindow();
            Ui.Press(window, "Copy");
            await Ui.Until(() => viewModel.IsCopyMessageVisible);
            Assert.Equal($"{await Ui.Server()}/RemoteControl?sessionID={viewModel.SessionID}", await window.Clipboard.GetTextAsync());
            await Ui.Until(() => !viewModel.IsCopyMessageVisible);
            Assert.Equal(0, viewModel.CopyMessageOpacity);
            window.Close();
        }

        [AvaloniaFact]
        public async Task ChangeServer_KeepsServerOnInvalidUrl_ReconnectsOnValidOne()
        {
            var (window, viewModel) = await Ui.OpenMainWindow();
            var firstID = viewModel.SessionID;

            viewModel.ChangeServerCommand.Execute(null);
            var prompt = await Ui.WaitFor<HostNamePrompt>();
            Assert.Equal(await Ui.Server(), prompt.ViewModel.Host);
            prompt.FindControl<TextBox>("HostTextBox").Text = "ftp://example";
            Ui.Press(prompt, "OK");
            Ui.Press(await Ui.WaitFor<MessageBox>(), "OK");
            Assert.Equal(firstID, viewModel.SessionID);
            Assert.Equal(await Ui.Server(), Config.Load().Host);

            viewModel.ChangeServerCommand.Execute(null);
            prompt = await Ui.WaitFor<HostNamePrompt>();
            prompt.FindControl<TextBox>("HostTextBox").Text = await Ui.Server() + "/";
            Ui.Press(prompt, "OK");
            await Ui.Until(() => viewModel.SessionID != firstID && viewModel.SessionID.All(char.IsDigit));
            Assert.Equal(await Ui.Server() + "/", Config.Load().Host);
            window.Close();
        }

        [AvaloniaFact]
        public async Task ViewerRequest_YesAdmits_NoAndCloseRefuse()
        {
            var (window, viewModel) = await Ui.OpenMainWindow();

            var answer = Ui.RequestAccess(viewModel.SessionID, "Alice");
            var prompt = await Ui.WaitFor<PromptForAccessWindow>();
            Assert.Contains("Alice", ((PromptForAccessWindowViewModel)prompt.DataContext).RequestMessage);
            Ui.Press(prompt, "Yes");
            var viewerID = await (await answer).Content.ReadAsStringAsync();
            var viewer = Assert.Single(viewModel.Viewers);
            Assert.Equal((viewerID, "Alice", true), (viewer.ViewerID, viewer.Name, viewer.HasControl));

            foreach (var button in new[] { "No", "X" })
            {
                answer = Ui.RequestAccess(viewModel.SessionID, "Bob");
                Ui.Press(await Ui.WaitFor<PromptForAccessWindow>(), button);
                Assert.Equal(HttpStatusCode.Forbidden, (await answer).StatusCode);
                Assert.Single(viewModel.Viewers);
            }
            Assert.Equal(HttpStatusCode.NotFound, (await Ui.RequestAccess("000000000", "Eve")).StatusCode);
            window.Close();
        }

        [AvaloniaFact]
        public async Task RemoveViewer_DropsSelectedViewerOnBothSides()
        {
            var (window, viewModel) = await Ui.OpenMainWindow();
            var viewerID = await Ui.AdmitViewer(viewModel.SessionID, "Alice");

            Ui.Press(window, "Remove");
            Assert.Single(viewModel.Viewers);
            window.FindControl<ListBox>("ViewerListBox").SelectAll();
            Ui.Press(window, "Remove");
            await Ui.Until(() => viewModel.Viewers.Count == 0);
            var fileRequest = await Ui.Http.GetAsync($"{await Ui.Server()}/FileTransfer?viewerID={viewerID}");
            Assert.Equal(HttpStatusCode.NotFound, fileRequest.StatusCode);
            window.Close();
        }

        [AvaloniaFact]
        public async Task FileTransfer_SendsPickedFileToViewerInChunks()
        {
            var (window, viewModel) = await Ui.OpenMainWindow();
            var viewerID = await Ui.AdmitViewer(viewModel.SessionID, "Alice");
            var folder = Directory.CreateTempSubdirectory().FullName;
            var bytes = RandomNumberGenerator.GetBytes(40_000);
            File.WriteAllBytes(Path.Combine(folder, "big.bin"), bytes);

            await Ui.Http.GetAsync($"{await Ui.Server()}/FileTransfer?viewerID={viewerID}");
            var transferWindow = await Ui.WaitFor<FileTransferWindow>();
            var transfer = (FileTransferWindowViewModel)transferWindow.DataContext;
            Assert.Equal("Alice", transfer.ViewerName);
            Ui.Press(transferWindow, "Click here to upload files.");
            var picker = await Ui.WaitFor<Window>(x => x.DataContext is ManagedFileChooserViewModel);
            var chooser = (ManagedFileChooserViewModel)picker.DataContext;
            chooser.Navigate(folder);
            chooser.SelectedItems.AddRange(chooser.Items);
            chooser.Ok();

            await Ui.Until(() => transfer.FileUploads.SingleOrDefault()?.Progress == 1);
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(Ui.ReceivedFiles, viewerID, "big.bin")));
            transferWindow.Close();
            window.Close();
        }

        [AvaloniaFact]
        public async Task MessageBox_ReturnsButtonPressed()
        {
            var result = MessageBox.Show("Proceed?", "Question", MessageBoxType.YesNo);
            Ui.Press(await Ui.WaitFor<MessageBox>(), "Yes");
            Assert.Equal(MessageBoxResult.Yes, await result);

            result = MessageBox.Show("Done.", "Info", MessageBoxType.OK);
            var messageBox = await Ui.WaitFor<MessageBox>();
            Assert.False(((MessageBoxViewModel)messageBox.DataContext).AreYesNoButtonsVisible);
            Ui.Press(messageBox, "OK");
            Assert.Equal(MessageBoxResult.OK, await result);

            result = MessageBox.Show("Closed.", "Info", MessageBoxType.YesNo);
            (await Ui.WaitFor<MessageBox>()).Close();
            Assert.Equal(MessageBoxResult.None, await result);
        }
    }
}
