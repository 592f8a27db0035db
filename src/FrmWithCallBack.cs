using System;
using System.IO;
using Newtonsoft.Json;
using Sunny.UI;

namespace Obsalin
{
	/// <summary>
	/// A tool window of the main window: its session lives in ToolName + ".json" beside the program.
	/// </summary>
	public class FrmWithCallBack : UIForm
	{
		public FrmWithCallBack()
		{
			ToolName = GetType().Name;
			Session = File.Exists(SessionFile) ? JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(SessionFile)) : new AppSession(ToolName, ToolName, new AppSettings());
			IsLastSessionNotCompleted = Session.IsProcessing;
		}

		public string ToolName { get; set; }

		public string Account { get; set; }

		public FrmMenu FrmMenu { get; set; }

		public AppSession Session { get; set; }

		/// <summary>
		/// The session loaded when the window was made was still processing.
		/// </summary>
		public bool IsLastSessionNotCompleted { get; set; }

		public AppBrowser Browser { get; set; }

		/// <summary>
		/// Scheme and host of the search page, with a closing slash; "" when it has none.
		/// </summary>
		public string UrlUtama => Uri.TryCreate(Session.Cfg.FilterUrls, UriKind.Absolute, out var url) ? url.GetLeftPart(UriPartial.Authority) + "/" : "";

		string SessionFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ToolName + ".json");

		public void SaveSession(bool updateTime)
		{
			if (updateTime) Session.LastUpdate = DateTime.UtcNow;
			File.WriteAllText(SessionFile, JsonConvert.SerializeObject(Session, Formatting.Indented));
		}
	}
}
