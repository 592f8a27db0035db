/*
 * Holds the result-filter helpers: GetLeadByFilterMaxInRow returns the list it is given unchanged,
 * and SetFilterTampil restyles the filter box.
 */
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using System.Collections.Generic;
using System.Drawing;

namespace Obsalin
{
    partial class FrmAutoscout24International
    {
        private List<Lead> GetLeadByFilterMaxInRow(List<Lead> list)
        {
            
            return list;
        }

        private void SetFilterTampil(string label, Color forecolor, Color backcolor, bool reset = false)
        {
            Result.BtnFilterTampil.Tag = "";
            // reset shows the hint in bold, otherwise in italic; either way the button Tag is
            // cleared and the hint and colors replaced.
            if (reset)
            {
                Result.TbFilter.Font = new Font("Comic Sans MS", 10, FontStyle.Bold);
            }
            else
            {
                Result.TbFilter.Font = new Font("Comic Sans MS", 10, FontStyle.Italic);
            }
            Result.TbFilter.Hint = label;
            Result.TbFilter.ForeColor = forecolor;
            Result.TbFilter.BackColor = backcolor;
        }
    }
}
