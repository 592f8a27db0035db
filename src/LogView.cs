/*
 * Shows log lines in a grid while letting any thread add them. AddData only queues a line, and a
 * 250 ms Windows Forms timer, ticking on the UI thread, drains the queue into Datas and refreshes
 * the grid. The clear button does not empty the list; it only raises ClearLog.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
	/// <summary>
	/// The log: lines added from any thread show at the next tick; its clear button raises ClearLog.
	/// </summary>
	public class LogView : DataView<Log>
	{
		readonly ConcurrentQueue<Log> Incoming = new();
		readonly Timer TimerShow = new() { Interval = 250, Enabled = true };
		readonly Button BtnClear = new() { Dock = DockStyle.Bottom };

		public event EventHandler ClearLog;

		public LogView()
		{
			Controls.Add(BtnClear);
			BtnClear.Click += (_, __) => ClearLog?.Invoke(this, EventArgs.Empty);
			TimerShow.Tick += (_, __) =>
			{
				while (Incoming.TryDequeue(out var log))
				{
					Datas.Add(log);
					// The grid is rebound once for each dequeued line, so a burst of lines rebinds
					// it several times in one tick.
					AdaPerubahan = true;
				}
			};
			Translate();
		}

		public void AddData(string tool, string message, string category = R.Info_General, bool toDebug = false)
		{
			Incoming.Enqueue(new Log { Time = DateTime.Now, Category = category, Message = message });
			if (toDebug) Debug.WriteLine($"[{tool}] {category}: {message}");
		}

		public void Add(string message, string category, bool toDebug) => AddData(nameof(LogView), message, category, toDebug);

		public void Translate() => BtnClear.Text = BaseConfig<CT>.Current.Clear;

		protected override void Dispose(bool disposing)
		{
			// Disposing the timer with the control stops its ticks.
			if (disposing) TimerShow.Dispose();
			base.Dispose(disposing);
		}
	}
}
