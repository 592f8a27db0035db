using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Dao;
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json;
using Obsalin.Sunny.CrwApp.Dao;
using Obsalin.Sunny.CrwApp.Helper;
using Obsalin.Sunny.CrwApp.Installer;
using Serenity.Data;
using Serenity.Reflection;
using SunnyUI;
using SunnyUI.Common;
using SunnyUI.Win32;
using System;
using System.ComponentModel.Design;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using UAutoAutoscout24.Database.Repositories;
using WinFormsApp1.Builder;
using WinFormsApp1.Database.Entities;
using WinFormsApp1.Database.Repositories;
using WinFormsApp1.Helper;
using WinFormsApp1.Models.Autoscout24;
using WinFormsApp1.Models.Autoscout24.Export;
using WinFormsApp1.Models.Autoscout24.RequestBody;
using WinFormsApp1.Models.Mikrotik;
using static Dao.EnumExternalBase;
using static Obsalin.Sunny.CrwApp.Dao.EnumExternal.Autoscout24.Installations;
using static Obsalin.Sunny.CrwApp.Dao.EnumExternal.Autoscout24.VehicleVehicleListing;
using static Obsalin.Sunny.CrwApp.Dao.EnumExternal.Autoscout24;
using static UAutoAutoscout24.Database.Repositories.Repository;
using static WinFormsApp1.Helper.EnumExternalMikrotik;
using static WinFormsApp1.init.SentenceCore;
using static ObsalinClassLibrary.MbClass;
using static System.Windows.Forms.LinkLabel;

namespace Obsalin
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class FrmAutoscout24International : FrmWithCallBack
    {
        public async void InitialAsync()
        {
            int x = 0;
            try
            {
                x = 1;
                await SetDataList(false);
                x = 2;
                int i = 0;
                while (i < 10000 / 100)
                {
                    if (Browser != null) break;
                    await Task.Delay(100);
                    i += 1;
                }
                x = 3;
                await Browser.InitBrowser();
            }
            catch (Exception ex)
            {
                AddLog($"Kullanici Girisi Hatasi {x}", ex.Message, true);
            }
        }
    }
}
