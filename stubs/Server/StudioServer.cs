// Replacement for the studio's file server: serves the files under www/ over HTTP on 127.0.0.1.
// A folder whose name ends in .unity3d is served as an asset bundle: a zip of its PNG pictures.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

public sealed class StudioServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string root;

    public StudioServer(int port, string root)
    {
        this.root = root;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Task.Run(Serve);
    }

    public static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        using (new StudioServer(port, Path.Combine(AppContext.BaseDirectory, "www")))
        {
            Console.WriteLine("studio server on http://127.0.0.1:" + port + "/");
            Thread.Sleep(Timeout.Infinite);
        }
        return 0;
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            byte[] body = Read(Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/'));
            context.Response.StatusCode = body == null ? 404 : 200;
            if (body != null) await context.Response.OutputStream.WriteAsync(body);
            context.Response.Close();
        }
    }

    byte[] Read(string path)
    {
        string full = Path.GetFullPath(Path.Combine(root, path));
        if (!full.StartsWith(Path.GetFullPath(root))) return null;
        if (File.Exists(full)) return File.ReadAllBytes(full);
        if (!Directory.Exists(full) || !full.EndsWith(".unity3d")) return null;
        using var zip = new MemoryStream();
        using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            foreach (string png in Directory.GetFiles(full, "*.png"))
                archive.CreateEntryFromFile(png, Path.GetFileName(png));
        return zip.ToArray();
    }

    public void Dispose() => listener.Close();
}
