using Avalonia.Controls;
using Avalonia.Platform.Storage;
using Microsoft.Extensions.DependencyInjection;
using Remotely.Desktop.Core;
using Remotely.Desktop.Core.Services;
using Remotely.Desktop.Core.ViewModels;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Remotely.Desktop.XPlat.ViewModels
{
    public class FileTransferWindowViewModel : BrandedViewModelBase
    {
        private readonly ServerConnection _connection = ServiceContainer.Instance.GetRequiredService<ServerConnection>();

        public Viewer Viewer { get; set; }

        public string ViewerName => Viewer?.Name;

        public ObservableCollection<FileUpload> FileUploads { get; } = new ObservableCollection<FileUpload>();

        public async Task OpenFileUploadDialog(object window)
        {
            var files = await ((Window)window).StorageProvider.OpenFilePickerAsync(new FilePickerOpenOptions { Title = "Upload Files", AllowMultiple = true });
            foreach (var file in files)
            {
                var upload = new FileUpload { File = file };
                FileUploads.Add(upload);
                await _connection.SendFile(Viewer, upload);
            }
        }
    }
}
