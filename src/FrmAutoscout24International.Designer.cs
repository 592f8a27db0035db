namespace Obsalin
{
    partial class FrmAutoscout24International
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            timerSaveSetting = new System.Windows.Forms.Timer(components);
            timerSaveToDb = new System.Windows.Forms.Timer(components);
            Tabs = new System.Windows.Forms.TabControl();
            TabProcess = new System.Windows.Forms.TabPage();
            TabResult = new System.Windows.Forms.TabPage();
            TabLogs = new System.Windows.Forms.TabPage();
            Result = new ResultView();
            Log = new LogView();
            LblData = new System.Windows.Forms.Label();
            LblCategory = new System.Windows.Forms.Label();
            Category = new System.Windows.Forms.ComboBox();
            Country = new System.Windows.Forms.ComboBox();
            LblLimitResults = new System.Windows.Forms.Label();
            LimitResults = new Sunny.UI.UIIntegerUpDown();
            LblSaveToList = new System.Windows.Forms.Label();
            SaveToList = new Sunny.UI.UIComboTreeView();
            BtnAddList = new System.Windows.Forms.Button();
            BtnRefreshList = new System.Windows.Forms.Button();
            LblOptions = new System.Windows.Forms.Label();
            IsDebug = new System.Windows.Forms.CheckBox();
            IsLoadImages = new System.Windows.Forms.CheckBox();
            BtnOtherOptions = new System.Windows.Forms.Button();
            BtnProses = new System.Windows.Forms.Button();
            BtnContinue = new System.Windows.Forms.Button();
            BtnActions = new System.Windows.Forms.Button();
            MenuActions = new System.Windows.Forms.ContextMenuStrip(components);
            MnClearCache = new System.Windows.Forms.ToolStripMenuItem();
            MnTest = new System.Windows.Forms.ToolStripMenuItem();
            BtnExportToExcel = new System.Windows.Forms.Button();
            Progres = new System.Windows.Forms.ProgressBar();
            Waiting = new System.Windows.Forms.Label();
            UI = new System.Windows.Forms.LinkLabel();
            PanelBrowser = new System.Windows.Forms.Panel();
            Tabs.SuspendLayout();
            TabProcess.SuspendLayout();
            SuspendLayout();
            // 
            // timerSaveSetting
            // 
            timerSaveSetting.Interval = 5000;
            timerSaveSetting.Tick += new System.EventHandler(TimerSaveSetting_Tick);
            // 
            // timerSaveToDb
            // 
            timerSaveToDb.Interval = 5000;
            // 
            // Tabs
            // 
            Tabs.Controls.Add(TabProcess);
            Tabs.Controls.Add(TabResult);
            Tabs.Controls.Add(TabLogs);
            Tabs.Dock = System.Windows.Forms.DockStyle.Left;
            Tabs.Name = "Tabs";
            Tabs.Width = 370;
            // 
            // TabProcess
            // 
            TabProcess.Controls.Add(LblData);
            TabProcess.Controls.Add(LblCategory);
            TabProcess.Controls.Add(Category);
            TabProcess.Controls.Add(Country);
            TabProcess.Controls.Add(LblLimitResults);
            TabProcess.Controls.Add(LimitResults);
            TabProcess.Controls.Add(LblSaveToList);
            TabProcess.Controls.Add(SaveToList);
            TabProcess.Controls.Add(BtnAddList);
            TabProcess.Controls.Add(BtnRefreshList);
            TabProcess.Controls.Add(LblOptions);
            TabProcess.Controls.Add(IsDebug);
            TabProcess.Controls.Add(IsLoadImages);
            TabProcess.Controls.Add(BtnOtherOptions);
            TabProcess.Controls.Add(BtnProses);
            TabProcess.Controls.Add(BtnContinue);
            TabProcess.Controls.Add(BtnActions);
            TabProcess.Controls.Add(BtnExportToExcel);
            TabProcess.Controls.Add(Progres);
            TabProcess.Controls.Add(Waiting);
            TabProcess.Controls.Add(UI);
            TabProcess.Name = "TabProcess";
            // 
            // TabResult
            // 
            TabResult.Controls.Add(Result);
            TabResult.Name = "TabResult";
            // 
            // TabLogs
            // 
            TabLogs.Controls.Add(Log);
            TabLogs.Name = "TabLogs";
            // 
            // Result
            // 
            Result.Dock = System.Windows.Forms.DockStyle.Fill;
            Result.Name = "Result";
            // 
            // Log
            // 
            Log.Dock = System.Windows.Forms.DockStyle.Fill;
            Log.Name = "Log";
            // 
            // LblData
            // 
            LblData.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            LblData.Location = new System.Drawing.Point(10, 10);
            LblData.Name = "LblData";
            LblData.Size = new System.Drawing.Size(330, 20);
            // 
            // LblCategory
            // 
            LblCategory.Location = new System.Drawing.Point(10, 43);
            LblCategory.Name = "LblCategory";
            LblCategory.Size = new System.Drawing.Size(105, 20);
            // 
            // Category
            // 
            Category.Location = new System.Drawing.Point(120, 40);
            Category.Name = "Category";
            Category.Size = new System.Drawing.Size(220, 24);
            // 
            // Country
            // 
            Country.Location = new System.Drawing.Point(120, 70);
            Country.Name = "Country";
            Country.Size = new System.Drawing.Size(220, 24);
            // 
            // LblLimitResults
            // 
            LblLimitResults.Location = new System.Drawing.Point(10, 103);
            LblLimitResults.Name = "LblLimitResults";
            LblLimitResults.Size = new System.Drawing.Size(105, 20);
            // 
            // LimitResults
            // 
            LimitResults.Location = new System.Drawing.Point(120, 100);
            LimitResults.Name = "LimitResults";
            LimitResults.Size = new System.Drawing.Size(100, 24);
            LimitResults.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // LblSaveToList
            // 
            LblSaveToList.Location = new System.Drawing.Point(10, 133);
            LblSaveToList.Name = "LblSaveToList";
            LblSaveToList.Size = new System.Drawing.Size(105, 20);
            // 
            // SaveToList
            // 
            SaveToList.Location = new System.Drawing.Point(120, 130);
            SaveToList.Name = "SaveToList";
            SaveToList.Size = new System.Drawing.Size(220, 80);
            // 
            // BtnAddList
            // 
            BtnAddList.Location = new System.Drawing.Point(120, 215);
            BtnAddList.Name = "BtnAddList";
            BtnAddList.Size = new System.Drawing.Size(105, 26);
            BtnAddList.Text = "+";
            BtnAddList.Click += new System.EventHandler(BtnAddList_Click);
            // 
            // BtnRefreshList
            // 
            BtnRefreshList.Location = new System.Drawing.Point(235, 215);
            BtnRefreshList.Name = "BtnRefreshList";
            BtnRefreshList.Size = new System.Drawing.Size(105, 26);
            BtnRefreshList.Text = "\u21BB";
            BtnRefreshList.Click += new System.EventHandler(BtnRefreshList_Click);
            // 
            // LblOptions
            // 
            LblOptions.Location = new System.Drawing.Point(10, 253);
            LblOptions.Name = "LblOptions";
            LblOptions.Size = new System.Drawing.Size(105, 20);
            // 
            // IsDebug
            // 
            IsDebug.AutoSize = true;
            IsDebug.Location = new System.Drawing.Point(120, 252);
            IsDebug.Name = "IsDebug";
            // 
            // IsLoadImages
            // 
            IsLoadImages.AutoSize = true;
            IsLoadImages.Location = new System.Drawing.Point(120, 277);
            IsLoadImages.Name = "IsLoadImages";
            // 
            // BtnOtherOptions
            // 
            BtnOtherOptions.Location = new System.Drawing.Point(120, 302);
            BtnOtherOptions.Name = "BtnOtherOptions";
            BtnOtherOptions.Size = new System.Drawing.Size(220, 26);
            BtnOtherOptions.Click += new System.EventHandler(BtnOtherOptions_Click);
            // 
            // BtnProses
            // 
            BtnProses.Location = new System.Drawing.Point(10, 345);
            BtnProses.Name = "BtnProses";
            BtnProses.Size = new System.Drawing.Size(160, 32);
            BtnProses.Click += new System.EventHandler(BtnProses_Click);
            // 
            // BtnContinue
            // 
            BtnContinue.Location = new System.Drawing.Point(180, 345);
            BtnContinue.Name = "BtnContinue";
            BtnContinue.Size = new System.Drawing.Size(160, 32);
            BtnContinue.Visible = false;
            BtnContinue.Click += new System.EventHandler(BtnContinue_Click);
            // 
            // BtnActions
            // 
            BtnActions.ContextMenuStrip = MenuActions;
            BtnActions.Location = new System.Drawing.Point(10, 385);
            BtnActions.Name = "BtnActions";
            BtnActions.Size = new System.Drawing.Size(160, 26);
            // 
            // MenuActions
            // 
            MenuActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { MnClearCache, MnTest });
            MenuActions.Name = "MenuActions";
            // 
            // MnClearCache
            // 
            MnClearCache.Name = "MnClearCache";
            // 
            // MnTest
            // 
            MnTest.Name = "MnTest";
            // 
            // BtnExportToExcel
            // 
            BtnExportToExcel.Location = new System.Drawing.Point(180, 385);
            BtnExportToExcel.Name = "BtnExportToExcel";
            BtnExportToExcel.Size = new System.Drawing.Size(160, 26);
            BtnExportToExcel.Visible = false;
            // 
            // Progres
            // 
            Progres.Location = new System.Drawing.Point(10, 425);
            Progres.Name = "Progres";
            Progres.Size = new System.Drawing.Size(330, 16);
            Progres.Visible = false;
            // 
            // Waiting
            // 
            Waiting.AutoSize = true;
            Waiting.Location = new System.Drawing.Point(10, 450);
            Waiting.Name = "Waiting";
            Waiting.Text = "\u231B";
            Waiting.Visible = false;
            // 
            // UI
            // 
            UI.AutoSize = true;
            UI.Location = new System.Drawing.Point(180, 450);
            UI.Name = "UI";
            // 
            // PanelBrowser
            // 
            PanelBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            PanelBrowser.Name = "PanelBrowser";
            // 
            // FrmAutoscout24International
            // 
            ClientSize = new System.Drawing.Size(1000, 560);
            Controls.Add(PanelBrowser);
            Controls.Add(Tabs);
            Name = "FrmAutoscout24International";
            Text = "Autoscout24 International";
            Load += new System.EventHandler(FrmAutoscout24International_Load);
            Tabs.ResumeLayout(false);
            TabProcess.ResumeLayout(false);
            TabProcess.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        internal System.Windows.Forms.Timer timerSaveSetting;
        internal System.Windows.Forms.Timer timerSaveToDb;
        internal System.Windows.Forms.TabControl Tabs;
        internal System.Windows.Forms.TabPage TabProcess;
        internal System.Windows.Forms.TabPage TabResult;
        internal System.Windows.Forms.TabPage TabLogs;
        internal ResultView Result;
        internal LogView Log;
        internal System.Windows.Forms.Label LblData;
        internal System.Windows.Forms.Label LblCategory;
        internal System.Windows.Forms.ComboBox Category;
        internal System.Windows.Forms.ComboBox Country;
        internal System.Windows.Forms.Label LblLimitResults;
        internal Sunny.UI.UIIntegerUpDown LimitResults;
        internal System.Windows.Forms.Label LblSaveToList;
        internal Sunny.UI.UIComboTreeView SaveToList;
        internal System.Windows.Forms.Button BtnAddList;
        internal System.Windows.Forms.Button BtnRefreshList;
        internal System.Windows.Forms.Label LblOptions;
        internal System.Windows.Forms.CheckBox IsDebug;
        internal System.Windows.Forms.CheckBox IsLoadImages;
        internal System.Windows.Forms.Button BtnOtherOptions;
        internal System.Windows.Forms.Button BtnProses;
        internal System.Windows.Forms.Button BtnContinue;
        internal System.Windows.Forms.Button BtnActions;
        internal System.Windows.Forms.ContextMenuStrip MenuActions;
        internal System.Windows.Forms.ToolStripMenuItem MnClearCache;
        internal System.Windows.Forms.ToolStripMenuItem MnTest;
        internal System.Windows.Forms.Button BtnExportToExcel;
        internal System.Windows.Forms.ProgressBar Progres;
        internal System.Windows.Forms.Label Waiting;
        internal System.Windows.Forms.LinkLabel UI;
        internal System.Windows.Forms.Panel PanelBrowser;
    }
}
