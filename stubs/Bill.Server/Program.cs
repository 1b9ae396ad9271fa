// Stands in for the chain's backend: starts the loopback server the app's MOCK_LOCAL configuration talks to.
using System.Text.Json.Nodes;
using Bill.Server.Server;

namespace Bill.Server
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            var settings = Settings.FromEnvironment();
            try
            {
                settings.CheckLoopback();
            }
            catch (InvalidOperationException e)
            {
                Console.Error.WriteLine(e.Message);
                return 2;
            }

            var app = Build(settings, args);
            Console.WriteLine($"[bill-server] listening on {settings.BaseUrl} (data: {settings.DataFolder}; state: {settings.StateFile ?? "in memory"}; payload key: "
                + (settings.PayloadKey == Settings.DefaultPayloadKey ? "the MOCK_LOCAL default" : "from the settings") + ")");
            await app.RunAsync();
            return 0;
        }

        /// <summary>Builds the server for the given settings (also usable in-process).</summary>
        public static WebApplication Build(Settings settings, string[] args = null)
        {
            settings.CheckLoopback();
            var builder = WebApplication.CreateBuilder(args ?? Array.Empty<string>());
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(settings.BaseUrl);

            var app = builder.Build();
            var backend = new Backend(settings);
            var mode = new ServerMode();
            var routes = new Routes(backend, mode);
            routes.RegisterAreas();

            app.MapGet("/admin/mode", () => Results.Json(mode.Describe()));
            app.MapPost("/admin/mode", async (HttpContext http) =>
            {
                var request = await JsonNode.ParseAsync(http.Request.Body) as JsonObject;
                mode.Set(request);
                return Results.Json(mode.Describe());
            });
            app.MapDelete("/admin/mode", () =>
            {
                mode.Clear();
                return Results.Json(mode.Describe());
            });
            app.MapPost("/admin/reset", () =>
            {
                lock (backend.Lock)
                {
                    backend.Reset();
                }
                mode.Clear();
                return Results.Json(new JsonObject { ["reset"] = true });
            });
            // Encrypts a payload as the app does, so the authentication can be tried by hand with curl.
            app.MapPost("/admin/seal", async (HttpContext http) =>
            {
                using var reader = new StreamReader(http.Request.Body);
                return Results.Json(PayloadCipher.Seal(await reader.ReadToEndAsync(), settings.PayloadKey));
            });
            app.MapGet("/admin/routes", () => Results.Json(routes.Paths.ToArray()));

            app.MapMethods("/{**path}", new[] { "GET", "POST" }, (HttpContext http, string path) => routes.DispatchAsync(http, path));
            return app;
        }
    }
}
