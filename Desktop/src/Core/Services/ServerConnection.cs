using Microsoft.AspNetCore.SignalR.Client;
using Remotely.Desktop.Core.ViewModels;
using System;
using System.Threading.Tasks;

namespace Remotely.Desktop.Core.Services
{
    /// <summary>
    /// The SignalR connection to the session server.
    /// </summary>
    public class ServerConnection
    {
        private const int ChunkSize = 16 * 1024;

        private HubConnection _connection;

        /// <summary>
        /// Given the viewer's ID and name; answers whether the viewer is admitted.
        /// </summary>
        public Func<string, string, Task<bool>> AccessRequested { get; set; }

        /// <summary>
        /// Given the ID of the viewer that asks for files.
        /// </summary>
        public Action<string> FileTransferRequested { get; set; }

        public async Task Connect(string host)
        {
            if (_connection != null)
            {
                await _connection.DisposeAsync();
            }
            _connection = new HubConnectionBuilder().WithUrl(host.TrimEnd('/') + "/DesktopHub").Build();
            _connection.On<string, string, bool>("RequestAccess", (viewerID, name) => AccessRequested(viewerID, name));
            _connection.On<string>("OpenFileTransfer", viewerID => FileTransferRequested(viewerID));
            await _connection.StartAsync();
        }

        public Task<string> GetSessionID()
        {
            return _connection.InvokeAsync<string>("GetSessionID");
        }

        public Task RemoveViewer(Viewer viewer)
        {
            return _connection.InvokeAsync("RemoveViewer", viewer.ViewerID);
        }

        public async Task SendFile(Viewer viewer, FileUpload upload)
        {
            await using var stream = await upload.File.OpenReadAsync();
            var buffer = new byte[ChunkSize];
            var length = stream.Length;
            var sent = 0L;
            do
            {
                var read = await stream.ReadAsync(buffer);
                await _connection.InvokeAsync("SendFileChunk", viewer.ViewerID, upload.DisplayName, buffer[..read], sent == 0);
                sent += read;
                upload.Progress = sent == length ? 1 : (double)sent / length;
            }
            while (sent < length);
        }
    }
}
