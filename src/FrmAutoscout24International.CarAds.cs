/*
 * Starts ad collection on the form's UI thread: GetCarAds hands off to AutomateCarAdData, which
 * calls StartCollection, which runs the Start button's click handler. Each stage marshals through
 * Invoke and reports failures through AddLog with a flag set to true.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Windows.Forms;
using WebView2.DevTools.Dom;

namespace Obsalin
{
    public partial class FrmAutoscout24International : FrmWithCallBack
    {
        /// <summary>
        /// Get Car For International Vehicle
        /// </summary>
        async void GetCarAds()
        {
            try
            {
                // Invoke runs the delegate on the thread that owns the form, so the automation can
                // touch controls when called from another thread.
                this.Invoke(new Action(async () =>
                {
                    AutomateCarAdData();
                }));

            }
            catch (Exception exp)
            {
                this.AddLog("Error in access lead on mobile : " + exp.Message, Module1.SERT("ጃጴጴጩጴ", 594940742), true);
            }
        }

        /// <summary>
        /// Runs the same collection as the Start button.
        /// </summary>
        void StartCollection()
        {
            // Calls the handler directly, with the form as sender and empty event args, rather
            // than raising a click on a button.
            BtnProses_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Automate Car AdData
        /// </summary>
        public async void AutomateCarAdData()
        {
            int Step = 0;
            try
            {
                this.Invoke(new Action(async () =>
                {
                    try
                    {
                        // The lambda captures Step, so the logged step number shows whether a
                        // failure came before or during the collection.
                        Step = 1;
                        StartCollection();
                    }
                    catch (Exception ex)
                    {
                        this.AddLog($"Error in Step {Step} : {ex.Message}", "AutomateCarAdData", true);
                    }
                }));
            }
            catch (Exception ex)
            {
                this.AddLog($"Error in Step {Step} : {ex.Message}", Module1.SERT("돍돺돺돧돺", 469545864), true);
            }
        }
    }
}
