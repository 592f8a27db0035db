/*
 * Runs a scraping session from the form's controls. The Start handler checks that a list is
 * selected, copies the inputs into the shared Session, clears the log and results, locks the
 * inputs and turns the button into a Stop button. It then starts the save timers, saves the
 * session, initializes the browser driver and awaits the scrape. Continue resumes detail scraping
 * on the existing session, and StopScrape undoes the button and input state and saves with true.
 */
using Sunny.UI;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmAutoscout24International : FrmWithCallBack
    {

        private async void BtnProses_Click(object sender, EventArgs e)
        {
            // Records the last stage reached so the catch can report where it failed; an error
            // from InitDriver, for example, logs "Line : 6, Error : ...".
            int step = 0;
            try
            {
                step = 1;
                if (string.IsNullOrEmpty(SaveToList.Text))
                {
                    ShowWarningDialog(BaseConfig<TranslationText>.Current.SelectListBeforeStart);
                    return;
                }
                step = 2;
                BtnProses.Enabled = false;

                step = 3;
                Session.Category = Category.Text;
                Session.Country = Country.Text;
                // An empty box falls back to 10; non-numeric text makes Convert.ToInt32 throw, and
                // the catch logs it as step 3.
                Session.TargetLimit = LimitResults.Text == "" ? 10 : Convert.ToInt32(LimitResults.Text);
                Session.IsDebug = IsDebug.Checked;
                Session.IsLoadImage = IsLoadImages.Checked;
                step = 4;
                Session.LastProcess = string.Empty;
                AddLog(BaseConfig<TranslationText>.Current.Starting, "", true);

                FrmMenu.MainBrowser_ShowLog(Account, "");

                Log.ClearData();
                Result.ClearData();

                Session.Targets.Clear();


                // Writing the default back into the box lets the later parse run without the empty
                // check.
                if (LimitResults.Text == "")
                {
                    LimitResults.Text = "10";
                }
                Session.SearchKeyword = "";
                Session.Category = Category.Text;
                Session.Country = Country.Text;


                Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
                // Names and display texts come from the same checked-node filter over every
                // descendant of the tree.
                Session.ListIds = TreeviewHelper.Descendants(SaveToList.Nodes).Where(n => n.Checked).Select(n => n.Name).ToList();
                Session.ListIdsStr = TreeviewHelper.Descendants(SaveToList.Nodes).Where(n => n.Checked).Select(n => n.Text).ToList();

                Session.IsDebug = IsDebug.Checked;

                Category.Enabled = false;
                Country.Enabled = false;
                LimitResults.Enabled = false;
                SaveToList.Enabled = false;
                BtnAddList.Enabled = false;
                BtnRefreshList.Enabled = false;
                BtnOtherOptions.Enabled = false;
                BtnActions.Enabled = false;

                Progres.Visible = false;
                BtnExportToExcel.Visible = Result.Datas.Count > 0;

                Session.Page = 1;
                Session.ScrollKe = 1;
                Session.IsProcessing = true;
                Session.IsStopScroll = false;
                BtnProses.Text = BaseConfig<TranslationText>.Current.Stop;
                BtnProses.Tag = "Stop";
                // Counters restart at zero for every new run.
                Session.JmlInsert = 0;
                Session.JmlUpdate = 0;
                Session.JmlIgnored = 0;

                step = 5;
                timerSaveSetting.Enabled = true;
                timerSaveToDb.Enabled = true;


                Session.LastUpdate = DateTime.Now;
                SaveSession(false);

                step = 6;
                
                // Because the handler is async void, failures from the driver or the scrape reach
                // only this handler's catch.
                await Browser.InitDriver("");
                await StartScraping();
            }
            catch (Exception failure)
            {
                AddLog(string.Format("Line : {0}, Error : {1}", step, failure.Message), "", true);
            }
        }

        /// <summary>
        /// Resumes the unfinished session's run with the details of its targets.
        /// </summary>
        private void BtnContinue_Click(object sender, EventArgs e)
        {
            // Unlike Start, this keeps the targets and counters and calls ScrapeDetail without
            // awaiting it.
            BtnContinue.Visible = false;
            EnableInputs(false);
            Session.IsProcessing = true;
            BtnProses.Tag = "Stop";
            BtnProses.Text = BaseConfig<TranslationText>.Current.Stop;
            timerSaveSetting.Enabled = true;
            ScrapeDetail();
        }

        /// <summary>
        /// Ends a run: undoes what the Start button set and saves the session.
        /// </summary>
        private void StopScrape()
        {
            Session.IsProcessing = false;
            // Clearing the Tag drops the "Stop" marker that both start paths set.
            BtnProses.Tag = null;
            BtnProses.Text = BaseConfig<CT>.Current.Start;
            EnableInputs(true);
            SaveSession(true);
        }

        private void EnableInputs(bool enabled)
        {
            // The chained assignment gives each listed control the same state, which also brings
            // back the Start button that the Start handler disabled.
            BtnProses.Enabled = Category.Enabled = Country.Enabled = LimitResults.Enabled = SaveToList.Enabled = enabled;
            BtnAddList.Enabled = BtnRefreshList.Enabled = BtnOtherOptions.Enabled = BtnActions.Enabled = enabled;
        }

        private void TimerSaveSetting_Tick(object sender, EventArgs e)
        {
            // Saves with false on every tick, as the Start handler does; only StopScrape passes
            // true.
            SaveSession(false);
        }
    }
}
