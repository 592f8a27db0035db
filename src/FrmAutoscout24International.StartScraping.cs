/*
 * Runs one round of a paged listing scrape in the browser behind Driver, starting with a random
 * pause. While scrolling is still allowed, it first checks for three end states: a no-results
 * marker, a missing body, or a scroll counter above 1000. Each one either stops the scrape or
 * collects the list and fetches details. Otherwise it reads the listing elements and scrolls to
 * the last one. It then clicks the next-page button, or it stops scrolling and moves to GetDetail
 * once Session.Targets reaches Session.TargetLimit.
 */
using Sunny.UI;
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using WebView2.DevTools.Dom;
using System.Linq;
namespace Obsalin
{
    public partial class FrmAutoscout24International : FrmWithCallBack
    {
        private async Task StartScraping()
        {
            // Set before each step so the catch block can report where a failure happened, e.g.
            // "[FrmAutoscout24International][StartScraping][16] - Error: ..." when scrolling to
            // the last element throws.
            int index = 0;
            try
            {
                index = 1;
                Session.LastProcess = "";
                index = 2;
                if (!Session.IsStopScroll)
                {
                    index = 3;
                    // A delay in whole seconds drawn from the configured list interval; a value of
                    // 4 becomes a 4000 ms Task.Delay below.
                    int waitSeconds = new RandomGenerator().RandomNumber(Session.Cfg.IntervalListMin, Session.Cfg.IntervalListMax);
                    ShowWaiting(waitSeconds);
                    await Task.Delay(waitSeconds * 1000);

                    index = 6;
                    // If this element is present, the page is treated as having no results, so
                    // scraping stops with a warning dialog instead of paging further.
                    var element = await Driver.FindElementSafe("div[class='sc-ckn72k-0 lkncLk sc-__ie0xz1-2 LgpDl']", true);
                    if (element != null)
                    {
                        index = 7;
                        StopScrape();
                        AddLog(BaseConfig<TranslationText>.Current.NoResultStop, "", true);
                        ShowWarningDialog(BaseConfig<TranslationText>.Current.NoResultStop, true);
                        return;
                    }

                    index = 8;
                    var nextElement = await Driver.FindElementSafe("body", true);
                    if (nextElement == null)
                    {
                        index = 9;
                        // A missing body counts as reaching the list limit: scrolling is flagged
                        // as stopped, the current list is collected and detail fetching starts.
                        Session.IsStopScroll = true;
                        AddLog(BaseConfig<TranslationText>.Current.ReachedLimitList, "ℹ️ Gấp đôi số list trên site", true);

                        await GetList();
                        GetDetail();
                        return;
                    }

                    index = 10;
                    // Caps scrolling on one page; the counter goes back to 1 whenever the page
                    // number advances.
                    if (Session.ScrollKe > 1000)
                    {
                        index = 11;
                        Session.IsStopScroll = true;
                        AddLog($"{BaseConfig<TranslationText>.Current.ReachedLimitScroll} ({Session.ScrollKe})", "ℹ️", true);

                        await GetList();
                        GetDetail();
                        return;
                    }

                    // A stop request made during the wait ends the round here without logging.
                    if (!Session.IsProcessing)
                        return;

                    index = 12;
                    if (nextElement != null)
                    {
                        await nextElement.ScrollIntoViewIfNeededAsync();
                    }
                }

                index = 13;
                // Also runs when scrolling was already stopped on entry, so a stopped session
                // still collects and reports the current list.
                var elements = await GetList();

                // A null list counts as zero elements and falls into the no-result branch.
                int count = elements?.Count ?? 0;
                if (Session.IsDebug)
                {
                    AddLog(string.Format("{0} - [{1}][{2}]", Session.Page, count, Session.Targets.Count), "DEBUG", true);
                }

                index = 14;
                if (count > 0)
                {
                    index = 15;
                    await GetList();

                    if (!Session.IsProcessing)
                        return;

                    index = 16;
                    var currentElement = elements.LastOrDefault();

                    if (currentElement != null)
                    {
                        await currentElement.ScrollIntoViewIfNeededAsync();
                    }

                    index = 17;
                    // Paging continues only while fewer targets than the limit have been
                    // collected; with TargetLimit 50 and 50 targets gathered, the else branch
                    // stops scrolling and starts detail fetching.
                    if (Session.Targets.Count < Session.TargetLimit)
                    {
                        index = 18;
                        var nextPageButton = await Driver.FindElementSafe("button[aria-label='Go to next page']", true);
                        index = 20;
                        if (count >= 1)
                        {
                            Session.Page += 1;
                            Session.ScrollKe = 1;

                            index = 21;
                            if (nextPageButton != null)
                            {
                                index = 22;
                                // The waits before and after the click both use the next-page
                                // interval, and IsProcessing is checked again after the first wait
                                // so a stop cancels the click.
                                int waitBeforeClick = new RandomGenerator().RandomNumber(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax);
                                ShowWaiting(waitBeforeClick);
                                await Task.Delay(waitBeforeClick * 1000);
                                if (!Session.IsProcessing)
                                    return;

                                index = 23;
                                AddLog($"{BaseConfig<TranslationText>.Current.GoToPage} {Session.Page}", "", true);
                                await nextPageButton.ScrollIntoViewIfNeededAsync();

                                await nextPageButton.ClickAsync();

                                index = 24;
                                int waitAfterClick = new RandomGenerator().RandomNumber(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax);
                                ShowWaiting(waitAfterClick);
                                await Task.Delay(waitAfterClick * 1000);
                            }
                            else
                            {
                                // The page counter has already advanced even though no button was
                                // found, and the round still continues below.
                                AddLog(BaseConfig<TranslationText>.Current.LinkNextPageNotFound, "ℹ️", true);
                            }
                        }
                    }
                    else
                    {
                        Session.IsStopScroll = true;
                        AddLog($"{BaseConfig<TranslationText>.Current.ReachedLimitTarget} ({Session.TargetLimit}). {BaseConfig<TranslationText>.Current.Data}", "💾", true);
                        GetDetail();
                        return;
                    }
                }
                else
                {
                    Session.IsStopScroll = true;
                    AddLog(BaseConfig<TranslationText>.Current.NoResultStop, "", true);

                    StopScrape();
                }

                index = 25;
                // The next round starts only if no branch above set IsStopScroll.
                if (!Session.IsStopScroll)
                    ScrollAndNextPage();
            }
            catch (Exception exception)
            {
                // Any failure is logged with the breadcrumb and stops the scrape instead of being
                // rethrown.
                AddLog($"[{nameof(FrmAutoscout24International)}][{nameof(StartScraping)}][{index}] - Error: {exception.Message}", "", true);
                StopScrape();
            }
        }
    }
}
