using System.Collections.Concurrent;
using System.Net.Http;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocket4Net;

namespace DualQrScreen
{
	// TMS 연결 상태 열거형
	public enum TmsConnectionState
	{
		Disconnected,   // 연결 끊김
		Connecting,     // 연결 중
		Connected       // 연결됨
	}
}
