using System.Threading.Tasks;
using System.Windows.Forms;
using WebView2.DevTools.Dom;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
	/// <summary>
	/// The tool window's embedded browser: opens pages and answers selectors on the page it holds.
	/// </summary>
	public class AppBrowser
	{
		readonly FrmWithCallBack Owner;
		WebView2DevToolsContext Dom;

		public AppBrowser(FrmWithCallBack owner)
		{
			Owner = owner;
		}

		public Microsoft.Web.WebView2.WinForms.WebView2 WebView { get; } = new() { Dock = DockStyle.Fill };

		/// <summary>
		/// True from the start of a navigation until its page has loaded or failed.
		/// </summary>
		public bool IsLoading { get; private set; }

		public Task InitBrowser() => InitDriver("");

		/// <summary>
		/// Opens url, or the search page of the settings when url is empty.
		/// </summary>
		public async Task InitDriver(string url)
		{
			if (Dom == null)
			{
				await WebView.EnsureCoreWebView2Async();
				WebView.CoreWebView2.NavigationStarting += (_, __) => IsLoading = true;
				WebView.CoreWebView2.NavigationCompleted += (_, __) => IsLoading = false;
				Dom = await WebView.CoreWebView2.CreateDevToolsContextAsync();
			}
			await NavigateAndWaitAsync(string.IsNullOrEmpty(url) ? Owner.Session.Cfg.FilterUrls : url, 30000);
		}

		public void DisposeBrowser() => WebView.Dispose();

		public async Task NavigateAndWaitAsync(string url, int timeoutMs)
		{
			WebView.CoreWebView2.Navigate(url);
			await global::Module1.BlockAndWaitForPageLoadAsync(this, timeoutMs / 1000);
		}

		public Task<string> InvokeScriptAsync(string script) => WebView.CoreWebView2.ExecuteScriptAsync(script);

		public Task<HtmlElement> this[string selector] => QuerySelectorAsync(selector);

		public Task<HtmlElement> QuerySelectorAsync(string selector) => Dom.QuerySelectorAsync(selector);

		public async Task<string> InnerTextAsync(string selector)
		{
			var element = await QuerySelectorAsync(selector);
			return element == null ? null : await element.GetInnerTextAsync();
		}

		public Task StopLoadingAsync()
		{
			WebView.CoreWebView2.Stop();
			return Task.CompletedTask;
		}
	}
}
