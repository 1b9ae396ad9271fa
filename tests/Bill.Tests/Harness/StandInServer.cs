using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Bill.Server.Server;
using Microsoft.AspNetCore.Builder;

namespace Bill.Tests.Harness
{
    /// <summary>
    /// The stand-in backend (stubs/Bill.Server) run in the test process on a free loopback port,
    /// with its seed data and the MOCK_LOCAL payload key. Start one per test class (or per test
    /// that changes the server's state) and hand it to AppSession.Start.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        private static readonly HttpClient Admin = new HttpClient();
        private readonly WebApplication _app;

        public string Url { get; }
        public string PayloadKey { get; }

        private StandInServer(WebApplication app, Settings settings)
        {
            _app = app;
            Url = settings.BaseUrl;
            PayloadKey = settings.PayloadKey;
        }

        public static StandInServer Start(string stateFile = null)
        {
            var settings = new Settings
            {
                Url = "http://127.0.0.1:" + FreePort(),
                PayloadKey = Settings.DefaultPayloadKey,
                DataFolder = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Data"), StateFile = stateFile
            };
            var app = Bill.Server.Program.Build(settings);
            app.StartAsync().GetAwaiter().GetResult();
            return new StandInServer(app, settings);
        }

        /// <summary>
        /// The next count answers (0: until Clear) of path (default: the service calls) carry the
        /// CR code, or are an HTTP 503 for cr 503 (the server's /admin/mode).
        /// </summary>
        public void Force(int cr, string path = null, int count = 1)
        {
            var body = "{\"cr\":" + cr + ",\"count\":" + count + (path == null ? "" : ",\"path\":\"" + path + "\"") + "}";
            Admin.PostAsync(Url + "/admin/mode", new StringContent(body, Encoding.UTF8, "application/json")).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }

        public void Clear()
        {
            Admin.DeleteAsync(Url + "/admin/mode").GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            _app.StopAsync().GetAwaiter().GetResult();
            ((IDisposable)_app).Dispose();
        }
    }
}
