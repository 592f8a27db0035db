/*
 * Runs the main window, which opens the tool window once it is first shown, handing it this window
 * as FrmMenu and the Windows user name as Account. The tool then reports its count and latest
 * message back into two labels.
 */
using System.Windows.Forms;

namespace Obsalin
{
	/// <summary>
	/// The main window: opens the tool window and shows its result count and last message.
	/// </summary>
	public class FrmMenu : Form
	{
		readonly Label LblCount = new() { Dock = DockStyle.Top, Height = 24 };
		readonly Label LblLog = new() { Dock = DockStyle.Fill };

		public FrmMenu()
		{
			Text = "Leads";
			Width = 420;
			Height = 140;
			// The Fill label is added before the Top label, so the top strip is docked first and
			// the log takes the rest.
			Controls.Add(LblLog);
			Controls.Add(LblCount);
			Shown += (_, __) => OpenTool();
		}

		public FrmAutoscout24International OpenTool()
		{
			var tool = new FrmAutoscout24International { FrmMenu = this, Account = System.Environment.UserName };
			tool.Show(this);
			return tool;
		}

		/// <summary>
		/// For example, account "user" and count "12" show as "user: 12".
		/// </summary>
		public void CountGrid(string account, string count) => LblCount.Text = $"{account}: {count}";

		public void AddCallBackData(string account, string count) => CountGrid(account, count);

		public void MainBrowser_ShowLog(string account, string text) => LblLog.Text = text;
	}
}
