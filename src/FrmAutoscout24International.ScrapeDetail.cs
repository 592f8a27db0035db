/*
 * Visits each queued target page in a headless browser, builds a lead from its detail page and its
 * linked user page, and appends it to the results. Targets are read from a snapshot of
 * Session.Targets, and each one is removed from the live list once it is skipped or saved, so only
 * unfinished targets stay in the persisted session. Progress is reported through AddLog, the
 * Progres bar (updated on the UI thread via Invoke) and FrmMenu callbacks. stepIndex tracks the
 * last stage reached so that the catch block can report where a failure happened. Between targets
 * the loop waits a random number of seconds taken from the configured detail interval.
 */
using Mapster;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Obsalin
{
    public partial class FrmAutoscout24International : FrmWithCallBack
    {
        /// <summary>
        /// Runs as async void, so callers cannot await it or observe its exceptions; the
        /// surrounding try/catch is the only error path. It ends in one of three ways: normal
        /// completion with StopScrape and a saved session, an early return when
        /// Session.IsProcessing turns false (which skips the completion steps), or the catch block.
        /// </summary>
        private async void ScrapeDetail()
        {
            int stepIndex = 0;
            // LastProcess is cleared at the start and set again only after the loop finishes, so
            // an early return or an exception leaves it empty.
            Session.LastProcess = "";
            string currentUrl = "";
            try
            {
                stepIndex = 1;
                int progressCount = 0;
                int total = Session.Targets.Count;
                Invoke(new Action(() =>
                {
                    // Adds 2 once, before any target is processed; each saved lead later adds 1.
                    Progres.Value += 2;
                })
                );

                stepIndex = 2;
                // ToList takes a copy because the loop body calls RemoveAll on Session.Targets,
                // and changing the list being enumerated would throw.
                foreach (var target in Session.Targets.ToList())
                {
                    // Cancellation is checked before each target, after navigation and after each
                    // save, so stopping takes effect at those points only.
                    if (Session.IsProcessing == false) return;

                    stepIndex = 3;
                    // Mapster copies the matching properties of the target into a new Lead;
                    // lead.TargetId is later used to remove the source target.
                    var lead = target.Adapt<Lead>();
                    progressCount += 1;
                    currentUrl = lead.Url;

                    AddLog(string.Format("{0} <{1}/{2}> {3}", Sunny.UI.BaseConfig<TranslationText>.Current.GetDetail, progressCount, total, lead.Name), "譌譫譣譪", true);
                    // Waits up to 30000 ms for the page to load, then 500 ms more before any
                    // element lookup.
                    await Browser.NavigateAndWaitAsync(lead.Url, 30000);
                    await Task.Delay(500);
                    if (Session.IsProcessing == false) return;

                    stepIndex = 5;
                    var noDetailElement = await Driver.FindElementSafe("", true);
                    if (noDetailElement != null)
                    {
                        string message = string.Format("{0} <{1}> {2}", stepIndex, lead.Url, Sunny.UI.BaseConfig<TranslationText>.Current.DetailDataNotFound);
                        AddLog(message, "\uE893\uE8A5\uE8B6\uE8AA", true);

                        // The target is dropped without a lead being saved, so it is not retried
                        // in a later run.
                        Session.Targets.RemoveAll(x => x.Id == lead.TargetId);
                    }
                    else
                    {
                        stepIndex = 6;
                        string linkToUser = "";
                        var iframeElementContact = await Driver.FindElementSafe("", true);
                        // When the element is missing, linkToUser stays empty and the target is
                        // discarded at the check below.
                        if (iframeElementContact != null)
                        {
                            await iframeElementContact.ScrollIntoViewIfNeededAsync();
                            linkToUser = await iframeElementContact.EvaluateFunctionAsync<string>(@"el => el.href", iframeElementContact);

                            Session.Country = Country.Text;
                            var countryId = GetCountryId(Session.Country);
                            string currentCountryText = countryId.SplitFirst("죥", false).ToLower();
                            // Builds the country-specific URL prefix from UrlUtama and the
                            // lowercased first part of the country id, so it can be stripped from
                            // the link before extracting the id.
                            string currentCountryUrl = UrlUtama + currentCountryText + "㿧";

                            string extId = StringHelper.GetBetween(linkToUser.ReplaceByEmpty([currentCountryUrl]), "袚", "\uEBB8");
                            // ExtId is overwritten only when extraction yields text, so a value
                            // mapped from the target survives a failed extraction.
                            if (!string.IsNullOrEmpty(extId))
                                lead.ExtId = extId;
                        }

                        stepIndex = 8;
                        if (string.IsNullOrEmpty(linkToUser))
                        {
                            string message = string.Format("{0} <{1}> {2}", stepIndex, lead.Url, Sunny.UI.BaseConfig<TranslationText>.Current.LinkToUserNotFound);
                            AddLog(message, "礑礦礦礻礦", true);

                            Session.Targets.RemoveAll(x => x.Id == lead.TargetId);
                        }
                        else
                        {
                            stepIndex = 9;
                            // A lead counts as a duplicate when an existing result matches on
                            // title and price, and the first match is enough to skip it.
                            var existingLead = Result.Datas
                                  .Where(x => x.IsDuplicateData(lead.Title, lead.Price))
                                  .FirstOrDefault();
                            if (existingLead != null)
                            {
                                string message = string.Format("{0} <{1}> {2}", stepIndex, lead.Url, Sunny.UI.BaseConfig<TranslationText>.Current.DuplicateData);
                                AddLog(message, "삁삦삮삧", true);

                                Session.Targets.RemoveAll(x => x.Id == lead.TargetId);
                            }
                            else
                            {
                                // Country and category come from the session at save time;
                                // Session.Category is also reassigned later inside the map step,
                                // so leads after the first use that updated value.
                                lead.Country = Session.Country;
                                lead.Category = Session.Category;
                                string phone = null;

                                stepIndex = 10;
                                var buttonPhone = await Driver.FindElementSafe("", true);
                                if (buttonPhone != null)
                                {
                                    await buttonPhone.ScrollIntoViewIfNeededAsync();
                                    string phoneText = await buttonPhone.EvaluateFunctionAsync<string>("̢ͧͺ\u0379̵̢̢̡̯ͧͩ", buttonPhone);
                                    phoneText = phoneText.Replace("馻馪馣駵", "");
                                    if (!string.IsNullOrEmpty(phoneText))
                                    {
                                        // Strips a fixed set of characters before the configured
                                        // prefix is matched.
                                        phoneText = phoneText.ReplaceByEmpty(["㵔", "㲅", "琍", "എ", "ឭ", "ﵭ"]);
                                        string phonePrefix = StringHelper.GetBetween(Session.Cfg.PhoneFormat, "䖼", "ꯧ");
                                        // The prefix is escaped so it is matched literally, and
                                        // the replace below passes count 1, so only its first
                                        // occurrence is rewritten.
                                        var phonePattern = new Regex(Regex.Escape(phonePrefix ?? ""));
                                        if (!string.IsNullOrEmpty(phoneText))
                                            phone = phonePattern.Replace(phoneText, "饋", 1);
                                    }
                                }

                                if (!string.IsNullOrEmpty(phone))
                                {
                                    lead.Phone = StringHelper.FormatPhone(phone, Session.Cfg.PhoneFormat, Session.Cfg.FilterPhoneInitial);
                                    if (!string.IsNullOrEmpty(lead.Phone))
                                    {
                                        int phoneLength = lead.Phone.Length;
                                        // Keeps phones of 10 to 13 characters inclusive; for
                                        // example a 12-character result is kept, while 9 or 14
                                        // characters set Phone to null.
                                        if (phoneLength > 13 || phoneLength < 10)
                                            lead.Phone = null;
                                    }
                                }

                                stepIndex = 12;
                                var photoElement = await Driver.FindElementSafe("", true);
                                if (photoElement != null)
                                {
                                    await photoElement.ScrollIntoViewIfNeededAsync();
                                    lead.Photo = await photoElement.EvaluateFunctionAsync<string>(@"el => el.href", photoElement);
                                }

                                //contact name
                                var contactName = await Driver.FindElementSafe("ᑠᑠᐫᐦᐹᐔᐬᐠᐡᐻᐮᐦᐡᐼᑧᐏᐬᐣᐮᐼᐼᑣᑨᐌᐠᐢᐿᐮᐡᐶᐁᐮᐢᐪᐐᐫᐪᐮᐣᐪᐽᑨᑦᐒᑠᐫᐦᐹᐔᑾᐒ", true);
                                if (contactName != null)
                                {
                                    string name = await contactName.EvaluateFunctionAsync<string>(@"el => el.querySelector(""div[class*='seller-info-data-name']"").textContent.trim()", contactName);
                                    // An empty name clears lead.Name rather than keeping the value
                                    // mapped from the target.
                                    if (string.IsNullOrEmpty(name))
                                    {
                                        lead.Name = string.Empty;
                                    }
                                    else
                                    {
                                        if (!string.IsNullOrEmpty(name))
                                            lead.Name = name;
                                    }
                                }

                                //address
                                var tileLocation = await Driver.FindElementSafe("", true);
                                if (tileLocation != null)
                                {
                                    string str = await tileLocation.EvaluateFunctionAsync<string>(@"el => el.textContent.trim()", tileLocation);
                                    // Address is the text before the first separator, or the whole
                                    // string if the separator is absent.
                                    lead.Address = str.Split("⋻", StringSplitOptions.None).FirstOrDefault();
                                    lead.Postal = StringHelper.GetBetween(str, "\u0DFB", "⛓").Trim();
                                    // City is located relative to the postal code, so Postal must
                                    // be extracted first.
                                    lead.City = StringHelper.GetBetween(str, lead.Postal, "⺺").Trim();
                                }

                                //rating and reviews
                                var ratingElement = await Driver.FindElementSafe("", true);
                                if (ratingElement != null)
                                {
                                    string reviews = await ratingElement.EvaluateFunctionAsync<string>("﹔︑\uFE0C\uFE0F︑﹔\uFE1F﹘﹟﹟﹔﹃﹥﹔﹉﹅", ratingElement);
                                    reviews = reviews.Split("庱", StringSplitOptions.None).FirstOrDefault();
                                    // Only when the review count is not the sentinel value does it
                                    // hover the rating button, which is needed for the rating
                                    // value to appear; Reviews is stored even when the button is
                                    // missing.
                                    if (reviews != "秾")
                                    {
                                        var ratingButton = await Driver.FindElementSafe("", true);
                                        if (ratingButton != null)
                                        {
                                            await ratingButton.HoverAsync();
                                            // Waits up to 30000 ms for the hover to reveal the
                                            // rating.
                                            var ratingValue = await Driver.WaitElementSafe("", true, 30000);
                                            if (ratingValue != null)
                                                lead.Rating = await ratingValue.EvaluateFunctionAsync<string>("", ratingValue);
                                        }
                                        lead.Reviews = reviews;
                                    }
                                }

                                //email
                                var emailElement = await Driver.FindElementSafe("ヽヽコらをザコウコヿウシァウセザワヵシタコセゾヿゾセゼスヵわらケソゼウコセゼァヺをズ゠シゴヾヵタコセゾウソヵ・わ", true);
                                if (emailElement != null)
                                {
                                    string email = await emailElement.EvaluateFunctionAsync<string>("", emailElement);
                                    lead.Email = email.Replace("", "");
                                }

                                stepIndex = 13;
                                // A blocked user page leaves the target in Session.Targets and
                                // saves no lead, but the loop still applies the random wait and
                                // moves on.
                                bool userPageBlocked = false;
                                if (!string.IsNullOrEmpty(linkToUser))
                                {
                                    await Browser.NavigateAndWaitAsync(linkToUser, 30000);

                                    var blockedElement = await Driver.FindElementSafe("", true);
                                    if (blockedElement != null)
                                    {
                                        AddLog(lead.Url + "", "辭辊辂辋", true);
                                        userPageBlocked = true;
                                    }
                                    else
                                    {
                                        //Tunggu sampai element benar-benar ada di DOM dan siap diproses.
                                        var elementContact = await Driver.WaitElementSafe("", true, 30000);
                                        if (elementContact != null)
                                        {
                                            // Scroll ke element
                                            await elementContact.ScrollIntoViewIfNeededAsync();
                                        }

                                        //website
                                        stepIndex = 14;
                                        var websiteElement = await Driver.FindElementSafe("", true);
                                        if (websiteElement != null)
                                            lead.Website = await websiteElement.EvaluateFunctionAsync<string>("", websiteElement);

                                        //location
                                        stepIndex = 15;
                                        var mapElement = await Driver.FindElementSafe("", true);
                                        if (mapElement != null)
                                        {
                                            string mapUrl = await mapElement.EvaluateFunctionAsync<string>("", mapElement);
                                            // The map label is the last separator-delimited
                                            // segment of the map URL and is later placed in front
                                            // of the coordinates.
                                            string mapLabel = mapUrl.Split("ㄋ", StringSplitOptions.None).LastOrDefault();
                                            using var handler = new HttpClientHandler();
                                            handler.UseDefaultCredentials = false;
                                            // Each map lookup creates and disposes its own client
                                            // and handler, and the using declarations release them
                                            // at the end of this block.
                                            using var http = new HttpClient(handler);
                                            using var response = await http.GetAsync(mapUrl);
                                            // stepIndex goes back to 14 after the request, so an
                                            // error while parsing the response is reported as step
                                            // 14.
                                            stepIndex = 14;
                                            if (response.IsSuccessStatusCode)
                                            {
                                                string responseText = await response.Content.ReadAsStringAsync();
                                                Session.Category = Category.Text;
                                                string countryCode = GetCountryId(Session.Country);
                                                countryCode = countryCode.SplitFirst("잘", false);
                                                // Coordinates are taken from the response text
                                                // between the country-code marker and a closing
                                                // marker; an empty result leaves latitude, longitude
                                                // and location unset.
                                                string coordinates = StringHelper.GetBetween(responseText, countryCode + "", "付");
                                                if (!string.IsNullOrEmpty(coordinates))
                                                {
                                                    string latitude = coordinates.Split("\uF294", StringSplitOptions.None).FirstOrDefault();
                                                    // Latitude is the first segment and longitude the
                                                    // last, so with exactly one separator the two halves
                                                    // are split at it.
                                                    string longitude = coordinates.Split("賽", StringSplitOptions.None).LastOrDefault();
                                                    lead.Latitude = latitude;
                                                    lead.Longitude = longitude;
                                                    lead.Location = string.Concat("", mapLabel, "珻", latitude, "婸", longitude);
                                                }
                                            }
                                        }

                                        stepIndex = 16;
                                        //opening time
                                        var openingTime = await Driver.FindElementSafe("", true);
                                        if (openingTime != null)
                                        {
                                            await openingTime.ScrollIntoViewIfNeededAsync();
                                            lead.OpenHours = (await openingTime.EvaluateFunctionAsync<string>("el => el.innerText", openingTime)).Replace("퉍", "蒫蓷蒫");
                                        }
                                    }
                                }

                                // Saving happens only for unblocked user pages and always in this
                                // order: remove the target, add the lead, persist the session,
                                // then report the new result count.
                                if (!userPageBlocked)
                                {
                                    stepIndex = 19;
                                    Session.Targets.RemoveAll(x => x.Id == lead.TargetId);
                                    Result.AddData(lead);

                                    Session.LastUpdate = DateTime.Now;
                                    SaveSession(false);

                                    // Sends the current total of results, not the number added in
                                    // this run.
                                    FrmMenu.AddCallBackData(Account, Result.Datas.Count.ToString());
                                    stepIndex = 20;
                                    Invoke(new Action(() =>
                                    {
                                        Progres.Value += 1;
                                    })
                                    );

                                    stepIndex = 21;
                                    if (Session.IsDebug == true) AddLog(JsonConvert.SerializeObject(lead), "誂誥読誤", true);
                                    if (Session.IsProcessing == false) return;
                                }
                            }
                        }
                    }

                    stepIndex = 22;
                    // Runs after every target, whether it was saved or skipped, so pages are
                    // spaced by a random number of seconds between the configured minimum and
                    // maximum.
                    int waitSeconds = new RandomGenerator().RandomNumber(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax);
                    ShowWaiting(waitSeconds);
                    await Task.Delay(waitSeconds * 1000);
                }

                stepIndex = 23;
                // Reached only when every target in the snapshot was processed without
                // cancellation.
                StopScrape();
                timerSaveSetting.Enabled = false;

                Session.LastProcess = "∕∹∻∦∺∳∢∳";
                Session.LastUpdate = DateTime.Now;
                SaveSession(false);

                stepIndex = 24;
                int timeout = 10000;
                // Polls up to 100 times at 100 ms, about 10 seconds in total, and stops early once
                // no result has Progres below 2.
                for (int waited = 0; waited < timeout / 100; waited++)
                {
                    if (Result.Datas.Count(x => x.Progres < 2) == 0) break;
                    await Task.Delay(100);
                }

                stepIndex = 25;
                // Navigates the visible WebView to the last target URL visited; if no target was
                // processed, currentUrl is still empty.
                Browser.WebView.CoreWebView2.Navigate(currentUrl);

                // Fills the tool name into the translated completion text before it is logged and
                // shown.
                string completedText = Sunny.UI.BaseConfig<TranslationText>.Current.Completed.Replace("⸙⸶⸍⸍⸎⸬⸃⸏⸇⸟", ToolName);
                AddLog(completedText, "\uEB5C", true);
                ShowSuccessDialog(completedText, true);
            }
            catch (Exception ex)
            {
                // The message is built from stepIndex and the exception text, so the log shows the
                // last stage reached.
                string message = string.Format("ଠଂଓଣଂଓଆ\u0B0Eଋେଔଓଂଗେଜୗଚେଢ଼େଜୖଚ", stepIndex, ex.Message);
                AddLog(message, "\uE719\uEA39\uEA39", true);
                // Stops scraping and the save timer but does not set LastProcess or save the
                // session, so the remaining targets stay as last persisted.
                StopScrape();
                timerSaveSetting.Enabled = false;
            }
        }
    }
}
