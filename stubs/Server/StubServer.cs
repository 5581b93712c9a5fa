// Stand-in for the studio's web server. Usage: Server PORT [DATAFILE]; listens on 127.0.0.1:PORT.
// POST /api/registro.php (version=getVersion) answers {"items": [...]} from versions.json, newest first.
// GET /wp-json/lmfwc/v2/licenses/KEY always refuses: it makes, stores and accepts no key.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

public static class StubServer
{
    const string Licenses = "/wp-json/lmfwc/v2/licenses/";

    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "versions.json"));
        Console.WriteLine("listening on 127.0.0.1:" + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    public static HttpListener Start(int port, string data)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
                try { Answer(listener.GetContext(), data); }
                catch (Exception) { }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context, string data)
    {
        var request = context.Request;
        var path = request.Url.AbsolutePath;
        Console.WriteLine($"server: {request.HttpMethod} {path} {request.Headers["Authorization"]}");
        JsonNode answer = new JsonObject { ["code"] = "not_found", ["message"] = "No such page", ["data"] = new JsonObject { ["status"] = 404 } };
        int status = 404;
        if (request.HttpMethod == "POST" && path == "/api/registro.php"
            && HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd())["version"] == "getVersion")
        {
            var items = JsonNode.Parse(File.ReadAllText(data)).AsArray().OrderByDescending(i => (double)i["version"]);
            answer = new JsonObject { ["items"] = new JsonArray(items.Select(i => i.DeepClone()).ToArray()) };
            status = 200;
        }
        else if (request.HttpMethod == "GET" && path.StartsWith(Licenses))
        {
            string key = Uri.UnescapeDataString(path.Substring(Licenses.Length));
            answer = new JsonObject { ["code"] = "license_refused", ["message"] = $"The license key {key} is not valid.", ["data"] = new JsonObject { ["status"] = 403 } };
            status = 403;
        }
        var body = Encoding.UTF8.GetBytes(answer.ToJsonString());
        context.Response.StatusCode = status;
        context.Response.ContentType = "application/json";
        context.Response.OutputStream.Write(body);
        context.Response.Close();
    }
}
