// Stand-in for the game's server: answers the game's POSTs (form field "data", the game's own
// ObjectExtends encoding of JSON with a "Service" field) from data/<service>.json, records purchase
// histories and serves blank PNGs named by size (/img/128x64.png). A data file holding only "*"
// (nothing) or "#" (error) is answered as it is.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using LitJson;

public class GameServer
{
    public readonly ConcurrentQueue<string> Histories = new ConcurrentQueue<string>();
    // Each answered request: the service posted, or the path got.
    public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();
    public string DataDir = Path.Combine(AppContext.BaseDirectory, "data");
    public string HistoryFile = Environment.GetEnvironmentVariable("GAME_SERVER_HISTORY") ?? "purchase_history.log";
    public string Url { get; private set; }
    public bool Echo;

    readonly HashSet<string> presentDays = new HashSet<string>();
    HttpListener listener;

    public static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8080";
        GameServer server = new GameServer { Echo = true };
        server.Start(int.Parse(port));
        Console.WriteLine("Game server stand-in: GAME_SERVER_URL=" + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }

    // Port 0 takes a free port.
    public void Start(int port = 0)
    {
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        this.Url = "http://127.0.0.1:" + port;
        this.listener = new HttpListener();
        this.listener.Prefixes.Add(this.Url + "/");
        this.listener.Start();
        new Thread(this.Serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        this.listener.Close();
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = this.listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(_ => this.Handle(context));
        }
    }

    void Handle(HttpListenerContext context)
    {
        byte[] body;
        string asked = context.Request.Url.AbsolutePath;
        try
        {
            body = this.Answer(context.Request, ref asked);
        }
        catch (Exception e)
        {
            this.Say(e.Message);
            body = Encoding.UTF8.GetBytes("#");
        }
        try
        {
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
            this.Requests.Enqueue(asked);
        }
        catch (Exception)
        {
        }
    }

    byte[] Answer(HttpListenerRequest request, ref string asked)
    {
        if (request.HttpMethod != "POST")
        {
            string[] size = Path.GetFileNameWithoutExtension(request.Url.AbsolutePath).Split('x');
            int w, h;
            if (size.Length != 2 || !int.TryParse(size[0], out w) || !int.TryParse(size[1], out h))
            {
                w = h = 64;
            }
            return Png(w, h);
        }
        string form = new StreamReader(request.InputStream).ReadToEnd();
        string json = Uri.UnescapeDataString(HttpUtility.ParseQueryString(form)["data"]).Decrypt();
        this.Say(json);
        JsonData post = JsonMapper.ToObject(json);
        asked = (string)post["Service"];
        return Encoding.UTF8.GetBytes(this.Reply(asked, post, json));
    }

    // "*" is "nothing", "#" an error; any other answer is encoded JSON.
    string Reply(string service, JsonData post, string json)
    {
        switch (service)
        {
            case "purchase_history":
                lock (this.Histories)
                {
                    this.Histories.Enqueue(json);
                    File.AppendAllText(this.HistoryFile, json + Environment.NewLine);
                }
                return "*";
            case "ranking":
                JsonData rankings = this.Data(service);
                int id = (int)post["RankingId"];
                return id >= 0 && id < rankings.Count ? rankings[id].ToJson().Encrypt() : "*";
            case "daily_present":
                lock (this.presentDays)
                {
                    return this.presentDays.Add(((string)post["RequestDate"]).Split(' ')[0]) ? this.Data(service).ToJson().Encrypt() : "*";
                }
            case "interface":
                return this.Call((string)post["Interface"], (string)post["Function"], post["Params"]);
            case "applink":
            case "apppanel":
            case "pullbar":
            case "niconico":
                string text = File.ReadAllText(Path.Combine(this.DataDir, service + ".json")).Trim();
                return text == "*" || text == "#" ? text : JsonMapper.ToObject(text).ToJson().Encrypt();
        }
        return "#";
    }

    // The debug info lists the interfaces; a listed call answers the call itself as text.
    string Call(string iface, string function, JsonData parameters)
    {
        JsonData info = this.Data("interface");
        if (iface == "DebugInterface" && function == "GetDebugInfo")
        {
            return info.ToJson().Encrypt();
        }
        for (int i = 0; i < info["List"].Count; i++)
        {
            JsonData functions = info["List"][i]["Functions"];
            for (int j = 0; iface == (string)info["List"][i]["Name"] && j < functions.Count; j++)
            {
                if (function == (string)functions[j]["Name"])
                {
                    JsonData echo = new JsonData();
                    echo["Interface"] = iface;
                    echo["Function"] = function;
                    echo["Params"] = parameters;
                    return echo.ToJson().Encrypt();
                }
            }
        }
        return "#";
    }

    void Say(string line)
    {
        if (this.Echo)
        {
            Console.WriteLine(line);
        }
    }

    JsonData Data(string service)
    {
        return JsonMapper.ToObject(File.ReadAllText(Path.Combine(this.DataDir, service + ".json")));
    }

    // A blank (white, greyscale) PNG of the given size.
    static byte[] Png(int width, int height)
    {
        MemoryStream raw = new MemoryStream();
        using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
        {
            byte[] row = new byte[width + 1];
            Array.Fill(row, (byte)255, 1, width);
            for (int y = 0; y < height; y++)
            {
                z.Write(row, 0, row.Length);
            }
        }
        MemoryStream png = new MemoryStream();
        png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
        Chunk(png, "IHDR", new byte[] { (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width, (byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height, 8, 0, 0, 0, 0 });
        Chunk(png, "IDAT", raw.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static void Chunk(Stream s, string type, byte[] data)
    {
        byte[] chunk = new byte[data.Length + 4];
        Encoding.ASCII.GetBytes(type).CopyTo(chunk, 0);
        data.CopyTo(chunk, 4);
        uint crc = 0xFFFFFFFF;
        foreach (byte b in chunk)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++)
            {
                crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
        }
        crc = ~crc;
        Write(s, (uint)data.Length);
        s.Write(chunk, 0, chunk.Length);
        Write(s, crc);
    }

    static void Write(Stream s, uint v)
    {
        s.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);
    }
}
