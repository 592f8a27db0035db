using System;
using Newtonsoft.Json;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// Edits a copy of the session's settings; OK puts the copy in the session.
    /// </summary>
    public partial class FrmAutoscout24InternationalSetting : UIForm
    {
        readonly AppSession Session;

        public FrmAutoscout24InternationalSetting(AppSession session)
        {
            InitializeComponent();
            Session = session;
        }

        public bool IsOK { get; private set; }

        public void Render()
        {
            Settings.SelectedObject = JsonConvert.DeserializeObject<AppSettings>(JsonConvert.SerializeObject(Session.Cfg));
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            Session.Cfg = (AppSettings)Settings.SelectedObject;
            IsOK = true;
            Close();
        }
    }
}
