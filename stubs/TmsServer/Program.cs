// Stand-in for the central TMS server that the console talks to (jobs J7-J10). It serves, on
// 127.0.0.1 only:
//   POST /tms/api     ACTION=MERCHANTID answers the rows of terminals.json (id, MERCHANTID, KEY, status)
//   POST /client/API  update-state notices and pushed statistics; each body is kept in http.jsonl
//   WebSocket (any path) the console's link: a login is checked against terminals.json and a wrong
//                     key is refused; every other frame is kept in ws.jsonl
//   POST /push        sends the request body (a packet file) to every logged-in console
//   GET  /media/{f}   the media files that packets point at (media/ beside this file)
// Start: dotnet run --project stubs/TmsServer -- --urls http://127.0.0.1:5080 [--data DIR]
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
string root = AppContext.BaseDirectory;
string dataDir = Path.GetFullPath(builder.Configuration["data"] ?? Path.Combine(root, "tms-data"));
Directory.CreateDirectory(dataDir);
var terminals = JsonNode.Parse(File.ReadAllText(Path.Combine(root, "terminals.json"))).AsArray();
var gates = new ConcurrentDictionary<WebSocket, SemaphoreSlim>();
var consoles = new ConcurrentDictionary<WebSocket, bool>();
var fileLock = new object();

void Keep(string file, string text)
{
	lock (fileLock) File.AppendAllText(Path.Combine(dataDir, file), text.Replace("\r", "").Replace("\n", " ") + "\n");
}

async Task Send(WebSocket socket, string text)
{
	SemaphoreSlim gate = gates.GetOrAdd(socket, _ => new SemaphoreSlim(1));
	await gate.WaitAsync();
	try { await socket.SendAsync(Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text, true, CancellationToken.None); }
	finally { gate.Release(); }
}

app.UseWebSockets();

app.MapPost("/tms/api", async (HttpRequest request) =>
{
	JsonNode body = JsonNode.Parse(await new StreamReader(request.Body).ReadToEndAsync());
	if (body?["ACTION"]?.ToString() != "MERCHANTID") return Results.BadRequest(new { message = "unknown ACTION" });
	return Results.Text(new JsonObject { ["data"] = terminals.DeepClone() }.ToJsonString(), "application/json");
});

app.MapPost("/client/API", async (HttpRequest request) =>
{
	Keep("http.jsonl", await new StreamReader(request.Body).ReadToEndAsync());
	return Results.Json(new { status = true, message = "OK" });
});

app.MapPost("/push", async (HttpRequest request) =>
{
	string packet = await new StreamReader(request.Body).ReadToEndAsync();
	JsonNode.Parse(packet);
	int sent = 0;
	foreach (WebSocket socket in consoles.Keys.Where(s => s.State == WebSocketState.Open))
	{
		await Send(socket, packet);
		sent++;
	}
	return Results.Json(new { sent });
});

app.MapGet("/media/{file}", (string file) =>
{
	string path = Path.Combine(root, "media", Path.GetFileName(file));
	return File.Exists(path) ? Results.File(path, "application/octet-stream") : Results.NotFound();
});

app.Use(async (context, next) =>
{
	if (!context.WebSockets.IsWebSocketRequest)
	{
		await next();
		return;
	}
	using WebSocket socket = await context.WebSockets.AcceptWebSocketAsync();
	bool loggedIn = false;
	byte[] buffer = new byte[64 * 1024];
	while (socket.State == WebSocketState.Open)
	{
		using MemoryStream message = new MemoryStream();
		WebSocketReceiveResult result;
		do
		{
			result = await socket.ReceiveAsync(buffer, CancellationToken.None);
			message.Write(buffer, 0, result.Count);
		} while (!result.EndOfMessage);
		if (result.MessageType == WebSocketMessageType.Close) break;
		string text = Encoding.UTF8.GetString(message.ToArray());
		JsonNode packet = JsonNode.Parse(text);
		if (packet?["Request"]?["Action"]?.ToString() != "Login")
		{
			Keep("ws.jsonl", text);
			continue;
		}
		string merchantId = packet["Body"]?["MerchantId"]?.ToString();
		string key = packet["Body"]?["Key"]?.ToString();
		loggedIn = terminals.Any(t => t["MERCHANTID"]?.ToString() == merchantId && t["KEY"]?.ToString() == key);
		Keep("logins.jsonl", JsonSerializer.Serialize(new { merchantId, accepted = loggedIn }));
		var answer = new { Header = new { Version = "1.0", Type = "Response" }, Request = new { Action = "Login" }, Body = new { Result = loggedIn ? "OK" : "FAIL", Message = loggedIn ? "" : "Unknown merchant id or key" } };
		await Send(socket, JsonSerializer.Serialize(answer));
		if (loggedIn) consoles.TryAdd(socket, true);
	}
	consoles.TryRemove(socket, out _);
	gates.TryRemove(socket, out _);
});

app.Run();
