using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Remotely.Desktop.Core.ViewModels
{
    public partial class FileUpload : ObservableObject
    {
        public IStorageFile File { get; set; }

        public string DisplayName => File.Name;

        [ObservableProperty]
        private double _progress;
    }
}
