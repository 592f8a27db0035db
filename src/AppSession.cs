/*
 * Holds the mutable state of one session: its settings, search inputs, paging and scroll counters,
 * status flags, the targets, results and logs collected, and insert, update and ignored tallies.
 * The constructor gives every property a starting value, and SetData later swaps in new result and
 * log lists while stamping the time of the change in UTC.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using Obsalin;


namespace Obsalin
{
	public class AppSession
	{
		public string Code { get; set; }
		public string Name { get; set; }
		public string LastProcess { get; set; }
		public string SearchKeyword { get; set; }
		public string Category { get; set; }
		public string Country { get; set; }

		public int TargetLimit { get; set; }
		public bool IsDebug { get; set; }
		public bool IsLoadImage { get; set; }
		public int Page { get; set; }
		public int ScrollKe { get; set; }
		public bool IsProcessing { get; set; }
		public bool IsStopScroll { get; set; }
		/// <summary>
		/// Seconds CountWaiting waits; -1 for the default 5.
		/// </summary>
		public int WaktuTungguFiturLain { get; set; }

		public AppSettings Cfg { get; set; }
		public List<LeadTarget> Targets { get; set; }
		public List<Lead> Results   { get; set; }
		public List<Log> Logs { get; set; }
		public List<string> ListIds { get; set; }
		public List<string> ListIdsStr { get; set; }

		public int JmlInsert { get; set; }
		public int JmlUpdate { get; set; }
		public int JmlIgnored { get; set; }
		public DateTime LastUpdate { get; set; }

		/// <summary>
		/// Starts with empty, non-null lists, zero tallies, page and scroll counters at 1 and a
		/// target limit of 10.
		/// </summary>
		public AppSession(string code, string name, AppSettings cfg)
		{
			Code = code;
			Name = name;
			LastProcess = "";
			SearchKeyword = "";
			Category = "";
			Country = "";
			TargetLimit = 10;
			IsDebug = false;
			IsLoadImage = false;
			Page = 1;
			ScrollKe = 1;
			IsProcessing = false;
			IsStopScroll = false;
			WaktuTungguFiturLain = -1;

			Cfg = cfg;
			Targets = new List<LeadTarget>();
			Results = new List<Lead>();
			Logs = new List<Log>();
			ListIds = new List<string>();
			ListIdsStr = new List<string>();

			JmlInsert = 0;
			JmlUpdate = 0;
			JmlIgnored = 0;
			LastUpdate = DateTime.UtcNow;
		}

		/// <summary>
		/// Stores the passed list references themselves, not copies, so later edits by the caller
		/// show here.
		/// </summary>
		public void SetData(List<Lead> results, List<Log> logs) {
			Results = results;
			Logs = logs;
			LastUpdate = DateTime.UtcNow;
		}
	}
}
