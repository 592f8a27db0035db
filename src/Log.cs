using System;

namespace Obsalin
{
	/// <summary>
	/// One line of the log.
	/// </summary>
	public class Log
	{
		public DateTime Time { get; set; }
		public string Category { get; set; }
		public string Message { get; set; }
	}
}
