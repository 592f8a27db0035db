using System;
using System.Diagnostics;
using System.Threading.Tasks;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
	/// <summary>
	/// Looks elements up on the browser's page without throwing.
	/// </summary>
	public class AppDriver
	{
		AppBrowser Browser;

		public AppDriver(AppBrowser browser)
		{
			Browser = browser;
		}

		/// <summary>
		/// The first element that matches selector; null for no match, no browser, and an empty or
		/// invalid selector. Unless silent, the failure goes to the debug output.
		/// </summary>
		public async Task<HtmlElement> FindElementSafe(string selector, bool silent)
		{
			try
			{
				return Browser == null || string.IsNullOrEmpty(selector) ? null : await Browser.QuerySelectorAsync(selector);
			}
			catch (Exception ex)
			{
				if (!silent) Debug.WriteLine($"{selector}: {ex.Message}");
				return null;
			}
		}

		public async Task<HtmlElement> WaitElementSafe(string selector, bool silent, int timeoutMs)
		{
			for (var waited = 0; ; waited += 100)
			{
				var element = await FindElementSafe(selector, silent);
				if (element != null || waited >= timeoutMs) return element;
				await Task.Delay(100);
			}
		}

		public Task DisposeAsync()
		{
			Browser = null;
			return Task.CompletedTask;
		}
	}
}
