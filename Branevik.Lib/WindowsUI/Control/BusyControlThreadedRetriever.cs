using System;
using System.Threading;
using System.Windows.Forms;
using Branevik.Lib.Deprecated;

namespace Branevik.Lib.WindowsUI.Control
{
	/// <summary>
	/// Runs a method off the UI thread while the window stays responsive. Closing the window
	/// while it waits cancels the wait; the method's result is then dropped.
	/// </summary>
	public class BusyControlThreadedRetriever<T> : IThreadedRetriever
	{
		private readonly Form owner;
		private readonly ArglessGenericMethod<T> method;
		private volatile bool done;
		private bool canceled;
		private Exception error;
		private T result;

		public BusyControlThreadedRetriever(Form owner, BusyControl busyControl, ArglessGenericMethod<T> method)
		{
			this.owner = owner;
			this.method = method;
		}

		public T Result
		{
			get { return result; }
		}

		public Exception Error
		{
			get { return error; }
		}

		public bool IsCanceled()
		{
			return canceled;
		}

		public bool HasError()
		{
			return error != null;
		}

		public void Exec()
		{
			Thread worker = new Thread(() =>
			{
				try { result = method(); }
				catch(Exception e) { error = e; }
				finally { done = true; }
			});
			worker.IsBackground = true;
			FormClosingEventHandler closing = (sender, e) => canceled = true;
			owner.FormClosing += closing;
			try
			{
				worker.Start();
				while(!done && !canceled)
				{
					Application.DoEvents();
					Thread.Sleep(15);
				}
			}
			finally
			{
				owner.FormClosing -= closing;
			}
		}
	}
}
