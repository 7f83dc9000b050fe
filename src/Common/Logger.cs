/*
 * Appends exception and error reports to a daily log file named by date and application role. It
 * can also hook process-wide handlers so that unhandled exceptions from UI threads, other threads
 * and unobserved tasks reach the same file. LogException and LogError each build a block framed by
 * separator lines and pass it to WriteToFile. WriteToFile resolves the directory through
 * GetLogDirectory on every write and appends under one lock. The role is read when each entry is
 * written, so changing it sends later entries to a different file. Failures inside logging are
 * swallowed rather than thrown to the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
namespace DualQrScreen.Common
{
    /// <summary>
    /// 日志记录器 记录异常信息和运行错误到本地文件 支持控制端和投屏端角色区分
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Serializes WriteToFile calls within this process only; other processes appending to the
        /// same file are not covered by it.
        /// </summary>
        private static readonly object _syncLock = new object(); // 线程安全锁

        /// <summary>
        /// 应用角色标识 用于日志文件名区分 control=控制端 client=投屏端
        /// </summary>
        private static string _appRole = "app";

        /// <summary>
        /// 设置或获取应用角色
        /// </summary>
        public static string AppRole
        {
            get { return _appRole; }
            // Null or blank values fall back to "app"; otherwise the value is trimmed and
            // lower-cased, so " Control " becomes "control", which then appears in the log file
            // name.
            set { _appRole = string.IsNullOrWhiteSpace(value) ? "app" : value.Trim().ToLowerInvariant(); }
        }

        public static string GetLogDirectory()
        {
            try
            {
                // The preferred location is a Logs folder under the directory DbHelper reports as
                // the application root; any exception from either call switches to the fallback
                // below.
                string logDir = Path.Combine(DbHelper.GetAppRootDirectory(), "Logs");
                DbHelper.CreateDirectoryWithFullControl(logDir);
                return logDir;
            }
            catch (Exception)
            {
                string fallback = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
                // Creation errors are ignored, so the fallback path is returned even if it does
                // not exist, and the later file open then fails silently inside WriteToFile.
                try { if (!Directory.Exists(fallback)) Directory.CreateDirectory(fallback); } catch { }
                return fallback;
            }
        }

        private static bool _globalHandlersInitialized = false;

        public static void InitGlobalExceptionHandling(string appRole)
        {
            // The role is updated on every call, even when an earlier call already attached the
            // handlers.
            AppRole = appRole;
            if (_globalHandlersInitialized) return;
            _globalHandlersInitialized = true;
            try
            {
                // This must run before the first window is created; otherwise it throws, the catch
                // below swallows the exception, and none of the three handlers is attached.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += (s, e) => LogException(e.Exception, "UIThread");
                AppDomain.CurrentDomain.UnhandledException += (s, e) => {
                    if (e.ExceptionObject is Exception ex)
                    {
                        LogException(ex, $"NonUIThread IsTerminating={e.IsTerminating}");
                    }
                    else if (e.ExceptionObject != null)
                    {
                        LogError($"UnhandledException object: {e.ExceptionObject}", "NonUIThread");
                    }
                };
                // SetObserved marks the task exception as handled after logging, so it is not
                // escalated even when the runtime is configured to terminate on unobserved task
                // exceptions.
                TaskScheduler.UnobservedTaskException += (s, e) => { LogException(e.Exception, "UnobservedTask"); e.SetObserved(); };
            }
            catch (Exception) { }
        }

        public static void LogException(Exception ex, string context = "")
        {
            if (ex == null) return;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("========================================");
                sb.AppendLine($"时间: {DateTime.Now}  角色: {_appRole.ToUpperInvariant()} {(string.IsNullOrEmpty(context) ? "" : $"位置: {context}")}");
                Exception current = ex;
                int level = 0;
                // Walks the InnerException chain, prefixing each block after the first with its
                // depth; an exception wrapping one inner exception yields a plain block followed
                // by one tagged [内层1].
                while (current != null)
                {
                    string prefix = level > 0 ? $"[内层{level}] " : "";
                    sb.AppendLine($"{prefix}类型: {current.GetType().FullName}");
                    sb.AppendLine($"{prefix}消息: {current.Message}");
                    if (!string.IsNullOrEmpty(current.Source)) sb.AppendLine($"{prefix}来源: {current.Source}");
                    if (!string.IsNullOrEmpty(current.StackTrace))
                    {
                        sb.AppendLine($"{prefix}堆栈:");
                        sb.AppendLine(current.StackTrace);
                    }
                    current = current.InnerException;
                    level++;
                }
                sb.AppendLine("========================================");
                WriteToFile(sb.ToString());
            }
            catch { }
        }

        public static void LogError(string message, string context = "")
        {
            // Null, empty or whitespace-only messages write nothing.
            if (string.IsNullOrWhiteSpace(message)) return;
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("========================================");
                sb.AppendLine($"时间: {DateTime.Now}  角色: {_appRole.ToUpperInvariant()} {(string.IsNullOrEmpty(context) ? "" : $"位置: {context}")}");
                sb.AppendLine($"消息: {message}");
                sb.AppendLine("========================================");
                WriteToFile(sb.ToString());
            }
            catch { }
        }

        private static void WriteToFile(string text)
        {
            lock (_syncLock)
            {
                try
                {
                    string logDir = GetLogDirectory();
                    // Creates one file per local calendar day and role in the form
                    // yyyy-MM-dd_role.log, so with role "client" every entry of a day lands in
                    // that day's _client.log file.
                    string logName = $"{DateTime.Now:yyyy-MM-dd}_{_appRole}.log";
                    // Append mode creates the file if it is absent, and FileShare.ReadWrite lets
                    // viewers or other writers keep it open while this call appends.
                    using (var fs = new FileStream(Path.Combine(logDir, logName), FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    using (var sw = new StreamWriter(fs, Encoding.UTF8))
                    {
                        sw.Write(text);
                        sw.Flush();
                    }
                }
                catch (Exception) { }
            }
        }
    }
}
