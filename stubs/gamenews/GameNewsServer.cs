// Stand-in for the game-news server games.example/progs/gamenews/ (GameNews reads gamenewsv2.txt and
// the campaign's image <campaign>.jpg from it): a small HTTP server on 127.0.0.1 and a free port that
// serves the files of a folder, by default the copies of stubs/gamenews/ beside the program. Point the
// game at it with WWW.Redirect(GameNewsServer.ReplacedAddress, server.Url).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class GameNewsServer
{
    public const string ReplacedAddress = "https://games.example/progs/gamenews/";

    readonly string folder;
    TcpListener listener;

    public GameNewsServer(string folder = null)
    {
        this.folder = folder ?? Path.Combine(AppContext.BaseDirectory, "gamenews");
    }

    // "http://127.0.0.1:<port>/" once started.
    public string Url { get; private set; }

    public void Start()
    {
        listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
        TcpListener l = listener;
        Task.Run(async () =>
        {
            while (true)
            {
                TcpClient client;
                try { client = await l.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Answer(client));
            }
        });
    }

    public void Stop()
    {
        listener?.Stop();
        listener = null;
    }

    // GET /<file>: the file of the folder, or 404.
    void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? string.Empty).Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string name = request.Length > 1 ? Uri.UnescapeDataString(request[1].Split('?')[0].TrimStart('/')) : string.Empty;
            string path = Path.Combine(folder, name);
            bool found = name != string.Empty && name == Path.GetFileName(name) && File.Exists(path);
            byte[] body = found ? File.ReadAllBytes(path) : Encoding.ASCII.GetBytes("Not found");
            string type = !found ? "text/plain" : name.EndsWith(".jpg") ? "image/jpeg" : "text/plain; charset=utf-8";
            stream.Write(Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Type: " + type +
                "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
            stream.Write(body);
        }
    }
}
