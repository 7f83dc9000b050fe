/*
 * Connect opens a socket whose Opened event sends a login packet, and the server's login answer
 * decides whether the link counts as connected. Any other packet goes to the onPacketReceived
 * callback with its action name, while SendPacket sends only after an OK login answer. When the
 * current socket closes, the processor reports Disconnected and, unless Disconnect ran, starts a
 * new Connect five seconds later. The file also holds a sequential media downloader into folders
 * under the app root, a path helper for ScheduledCatalog.ini and a small INI reader and writer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DualQrScreen.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocket4Net;

namespace DualQrScreen
{
	/// <summary>
	/// The console's WebSocket link to the central TMS: logs in with the terminal's credentials, hands
	/// every packet the server pushes to the form, sends packets while logged in, and reconnects by
	/// itself after a dropped link until Disconnect is called or the server refuses the login.
	/// </summary>
	public class WebSocketProcessor
	{
		private readonly string _url;
		private readonly string _merchantId;
		private readonly string _key;
		private readonly string _posName;
		private readonly string _uniqueNo;
		private readonly Action<string> _logger;
		private readonly Action<TmsConnectionState> _stateUpdater;
		private readonly Action<string, JObject> _onPacketReceived;
		private readonly Action _onLoginSuccess;
		private WebSocket _socket;
		/// <summary>
		/// Set only by an OK login answer, and cleared by Disconnect and by a close of the current
		/// socket. It is volatile because the reconnect continuation runs on a thread-pool thread.
		/// </summary>
		private volatile bool _loggedIn;
		/// <summary>
		/// Blocks reconnects: Disconnect sets it, and only the start of Connect clears it.
		/// </summary>
		private volatile bool _stopped;

		public WebSocketProcessor(string url, string merchantId, string key, string posName, string uniqueNo, Action<string> logger, Action<TmsConnectionState> stateUpdater, Action<string, JObject> onPacketReceived, Action onLoginSuccess)
		{
			_url = url;
			_merchantId = merchantId;
			_key = key;
			_posName = posName;
			_uniqueNo = uniqueNo;
			_logger = logger;
			_stateUpdater = stateUpdater;
			_onPacketReceived = onPacketReceived;
			_onLoginSuccess = onLoginSuccess;
		}

		/// <summary>
		/// A socket that is open but has no accepted login counts as not connected, so SendPacket
		/// refuses to send on it.
		/// </summary>
		public bool IsConnected
		{
			get { return _loggedIn && _socket != null && _socket.State == WebSocketState.Open; }
		}

		/// <summary>
		/// Each call builds a new socket and makes it the current one. Its handlers capture that
		/// socket, so OnClosed can ignore a late Closed event from a socket that has since been
		/// replaced.
		/// </summary>
		public void Connect()
		{
			_stopped = false;
			_stateUpdater?.Invoke(TmsConnectionState.Connecting);
			_logger?.Invoke("[TMS] Connecting to " + _url + " ...");
			WebSocket socket = new WebSocket(_url);
			socket.Opened += (s, e) => SendLogin();
			socket.MessageReceived += (s, e) => OnMessage(e.Message);
			socket.Error += (s, e) => _logger?.Invoke("[TMS] Socket error: " + e.Exception?.Message);
			socket.Closed += (s, e) => OnClosed(socket);
			_socket = socket;
			socket.Open();
		}

		/// <summary>
		/// _stopped is set before the close so OnClosed schedules no reconnect. Because _socket is
		/// then null, the old socket's Closed event fails the identity check and reports no state
		/// change.
		/// </summary>
		public void Disconnect()
		{
			_stopped = true;
			_loggedIn = false;
			try { _socket?.Close(); } catch { }
			_socket = null;
		}

		/// <summary>
		/// Returns false without sending when no login is accepted, and false with a log line when
		/// Send throws. True means only that Send returned.
		/// </summary>
		public bool SendPacket(string json, string description)
		{
			if (!IsConnected) return false;
			try
			{
				_socket.Send(json);
				_logger?.Invoke("[TMS] Sent " + description);
				return true;
			}
			catch (Exception ex)
			{
				_logger?.Invoke("[TMS] Send " + description + " failed: " + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Serializes the request and sends it synchronously, then wraps the result in a completed
		/// task. The action name serves only as the log description.
		/// </summary>
		public Task<bool> SendPacketAsync(string action, object request)
		{
			return Task.FromResult(SendPacket(JsonConvert.SerializeObject(request), action));
		}

		private void SendLogin()
		{
			// The terminal key goes into both Request.Token and Body.Key, and each login carries a
			// fresh Guid as UniqueTransectionNo.
			var login = new
			{
				Header = new { Version = "1.0", Type = "Request" },
				Request = new { Action = "Login", Token = _key, Timestamp = DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'") },
				Body = new { IDPOS = _uniqueNo, MerchantId = _merchantId, Key = _key, TerminalName = _posName, UniqueTransectionNo = Guid.NewGuid().ToString() }
			};
			// _socket may already be null if Disconnect ran before the Opened event fired.
			_socket?.Send(JsonConvert.SerializeObject(login));
		}

		private void OnMessage(string message)
		{
			JObject json;
			try { json = JObject.Parse(message); }
			catch (Exception) { _logger?.Invoke("[TMS] Unreadable packet ignored"); return; }
			// Example: {"Action":"Ping"} gives "Ping", while a packet with neither field is
			// forwarded with the action "".
			string action = json["Request"]?["Action"]?.ToString() ?? json["Action"]?.ToString() ?? "";
			if (action == "Login")
			{
				// Matching ignores case, so "ok" is accepted. A missing Result counts as a
				// refusal.
				if (string.Equals(json["Body"]?["Result"]?.ToString(), "OK", StringComparison.OrdinalIgnoreCase))
				{
					_loggedIn = true;
					_logger?.Invoke("[TMS] Login accepted");
					_stateUpdater?.Invoke(TmsConnectionState.Connected);
					_onLoginSuccess?.Invoke();
				}
				else
				{
					_logger?.Invoke("[TMS] Login refused: " + (json["Body"]?["Message"]?.ToString() ?? ""));
					// Disconnect sets _stopped and nulls _socket, so the coming Closed event
					// neither reconnects nor reports. That is why Disconnected is reported here.
					Disconnect();
					_stateUpdater?.Invoke(TmsConnectionState.Disconnected);
				}
				return;
			}
			// Non-login packets reach the callback even when no login has been accepted yet.
			_logger?.Invoke("[TMS] Received " + action);
			_onPacketReceived?.Invoke(action, json);
		}

		private void OnClosed(WebSocket socket)
		{
			if (socket != _socket) return;
			_loggedIn = false;
			_stateUpdater?.Invoke(TmsConnectionState.Disconnected);
			if (_stopped) return;
			_logger?.Invoke("[TMS] Link dropped, reconnecting in 5 s ...");
			// After 5000 ms the link is rebuilt only if Disconnect has not run and no other
			// Connect has replaced this socket in the meantime.
			Task.Delay(5000).ContinueWith(t => { if (!_stopped && socket == _socket) Connect(); });
		}
	}

	public class TmsPacketRequest
	{
		public string UniqueTransectionNo { get; set; }
	}

	public class InventoryUpdateCandidate
	{
		public string ProductCode { get; set; }
		public string ProductName { get; set; }
		public string ImagePath { get; set; }
		public string ChannelCode { get; set; }
		public string Price { get; set; }
		public string ProductQuantity { get; set; }
		public string DispenseTime { get; set; }
		public string EnableStatus { get; set; }
		/// <summary>
		/// Starts as an empty dictionary so callers can add attributes without a null check.
		/// </summary>
		public Dictionary<string, string> RawFileAttributes { get; set; } = new Dictionary<string, string>();
	}

	public class DownloadMediaFile
	{
		public string Filename { get; set; }
		public string Url { get; set; }
	}

	/// <summary>Where downloaded media land: a folder of the same name under the program's root.</summary>
	public enum DownloadStoragePath
	{
		VideoContent,
		Catalog,
		VideoImage
	}

	public static class DownloadManager
	{
		private static readonly HttpClient _client = new HttpClient();

		/// <summary>Downloads every file; a failed one is logged and, once the rest are done, thrown.</summary>
		public static async Task DownloadMultipleFilesAsync(List<DownloadMediaFile> files, DownloadStoragePath storage, Action<string> log)
		{
			string folder = Path.Combine(DbHelper.GetAppRootDirectory(), storage.ToString());
			DbHelper.CreateDirectoryWithFullControl(folder);
			List<string> failed = new List<string>();
			foreach (DownloadMediaFile file in files)
			{
				try
				{
					// Files are fetched one after another. Each file is held whole in memory and
					// then written, replacing any file of the same name.
					byte[] data = await _client.GetByteArrayAsync(file.Url);
					File.WriteAllBytes(Path.Combine(folder, file.Filename), data);
					log?.Invoke("[Download] " + file.Filename + " (" + data.Length + " bytes) -> " + folder);
				}
				catch (Exception ex)
				{
					log?.Invoke("[Download] " + file.Filename + " failed: " + ex.Message);
					failed.Add(file.Filename);
				}
			}
			// Files that succeeded stay on disk even when this throws. The message lists every
			// failed name, e.g. "Download failed: a.mp4, b.jpg".
			if (failed.Count > 0) throw new IOException("Download failed: " + string.Join(", ", failed));
		}
	}

	public static class IniManager
	{
		public static string IniFilePath
		{
			get { return Path.Combine(DbHelper.GetAppRootDirectory(), "ScheduledCatalog.ini"); }
		}

		public static void EnsureCreated()
		{
			// Creates an empty UTF-8 file only when none exists and never touches existing
			// content.
			if (!File.Exists(IniFilePath)) File.WriteAllText(IniFilePath, "", Encoding.UTF8);
		}
	}

	/// <summary>Reads an INI file into sections, sets keys, and writes it back.</summary>
	public class IniParser
	{
		private readonly string _path;
		/// <summary>
		/// Names compare without case, so [Main] and [main] share one dictionary. The spelling seen
		/// first is the one written on save.
		/// </summary>
		private readonly Dictionary<string, Dictionary<string, string>> _sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

		public IniParser(string path)
		{
			_path = path;
			Dictionary<string, string> section = null;
			// A missing file gives an empty parser, and SaveSettings will then create the file.
			foreach (string raw in File.Exists(path) ? File.ReadAllLines(path, Encoding.UTF8) : new string[0])
			{
				string line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					section = GetSection(line.Substring(1, line.Length - 2));
				}
				else if (section != null && line.IndexOf('=') > 0)
				{
					// Lines are trimmed first. Key lines before any header are dropped, and lines
					// with no '=' or a leading '=' are skipped. The value is everything after the
					// first '=', so "a = b=c" stores key "a " with value " b=c", and a repeated
					// key keeps its last value.
					section[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
				}
			}
		}

		public void AddSetting(string section, string key, string value)
		{
			GetSection(section)[key] = value;
		}

		/// <summary>
		/// Rewrites the whole file from memory, so skipped lines and comments are lost. Sections
		/// are written in the order the dictionary enumerates them, each followed by a blank line.
		/// </summary>
		public void SaveSettings()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, Dictionary<string, string>> section in _sections)
			{
				sb.AppendLine("[" + section.Key + "]");
				foreach (KeyValuePair<string, string> pair in section.Value) sb.AppendLine(pair.Key + "=" + pair.Value);
				sb.AppendLine();
			}
			File.WriteAllText(_path, sb.ToString(), Encoding.UTF8);
		}

		private Dictionary<string, string> GetSection(string name)
		{
			if (!_sections.TryGetValue(name, out Dictionary<string, string> section))
			{
				section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				_sections[name] = section;
			}
			return section;
		}
	}
}
