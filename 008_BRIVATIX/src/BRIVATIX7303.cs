/*
 * A Windows Forms screen built on TBrivatixForm that holds three C1FlexGrid grids (an OI report
 * grid, a summary grid and a cash grid) with their panels, buttons, filters and context menus. The
 * constructor sets two inherited flags, builds the controls through InitializeComponent, and then
 * attaches context menus to each grid. Dispose releases the designer's component container before
 * handing off to the base form.
 */
#region Using directives

using System;
using DallaTor;
using C1.Win.C1FlexGrid;
using System.Data;
using BRIVATIX;
using BRIVATIX.Lib;
using System.Net.Sockets;
using System.Windows;
using System.ComponentModel;
using System.Windows.Forms;
using System.DirectoryServices.AccountManagement;
using System.Threading;
using System.Collections.Generic;
using System.DirectoryServices;
using Newtonsoft.Json;

#endregion

namespace BRIVATIX
{
    /// <summary>
    /// Summary description for BRIVATIX7303.
    /// </summary>
    public partial class BRIVATIX7303 : BRIVATIX.TBrivatixForm
    {

        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.ContextMenu contextMenu2;
        private System.Windows.Forms.Panel panelOIReport;
        private C1.Win.C1FlexGrid.C1FlexGrid GridOIReport;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button but_Execel2;
        private System.Windows.Forms.Button btnChangeStyle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.ComboBox combo_Month;
        private System.Windows.Forms.CheckBox chkFilterClose;
        private System.Windows.Forms.Button btnFilterFuture;
        private System.Windows.Forms.Button btnFilterOption;
        private System.Windows.Forms.Button btnFilterAll;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private C1.Win.C1FlexGrid.C1FlexGrid GridOIReportSum;
        private System.Windows.Forms.Panel panel1;
        private BRIVATIX.FontSize fontSize1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnChangeStyleSum;
        private System.Windows.Forms.Button but_Execel;
        private System.Windows.Forms.TabPage tabPage2;
        private C1.Win.C1FlexGrid.C1FlexGrid gridCash;
        private System.Windows.Forms.Panel panel3;
        private BRIVATIX.FontSize fontSize2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblTotalPremiumValue;
        private System.Windows.Forms.Label lblTotalPremium;
        private System.Windows.Forms.CheckBox chkTWD;
        private System.Windows.Forms.Button butQuery;
        private System.Windows.Forms.Button btnChangeStyle2;
        private System.Windows.Forms.Label labMsg;
        private System.Windows.Forms.ContextMenu contextMenu3;
        private System.Timers.Timer CheckTimer;
        private BRIVATIX.Lib.ucGroupAccount ucGroupAccount2;
        private System.Data.DataView dv;
        private System.Data.DataView OIReportSumView;
        private System.Data.DataView OIReportView;
        private System.Data.DataSet dts;
        private string filePath = "";
        private System.Windows.Forms.Panel panel4;
        /// <summary>
        /// Starts as true; the shown code only gives it this initial value.
        /// </summary>
        private bool Is第一次切換到帳務查詢 = true;
        private Button btnSetting;
        /// <summary>
        /// Created at declaration, so it is non-null before the constructor body runs; keys are
        /// strings, so a repeated key is rejected by Add and overwritten by the indexer.
        /// </summary>
        private Dictionary<String, AccountDetail> htAaccount = new Dictionary<string, AccountDetail>();
        private Button btnCopy;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Constructor
        /// </summary>
        public BRIVATIX7303()
        {
            // Both inherited flags are set before InitializeComponent, so any code it triggers
            // already sees these values.
            Is顯示右上小框 = false;
            Is顯示右上小框按鈕2 = true;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must come after InitializeComponent, which is what creates the grids and menus;
            // called earlier, these arguments would still be null. GridOIReport gets two menus,
            // the summary grid passes null for the first menu and shares contextMenu2, and
            // gridCash gets contextMenu3.
            AddFlexGridEvent(GridOIReport, contextMenu1, contextMenu2);
            AddFlexGridEvent(GridOIReportSum, null, contextMenu2);
            AddFlexGridEvent(gridCash, null, contextMenu3);
        }
     
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call (disposing true),
            // not from finalization.
            if (disposing)
            {
                // components stays null when the designer adds nothing to it, so the check avoids
                // a null dereference.
                if (components != null)
                {
                    components.Dispose();
                }
                
            }
            // Runs whether or not disposing is true, so the base form always releases its own
            // resources.
            base.Dispose( disposing );
        }

    }
}
