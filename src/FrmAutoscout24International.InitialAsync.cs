/*
 * Prepares the form's data list, waits for the Browser to exist, then initialises it, logging any
 * failure with the number of the step that was running.
 */
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using System;
using System.ComponentModel.Design;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using static System.Windows.Forms.LinkLabel;

namespace Obsalin
{
    public partial class FrmAutoscout24International : FrmWithCallBack
    {
        public async void InitialAsync()
        {
            // The step value is updated before each stage so the catch can report which stage
            // failed.
            int step = 0;
            try
            {
                step = 1;
                await SetDataList(false);
                step = 2;
                int i = 0;
                // This polls up to 100 times at 100 ms each, about 10 seconds, and stops early
                // once Browser is set.
                while (i < 10000 / 100)
                {
                    if (Browser != null) break;
                    await Task.Delay(100);
                    i += 1;
                }
                step = 3;
                // If Browser is still null after the wait, this throws and the catch logs step 3.
                await Browser.InitBrowser();
            }
            catch (Exception ex)
            {
                AddLog($"Kullanici Girisi Hatasi {step}", ex.Message, true);
            }
        }
    }
}
