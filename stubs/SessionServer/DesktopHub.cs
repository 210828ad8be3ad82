// Part of the stand-in session server (see Program.cs): the desktops' SignalR hub.
using Microsoft.AspNetCore.SignalR;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;

namespace SessionServer
{
    public class DesktopHub : Hub
    {
        /// <summary>
        /// Connection ID of the desktop that holds each session ID.
        /// </summary>
        public static ConcurrentDictionary<string, string> Sessions { get; } = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Connection ID of the desktop that admitted each viewer ID.
        /// </summary>
        public static ConcurrentDictionary<string, string> Viewers { get; } = new ConcurrentDictionary<string, string>();

        public static string FilesFolder { get; set; }

        public string GetSessionID()
        {
            string sessionID;
            do
            {
                sessionID = Random.Shared.Next(100_000_000, 1_000_000_000).ToString();
            }
            while (!Sessions.TryAdd(sessionID, Context.ConnectionId));
            return sessionID;
        }

        public void RemoveViewer(string viewerID)
        {
            Viewers.TryRemove(viewerID, out _);
        }

        /// <summary>
        /// Writes a chunk to the file of that name in the viewer's folder; the first chunk starts it anew.
        /// </summary>
        public async Task SendFileChunk(string viewerID, string fileName, byte[] chunk, bool isFirst)
        {
            if (!Viewers.ContainsKey(viewerID))
            {
                throw new HubException("Unknown viewer.");
            }
            var folder = Directory.CreateDirectory(Path.Combine(FilesFolder, viewerID)).FullName;
            await using var file = new FileStream(Path.Combine(folder, Path.GetFileName(fileName)), isFirst ? FileMode.Create : FileMode.Append);
            await file.WriteAsync(chunk);
        }
    }
}
