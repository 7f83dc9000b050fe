// Stand-in for the customer-display client program that the console starts, finds and stops (jobs
// J3, J10, J11, J12). It renders nothing. While it runs it:
//   - holds the client's mutex and runs under the client's process name (the console's build copies
//     this apphost beside a launcher script, both under the names the console looks for);
//   - serves the client's HTTP API on 127.0.0.1 (called as 127.0.0.1 and as localhost) and the
//     ClientHttpPort setting of AppSettings.db:
//     POST /ExternalService.aspx, POST /api/client/{endpoint}?status=, GET /api/client/activity?sinceId=,
//     POST /api/client/activity/clear; each request is one row of the ClientActivityLog table, and
//     the activity answer lists those rows;
//   - "plays" the active catalog rows in position order, one each ImageDurationSeconds, and for each
//     play writes a Statistics row and sends its StatisticsModel JSON to the console's
//     DualQrScreenAdminIpc pipe.
using System.IO.Pipes;
using System.Net;
using System.Text;
using DualQrScreen.Common;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

string root = Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
string connectionString = "Data Source=" + Path.Combine(root, "AppSettings.db") + ";Default Timeout=5";
using Mutex mutex = new Mutex(true, "#4414");

string Setting(string key, string fallback)
{
	using SqliteConnection conn = new SqliteConnection(connectionString);
	conn.Open();
	SqliteCommand cmd = new SqliteCommand("SELECT Value FROM Settings WHERE Key = $key", conn);
	cmd.Parameters.AddWithValue("$key", key);
	return cmd.ExecuteScalar() as string ?? fallback;
}

void Execute(string sql, params (string Name, object Value)[] args)
{
	using SqliteConnection conn = new SqliteConnection(connectionString);
	conn.Open();
	SqliteCommand cmd = new SqliteCommand(sql, conn);
	foreach (var (name, value) in args) cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
	cmd.ExecuteNonQuery();
}

void LogActivity(string method, string path, string value)
{
	ClientActivityManager.Log(method, path + " " + value, "Serving");
	Execute("INSERT INTO ClientActivityLog (Date, Key1, Key2, Value) VALUES ($d, $k1, $k2, $v)",
		("$d", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), ("$k1", method), ("$k2", path), ("$v", value));
}

async Task Serve(HttpListenerContext context)
{
	HttpListenerRequest request = context.Request;
	string body = await new StreamReader(request.InputStream, Encoding.UTF8).ReadToEndAsync();
	string path = request.Url.AbsolutePath;
	object answer;
	int status = 200;
	if (request.HttpMethod == "POST" && path.Equals("/ExternalService.aspx", StringComparison.OrdinalIgnoreCase))
	{
		try
		{
			JObject json = JObject.Parse(body);
			answer = new { status = true, message = "Accepted " + (json["ScreenName"]?.ToString() ?? "request"), ScreenName = json["ScreenName"]?.ToString(), Fields = json.Properties().Select(p => p.Name).ToArray(), ReceivedAt = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
		}
		catch (JsonException ex)
		{
			status = 400;
			answer = new { status = false, message = "Invalid JSON: " + ex.Message };
		}
	}
	else if (request.HttpMethod == "GET" && path == "/api/client/activity")
	{
		// The state from the activity manager; the records are the ClientActivityLog rows, so that
		// the console's HTTP and database pollers see one record under one id.
		long.TryParse(request.QueryString["sinceId"], out long sinceId);
		ClientActivityResponse snapshot = ClientActivityManager.GetSnapshot(long.MaxValue);
		using SqliteConnection conn = new SqliteConnection(connectionString);
		conn.Open();
		SqliteCommand cmd = new SqliteCommand("SELECT * FROM (SELECT Id, Date, Key1, Key2, Value FROM ClientActivityLog WHERE Id > $id ORDER BY Id DESC LIMIT 100) ORDER BY Id", conn);
		cmd.Parameters.AddWithValue("$id", sinceId);
		SqliteDataReader reader = cmd.ExecuteReader();
		while (reader.Read()) snapshot.Activities.Add(new ClientActivityItem { Id = reader.GetInt64(0), Timestamp = reader[1].ToString(), ActivityType = reader[2].ToString(), Details = reader[3] + " " + reader[4], CurrentState = snapshot.CurrentState });
		answer = snapshot;
	}
	else if (request.HttpMethod == "POST" && path == "/api/client/activity/clear")
	{
		ClientActivityManager.Clear();
		answer = new { status = true, message = "Cleared" };
	}
	else if (request.HttpMethod == "POST" && path.StartsWith("/api/client/"))
	{
		answer = new { status = true, message = path.Substring("/api/client/".Length) + " = " + request.QueryString["status"] };
	}
	else
	{
		status = 404;
		answer = new { status = false, message = "Not found" };
	}
	if (path != "/api/client/activity") LogActivity(request.HttpMethod, path, status + " " + (body.Length > 80 ? body.Substring(0, 80) : body));
	byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
	context.Response.StatusCode = status;
	context.Response.ContentType = "application/json";
	await context.Response.OutputStream.WriteAsync(bytes);
	context.Response.Close();
}

async Task Play()
{
	int next = 0;
	while (true)
	{
		int seconds = Math.Max(1, int.Parse(Setting("ImageDurationSeconds", "10")));
		List<(string Id, string Name)> rows = new List<(string, string)>();
		using (SqliteConnection conn = new SqliteConnection(connectionString))
		{
			conn.Open();
			SqliteDataReader reader = new SqliteCommand("SELECT CatalogId, CatalogName FROM CatalogItems WHERE Active = 1 ORDER BY Position, Id", conn).ExecuteReader();
			while (reader.Read()) rows.Add((reader.IsDBNull(0) ? "" : reader.GetString(0), reader.IsDBNull(1) ? "" : reader.GetString(1)));
		}
		DateTime start = DateTime.Now;
		await Task.Delay(seconds * 1000);
		if (rows.Count == 0) continue;
		var (catalogId, catalogName) = rows[next++ % rows.Count];
		DateTime end = DateTime.Now;
		StatisticsDataModel stat = new StatisticsDataModel
		{
			CatalogId = long.TryParse(catalogId, out long id) ? id : 0,
			CatalogName = catalogName,
			Date = (long)(end.ToUniversalTime() - DateTime.UnixEpoch).TotalSeconds,
			StartTime = start.ToString("HH:mm:ss"),
			EndTime = end.ToString("HH:mm:ss"),
			StartTimeRunning = start.ToString("yyyy-MM-dd HH:mm:ss"),
			EndTimeRunning = end.ToString("yyyy-MM-dd HH:mm:ss"),
			TotalRunningTime = (long)(end - start).TotalSeconds,
			CompleteCycleCount = 1,
			CreatedAt = end.ToString("yyyy-MM-dd HH:mm:ss")
		};
		Execute("INSERT INTO Statistics (ScheduleId, ScheduleName, CatalogName, CatalogId, Date, StartTime, EndTime, StartTimeRunning, EndTimeRunning, TotalRunningTime, InterruptsCount, CompleteCycleCount, IsSent, CreatedAt) VALUES (0, '', $cn, $ci, $d, $s, $e, $sr, $er, $t, 0, 1, 0, $c)",
			("$cn", stat.CatalogName), ("$ci", stat.CatalogId), ("$d", stat.Date), ("$s", stat.StartTime), ("$e", stat.EndTime), ("$sr", stat.StartTimeRunning), ("$er", stat.EndTimeRunning), ("$t", stat.TotalRunningTime), ("$c", stat.CreatedAt));
		StatisticsModel model = new StatisticsModel { MerchantName = Setting("Tms_MerchantId", ""), Key = Setting("Tms_Key", ""), PosName = Setting("Tms_PosName", ""), Statistics = stat };
		try
		{
			using NamedPipeClientStream pipe = new NamedPipeClientStream(".", "DualQrScreenAdminIpc", PipeDirection.InOut);
			pipe.Connect(2000);
			byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(model));
			pipe.Write(json, 0, json.Length);
		}
		catch (Exception ex)
		{
			ClientActivityManager.Log("Statistics", "Console pipe not reached: " + ex.Message, "Playing");
		}
	}
}

HttpListener listener = new HttpListener();
string port = Setting("ClientHttpPort", "8080");
// The console calls it both as 127.0.0.1 and as localhost (NotifyClientAsync, PollTmsStatusAsync).
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Prefixes.Add("http://localhost:" + port + "/");
listener.Start();
ClientActivityManager.Log("Start", "Client screen stand-in listening", "Running");
_ = Task.Run(Play);
while (true)
{
	HttpListenerContext context = await listener.GetContextAsync();
	_ = Task.Run(() => Serve(context));
}
