// Stand-in for the game's config server (http://config.example/tictactoe/serverConfigv2.php?v=..&company=..):
// a small HTTP server on 127.0.0.1 that the game reaches through the http_proxy setting, so no address in the
// game changes. It answers that request with a config in the payload format ServerModel.Decrypt reads (Encode);
// the config is the JSON file it is given (default: serverConfig.json beside it), read at each request, or what
// a test hands it. Start: dotnet run --project stubs/ConfigServer [-- --port N] [--config FILE]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public sealed class ConfigServer : IDisposable
{
    public const string ConfigPath = "/tictactoe/serverConfigv2.php";

    /// <summary>The payload's alphabet: each value is written as two of its letters (base 66).</summary>
    private const string Alphabet = "e7NjchMCEGgTpsx3mKXbVPiAqn8DLzWo_6.tvwJQ-R0OUrSak954fd2FYyuH~1lIBZ";

    private readonly TcpListener m_Listener;
    private readonly Func<string> m_Answer;
    private int m_Answered;

    /// <summary>Listens on 127.0.0.1:port (0: a free port) and answers the config request with answer().</summary>
    public ConfigServer(int port, Func<string> answer)
    {
        m_Answer = answer;
        m_Listener = new TcpListener(IPAddress.Loopback, port);
        m_Listener.Start();
        Port = ((IPEndPoint)m_Listener.LocalEndpoint).Port;
        Task.Run(Serve);
    }

    public int Port { get; private set; }

    /// <summary>How many config requests have been answered.</summary>
    public int Answered
    {
        get { return Volatile.Read(ref m_Answered); }
    }

    public static void Main(string[] args)
    {
        var port = 8765;
        var config = Path.Combine(AppContext.BaseDirectory, "serverConfig.json");
        for (var i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--port") port = int.Parse(args[++i]);
            else if (args[i] == "--config") config = Path.GetFullPath(args[++i]);
        }
        using (var server = new ConfigServer(port, () => Encode(File.ReadAllText(config))))
        {
            Console.WriteLine("config server on 127.0.0.1:" + server.Port + " serving " + config);
            Console.WriteLine("start the game with http_proxy=http://127.0.0.1:" + server.Port + " (Ctrl+C stops)");
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>The payload ServerModel.Decrypt reads: a per-message key of 66 values (each shifted by the
    /// SHA-256 hex of key), the SHA-256 hex of the text's character codes written one after another, then each
    /// character shifted by the message key.</summary>
    public static string Encode(string text, string key = "")
    {
        var n = Alphabet.Length;
        var keyHash = Sha256(key);
        var random = new Random();
        var messageKey = new int[n];
        var payload = new StringBuilder();
        for (var i = 0; i < n; i++)
        {
            messageKey[i] = random.Next(0, 256);
            Pair(payload, messageKey[i] + keyHash[i % keyHash.Length]);
        }
        var codes = new StringBuilder();
        foreach (var c in text)
        {
            codes.Append((int)c);
        }
        payload.Append(Sha256(codes.ToString()));
        for (var i = 0; i < text.Length; i++)
        {
            Pair(payload, text[i] + messageKey[i % n]);
        }
        return payload.ToString();
    }

    public void Dispose()
    {
        m_Listener.Stop();
    }

    private static void Pair(StringBuilder payload, int value)
    {
        payload.Append(Alphabet[value / Alphabet.Length]).Append(Alphabet[value % Alphabet.Length]);
    }

    private static string Sha256(string value)
    {
        var hex = new StringBuilder();
        foreach (var b in SHA256.HashData(Encoding.UTF8.GetBytes(value)))
        {
            hex.Append(b.ToString("x2"));
        }
        return hex.ToString();
    }

    private async Task Serve()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await m_Listener.AcceptTcpClientAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(() => Answer(client));
        }
    }

    /// <summary>Reads one request (a proxy receives the absolute URL) and answers it, then closes.</summary>
    private void Answer(TcpClient client)
    {
        using (client)
        {
            var stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.ASCII);
            var request = reader.ReadLine() ?? string.Empty;
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            var parts = request.Split(' ');
            var found = parts.Length > 1 && new Uri(new Uri("http://config.example"), parts[1]).AbsolutePath == ConfigPath;
            var body = Encoding.UTF8.GetBytes(found ? m_Answer() : string.Empty);
            var head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Type: text/plain\r\nContent-Length: "
                + body.Length + "\r\nConnection: close\r\n\r\n";
            stream.Write(Encoding.ASCII.GetBytes(head));
            stream.Write(body);
            stream.Flush();
            Console.WriteLine("config server: " + request + (found ? " -> 200" : " -> 404"));
            if (found) Interlocked.Increment(ref m_Answered);
        }
    }
}
