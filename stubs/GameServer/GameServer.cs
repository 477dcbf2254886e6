// Stand-in for the game's own server and the DAU counter: an HttpListener on a free loopback port that reads Kiwi_WWW's POST (userId, osType, clientVersion, sendData) and answers an SP.RESPONSE as JSON; a purchase is granted (R0100) only with the signature the billing stand-in gives its originalJson, else refused (R0110); a DAU ping (GET /cwidget/ID/...) is counted with a console line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class GameServer
{
	public class Received
	{
		public string userId, osType, clientVersion;
		public JObject sendData;
	}

	HttpListener listener;
	public string serverVersion = "1.0";
	public string url { get; private set; }
	readonly List<Received> received = new List<Received>();

	// Copies of the requests answered so far, oldest first.
	public List<Received> requests { get { lock (received) return new List<Received>(received); } }

	public void Start()
	{
		for (int tries = 0; listener == null; tries++)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			var l = new HttpListener();
			l.Prefixes.Add("http://127.0.0.1:" + port + "/");
			try { l.Start(); listener = l; url = "http://127.0.0.1:" + port + "/"; }
			catch (HttpListenerException) { l.Close(); if (tries > 20) throw; }
		}
		var running = listener;
		Task.Run(async () =>
		{
			while (running.IsListening)
			{
				HttpListenerContext c;
				try { c = await running.GetContextAsync(); }
				catch (Exception) { break; }
				try { Answer(c); } catch (Exception) { }
			}
		});
	}

	public void Stop()
	{
		if (listener == null) return;
		listener.Close();
		listener = null;
	}

	// The DAU pings counted so far (a GET of /cwidget/ID/...).
	public int dauPings;

	void Answer(HttpListenerContext c)
	{
		string[] path = c.Request.Url.AbsolutePath.Split('/');
		if (path.Length > 2 && path[1] == "cwidget")
		{
			Console.WriteLine("[GameServer] DAU ping " + Interlocked.Increment(ref dauPings) + " from " + path[2]);
			c.Response.Close();
			return;
		}
		string body;
		using (var r = new StreamReader(c.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
		string reply;
		int status = 200;
		try { reply = Respond(body); }
		catch (Exception e) { status = 400; reply = JsonConvert.SerializeObject(new { error = e.Message }); }
		byte[] b = Encoding.UTF8.GetBytes(reply);
		c.Response.StatusCode = status;
		c.Response.ContentType = "application/json";
		c.Response.ContentLength64 = b.Length;
		c.Response.OutputStream.Write(b, 0, b.Length);
		c.Response.Close();
	}

	string Respond(string body)
	{
		JObject post = JObject.Parse(body);
		string sd = (string)post["sendData"];
		var req = new Received
		{
			userId = (string)post["userId"],
			osType = (string)post["osType"],
			clientVersion = (string)post["clientVersion"],
			sendData = string.IsNullOrEmpty(sd) ? new JObject() : JObject.Parse(sd)
		};
		lock (received) received.Add(req);

		var res = new JObject { ["RESPONSE_COMMON"] = new JObject { ["serverVersion"] = serverVersion, ["result"] = "R0000" } };
		JToken purchase = req.sendData["REQUEST_PURCHASE_ANDROID"];
		if (purchase != null)
			res["RESPONSE_PURCHASE"] = new JObject { ["result"] = (string)purchase["signature"] == AndroidInAppPurchaseManager.Sign((string)purchase["originalJson"]) ? "R0100" : "R0110" };
		if (req.sendData["REQUEST_TIME"] != null)
			res["RESPONSE_TIME"] = new JObject { ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
		if (req.sendData["REQUEST_VERSION"] != null)
			res["RESPONSE_VERSION"] = new JObject { ["serverVersion"] = serverVersion };
		return res.ToString(Formatting.None);
	}
}
