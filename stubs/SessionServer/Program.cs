// Stand-in for the session server, which commands other machines and is not rebuilt here. It hands
// each desktop a session ID, passes a viewer's requests to the desktop and keeps the files sent to
// a viewer, so that the desktop app's jobs can run.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Threading;

namespace SessionServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Listens where --urls says; --files names the folder that keeps the files sent to viewers.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.AddSignalR();
            var app = builder.Build();
            DesktopHub.FilesFolder = app.Configuration["files"] ?? "ReceivedFiles";
            app.MapHub<DesktopHub>("/DesktopHub");

            // The invite link: asks the desktop to admit the named viewer and answers its new viewer ID.
            app.MapGet("/RemoteControl", async (string sessionID, string name, IHubContext<DesktopHub> hub, CancellationToken token) =>
            {
                if (!DesktopHub.Sessions.TryGetValue(sessionID, out var desktop))
                {
                    return Results.NotFound("Unknown session ID.");
                }
                var viewerID = Guid.NewGuid().ToString();
                if (!await hub.Clients.Client(desktop).InvokeAsync<bool>("RequestAccess", viewerID, name, token))
                {
                    return Results.Text("Refused.", statusCode: StatusCodes.Status403Forbidden);
                }
                DesktopHub.Viewers[viewerID] = desktop;
                return Results.Text(viewerID);
            });

            // An admitted viewer asks for files: the desktop opens its upload window.
            app.MapGet("/FileTransfer", async (string viewerID, IHubContext<DesktopHub> hub) =>
            {
                if (!DesktopHub.Viewers.TryGetValue(viewerID, out var desktop))
                {
                    return Results.NotFound("Unknown viewer.");
                }
                await hub.Clients.Client(desktop).SendAsync("OpenFileTransfer", viewerID);
                return Results.Ok();
            });
            return app;
        }
    }
}
