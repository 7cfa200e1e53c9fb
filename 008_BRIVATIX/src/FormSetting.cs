/*
 * Settings popup for a TBrivatixForm. The trackbar and top-most checkbox change that window's
 * Opacity and TopMost at once, and a grid bound to the shown rows of its SettingItem table either
 * edits a row's ItemValue through a dialog chosen by the hidden ItemType column or runs one of the
 * window's TitleBarButton actions. When the owner is a BRIVATIX72052, a pin checkbox swaps this
 * instance for a pinned one; two static flags carry that state across instances and decide whether
 * Apply and action rows close the form. thisForm must be assigned before Load runs. DualTextBox
 * reads its own text or a secondary box's text depending on the order side.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Microsoft.Win32;
using System.Threading;
using BRIVATIX.Order;
using BRIVATIX.Others;


namespace BRIVATIX
{
    public partial class FormSetting : Form
    {
        /// <summary>
        /// Target window: Load reads its Opacity, TopMost and SettingItem, and every apply, default
        /// and action button calls its TitleBarButton_* methods, so a null here fails in Load.
        /// </summary>
        public TBrivatixForm thisForm;
        /// <summary>
        /// Grid handed to TChangeStyleForm when a "FlexGrid" row is clicked.
        /// </summary>
        public C1FlexGrid SetFlexGrid;

        /// <summary>
        /// Static, so every FormSetting instance sees the same value; a newly created pinned
        /// instance reads it in Load to restore its checkbox state.
        /// </summary>
        public static bool is固定在右側 = false;   //由「FormSetting.cbxPin」設定, 當true時, 要作動 MainFrmSettig 的存檔功能
        /// <summary>
        /// Also static; only meaningful while is固定在右側 is true, where it makes Apply and action rows
        /// close the form. Unlike the pin flag, it is not saved through SetSettingItem here.
        /// </summary>
        public static bool is固定右側且執行後自動關閉 = false;

        /// <summary>
        /// Set in Load only when the owner is a BRIVATIX72052; null means the standalone layout,
        /// where pin handling and immediate Bool apply are skipped.
        /// </summary>
        public BRIVATIX72052 frm72052;
        public Form host;   //允許開啟的下一個form代替這個form的開啟功能, 不開啟這個form

        WizardSetting s;
        public FormSetting()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Keeps the wizard setting; the pin handler uses this overload when it builds the pinned
        /// instance.
        /// </summary>
        public FormSetting(WizardSetting setting)
        {
            s = setting;
            InitializeComponent();
        }
        
        private void FormSetting_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;  //在VS的Design模式下,不執行此程式區段

            // Only a BRIVATIX72052 owner gets the pin row; any other owner hides it.
            if (Owner is BRIVATIX72052)
            {
                frm72052 = (BRIVATIX72052)Owner;
                if (is固定在右側)
                {
                    btnCancel.Text = "關閉";

                    // The handler is detached while the box is checked from the static flag,
                    // because cbxPin_CheckedChanged would otherwise create or show a pinned form
                    // and close this one.
                    cbxPin.CheckedChanged -= cbxPin_CheckedChanged;
                    cbxPin.Checked = true;
                    cbxExeClose.Enabled = true;
                    cbxPin.CheckedChanged += cbxPin_CheckedChanged;

                    if (is固定右側且執行後自動關閉)
                    {
                        // Same detach pattern, so restoring the checkbox does not run its handler
                        // during Load.
                        cbxExeClose.CheckedChanged -= cbxExeClose_CheckedChanged;
                        cbxExeClose.Checked = true;
                        cbxExeClose.CheckedChanged += cbxExeClose_CheckedChanged;
                    }
                }
                else
                {
                    cbxExeClose.Enabled = false;
                }
            }
            else
            {
                panel2.Visible = false;
                // Moves the grid up 11 pixels into the space left by the hidden pin row.
                fgKeyList.Top -= 11;
            }
            // The trackbar spans 10 to 100, so Opacity must be between 0.1 and 1.0; for example
            // 0.85 becomes 85.
            tbrOpacity.Value = Convert.ToInt32(thisForm.Opacity * 100);
            cbxTop.Checked = thisForm.TopMost;
            SetStyle();
            
        }

        private void SetStyle()
        {
            // Only rows whose IsShow is 'true' are listed, ordered by ItemIndex; the table must
            // have ItemType, ItemText, ItemValue, ItemIndex and IsShow columns for the lookups
            // below.
            DataView dv = new DataView(thisForm.SettingItem, "IsShow='true'", "ItemIndex", DataViewRowState.CurrentRows);
            if (dv.Count == 0)
            {
                // With nothing to show the form shrinks to the opacity and top-most controls; the
                // grid stays unbound and owner draw is not hooked.
                this.Height = 130;
                return;
            }            
            fgKeyList.DataSource = dv;

            fgKeyList.Cols["ItemType"].Visible = false;

            Column col = fgKeyList.Cols["ItemText"];
            col.Caption = "項目";
            col.TextAlign = TextAlignEnum.CenterCenter;
            col.TextAlignFixed = TextAlignEnum.CenterCenter;
            col.StyleFixed.BackColor = Color.Yellow;
            col.AllowEditing = false;
            col.Width = 125;

            Column col2 = fgKeyList.Cols["ItemValue"];
            col2.Caption = "內容";
            col2.Width = 55;
            col2.TextAlign = TextAlignEnum.CenterCenter;
            col2.TextAlignFixed = TextAlignEnum.CenterCenter;
            col2.StyleFixed.BackColor = Color.Yellow;
            col2.AllowEditing = false;

            fgKeyList.Cols["ItemIndex"].Visible = false;
            fgKeyList.Cols["IsShow"].Visible = false;

            // Owner draw lets fgKeyList_OwnerDrawCell swap cell styles and display text per row.
            fgKeyList.DrawMode = DrawModeEnum.OwnerDraw;
            fgKeyList.OwnerDrawCell += new OwnerDrawCellEventHandler(fgKeyList_OwnerDrawCell);

        }

        void fgKeyList_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            // Header rows keep their normal drawing.
            if (e.Row < fgKeyList.Rows.Fixed) return;

            string str = fgKeyList.Cols[e.Col].Name;

            if (str == "ItemType")
            {
                // Side-switch entries use the Buy or Sell style named in the grid's Styles
                // collection.
                if (e.Text == "切換買進")
                {
                    e.Style = fgKeyList.Styles["Buy"];
                }
                else if (e.Text == "切換賣出")
                {
                    e.Style = fgKeyList.Styles["Sell"];
                }
                else if (fgKeyList[e.Row, "Kind"].ToString() == "直接送單")
                {
                    // For direct-order entries the side is read from ";B;" or ";S;" inside the
                    // text; ";B;" wins if both appear.
                    if (e.Text.IndexOf(";B;") >= 0)
                    {
                        e.Style = fgKeyList.Styles["Buy"];
                    }
                    else if (e.Text.IndexOf(";S;") >= 0)
                    {
                        e.Style = fgKeyList.Styles["Sell"];
                    }

                    // Only the drawn text changes, not the cell data; for example "x;B;Bid;1" is
                    // drawn with the Buy style as "x;B;買價;1".
                    if (e.Text.IndexOf(";Bid;") >= 0)
                    {
                        e.Text = e.Text.Replace(";Bid;", ";買價;");
                    }
                    else if (e.Text.IndexOf(";Ask;") >= 0)
                    {
                        e.Text = e.Text.Replace(";Ask;", ";賣價;");
                    }
                }
            }
        }

        private void fgKeyList_MouseClick(object sender, MouseEventArgs e)
        {
            // A count of 1 means only the header row exists; -1 means no row is selected.
            if (fgKeyList.Rows.Count == 1 || fgKeyList.Row == -1) return;
            try
            {
                string itemtype = fgKeyList[fgKeyList.Row, "ItemType"].ConvertSafe<string>();
                string itemtxt = fgKeyList[fgKeyList.Row, "ItemText"].ConvertSafe<string>();
                string itemvalue = fgKeyList[fgKeyList.Row, "ItemValue"].ConvertSafe<string>();

                if (frm72052 != null)
                {
                    Logger.TraceLog("[FormSetting option click]", itemtxt, is固定在右側, is固定右側且執行後自動關閉);
                }
                else
                {
                    Logger.TraceLog("[FormSetting option click]", itemtxt);
                }

                // Each branch writes its result into the row's ItemValue; a cancelled dialog
                // returns before any write.
                switch (itemtype)
                {
                    case "Bool":
                        // Any value other than "否" toggles to "否", so the cell only ever holds "是"
                        // or "否" after a click.
                        if (itemvalue == "否")
                        {
                            fgKeyList[fgKeyList.Row, "ItemValue"] = "是";
                        }
                        else
                        {
                            fgKeyList[fgKeyList.Row, "ItemValue"] = "否";
                        }
                        // In pinned mode a Bool change is applied immediately instead of waiting
                        // for Apply.
                        if (frm72052 != null && is固定在右側)
                        {
                            thisForm.TitleBarButton_SettingChange();
                            if (is固定右側且執行後自動關閉)
                            {
                                Close();
                            }
                        }
                        break;
                    case "Color":
                        if (colorDialog1.ShowDialog() != DialogResult.OK) return;
                        // Color.Name gives the known-color name, or a hex ARGB string for colors
                        // without one.
                        fgKeyList[fgKeyList.Row, "ItemValue"] = colorDialog1.Color.Name;
                        break;
                    case "String":
                        InputBox ib = new InputBox { StartPosition = FormStartPosition.CenterParent };
                        ib.Text = itemtxt;
                        
                        if (ib.ShowDialog() != DialogResult.OK) return;
                        fgKeyList[fgKeyList.Row, "ItemValue"] = ib.tbxInput.Text;
                        break;
                    case "Int":
                        InputNumBox ibi = new InputNumBox { StartPosition = FormStartPosition.CenterParent };
                        ibi.Text = itemtxt;
                        ibi.numberScroll1.txtQty.Text = itemvalue;
                        // The quantity cap applies only when the clicked grid sits directly on a
                        // FormSetting whose target window is a BRIVATIX72052; the cap is the
                        // personal maximum order number, never more than 499.
                        if (sender is C1FlexGrid && ((C1FlexGrid)sender).Parent is FormSetting && ((FormSetting)((C1FlexGrid)sender).Parent).thisForm is BRIVATIX72052)
                        {
                            ibi.numberScroll1.localMaxLimit = Math.Min(Global.PersonalSetting.MaxCanOrderNumber, 499);
                            ibi.numberScroll1.IsUseLocalMaxLimit = true;
                            // Hooked so the number box gets focus and a full selection once it is
                            // visible.
                            ibi.VisibleChanged += IbInt_VisibleChanged;
                        }
                        if (ibi.ShowDialog() != DialogResult.OK) return;
                        // The text goes through ConvertSafe<int> before storing, so the cell holds
                        // an integer's string form.
                        fgKeyList[fgKeyList.Row, "ItemValue"] = ibi.numberScroll1.txtQty.Text.ConvertSafe<int>().ToString();
                        break;
                    case "FlexGrid":
                        TChangeStyleForm tcs = new TChangeStyleForm(this.SetFlexGrid, false);
                        tcs.ShowDialog();
                        break;
                    case "File":
                        // Preselects the current path only when it names an existing file.
                        if (fgKeyList[fgKeyList.Row, "ItemValue"] != DBNull.Value && System.IO.File.Exists(fgKeyList[fgKeyList.Row, "ItemValue"].ToString()))
                        {
                            openFileDialog1.FileName = fgKeyList[fgKeyList.Row, "ItemValue"].ToString();
                        }
                        if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
                        fgKeyList[fgKeyList.Row, "ItemValue"] = openFileDialog1.FileName;
                        break;
                    // Action rows run the target's button and close unless pinned without
                    // auto-close; Button7 expresses the same test the other way round.
                    case "Button1":
                        thisForm.TitleBarButton_Button1();
                        if (is固定在右側 && !is固定右側且執行後自動關閉) break;
                        Close();
                        break;
                    case "Button2":
                        thisForm.TitleBarButton_Button2();
                        if (is固定在右側 && !is固定右側且執行後自動關閉) break;
                        Close();
                        break;
                    case "Button3":
                        thisForm.TitleBarButton_Button3();
                        if (is固定在右側 && !is固定右側且執行後自動關閉) break;
                        Close();
                        break;
                    case "Button4":
                        thisForm.TitleBarButton_Button4();
                        if (is固定在右側 && !is固定右側且執行後自動關閉) break;
                        Close();
                        break;
                    case "Button5":
                        thisForm.TitleBarButton_Button5();
                        if (is固定在右側 && !is固定右側且執行後自動關閉) break;
                        Close();
                        break;
                    case "Button6":
                        thisForm.TitleBarButton_Button6();
                        if (is固定在右側 && !is固定右側且執行後自動關閉) break;
                        Close();
                        break;
                    case "Button7":
                        thisForm.TitleBarButton_Button7();
                        if (!is固定在右側 || is固定右側且執行後自動關閉) Close();
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs on every visibility change of the number box and schedules a one-shot focus and
        /// select-all.
        /// </summary>
        private void IbInt_VisibleChanged(object sender, EventArgs e)
        {
            if (sender is InputNumBox)
            {
                //注意!! 這個位置真的不能用 timer control 只能用 .net 的 System.Thread.Threading.Timer
                //使用.net timer 控制 delay trigger 是真正可以和trigger執行同一 thread的概念
                //使用 timer control 操作時 delay trigger 會脫離 thread, 會有 (已處置)的問題
                // ref:http://stackoverflow.com/questions/11448334/how-to-make-timer-tick-work-in-the-thread-main
                new System.Threading.Timer(new TimerCallback((args) =>
                {
                    try
                    {
                        // The callback runs on a pool thread, so the focus calls are marshalled
                        // onto Global.frmMain's UI thread; a failure such as a box already closed
                        // is ignored.
                        Global.frmMain.Invoke(new MethodInvoker(() =>
                            {
                                ((InputNumBox)sender).numberScroll1.scrollBarQty.Focus();
                                ((InputNumBox)sender).numberScroll1.txtQty.Focus();
                                ((InputNumBox)sender).numberScroll1.txtQty.SelectAll();
                            }));
                    }
                    catch (Exception)
                    {
                    }
                }), null, 10, System.Threading.Timeout.Infinite);
            }
            base.OnVisibleChanged(e);
        }

        //調整透明度
        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            // Trackbar 10 to 100 maps to opacity 0.1 to 1.0; for example 75 gives 0.75.
            double d = (tbrOpacity.Value) / 100.0;
            thisForm.Opacity = d;
        }

        private void cbxTop_CheckedChanged(object sender, EventArgs e)
        {
            thisForm.TopMost = cbxTop.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            thisForm.TitleBarButton_SettingChange();
            // Closes unless pinned with auto-close off, so a pinned panel stays open after Apply.
            if (!is固定在右側 || (is固定在右側 && is固定右側且執行後自動關閉))
            {
                Close();
            }
        }

        private void btnDefalut_Click(object sender, EventArgs e)
        {
            // The form stays open after resetting to defaults.
            thisForm.TitleBarButton_Default();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fgKeyList_MouseMove(object sender, MouseEventArgs e)
        {
            // Hovering moves focus to the grid; leaving hands it to the trackbar.
            fgKeyList.Focus();
        }

        private void fgKeyList_MouseLeave(object sender, EventArgs e)
        {
            tbrOpacity.Focus();
        }

        private void cbxPin_CheckedChanged(object sender, EventArgs e)
        {
            // Key for the pinned instance in frm72052.wizardForm.
            string nm = BRIVATIX72052.Wizards.FormSetting.ToString();
            Logger.TraceLog("[FormSetting cbxPin]", cbxPin.Checked);
            // Outside a BRIVATIX72052 owner the flag and saved setting are left untouched.
            if (frm72052 == null) return;
            cbxExeClose.Enabled = cbxPin.Checked;
            if (cbxPin.Checked)
            {
                is固定在右側 = true;
                Global.MainFrmSettig.SetSettingItem("Bool", "72052固定在右側", "true", "false");
                try
                {
                    // A new pinned instance is built only when none is stored or its handle was
                    // never created or is gone; it shares thisForm and points host back here.
                    if (!(frm72052.wizardForm.ContainsKey(nm) && frm72052.wizardForm[nm].IsHandleCreated))
                    {
                        frm72052.wizardForm[nm] = new FormSetting(frm72052.miniTradePlus1.wizardSetting);
                        ((FormSetting)frm72052.wizardForm[nm]).host = this;
                        ((FormSetting)frm72052.wizardForm[nm]).thisForm = this.thisForm;
                        frm72052.wizardForm[nm].Owner = frm72052;
                        frm72052.FormSetting(nm);
                    }
                    frm72052.wizardForm[nm].Show();
                    // The clicked instance closes, leaving the pinned one on screen.
                    Close();
                }
                catch (Exception ex)
                {
                    Logger.TraceLog("[FormSetting cbxPin true Exception]", ex.Message, ex.StackTrace);
                }
            }
            else
            {
                is固定在右側 = false;
                Global.MainFrmSettig.SetSettingItem("Bool", "72052固定在右側", "false", "false");
                try
                {
                    // Closes the pinned instance if it is live, then runs the owner's button
                    // handler and closes this form.
                    if (frm72052.wizardForm.ContainsKey(nm) && frm72052.wizardForm[nm].IsHandleCreated)
                    {
                        frm72052.wizardForm[nm].Close();
                    }
                    frm72052.btn右上小框按鈕1_Click(null);
                    Close();
                }
                catch (Exception ex)
                {
                    Logger.TraceLog("[FormSetting cbxPin false Exception]", ex.Message, ex.StackTrace);
                }
            }
        }

        private void cbxExeClose_CheckedChanged(object sender, EventArgs e)
        {
            // Takes effect on the next Apply, Bool toggle or action row.
            is固定右側且執行後自動關閉 = cbxExeClose.Checked;
        }
    }

    /// <summary>
    /// Text box that can read one quantity for both sides or a separate one for the sell side.
    /// </summary>
    public class DualTextBox : TextBox
    {
        public bool is買賣口數獨立
        {
            get;
            set;
        }
        public TextBox In_SecondaryTextBox;

        /// <summary>
        /// When is買賣口數獨立 is true and the side is 賣, the value comes from In_SecondaryTextBox, which
        /// must be set then; otherwise this box's own text is converted.
        /// </summary>
        public T TextBS<T>(Order.YOrder.SideEnum bs)
        {
            if (is買賣口數獨立 && bs == Order.YOrder.SideEnum.賣)
            {
                return In_SecondaryTextBox.Text.ConvertSafe<T>();
            }

            return this.Text.ConvertSafe<T>();
        }
    }

}
