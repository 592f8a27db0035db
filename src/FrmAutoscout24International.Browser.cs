using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Obsalin;
using System.Threading;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmAutoscout24International
    {
        readonly System.Windows.Forms.Timer TimerWaiting = new() { Interval = 700 };

        internal AppDriver Driver;

        /// <summary>
        /// Where a run resumed after an error stands; ScrollAndNextPage saves it on the last page.
        /// </summary>
        object ResumedFromError;

        /// <summary>
        /// Keys of the strings that ScrollAndNextPage logs.
        /// </summary>
        int lastPageKey, nextPageKey;

        /// <summary>
        /// Makes the browser and its driver and puts the browser in the window.
        /// </summary>
        void SetupBrowser()
        {
            Browser = new AppBrowser(this);
            Driver = new AppDriver(Browser);
            PanelBrowser.Controls.Add(Browser.WebView);
        }
    }
}
