// Stand-in for the game's server, not the server: it listens on 127.0.0.1 at the given port, accepts the game's
// storage uploads (POST of a JSON object of dotted keys), keeps and prints each and answers {"code":0}; a GET
// returns every upload received so far as a JSON array. StorageServer can also be started inside a test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
  public class StorageServer
  {
    private readonly List<string> m_Received = new List<string>();
    private HttpListener m_Listener;

    /// <summary>The uploads received so far, oldest first.</summary>
    public List<string> Received { get { lock (m_Received) return new List<string>(m_Received); } }

    public void Start(int port)
    {
      m_Listener = new HttpListener();
      m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
      m_Listener.Start();
      var listener = m_Listener;
      new Thread(() => Serve(listener)) { IsBackground = true }.Start();
    }

    public void Stop()
    {
      m_Listener?.Close();
      m_Listener = null;
    }

    private void Serve(HttpListener listener)
    {
      while (true)
      {
        HttpListenerContext ctx;
        try { ctx = listener.GetContext(); }
        catch (Exception) { return; } // closed
        try { Handle(ctx); }
        catch (Exception e) { Console.WriteLine("request failed: " + e.Message); }
      }
    }

    private void Handle(HttpListenerContext ctx)
    {
      string answer;
      int status = 200;
      if (ctx.Request.HttpMethod == "POST")
      {
        string body;
        using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
        if (IsObject(body))
        {
          lock (m_Received) m_Received.Add(body);
          Console.WriteLine("upload: " + body);
          answer = "{\"code\":0}";
        }
        else
        {
          status = 400;
          answer = "{\"code\":1}";
        }
      }
      else
      {
        lock (m_Received) answer = "[" + string.Join(",", m_Received) + "]";
      }
      byte[] bytes = Encoding.UTF8.GetBytes(answer);
      ctx.Response.StatusCode = status;
      ctx.Response.ContentType = "application/json";
      ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
      ctx.Response.Close();
    }

    private static bool IsObject(string body)
    {
      try
      {
        using (var doc = JsonDocument.Parse(body)) return doc.RootElement.ValueKind == JsonValueKind.Object;
      }
      catch (JsonException) { return false; }
    }
  }

  public static class Program
  {
    public static void Main(string[] args)
    {
      int port = args.Length > 0 ? int.Parse(args[0]) : 8931;
      var server = new StorageServer();
      server.Start(port);
      Console.WriteLine("game server stand-in on http://127.0.0.1:" + port + "/ (Ctrl+C to stop)");
      Thread.Sleep(Timeout.Infinite);
    }
  }
}
