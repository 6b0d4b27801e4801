using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example as a child process with a PLAYER_PREFS file of its own, so that each run
/// starts the game as a phone would. Without a connection, http_proxy points at a closed port here.
/// </summary>
public sealed class Phone
{
    private const string Marker = "#";

    public readonly string Prefs = Path.GetTempFileName();
    public string Lang = "en_US.UTF-8";
    public string Options = "";
    public bool Connected;

    public Phone(params (string key, int value)[] saved)
    {
        File.WriteAllLines(Prefs, saved.Select(p => p.key + "=" + p.value));
    }

    /// <summary>What the game printed: [0] at the start, then one entry a command; the last holds the quit.</summary>
    public string[] Run(params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        foreach (var option in Options.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            start.ArgumentList.Add(option);
        start.Environment["PLAYER_PREFS"] = Prefs;
        start.Environment["LANG"] = Lang;
        start.Environment.Remove("LC_ALL");
        using var proxy = new Proxy(Connected);
        start.Environment["http_proxy"] = proxy.Address;
        using var process = Process.Start(start);
        process.StandardInput.Write(Marker + "\n" + string.Concat(commands.Select(c => c + "\n" + Marker + "\n")));
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output.Split("unknown command: " + Marker + "\n");
    }

    public string Saved(string key)
    {
        return File.ReadAllLines(Prefs).FirstOrDefault(l => l.StartsWith(key + "="))?.Substring(key.Length + 1);
    }

    /// <summary>A listener on 127.0.0.1 that answers every request with 200, or a closed port.</summary>
    internal sealed class Proxy : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public Proxy(bool answers)
        {
            if (!answers)
                return;
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Address => listener.Server.IsBound ? "http://" + listener.LocalEndpoint : "http://127.0.0.1:1";

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using var client = listener.AcceptTcpClient();
                    var stream = client.GetStream();
                    stream.Read(new byte[8192]);
                    stream.Write("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok"u8);
                }
            }
            catch (SocketException)
            {
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
