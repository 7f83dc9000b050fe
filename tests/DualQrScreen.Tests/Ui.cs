using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DualQrScreen.Common;

// The tests share one window and one AppSettings.db: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DualQrScreen.Tests
{
	/// <summary>
	/// Runs the console's forms on one UI thread, as Program.Main does, and closes every message box
	/// they open (answering <see cref="Answer"/>) so a handler never waits for a person.
	/// </summary>
	public static class Ui
	{
		private static Control _marshal;
		private static Thread _thread;
		private static Form1 _form;
		public static readonly List<string> Messages = new List<string>();
		public static DialogResult Answer = DialogResult.Yes;
		public static Func<Form, bool> OnDialog;
		public static string[] FilesToPick;
		private static readonly HashSet<Form> Handled = new HashSet<Form>();

		/// <summary>Answers the next message boxes with the given result and records their texts.</summary>
		public static List<string> Expect(DialogResult answer)
		{
			lock (Messages) Messages.Clear();
			Answer = answer;
			return Messages;
		}

		private static void Start()
		{
			// A program that ended (full exit) left its registration dialogs on the old UI thread.
			Global.Dia = null;
			Global.Dia1 = null;
			ManualResetEvent ready = new ManualResetEvent(false);
			_thread = new Thread(() =>
			{
				_marshal = new Control();
				_marshal.CreateControl();
				IntPtr handle = _marshal.Handle;
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += (s, e) => CloseDialogs();
				timer.Start();
				ready.Set();
				Application.Run();
				// Application.Exit (the program's full exit) ended this loop: the next call starts anew.
				_marshal = null;
			});
			_thread.SetApartmentState(ApartmentState.STA);
			_thread.IsBackground = true;
			_thread.Start();
			ready.WaitOne();
		}

		public static void Run(Action action)
		{
			Exception error = null;
			bool done = false;
			Action wrapped = () =>
			{
				try { action(); }
				catch (Exception e) { error = e; }
				done = true;
			};
			if (Thread.CurrentThread == _thread) wrapped();
			while (!done)
			{
				// A loop that the program's full exit ended (or whose marshalling control it disposed)
				// runs nothing more: start a new one.
				if (_thread == null || !_thread.IsAlive || _marshal == null || _marshal.IsDisposed || !_marshal.IsHandleCreated) Start();
				Control marshal = _marshal;
				Thread thread = _thread;
				try
				{
					marshal.BeginInvoke(wrapped);
				}
				catch (Exception)
				{
					_marshal = null;
					continue;
				}
				while (!done && thread.IsAlive && !marshal.IsDisposed) Thread.Sleep(10);
				if (!done) _marshal = null;
			}
			if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error is TargetInvocationException ? error.InnerException : error).Throw();
		}

		public static T Run<T>(Func<T> func)
		{
			T result = default(T);
			Run(() => { result = func(); });
			return result;
		}

		/// <summary>The main window, created and shown as Program.Main does; one for the whole run.</summary>
		public static Form1 Form
		{
			get
			{
				if (_form == null || _form.IsDisposed) _form = Run(() => { Form1 form = new Form1(); form.Show(); return form; });
				return _form;
			}
		}

		/// <summary>Calls one of the form's own (private) handlers or helpers on the UI thread.</summary>
		public static object Call(string method, params object[] args)
		{
			return Run(() => typeof(Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, args));
		}

		public static void Click(string handler)
		{
			Call(handler, null, EventArgs.Empty);
		}

		public static T Field<T>(string name)
		{
			return Run(() => (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form));
		}

		public static void SetField(string name, object value)
		{
			Run(() => typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, value));
		}

		public static bool WaitFor(Func<bool> condition, int seconds = 20)
		{
			DateTime until = DateTime.Now.AddSeconds(seconds);
			while (DateTime.Now < until)
			{
				if (Run(condition)) return true;
				Thread.Sleep(100);
			}
			return false;
		}

		private static void CloseDialogs()
		{
			foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
			{
				if (dialog.GetType().Name == "MessageBoxForm")
				{
					FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					lock (Messages) Messages.Add(dialog.Text + ": " + text?.GetValue(dialog));
					dialog.DialogResult = Answer;
				}
				else if (dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog) is FileDialog fileDialog)
				{
					typeof(FileDialog).GetField("fileNames", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(fileDialog, FilesToPick);
					dialog.DialogResult = FilesToPick == null ? DialogResult.Cancel : DialogResult.OK;
				}
				else if (Handled.Add(dialog))
				{
					dialog.FormClosed += (s, e) => Handled.Remove(dialog);
					// Posted, not run here: Mono does not tick a timer again while its handler runs, and
					// a handler may open the next dialog.
					dialog.BeginInvoke((Action)(() =>
					{
						if (OnDialog == null || !OnDialog(dialog)) dialog.DialogResult = DialogResult.Cancel;
					}));
				}
			}
		}
	}
}
