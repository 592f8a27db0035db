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

        AppDriver Driver;
    }
}
