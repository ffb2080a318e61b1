using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Branevik.Tests.Support
{
	/// <summary>
	/// Runs every test body on one long-lived STA thread, the program's UI thread, answers the
	/// message boxes (keeping their texts) and file dialogs (with OK) the code under test shows,
	/// and sets up a host folder.
	/// </summary>
	public static class Ui
	{
		private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
		public static readonly List<string> Messages = new List<string>();

		static Ui()
		{
			Thread thread = new Thread(() => { foreach(Action a in work.GetConsumingEnumerable()) a(); });
			thread.SetApartmentState(ApartmentState.STA);
			thread.IsBackground = true;
			thread.Start();
		}

		public static void Run(Action body)
		{
			Exception error = null;
			using(ManualResetEventSlim done = new ManualResetEventSlim())
			{
				work.Add(() =>
				{
					Messages.Clear();
					System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 };
					answer.Tick += (s, e) => AnswerMessageBoxes();
					answer.Start();
					try { body(); }
					catch(Exception e) { error = e; }
					finally
					{
						answer.Dispose();
						foreach(Form f in new List<Form>(OpenForms())) f.Dispose();
						done.Set();
					}
				});
				done.Wait();
			}
			if(error != null) ExceptionDispatchInfo.Capture(error).Throw();
		}

		public static List<Form> OpenForms()
		{
			List<Form> forms = new List<Form>();
			foreach(Form f in Application.OpenForms) forms.Add(f);
			return forms;
		}

		private static void AnswerMessageBoxes()
		{
			foreach(Form f in OpenForms())
			{
				if(!f.Visible) continue;
				if(f.GetType().Name == "DialogForm")
				{
					// a file dialog takes the file name it was given once it has read its folder
					object dialog = Get<object>(f, "owner");
					Thread reading = Get<Thread>(Get<object>(dialog, "vfs"), "worker");
					if(reading == null || !reading.IsAlive) Get<Button>(dialog, "openSaveButton").PerformClick();
				}
				else if(f.GetType().Name == "MessageBoxForm")
				{
					Messages.Add(Get<string>(f, "msgbox_text"));
					f.DialogResult = DialogResult.OK;
					f.Close();
				}
			}
		}

		/// <summary>
		/// Pumps the message loop until the condition holds.
		/// </summary>
		public static void WaitFor(Func<bool> condition, int seconds = 20)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while(!condition())
			{
				if(watch.Elapsed.TotalSeconds > seconds) throw new TimeoutException("condition not met in time");
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		public static void Pump(int milliseconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while(watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		public static T Get<T>(object target, string field)
		{
			for(Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo info = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if(info != null) return (T)info.GetValue(target);
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		/// <summary>
		/// A new host folder (TRA_DIR) whose tra.ini names a running host, this process, and a copy
		/// of the host stand-in's sample report as the active report. Returns the report's path.
		/// </summary>
		public static string NewHostFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "tra-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.SetEnvironmentVariable("TRA_DIR", dir);
			string report = Path.Combine(dir, "report.ini");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "report.ini"), report);
			File.WriteAllText(Path.Combine(dir, "tra.ini"), string.Format(
				"[TRA]\nVersion=9.1\nProcessId={0}\nActiveReport={1}\n", Process.GetCurrentProcess().Id, report));
			return report;
		}
	}
}
