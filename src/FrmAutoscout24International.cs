/*
 * Drives an embedded browser through paged search results, clicking each listing, extracting its
 * detail text into the result grid and moving to the next page until the last one is reached.
 * GetDetail and ScrollAndNextPage call each other in a loop: GetDetail awaits GetList for the
 * current page, then ScrollAndNextPage clicks the next button and calls GetDetail again.
 * BtnProses.Tag is the shared run flag; the loop stops once it is null. The form also localises
 * its labels from the current CT configuration and can show a countdown in its title bar.
 */
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Windows.Forms;
using WebView2.DevTools.Dom;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
    public partial class FrmAutoscout24International : FrmWithCallBack
    {
        public FrmAutoscout24International()
        {
            InitializeComponent();
            // When the waiting timer ticks, the flag is cleared so that code polling IsWaiting can
            // continue.
            TimerWaiting.Tick += (_, __) => IsWaiting = false;
            TranslateForm();
        }

        #region Standar Proses
        /// <summary>
        /// Maps a country name to another string through a chain of exact comparisons; the first
        /// match wins, and an empty string is returned when none match.
        /// </summary>
        string GetCountryId(string Country)
        {
            string Result = "";
            if (Country == Module1.SERT("", 1371184811)) Result = Module1.SERT("", 201830489);
            else if (Country == Module1.SERT("\u053E\u0561\u0574\u0561\u0580", 462085179)) Result = Module1.SERT("\u0548\u0578\u0582\u0568\u056D\u0554", 591296821);
            else if (Country == Module1.SERT("\u0531\u0552՛ԽԺՄՃ\u0531Ձ", 33021954)) Result = Module1.SERT("ՅՓռՓհաթծԠԨԫԳԴԩռ", 1998914816);
            else if (Country == Module1.SERT("Poland", 1030906420)) Result = Module1.SERT("", 1481204224);
            else if (Country == Module1.SERT("ኂ\u12BFኪኧኲ", 657920715)) Result = Module1.SERT("\u134B\u1295\u120B\u1295\u12F5", 1413518195);
            else if (Country == Module1.SERT("\u12F3\u129C\u121B\u122D\u12AB", 1969321984)) Result = Module1.SERT("Romania", 69879840);
            else if (Country == Module1.SERT("", 1483839145)) Result = Module1.SERT("Croatia", 448501161);
            else if (Country == Module1.SERT("㎨㎜㎚㎝㎛㎀㎈", 1831744489)) Result = Module1.SERT("Denmark", 1261914538);
            return Result;
        }
        public void ShowWaiting(int inSecond)
        {
            // Invoke runs the lambda on the UI thread, but since the lambda is async it returns at
            // the first await, so the caller is not blocked for the countdown.
            Invoke(new Action(async () =>
            {
                // Counts down one second per step, e.g. inSecond = 3 shows [3], [2], [1]; zero or
                // a negative value shows nothing.
                for (int i = inSecond; i >= 1; i--)
                {
                    this.Text = $"{ToolName}[{i}]";

                    await Task.Delay(1000);
                }
            }));
        }
        public void TranslateForm()
        {
            // Every visible caption is reassigned from the current CT instance, so calling this
            // again after the language changes refreshes the form.
            var T = Sunny.UI.BaseConfig<CT>.Current;
            LblCategory.Text = T.Category;
            LblLimitResults.Text = T.LimitResults;
            LblData.Text = T.Data;
            LblSaveToList.Text = T.SaveToList;
            LblOptions.Text = T.Options;
            IsDebug.Text = T.IsDebug;
            IsLoadImages.Text = T.IsLoadImages;
            BtnProses.Text = T.Start;
            BtnContinue.Text = T.Continue;
            BtnExportToExcel.Text = T.ExportToExcel;
            BtnOtherOptions.Text = T.OtherOptions;
            BtnActions.Text = T.Actions;
            MnClearCache.Text = T.ClearCache;
            MnTest.Text = T.Test;
            TabProcess.Text = T.Process;
            TabResult.Text = T.Results;
            TabLogs.Text = T.Logs;
            // Null-conditional because the log and result views may not exist yet when the
            // constructor calls this.
            Log?.Translate();
            Result?.Translate();
        }
        #endregion
        public async void ScrollAndNextPage()
        {
            await Task.Delay(1000);
            // Only continues while a run is active; otherwise the page loop simply ends here.
            if (BtnProses.Tag == "Stop")
            {
                // Scrolls the dialog container to its bottom so the pagination controls are
                // rendered before the next button is looked up.
                await Browser.InvokeScriptAsync("const scrollableElement = document.querySelector('mat-dialog-container'); if (scrollableElement) scrollableElement.scrollTop = scrollableElement.scrollHeight;");
                await Task.Delay(1000);
                var nextButton = await Browser[Sr.nextButtonSelector];
                if (nextButton != null)
                {
                    // A disabled next button marks the last page, so the run is finished: loading
                    // is stopped, the run flag is cleared and the start caption is restored.
                    if (Convert.ToBoolean(nextButton.Attributes["disabled"]))
                    {
                        Log.AddData(ToolName, Module1.SERT(""));
                        await Browser.StopLoadingAsync();
                        AddLog(Module1.SERT("\u0558\u0578\u0556\u0578\u0566 \u0561\u0566\u0564\u0565\u0581\u0578\u0582\u0574\u0567 \u0574\u056B \u0567\u057B \u0565\u057C\u0561\u0581\u0580\u0565\u056C!", lastPageKey));
                        BtnProses.Tag = null;
                        // Saves -2 in debug mode and -1 otherwise, and only when the run was
                        // resumed from an earlier error.
                        if (ResumedFromError != null) await Module1.SaveXy(ResumedFromError, (IsDebug.Checked ? -2 : -1));
                        await Task.Delay(1000);
                        BtnProses.Text = Sunny.UI.BaseConfig<CT>.Current.Start;
                        return;
                    }
                    await nextButton.ClickAsync();
                    // The next page must finish loading before GetDetail queries its listings.
                    await Module1.BlockAndWaitForPageLoadAsync(Browser, 60);
                    AddLog(Module1.SERT("\u0539\u0565\u0580\u0569 \u054A\u0565\u057F\u0581", nextPageKey));
                    GetDetail();
                }
            }
        }
        public async Task<List<HtmlElement>> GetList()
        {
            try
            {
                // Null signals "no page processed" to the caller, both when the run was stopped
                // and when the listing script finds no selectors.
                if (BtnProses.Tag == null)
                {
                    return null;
                }
                var listingJson = await Browser.InvokeScriptAsync(Sr.listingScript);
                var selectors = JsonConvert.DeserializeObject<List<string>>(listingJson);
                if (selectors.IsNullOrEmpty()) return null;
                List<HtmlElement> existingdata = new();
                if (Module1.files.Count > 0)
                {
                    foreach (var item in Module1.files.Select(x => x.Source).Distinct())
                    {
                        var itemSource = item;
                        // With i from 0 to 7, 0 is not in this list and 1 is excluded explicitly,
                        // so only placeholders 2 through 7 are replaced, each by the matching
                        // value of the newest file's data.
                        List<int> indexes = new() { 1, 2, 3, 4, 5, 6, 7 };
                        for (int i = 0; i < 8; i++)
                        {
                            if (i == 1 | !indexes.Contains(i)) continue;
                            // The newest file is the one with the highest Id; without one,
                            // placeholders are replaced by an empty string.
                            var newestData = Module1.files.OrderBy(k => k.Id).LastOrDefault()?.Data;
                            itemSource = itemSource.Replace(Sr.placeholder + i, newestData == null ? "" : newestData.GetValue(i)).Trim();
                        }
                        existingdata.Add(new HtmlElement() { InnerHtml = itemSource });
                        Result?.AddData(itemSource);
                    }
                }
                foreach (var selector in selectors)
                {
                    // Re-checked per listing so a stop takes effect between clicks.
                    if (BtnProses.Tag == null) break;
                    var item = await Browser.QuerySelectorAsync(selector);
                    try
                    {
                        await item.ClickAsync();
                        var detailText = await Browser.InnerTextAsync(Sr.detailSelector);
                        // Listings whose detail text is reported as an error are skipped.
                        if (Module1.AddError(detailText, AddLog, ToolName)) continue;

                        // Takes the item part inside the section part of the detail text before
                        // adding it to the results.
                        var html = StringHelper.GetBetween(StringHelper.GetBetween(detailText, Sr.sectionStart, Sr.sectionEnd), Sr.itemStart, Sr.itemEnd);
                        var added = Result?.AddData(html);
                        // A null result view or a false return both skip the listing without
                        // counting it.
                        if (!added.HasValue || !added.Value)
                        {
                            item = null; continue;
                        }
                        existingdata.Add(item);
                        await Task.Delay(250);
                        // A limit of zero or less means no limit; otherwise the page stops once
                        // the grid holds that many rows.
                        if (LimitResults.IntValue > 0 && Result?.DataGrid.Rows.Count >= LimitResults.IntValue) break;

                        // The first script's truthy answer decides whether the follow-up scroll
                        // script also runs.
                        if (Convert.ToBoolean(await Browser.InvokeScriptAsync(Sr.scrollToElement1 + selector + Sr.scrollToElement2))) await Browser.InvokeScriptAsync(Sr.scrollToElement3);
                    }
                    catch (Exception ex)
                    {
                        // A failure on one listing is logged and the loop moves to the next
                        // selector.
                        ex.AddError(ToolName);
                    }
                    item = null;
                }

                return existingdata;
            }
            catch (Exception ex)
            {
                ex.AddError(ToolName);
            }
            return null;
        }
        public async void GetDetail()
        {
            // GetList must complete before paging so the current page is fully processed first.
            await GetList();
            ScrollAndNextPage();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
