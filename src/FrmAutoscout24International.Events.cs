/*
 * Runs the form's start-up and session handling: on load it builds the browser, hooks log clearing
 * and binds the log and result grids to the lists held in Session. It then either resumes or
 * resets an unfinished session, and the reset is repeated in SetDataList. Each path ends by
 * enabling the save timer and calling InitDriver. Several public methods return at once when
 * FrmMenu is null, disposed or has no handle, and otherwise do their work through FrmMenu.Invoke.
 * A shared timer and the IsWaiting flag drive the waiting indicator.
 */
using Mapster;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Obsalin;
using Sunny.UI;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class FrmAutoscout24International: FrmWithCallBack
    {
        #region Autoscout.com


        bool firstFocus = true;

        private async void Button8_Click(object sender, EventArgs e)
        {
            
        }
        #endregion

        #region Event
        private void FrmAutoscout24International_Load(object sender, EventArgs e)
        {
            // InitSession may call Browser.InitDriver, so the browser has to be built first.
            SetupBrowser();

            UI.LinkColor = UI.ActiveLinkColor = UI.VisitedLinkColor = Color.SteelBlue;

            SetupLog();

            InitSession();
        }

        private async void InitSession()
        {
            // init session
            BtnProses.Enabled = BtnActions.Enabled = true;
            // The grids are given the Session lists themselves, so each time a Session list is
            // replaced below, the matching grid is rebound and flagged with AdaPerubahan.
            Log.Datas = Session.Logs;
            Result.Datas = Session.Results;
            Result.AdaPerubahan = true;
            // ListIds and ListIdsStr are read by the same index as node key and text, so
            // ListIdsStr needs at least as many entries as ListIds; every restored list starts
            // checked.
            for (int i = 0; i < Session.ListIds.Count; i++)
                SaveToList.Nodes.Add(Session.ListIds[i], Session.ListIdsStr[i]).Checked = true;

            AddLog(Sunny.UI.BaseConfig<TranslationText>.Current.ReadyToStart, R.Info_General, true);
            // The flag is cleared before the prompt, so a later call would not ask again.
            if (IsLastSessionNotCompleted)
            {
                IsLastSessionNotCompleted = false;
                var confirmText = Sunny.UI.BaseConfig<TranslationText>.Current.SessionNotCompleted.Replace("%%toolName%%", ToolName);
                // Yes keeps the saved page, scroll, targets, logs and results and shows Continue;
                // No starts again from page 1 with empty lists.
                if (ShowAskDialog(R.Title_AskDialog, confirmText, UIStyle.Orange, true))
                {
                    BtnContinue.Visible = true;
                    Log.Datas = Session.Logs;
                    Log.AdaPerubahan = true;
                    Result.Datas = Session.Results;
                    Result.AdaPerubahan = true;
                    FrmMenu.CountGrid(Account, Result.Datas.Count.ToString());
                    timerSaveSetting.Enabled = true;
                    await Browser.InitDriver("");
                }
                else
                {
                    BtnContinue.Visible = false;
                    Session.Page = 1;
                    Session.ScrollKe = 1;
                    Session.IsProcessing = false;
                    Session.IsStopScroll = false;
                    Session.Targets = [];
                    Session.Logs = [];
                    Session.Results = [];
                    Log.Datas = Session.Logs;
                    Log.AdaPerubahan = true;
                    Result.Datas = Session.Results;
                    Result.AdaPerubahan = true;
                    Session.LastUpdate = DateTime.UtcNow;
                    timerSaveSetting.Enabled = true;
                    await Browser.InitDriver("");
                }
            }
        }

        private async void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            // The old filter URLs are kept before the dialog, which is given Session, so the
            // comparison below can tell whether they changed.
            var oldUrl = Session.Cfg.FilterUrls;
            using var frm = new FrmAutoscout24InternationalSetting(Session);
            frm.Render();
            frm.ShowDialog();
            if (frm.IsOK)
            {
                SaveSession(true);
                var url = Session.Cfg.FilterUrls;
                // Only a change to the filter URLs rebuilds the browser: the old driver and
                // browser are disposed, SetupBrowser puts a new view in the panel and InitBrowser
                // starts it. Other accepted settings are only saved.
                if (oldUrl != url)
                {
                    Driver?.DisposeAsync();
                    Browser?.DisposeBrowser();
                    SetupBrowser();
                    await Browser.InitBrowser();
                }
            }
        }

        private async void BtnRefreshList_Click(object sender, EventArgs e)
        {
            await SetDataList(true);
        }

        /// <summary>
        /// Adds a checked list named after the category, the country and the time.
        /// </summary>
        private void BtnAddList_Click(object sender, EventArgs e)
        {
            // The key is a new GUID in "N" format, 32 hex digits with no hyphens; Trim drops the
            // edge space left when Category or Country is empty.
            SaveToList.Nodes.Add(Guid.NewGuid().ToString("N"), $"{Category.Text} {Country.Text} {DateTime.Now:yyyy-MM-dd HH:mm}".Trim()).Checked = true;
        }
        #endregion

        #region Deklarasi

       
        #endregion

        #region Method

        private async Task SetDataList(bool Old)
        {
            // The buttons stay disabled through the reset and driver start, and are enabled again
            // only after InitDriver completes.
            BtnProses.Enabled = BtnActions.Enabled = false;

            AddLog(Sunny.UI.BaseConfig<TranslationText>.Current.ContinueSession, R.Info_General);

            BtnContinue.Visible = false;
            // Same reset as declining to resume: page and scroll return to 1, flags are cleared
            // and targets, logs and results become new empty lists.
            Session.Page = 1;
            Session.ScrollKe = 1;
            Session.IsProcessing = false;
            Session.IsStopScroll = false;
            Session.Targets = [];
            Session.Logs = [];
            Session.Results = [];
            Log.Datas = Session.Logs;
            Log.AdaPerubahan = true;
            Result.Datas = Session.Results;
            Result.AdaPerubahan = true;
            Session.LastUpdate = DateTime.UtcNow;
            timerSaveSetting.Enabled = true;
            await Browser.InitDriver("");
            BtnProses.Enabled = BtnActions.Enabled = true;
        }
        #endregion

        #region Property
        private bool _IsWaiting = false;
        /// <summary>
        /// Sedang sleep menunggu server/Antrian = True.
        /// </summary>
        public bool IsWaiting
        {
            get { return _IsWaiting; }
            // Turning the flag off stops the timer and restores the 700 ms interval it was created
            // with.
            private set
            {
                _IsWaiting = value;
                Waiting.Visible = value;
                if (!value)
                {
                    TimerWaiting.Interval = 700;
                    TimerWaiting.Stop();
                }
            }

        }

        #endregion

        #region LogsPadding
        private void SetupLog()
        {
            // Clearing runs on FrmMenu's thread, giving Session a new empty log list and rebinding
            // the grid to it so both share one list.
            Log.ClearLog += (_, __) =>
            {
                if (FrmMenu == null) return;
                if (!FrmMenu.IsDisposed && FrmMenu.IsHandleCreated)
                {
                    FrmMenu.Invoke((Action)(() =>
                    {
                        try
                        {
                            Session.Logs = [];
                            Log.Datas = Session.Logs;
                            Log.AdaPerubahan = true;
                        }
                        catch (Exception err)
                        {

                        }
                    }));
                }
            };
        }

        /// <summary>
        /// Menambahkan pesan ke Logs
        /// </summary>
        /// <param name="LogMessage"></param>
        /// <param name="category"></param>
        /// <param name="toDebug"></param>
        public void AddLog(string LogMessage, string category = R.Info_General, bool toDebug = false)
        {
            Log.Add(LogMessage, category, toDebug);
            CountGrid(Result.Datas.Count.ToString());
        }

        /// <summary>
        /// Untuk Update WaktuTungguFiturLain
        /// </summary>
        public void CountWaiting(int inSecond = 5)
        {
            if (FrmMenu == null) return;
            if (!FrmMenu.IsDisposed && FrmMenu.IsHandleCreated)
            {
                FrmMenu.Invoke((Action)(() =>
                {
                    Waiting.Visible = true;
                    // Seconds become milliseconds, so the default 5 gives 5000; a timer interval
                    // must be positive, so inSecond must be at least 1. This overload does not set
                    // IsWaiting.
                    TimerWaiting.Interval = inSecond * 1000;
                    TimerWaiting.Start();
                }));
            }
        }


        #endregion

        #region Progress
        public void AnimateProsesbarAsync(int Total)
        {
            if (FrmMenu == null) return;
            if (!FrmMenu.IsDisposed && FrmMenu.IsHandleCreated)
            {
                FrmMenu.Invoke((Action)(() =>
                {
                    try
                    {
                        // The value is zeroed before Maximum is set, so the bar restarts empty for
                        // the new total.
                        Progres.Value = 0;
                        Progres.Maximum = Total;
                        Progres.Visible = true;
                    }
                    catch (Exception err)
                    {

                    }
                }));
            }
        }
        #endregion

        #region Hasil

        /// <summary>
        /// Direfresh setelah Add,Update,Delete
        /// </summary>
        public void UpdateGridResult(Lead lead)
        {
            if (FrmMenu == null) return;
            if (!FrmMenu.IsDisposed && FrmMenu.IsHandleCreated)
            {
                FrmMenu.Invoke((Action)(() =>
                {
                    try
                    {
                        Result.AdaPerubahan = true;

                        // Whenever the lead has a TargetId, every target with that Id is removed,
                        // whatever its Progres; a null TargetId leaves the targets alone.
                        if (lead.Progres == -4 && lead.TargetId != null)
                        {
                            Session.Targets.RemoveAll(x => x.Id == lead.TargetId);
                        }
                        else if (lead.TargetId != null)
                        {
                            Session.Targets.RemoveAll(x => x.Id == lead.TargetId);
                        }
                    }
                    catch (Exception err)
                    {

                    }
                }));
            }
        }
        /// <summary>
        /// Direfresh setelah Jumlah Grid Berubah
        /// </summary>
        /// <param name="Jumlah"></param>
        public void CountGrid(string Jumlah)
        {
            if (FrmMenu == null) return;
            if (!FrmMenu.IsDisposed && FrmMenu.IsHandleCreated)
            {
                FrmMenu.Invoke((Action)(() =>
                {
                    try
                    {

                        FrmMenu.CountGrid(Account, Result.Datas.Count.ToString());
                    }
                    catch (Exception err)
                    {

                    }
                }));
            }
        }

        #endregion

        #region Waiting
        public void CountWaiting()
        {
            IsWaiting = true;
            // A value of -1 means the default 5 seconds; 4 ms are taken off, so 5 gives 4996 ms. A
            // value of 0 gives -4, which the timer rejects.
            var inSecond = Session.WaktuTungguFiturLain == -1 ? 5 : Session.WaktuTungguFiturLain;
            TimerWaiting.Interval = inSecond * 1000 - 4;
            TimerWaiting.Start();
        }
        private void SetupWaiting(int inSecond = 5)
        {
            IsWaiting = true;
            TimerWaiting.Interval = inSecond * 1000 - 4;
            TimerWaiting.Start();
        }
        #endregion
    }
}
