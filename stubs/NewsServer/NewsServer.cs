// Stand-in for the game's news server (https://cdn.example/): a plain static file server over HttpListener that
// serves the files under site/ (the news feed data/news_v2.json and the images it names) at their paths.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Serves each file under site/ at its path on http://127.0.0.1:PORT/, 404 for any other path.
/// </summary>
public sealed class NewsServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string root = Path.Combine(AppContext.BaseDirectory, "site");

    public NewsServer(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(Serve);
    }

    /// <summary>Serves on the port given (8080 by default) until the process is stopped.</summary>
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        using var server = new NewsServer(port);
        Console.WriteLine("Serving " + server.root + " on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            try
            {
                HttpListenerContext context = await listener.GetContextAsync();
                string path = Path.Combine(root, context.Request.Url.AbsolutePath.TrimStart('/'));
                bool found = File.Exists(path);
                context.Response.StatusCode = found ? 200 : 404;
                if (found)
                {
                    byte[] body = File.ReadAllBytes(path);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Response.StatusCode);
            }
            catch (Exception)
            {
                // The listener was closed (the loop ends) or the client went away (the next request is served).
            }
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}
