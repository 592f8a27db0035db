namespace Obsalin
{
    partial class FrmAutoscout24InternationalSetting
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Settings = new System.Windows.Forms.PropertyGrid();
            Buttons = new System.Windows.Forms.FlowLayoutPanel();
            BtnOK = new System.Windows.Forms.Button();
            BtnCancel = new System.Windows.Forms.Button();
            Buttons.SuspendLayout();
            SuspendLayout();
            // 
            // Settings
            // 
            Settings.Dock = System.Windows.Forms.DockStyle.Fill;
            Settings.Name = "Settings";
            Settings.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            Settings.ToolbarVisible = false;
            // 
            // Buttons
            // 
            Buttons.Controls.Add(BtnCancel);
            Buttons.Controls.Add(BtnOK);
            Buttons.Dock = System.Windows.Forms.DockStyle.Bottom;
            Buttons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            Buttons.Height = 36;
            Buttons.Name = "Buttons";
            // 
            // BtnOK
            // 
            BtnOK.Name = "BtnOK";
            BtnOK.Text = "OK";
            BtnOK.Click += new System.EventHandler(BtnOK_Click);
            // 
            // BtnCancel
            // 
            BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Text = "Cancel";
            // 
            // FrmAutoscout24InternationalSetting
            // 
            AcceptButton = BtnOK;
            CancelButton = BtnCancel;
            ClientSize = new System.Drawing.Size(420, 360);
            Controls.Add(Settings);
            Controls.Add(Buttons);
            Name = "FrmAutoscout24InternationalSetting";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Other options";
            Buttons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        internal System.Windows.Forms.PropertyGrid Settings;
        internal System.Windows.Forms.FlowLayoutPanel Buttons;
        internal System.Windows.Forms.Button BtnOK;
        internal System.Windows.Forms.Button BtnCancel;
    }
}
