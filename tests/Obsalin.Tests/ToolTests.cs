/*
 * Drives the tool window end to end through Ui. Each test writes a session to the session file, or
 * none, and opens a fresh tool. The tool's search pages are local HTML files made by Ui.Page, or a
 * small loopback server. Dialogs are closed with Ui.Answer, and the tests wait for later states
 * with Ui.Until. Log texts are checked against TranslationText, so the expected texts follow any
 * translation file.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Sunny.UI;
using Xunit;

namespace Obsalin.Tests
{
    public class ToolTests
    {
        /// <summary>
        /// Reads the texts again on each use; with no TranslationText.json present these are the
        /// English defaults.
        /// </summary>
        static TranslationText T => BaseConfig<TranslationText>.Current;

        [Fact]
        public async Task StartShowsToolWithTextsAndReadyLog()
        {
            // A null session means no session file is written, so the tool starts empty.
            var tool = await Ui.Open(null);
            Assert.True(Ui.Do(() => tool.Visible && tool.FrmMenu == Ui.Menu));
            Assert.Equal("Category", Ui.Do(() => tool.LblCategory.Text));
            Ui.Until(() => Ui.Logs(tool).Contains(T.ReadyToStart));
        }

        [Fact]
        public async Task BrowserOpensSearchPageFindsElementsAndFollowsLinks()
        {
            // Port 0 lets the system choose a free port. The server below serves "/" with a link
            // and a next-page button, and any other path with a single paragraph, "last".
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var root = $"http://127.0.0.1:{((IPEndPoint)server.LocalEndpoint).Port}/";
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    using var client = await server.AcceptTcpClientAsync();
                    var stream = client.GetStream();
                    var reader = new StreamReader(stream);
                    // The request line is "METHOD path VERSION", so item 1 is the path.
                    var path = reader.ReadLine().Split(' ')[1];
                    // Reads the headers up to the blank line that ends them before it answers.
                    while (reader.ReadLine() != "") { }
                    var html = path == "/" ? "<a href='/next'>more</a><button aria-label='Go to next page'>></button>" : "<p>last</p>";
                    var bytes = Encoding.UTF8.GetBytes($"HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nConnection: close\r\n\r\n<html><body>{html}</body></html>");
                    stream.Write(bytes, 0, bytes.Length);
                }
            });

            var tool = await Ui.Open(Ui.Session(root));
            // The driver must be initialised before it can be read and used to query the page.
            await Ui.Do(() => tool.Browser.InitDriver(""));
            var driver = Ui.Do(() => tool.Driver);
            Assert.NotNull(await Ui.Do(() => driver.FindElementSafe("body", true)));
            Assert.NotNull(await Ui.Do(() => driver.FindElementSafe("button[aria-label='Go to next page']", true)));
            // An empty or malformed selector must give null rather than throw; the stub's query
            // throws on "div[", so FindElementSafe has to handle that case.
            Assert.Null(await Ui.Do(() => driver.FindElementSafe("", true)));
            Assert.Null(await Ui.Do(() => driver.FindElementSafe("div[", false)));

            var link = await Ui.Do(() => driver.FindElementSafe("a", true));
            // Clicking the anchor opens /next, and the wait below blocks until that page has
            // loaded.
            await Ui.Do(() => link.ClickAsync());
            await Ui.Do(() => Module1.BlockAndWaitForPageLoadAsync(tool.Browser, 10));
            Assert.Equal("last", await Ui.Do(() => tool.Browser.InnerTextAsync("p")));
            // The next-page button is gone, which shows the driver now reads the new document.
            Assert.Null(await Ui.Do(() => driver.FindElementSafe("button[aria-label='Go to next page']", true)));
            server.Stop();
        }

        [Fact]
        public async Task StartWithoutCheckedListIsRefused()
        {
            var tool = await Ui.Open(Ui.Session(Ui.Page("plain", "<p>cars</p>")));
            // Begin is used because the click opens a modal dialog. A blocking Invoke would not
            // return until the dialog closed, so the test thread could never answer it.
            var click = Ui.Begin(() => { tool.BtnProses.PerformClick(); return 0; });
            Assert.Equal(T.SelectListBeforeStart, Ui.Answer(true));
            await click;
            // After the refusal the tool is back in its idle state: the button is enabled again,
            // its Tag is cleared and no run is marked as processing.
            Assert.True(Ui.Do(() => tool.BtnProses.Enabled && tool.BtnProses.Tag == null && !tool.Session.IsProcessing));
        }

        [Fact]
        public async Task RunOnPageWithoutListingEndsWithNoResultLog()
        {
            var page = Ui.Page("plain", "<p>cars</p>");
            var tool = await Ui.Open(Ui.Session(page));
            Ui.Until(() => Ui.Logs(tool).Contains(T.ReadyToStart));
            Ui.Do(() =>
            {
                // Adding a list first keeps the start from being refused.
                tool.BtnAddList.PerformClick();
                tool.BtnProses.PerformClick();
                // These hold inside the same Invoke, right after the click, so the controls are
                // disabled before the start handler first yields.
                Assert.False(tool.BtnProses.Enabled || tool.Category.Enabled || tool.SaveToList.Enabled);
                Assert.Equal(T.Stop, tool.BtnProses.Text);
            });
            // Waits for both conditions: the button enabled again and exactly two log lines.
            Ui.Until(() => tool.BtnProses.Enabled && Ui.Logs(tool).Length == 2);
            Assert.Equal(new[] { T.Starting, T.NoResultStop }, Ui.Logs(tool));
            Assert.True(Ui.Do(() => tool.Category.Enabled && tool.BtnAddList.Enabled && tool.BtnProses.Text == "Start"));
            // The browser stays on the search page, since nothing led away from it.
            Assert.Equal(page, Ui.Do(() => tool.Browser.WebView.CoreWebView2.Source));
            // The ended run has been written to the session file as no longer processing.
            Assert.False(JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(Ui.SessionFile)).IsProcessing);
        }

        [Fact]
        public async Task RunOnNoResultPageWarnsAndEnds()
        {
            // This page is expected to end the run with the no-result warning shown in a dialog.
            var tool = await Ui.Open(Ui.Session(Ui.Page("empty", "<div class='sc-ckn72k-0 lkncLk sc-__ie0xz1-2 LgpDl'>0</div>")));
            Ui.Do(() => tool.BtnAddList.PerformClick());
            var click = Ui.Begin(() => { tool.BtnProses.PerformClick(); return 0; });
            // Here the click completes before the dialog is answered, so the warning opens after
            // the click handler has returned, unlike the refusal at start.
            await click;
            Assert.Equal(T.NoResultStop, Ui.Answer(true));
            Assert.True(Ui.Do(() => tool.BtnProses.Enabled && tool.BtnOtherOptions.Enabled && tool.BtnProses.Tag == null));
        }

        /// <summary>
        /// An unfinished session with two file-page targets, one earlier log line and one earlier
        /// result, so that opening the tool asks whether to continue.
        /// </summary>
        static AppSession Unfinished()
        {
            var session = Ui.Session("");
            session.IsProcessing = true;
            session.Targets.Add(new LeadTarget { Id = "a", Url = Ui.Page("a", "<p>A</p>"), Name = "A" });
            session.Targets.Add(new LeadTarget { Id = "b", Url = Ui.Page("b", "<p>B</p>"), Name = "B" });
            session.Logs.Add(new Log { Message = "earlier" });
            session.Results.Add(new Lead { Title = "found", Progres = 2 });
            return session;
        }

        [Fact]
        public async Task ContinuingUnfinishedSessionVisitsEachTarget()
        {
            // The continue question is shown while the tool opens, so it is answered before the
            // opening task is awaited.
            var opening = Ui.Open(Unfinished());
            Assert.Contains("not completed", Ui.Answer(true));
            var tool = await opening;
            // Continuing restores the earlier result and log and shows the continue button.
            Ui.Until(() => tool.BtnContinue.Visible && tool.Result.Datas.Count == 1 && Ui.Logs(tool).Contains("earlier"));

            Ui.Do(() => tool.BtnContinue.PerformClick());
            Assert.Equal(T.Completed, Ui.Answer(true));
            Ui.Until(() => Ui.Logs(tool).Last() == T.Completed);
            var logs = Ui.Logs(tool);
            // Detail log lines read "GetDetail <i/n> Name", with i counting from 1 up to the
            // number of targets.
            Assert.Contains($"{T.GetDetail} <1/2> A", logs);
            Assert.Contains($"{T.GetDetail} <2/2> B", logs);
            // Neither target page has a dealer link, so each target logs that message once.
            Assert.Equal(2, logs.Count(l => l.EndsWith(T.LinkToUserNotFound)));
            // Each target is removed from the saved session once it is handled, so none remain at
            // the end.
            Assert.Empty(JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(Ui.SessionFile)).Targets);
            Assert.True(Ui.Do(() => tool.BtnProses.Enabled && !tool.Session.IsProcessing));
        }

        [Fact]
        public async Task ErrorOnATargetEndsTheRunAndKeepsTheRest()
        {
            var session = Unfinished();
            // The detail minimum of 3 is above the maximum of 1. The test expects the run to stop
            // after target a, leaving only b and a saved session that is not processing.
            session.Cfg.IntervalDetailMin = 3;
            var opening = Ui.Open(session);
            Ui.Answer(true);
            var tool = await opening;
            Ui.Until(() => tool.BtnContinue.Visible);
            Ui.Do(() => tool.BtnContinue.PerformClick());
            // The run has ended only when the save timer has also stopped, not just when the
            // button is idle again.
            Ui.Until(() => tool.BtnProses.Enabled && tool.BtnProses.Tag == null && !tool.timerSaveSetting.Enabled);
            Assert.Equal("b", Ui.Do(() => tool.Session.Targets.Single().Id));
            Assert.False(JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(Ui.SessionFile)).IsProcessing);
        }

        [Fact]
        public async Task WaitingCountsDownInTheTitleWithoutFreezingTheWindow()
        {
            var tool = await Ui.Open(null);
            var started = DateTime.Now;
            // ShowWaiting must return at once and count down in the title, so a 3 here later shows
            // "[1]" after the tool name.
            Ui.Do(() => tool.ShowWaiting(3));
            Assert.True(DateTime.Now - started < TimeSpan.FromSeconds(1));
            Ui.Until(() => tool.Text == tool.ToolName + "[1]");
        }

        [Fact]
        public async Task DecliningUnfinishedSessionEmptiesIt()
        {
            var opening = Ui.Open(Unfinished());
            // Declining the continue question empties the targets, results and earlier logs.
            Ui.Answer(false);
            var tool = await opening;
            Ui.Until(() => Ui.Logs(tool).Contains(T.ReadyToStart));
            Assert.DoesNotContain("earlier", Ui.Logs(tool));
            Assert.True(Ui.Do(() => !tool.BtnContinue.Visible && tool.Result.Datas.Count == 0 && tool.Session.Targets.Count == 0 && tool.Session.Results.Count == 0));
        }

        /// <summary>
        /// The settings dialog is modal, so it is opened with Begin and then found among the open
        /// forms by polling.
        /// </summary>
        static FrmAutoscout24InternationalSetting OpenSettings(FrmAutoscout24International tool)
        {
            Ui.Begin(() => { tool.BtnOtherOptions.PerformClick(); return 0; });
            FrmAutoscout24InternationalSetting dialog = null;
            Ui.Until(() => (dialog = Application.OpenForms.OfType<FrmAutoscout24InternationalSetting>().FirstOrDefault()) != null);
            return dialog;
        }

        [Fact]
        public async Task OtherOptionsOkKeepsValuesAndOpensNewSearchPage()
        {
            var tool = await Ui.Open(Ui.Session(Ui.Page("a", "<p>A</p>")));
            var other = Ui.Page("b", "<p>B</p>");
            var dialog = OpenSettings(tool);
            Ui.Do(() =>
            {
                var settings = (AppSettings)dialog.Settings.SelectedObject;
                // 1 is the value Ui.Session wrote into the session.
                Assert.Equal(1, settings.IntervalListMax);
                settings.IntervalListMax = 7;
                settings.FilterUrls = other;
                dialog.BtnOK.PerformClick();
            });
            // OK saves the edited settings and opens the new FilterUrls page in the browser.
            Ui.Until(() => tool.Browser.WebView.CoreWebView2?.Source == other && !tool.Browser.IsLoading);
            var saved = JsonConvert.DeserializeObject<AppSession>(File.ReadAllText(Ui.SessionFile)).Cfg;
            Assert.Equal((7, other), (saved.IntervalListMax, saved.FilterUrls));
            Assert.Equal("B", await Ui.Do(() => tool.Browser.InnerTextAsync("p")));
        }

        [Fact]
        public async Task OtherOptionsCancelChangesNothing()
        {
            var page = Ui.Page("a", "<p>A</p>");
            var tool = await Ui.Open(Ui.Session(page));
            var browser = Ui.Do(() => tool.Browser);
            var dialog = OpenSettings(tool);
            Ui.Do(() =>
            {
                ((AppSettings)dialog.Settings.SelectedObject).FilterUrls = "http://127.0.0.1:1/";
                dialog.BtnCancel.PerformClick();
            });
            Ui.Until(() => !dialog.Visible);
            // Comparing references checks that the same browser instance is still in use.
            Assert.True(Ui.Do(() => tool.Session.Cfg.FilterUrls == page && tool.Browser == browser));
        }

        [Fact]
        public async Task ClearButtonEmptiesLogAndSessionLogs()
        {
            var tool = await Ui.Open(null);
            Ui.Until(() => Ui.Logs(tool).Length > 0);
            Ui.Do(() =>
            {
                tool.Tabs.SelectedTab = tool.TabLogs;
                // The log panel has exactly one button, the one that clears the log.
                tool.Log.Controls.OfType<Button>().Single().PerformClick();
            });
            // After clearing, the session's log list is the very list the log control shows.
            Ui.Until(() => tool.Log.Datas.Count == 0 && tool.Session.Logs == tool.Log.Datas);
        }

        [Fact]
        public async Task TranslationFileSetsTexts()
        {
            var file = Path.Combine(Ui.Dir, "CT.json");
            // Only two texts are set; the others, such as "Logs", keep their defaults. The finally
            // block deletes the file so later tests see the defaults again.
            File.WriteAllText(file, "{\"Category\":\"Kategorie\",\"Start\":\"Los\"}");
            try
            {
                var tool = await Ui.Open(null);
                Assert.Equal(("Kategorie", "Los", "Logs"), Ui.Do(() => (tool.LblCategory.Text, tool.BtnProses.Text, tool.TabLogs.Text)));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public async Task RefreshEmptiesSessionAndReopensSearchPage()
        {
            var page = Ui.Page("plain", "<p>cars</p>");
            var session = Unfinished();
            // Not processing, so opening asks no question and keeps the earlier data until refresh
            // is pressed.
            session.IsProcessing = false;
            session.Cfg.FilterUrls = page;
            var tool = await Ui.Open(session);
            Ui.Do(() => tool.BtnRefreshList.PerformClick());
            Ui.Until(() => tool.BtnProses.Enabled && tool.Browser.WebView.CoreWebView2?.Source == page);
            Assert.True(Ui.Do(() => tool.Session.Targets.Count == 0 && tool.Session.Results.Count == 0 && !tool.Session.Logs.Any(l => l.Message == "earlier")));
        }

        [Fact]
        public async Task CarAdAutomationRunsTheStartCollection()
        {
            var tool = await Ui.Open(Ui.Session(Ui.Page("plain", "<p>cars</p>")));
            // The automation call behaves like the start button: without a list it is refused with
            // the same dialog, and with one it runs and ends the same way.
            var call = Ui.Begin(() => { tool.AutomateCarAdData(); return 0; });
            Assert.Equal(T.SelectListBeforeStart, Ui.Answer(true));
            await call;
            Ui.Until(() => Ui.Logs(tool).Contains(T.ReadyToStart));
            Ui.Do(() =>
            {
                tool.BtnAddList.PerformClick();
                tool.AutomateCarAdData();
            });
            Ui.Until(() => Ui.Logs(tool).Contains(T.NoResultStop) && tool.BtnProses.Enabled);
            Assert.Equal(new[] { T.Starting, T.NoResultStop }, Ui.Logs(tool));
        }
    }
}
