/*
 * Provides a narrow panel for setting up one hotkey order and keeping it in a shared
 * BatchHotKeyInfo object. The panel holds a buy/sell choice, a lot count, a captured hotkey and a
 * 25-row grid of tick offsets from +12 down to -12. On Load, ShowGrid must run before the radio
 * buttons are set, because their CheckedChanged handlers restyle grid rows by the first character
 * of each cell. btnSave_Click writes the controls back into the info object and re-registers the
 * hotkey through Global.wsRouting. btnRun_Click uses the run button's FlatStyle as the on/off
 * state: Popup means running, Standard means stopped.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using System.Drawing;

namespace BRIVATIX.UserControls.OrderBar.MiniTradePlus
{
    /// <summary>
    /// Holds the settings for one hotkey order. The BatchHotKey panel edits this object in place,
    /// so the caller sees every change.
    /// </summary>
    public class BatchHotKeyInfo: IEquatable<BatchHotKeyInfo>
    {
        public string HotKeyText = "";
        public string HotKey = "";
        public UInt16 Lot = 1;
        /// <summary>
        /// Buy or Sell
        /// </summary>
        public string BS = "B";
        public string Symbol = "";
        /// <summary>
        /// C or P
        /// </summary>
        public char CP = 'F';
        public string Exchange = "";
        public string MaturityYearMonth = "";
        public string Commodity = "";
        public string StrikePrice = "";
        public string Group = "";
        public string Account = "";
        public string SalesID = "";
        public string Broker = "";
        public List<string> Tick = new List<string>();
        public bool IsRun = false;
        public bool IsForeign = false;

        /// <summary>
        /// Two entries count as equal when Symbol, Account and HotKey all match; lot, side, ticks
        /// and run state are not compared. List&lt;T&gt;.Contains and IndexOf use this comparison.
        /// </summary>
        public bool Equals(BatchHotKeyInfo other)
        {
            if (other == null)
                return false;

            return (this.Symbol.Equals(other.Symbol) && this.Account.Equals(other.Account) && this.HotKey.Equals(other.HotKey));
        }
    }
    public partial class BatchHotKey : UserControl
    {
        /// <summary>
        /// This is the caller's object, not a copy. Save, Clear and the run toggle write into it
        /// directly.
        /// </summary>
        BatchHotKeyInfo info;
        public BatchHotKey(BatchHotKeyInfo Info)
        {
            InitializeComponent();
            info = Info;
        }

        private void BatchHotKey_Load(object sender, EventArgs e)
        {
            // Sets up the grid rows and styles first. Checking a radio button below raises
            // CheckedChanged, and ChangeBS then reads the cell text set here.
            ShowGrid();

            if (info.BS == "B")
            {
                rbnBuy.Checked = true;
            }
            else
            {
                rbnSell.Checked = true;
            }
            // The button starts in Standard style, so one simulated click turns it to Popup and
            // sets IsRun to true again.
            if (info.IsRun)
            {
                btnRun_Click(null, null);
            }
            nsLot.Text = info.Lot.ToString();
            hkxHotKey.Text = info.HotKeyText;
            hkxHotKey.Tag = info.HotKey;
            // Runs last so the Select highlights overwrite the buy/sell colours that ChangeBS just
            // applied.
            ShowTickSelected();
        }

        /// <summary>
        /// Gives each row whose text is in info.Tick a gold Select style, chosen by sign. For
        /// example, a stored "+3" matches row 9, which gets "Select+". Rows not in the list keep
        /// their current style.
        /// </summary>
        private void ShowTickSelected()
        {
            for (int i = 0; i < QuoteDetalGrid.Rows.Count; i++)
            {
                if (info.Tick.Contains(QuoteDetalGrid[i, 0].ToString()))
                {
                    switch (QuoteDetalGrid[i, 0].ToString().Substring(0, 1))
                    {
                        case "-":
                            QuoteDetalGrid.Rows[i].Style = QuoteDetalGrid.Styles["Select-"];
                            break;
                        case "0":
                            QuoteDetalGrid.Rows[i].Style = QuoteDetalGrid.Styles["SelectPrice"];
                            break;
                        case "+":
                            QuoteDetalGrid.Rows[i].Style = QuoteDetalGrid.Styles["Select+"];
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void nsTick_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Initialize Grid
        /// </summary>
        private void ShowGrid()
        {
            // Uses the same font family, style and unit, shrunk to 8 points.
            QuoteDetalGrid.Font = new Font(QuoteDetalGrid.Font.FontFamily, 8, QuoteDetalGrid.Font.Style, QuoteDetalGrid.Font.Unit, 0);
            QuoteDetalGrid.Rows.Fixed = -1;
            // Creates 25 rows: row 0 is "+12", row 12 is "0" and row 24 is "-12". ShowTickSelected
            // and ChangeBS rely on this text.
            QuoteDetalGrid.Rows.Count = 25;
            QuoteDetalGrid.Cols.Count = 1;

            QuoteDetalGrid.Styles["Focus"].BackColor = SystemColors.Highlight;
            QuoteDetalGrid.Styles["Focus"].ForeColor = System.Drawing.SystemColors.HighlightText;

            CellStyle style = QuoteDetalGrid.Styles.Add("Price");
            style.BackColor = Color.White;
            style.ForeColor = Color.Black;

            // Each side gets one back colour, ColorBF for buy and ColorSF for sell. The fore
            // colour shows the offset sign: ColorS for "+" rows and ColorB for "-" rows.
            CellStyle BuyBF = QuoteDetalGrid.Styles.Add("Buy+");
            BuyBF.BackColor = ColorSetting.Instance.ColorBF;
            BuyBF.ForeColor = ColorSetting.Instance.ColorS;
            CellStyle BuySF = QuoteDetalGrid.Styles.Add("Buy-");
            BuySF.BackColor = ColorSetting.Instance.ColorBF;
            BuySF.ForeColor = ColorSetting.Instance.ColorB;

            CellStyle SellBF = QuoteDetalGrid.Styles.Add("Sell+");
            SellBF.BackColor = ColorSetting.Instance.ColorSF;
            SellBF.ForeColor = ColorSetting.Instance.ColorS;
            CellStyle SellSF = QuoteDetalGrid.Styles.Add("Sell-");
            SellSF.BackColor = ColorSetting.Instance.ColorSF;
            SellSF.ForeColor = ColorSetting.Instance.ColorB;

            // The three Select styles share a gold back colour and keep the sign-based fore
            // colour. ChangeBS tells a selected row apart by "Select" appearing in its style name.
            CellStyle SelectPrice = QuoteDetalGrid.Styles.Add("SelectPrice");
            SelectPrice.BackColor = Color.Gold;
            SelectPrice.ForeColor = Color.Black;

            CellStyle SelectPlus = QuoteDetalGrid.Styles.Add("Select+");
            SelectPlus.BackColor = Color.Gold;
            SelectPlus.ForeColor = ColorSetting.Instance.ColorS;
            CellStyle SelectMinus = QuoteDetalGrid.Styles.Add("Select-");
            SelectMinus.BackColor = Color.Gold;
            SelectMinus.ForeColor = ColorSetting.Instance.ColorB;

            QuoteDetalGrid.Cols[0].Width = 36;
            QuoteDetalGrid.Cols[0].TextAlign = TextAlignEnum.CenterCenter;

            QuoteDetalGrid[0, 0] = "+12";
            QuoteDetalGrid[1, 0] = "+11";
            QuoteDetalGrid[2, 0] = "+10";
            QuoteDetalGrid[3, 0] = "+9";
            QuoteDetalGrid[4, 0] = "+8";
            QuoteDetalGrid[5, 0] = "+7";
            QuoteDetalGrid[6, 0] = "+6";
            QuoteDetalGrid[7, 0] = "+5";
            QuoteDetalGrid[8, 0] = "+4";
            QuoteDetalGrid[9, 0] = "+3";
            QuoteDetalGrid[10, 0] = "+2";
            QuoteDetalGrid[11, 0] = "+1";

            QuoteDetalGrid[12, 0] = "0";

            QuoteDetalGrid[13, 0] = "-1";
            QuoteDetalGrid[14, 0] = "-2";
            QuoteDetalGrid[15, 0] = "-3";
            QuoteDetalGrid[16, 0] = "-4";
            QuoteDetalGrid[17, 0] = "-5";
            QuoteDetalGrid[18, 0] = "-6";
            QuoteDetalGrid[19, 0] = "-7";
            QuoteDetalGrid[20, 0] = "-8";
            QuoteDetalGrid[21, 0] = "-9";
            QuoteDetalGrid[22, 0] = "-10";
            QuoteDetalGrid[23, 0] = "-11";
            QuoteDetalGrid[24, 0] = "-12";
        }


        private void rbnBuy_CheckedChanged(object sender, EventArgs e)
        {
            ChangeBS(false);
        }
        /// <summary>
        /// Restyles rows for the current side from the first character of each cell. For example,
        /// with Sell checked, "-4" gets "Sell-", "0" gets "Price" and "+2" gets "Sell+". When
        /// skipSelect is false, rows already marked Select keep their highlight; when it is true,
        /// every row is repainted and the highlights are lost.
        /// </summary>
        private void ChangeBS(bool skipSelect)
        {
            string OSD = "Sell-";
            string O0 = "Price";
            string OAD = "Sell+";
            if (rbnBuy.Checked)
            {
                OSD = "Buy-";
                OAD = "Buy+";
            }
            for (int i = 0; i < QuoteDetalGrid.Rows.Count; i++)
            {
                if (skipSelect || QuoteDetalGrid.Rows[i].Style == null || QuoteDetalGrid.Rows[i].Style.Name.IndexOf("Select") == -1)
                {
                    switch (QuoteDetalGrid[i, 0].ToString().Substring(0, 1))
                    {
                        case "-":
                            QuoteDetalGrid.Rows[i].Style = QuoteDetalGrid.Styles[OSD];
                            break;
                        case "0":
                            QuoteDetalGrid.Rows[i].Style = QuoteDetalGrid.Styles[O0];
                            break;
                        case "+":
                            QuoteDetalGrid.Rows[i].Style = QuoteDetalGrid.Styles[OAD];
                            break;
                        default:
                            break;
                    }
                }
            }
            ChangeBackColor();
        }

        private void rbnSell_CheckedChanged(object sender, EventArgs e)
        {
            ChangeBS(false);
        }
        /// <summary>
        /// Tints the panel with the side's colour only while running (Popup). When stopped, it
        /// returns to the default control colour. The run button always takes the same colour as
        /// the panel.
        /// </summary>
        private void ChangeBackColor()
        {
            if (btnRun.FlatStyle == FlatStyle.Popup)
            {
                if (rbnBuy.Checked)
                    BackColor = ColorSetting.Instance.ColorBF;
                else
                    BackColor = ColorSetting.Instance.ColorSF;
            }
            else
            {
                BackColor = Control.DefaultBackColor;
            }
            btnRun.BackColor = BackColor;
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            info.HotKeyText = hkxHotKey.Text;
            // Removes the previously stored key from the server only when a different key has been
            // captured.
            if (info.HotKey != "" && info.HotKey != hkxHotKey.Tag.ToString())
            {
                Global.wsRouting.DeleteHotKey("", "MiniTrade快鍵下單", Global.Trader.Key, info.HotKey);
            }
            info.HotKey = hkxHotKey.Tag.ToString();
            // Deletes the new key's entry before SaveHotKey writes it, and then reloads the whole
            // hotkey table sorted by HotKeyValue.
            if (info.HotKey != "")
            {
                Global.wsRouting.DeleteHotKey("", "MiniTrade快鍵下單", Global.Trader.Key, info.HotKey);
            }
            Global.wsRouting.SaveHotKey("", "MiniTrade快鍵下單", Global.Trader.Key, hkxHotKey.Text, hkxHotKey.Tag.ToString(),info.Symbol);
            Global.HotKeySetting = Global.wsRouting.GetHotKeySetting(Global.Trader.Key);
            Global.HotKeySetting.Tables[0].DefaultView.Sort = "HotKeyValue";
            if (rbnBuy.Checked)
            {
                info.BS = "B";
            }
            else
            {
                info.BS = "S";
            }
            info.Lot = lib.ConvertSafe<UInt16>(nsLot.Text);

            RowCollection rs = QuoteDetalGrid.Rows.Selected;
            // Ticks are replaced only when rows are selected. With nothing selected, the saved
            // ticks and their highlights stay as they were.
            if (rs.Count != 0)
            {
                info.Tick.Clear();

                // Clears the old highlights so that only the new selection is marked.
                ChangeBS(true);

                foreach (Row r in rs)
                {
                    // Buy appends and sell inserts at the front, so a sell list comes out
                    // reversed. For example, if the selection yields +1, 0, -1, buy stores [+1, 0,
                    // -1] and sell stores [-1, 0, +1].
                    if (rbnBuy.Checked)
                        info.Tick.Add(r[0].ToString());
                    else
                        info.Tick.Insert(0, r[0].ToString());
                    switch (r[0].ToString().Substring(0, 1))
                    {
                        case "-":
                            r.Style = QuoteDetalGrid.Styles["Select-"];
                            break;
                        case "0":
                            r.Style = QuoteDetalGrid.Styles["SelectPrice"];
                            break;
                        case "+":
                            r.Style = QuoteDetalGrid.Styles["Select+"];
                            break;
                        default:
                            break;
                    }
                }
                // Removes the grid selection, leaving the Select styles as the only visible
                // marking.
                QuoteDetalGrid.Select(-1, -1);
            }

            // Only owned forms whose type name is BRIVATIX72052 are told to reload hotkeys.
            foreach (Form f in Global.frmMain.OwnedForms)
            {
                string fn = f.GetType().Name;
                switch (fn)
                {
                    case "BRIVATIX72052":
                        ((BRIVATIX72052)f).SetHotKey();
                        break;
                }
            }
        }

        /// <summary>
        /// Toggles the run state. Load and Clear also call it with null arguments to sync the
        /// button and the panel colour.
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            if (btnRun.FlatStyle == FlatStyle.Standard)
            {
                btnRun.Text = "停用";
                btnRun.FlatStyle = FlatStyle.Popup;
                info.IsRun = true;
            }
            else
            {
                btnRun.Text = "啟動";
                btnRun.FlatStyle = FlatStyle.Standard;
                info.IsRun = false;
            }
            ChangeBackColor();
        }

        /// <summary>
        /// Moves focus to the run button when a key is released in the hotkey box, so no more keys
        /// go into the box.
        /// </summary>
        private void hkxHotKey_KeyUp(object sender, KeyEventArgs e)
        {
            btnRun.Focus();
        }

        /// <summary>
        /// Sends a server-side delete using the current info.HotKey even when it is empty. It then
        /// resets the object and the controls to their defaults: Buy, lot 1, no ticks.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            Global.wsRouting.DeleteHotKey("", "MiniTrade快鍵下單", Global.Trader.Key, info.HotKey);
            info.HotKey = "";
            info.HotKeyText = "";
            hkxHotKey.Text = "";
            hkxHotKey.Tag = "";
            info.Tick.Clear();
            rbnBuy.Checked = true;
            nsLot.Text = "1";
            // Turns the run state off if it was on; clicking again when it is off would turn it on
            // instead.
            if (info.IsRun)
            {
                btnRun_Click(null, null);
            }
            // Repaints every row, because the stored ticks were just cleared.
            ChangeBS(true);
        }
    }
}
