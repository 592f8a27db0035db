// Stand-in for the WebView2 browser control and the WebView2.DevTools.Dom package: the real ones need
// the Windows-only WebView2 runtime. Pages are fetched from http(s) and file URLs and parsed by
// AngleSharp, which also answers the selectors. There is no script engine, and nothing is rendered
// but the page's address and title.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2NavigationStartingEventArgs : EventArgs { }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        public bool IsSuccess { get; internal set; }
    }

    public class CoreWebView2
    {
        static readonly HttpClient Http = new();
        readonly Control Host;
        int Navigation;
        bool Loading;

        internal CoreWebView2(Control host) => Host = host;

        internal IDocument Document { get; private set; } = new HtmlParser().ParseDocument("");

        public string Source { get; private set; } = "about:blank";

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        /// <summary>Starts loading uri; NavigationCompleted follows once it is loaded, or has failed.</summary>
        public async void Navigate(string uri)
        {
            var navigation = ++Navigation;
            Source = string.IsNullOrEmpty(uri) ? "about:blank" : uri;
            Loading = true;
            NavigationStarting?.Invoke(this, new CoreWebView2NavigationStartingEventArgs());
            IDocument document;
            var success = true;
            try
            {
                var url = new Uri(Source);
                var html = url.IsFile ? File.ReadAllText(url.LocalPath) : url.Scheme == "about" ? "" : await Http.GetStringAsync(url);
                document = await BrowsingContext.New().OpenAsync(r => r.Content(html).Address(Source));
            }
            catch (Exception)
            {
                document = new HtmlParser().ParseDocument("");
                success = false;
            }
            if (navigation != Navigation) return;
            Document = document;
            Complete(success);
        }

        public void Stop()
        {
            if (!Loading) return;
            Navigation++;
            Complete(false);
        }

        void Complete(bool success)
        {
            Loading = false;
            Host.Invalidate();
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs { IsSuccess = success });
        }

        /// <summary>
        /// Always returns the text "null" and runs nothing, unlike WebView2, which runs the script
        /// and returns its result as JSON.
        /// </summary>
        public Task<string> ExecuteScriptAsync(string javaScript) => Task.FromResult("null");
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        public CoreWebView2 CoreWebView2 { get; private set; }

        /// <summary>
        /// Creates the core at once and completes, unlike WebView2, which starts the browser
        /// runtime asynchronously.
        /// </summary>
        public Task EnsureCoreWebView2Async()
        {
            CoreWebView2 ??= new CoreWebView2(this);
            return Task.CompletedTask;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, $"{CoreWebView2?.Source}\n{CoreWebView2?.Document.Title}", Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak);
        }
    }
}

namespace WebView2.DevTools.Dom
{
    public static class DevToolsContextExtensions
    {
        public static Task<WebView2DevToolsContext> CreateDevToolsContextAsync(this CoreWebView2 core) => Task.FromResult(new WebView2DevToolsContext(core));
    }

    public class WebView2DevToolsContext
    {
        readonly CoreWebView2 Core;

        internal WebView2DevToolsContext(CoreWebView2 core) => Core = core;

        /// <summary>The first match on the open page, or null; an invalid selector throws as in a browser.</summary>
        public Task<HtmlElement> QuerySelectorAsync(string selector)
        {
            var element = Core.Document.QuerySelector(selector);
            return Task.FromResult(element == null ? null : new HtmlElement(Core, element));
        }
    }

    public class HtmlElement
    {
        readonly CoreWebView2 Core;
        IElement Element;

        public HtmlElement() { }

        internal HtmlElement(CoreWebView2 core, IElement element)
        {
            Core = core;
            Element = element;
        }

        public string InnerHtml
        {
            get => Element?.InnerHtml;
            set
            {
                Element ??= new HtmlParser().ParseDocument("").CreateElement("div");
                Element.InnerHtml = value;
            }
        }

        public NameValueCollection Attributes
        {
            get
            {
                var attributes = new NameValueCollection();
                foreach (var attribute in Element.Attributes) attributes[attribute.Name] = attribute.Value;
                return attributes;
            }
        }

        public Task<string> GetInnerTextAsync() => Task.FromResult(Element.TextContent);

        /// <summary>A link opens its page; nothing else reacts, as no script runs.</summary>
        public Task ClickAsync()
        {
            // Only a link with an href reacts, by opening its page; the real element sends a click
            // event that scripts and buttons respond to.
            if (Element is IHtmlAnchorElement link && !string.IsNullOrEmpty(link.Href)) Core?.Navigate(link.Href);
            return Task.CompletedTask;
        }

        /// <summary>
        /// This does nothing, unlike the real element, which moves the pointer onto the element.
        /// </summary>
        public Task HoverAsync() => Task.CompletedTask;

        public Task ScrollIntoViewIfNeededAsync() => Task.CompletedTask;

        /// <summary>
        /// Always gives default(T) without running the script, unlike the real call, which
        /// evaluates it in the page.
        /// </summary>
        public Task<T> EvaluateFunctionAsync<T>(string script, params object[] args) => Task.FromResult(default(T));
    }
}
