/*
 * Builds the editing form in code, stacking each label and field at a running y position. It works
 * on packet1 and packet2, which are the spread's own packets when it has them, so a symbol picked
 * in the dialog is written straight into those objects. 確定 requires both symbols, fills both
 * packets from their symbols, then copies every field back into the spread and closes the hosting
 * form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Order;

namespace BRIVATIX.UserControls
{
    /// <summary>
    /// Editor of a SpreadCommodity: the two legs' products (chosen with the symbol dialog), base
    /// lots and reference prices, the side of leg 1, the ladder's tick, rows and centre, and the
    /// two display options. 確定 writes them into the spread, marks it Selected and closes the
    /// dialog; each leg's tick value is its base lot times the product's point value.
    /// </summary>
    public class SpreadCommoditySetting : UserControl
    {
        public CheckBox cbxOnlyDiff;
        public CheckBox cbxShowCalc;

        private SpreadCommodity commodity;
        private TMessagePacket packet1;
        private TMessagePacket packet2;
        private Label lblSymbol1;
        private Label lblSymbol2;
        private TextBox txtLot1;
        private TextBox txtLot2;
        private TextBox txtReference1;
        private TextBox txtReference2;
        private ComboBox cbxSide1;
        private TextBox txtTick;
        private TextBox txtTickCount;
        private TextBox txtReference;
        private Button btnOK;

        public SpreadCommoditySetting(SpreadCommodity commodity)
        {
            this.commodity = commodity;
            // A spread without packets gets fresh ones; they reach the spread only when 確定
            // succeeds.
            packet1 = commodity.Packet1 != null ? commodity.Packet1 : new TMessagePacket();
            packet2 = commodity.Packet2 != null ? commodity.Packet2 : new TMessagePacket();

            SuspendLayout();
            // y is the top of the next row. AddTextRow and AddSymbolRow advance it by ref, each by
            // 26 pixels.
            int y = 8;
            lblSymbol1 = AddSymbolRow("商品1", packet1, ref y);
            txtLot1 = AddTextRow("口數1", commodity.BaseLot1.ToString(), ref y);
            txtReference1 = AddTextRow("基準價1", commodity.ReferenceValue1.ToString(), ref y);
            lblSymbol2 = AddSymbolRow("商品2", packet2, ref y);
            txtLot2 = AddTextRow("口數2", commodity.BaseLot2.ToString(), ref y);
            txtReference2 = AddTextRow("基準價2", commodity.ReferenceValue2.ToString(), ref y);

            AddLabel("商品1買賣", y);
            cbxSide1 = new ComboBox();
            cbxSide1.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxSide1.Items.AddRange(new object[] { "買", "賣" });
            // Any side other than 賣 is shown as 買.
            cbxSide1.SelectedIndex = commodity.Side1 == YOrder.SideEnum.賣 ? 1 : 0;
            cbxSide1.Location = new Point(80, y);
            cbxSide1.Size = new Size(60, 20);
            Controls.Add(cbxSide1);
            y += 26;

            txtTick = AddTextRow("跳動金額", commodity.Tick.ToString(), ref y);
            txtTickCount = AddTextRow("檔數", commodity.TickCount.ToString(), ref y);
            txtReference = AddTextRow("中心價差", commodity.Reference.ToString(), ref y);

            cbxOnlyDiff = new CheckBox();
            cbxOnlyDiff.Text = "只顯示價差";
            cbxOnlyDiff.Checked = commodity.IsOnlyDiff;
            cbxOnlyDiff.Location = new Point(8, y);
            cbxOnlyDiff.AutoSize = true;
            Controls.Add(cbxOnlyDiff);
            cbxShowCalc = new CheckBox();
            cbxShowCalc.Text = "顯示計算式";
            cbxShowCalc.Checked = commodity.IsShowCalc;
            cbxShowCalc.Location = new Point(120, y);
            cbxShowCalc.AutoSize = true;
            Controls.Add(cbxShowCalc);
            y += 26;

            btnOK = new Button();
            btnOK.Text = "確定";
            btnOK.Location = new Point(80, y);
            btnOK.Size = new Size(80, 24);
            btnOK.Click += new EventHandler(btnOK_Click);
            Controls.Add(btnOK);
            y += 32;

            Name = "SpreadCommoditySetting";
            // The height comes from the final y, so adding a row grows the control.
            Size = new Size(250, y);
            ResumeLayout(false);
        }

        private void AddLabel(string text, int y)
        {
            Label lbl = new Label();
            lbl.Text = text;
            lbl.Location = new Point(8, y + 3);
            lbl.Size = new Size(70, 16);
            Controls.Add(lbl);
        }

        /// <summary>
        /// Puts a label at x 8 and the text box at x 80 on row y, then moves y down 26 pixels for
        /// the next row.
        /// </summary>
        private TextBox AddTextRow(string text, string value, ref int y)
        {
            AddLabel(text, y);
            TextBox txt = new TextBox();
            txt.Text = value;
            txt.Location = new Point(80, y);
            txt.Size = new Size(100, 20);
            Controls.Add(txt);
            y += 26;
            return txt;
        }

        /// <summary>
        /// Adds the label, a read-only symbol box and a "..." button. The button's handler captures
        /// this packet and box, so after the modal dialog closes the box shows whatever symbol the
        /// dialog wrote.
        /// </summary>
        private Label AddSymbolRow(string text, TMessagePacket packet, ref int y)
        {
            AddLabel(text, y);
            Label lbl = new Label();
            lbl.Text = packet.Symbol;
            lbl.BorderStyle = BorderStyle.FixedSingle;
            lbl.Location = new Point(80, y);
            lbl.Size = new Size(100, 20);
            Controls.Add(lbl);
            Button btn = new Button();
            btn.Text = "...";
            btn.Location = new Point(184, y);
            btn.Size = new Size(30, 20);
            btn.Click += delegate
            {
                // The symbol dialog writes the chosen product into the packet.
                new BRIVATIX_Symbol(packet).ShowDialog(this);
                lbl.Text = packet.Symbol;
            };
            Controls.Add(btn);
            y += 26;
            return lbl;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With either symbol missing, nothing is written to the spread and the form stays
            // open.
            if (string.IsNullOrEmpty(packet1.Symbol) || string.IsNullOrEmpty(packet2.Symbol))
            {
                MessageBox.Show("請選擇商品");
                return;
            }
            // Fills each packet from its symbol; the tick values below read packet.Commodity.
            lib.FillPacketBySymbol(packet1);
            lib.FillPacketBySymbol(packet2);
            commodity.Packet1 = packet1;
            commodity.Packet2 = packet2;
            commodity.BaseLot1 = lib.ConvertSafe<int>(txtLot1.Text);
            commodity.BaseLot2 = lib.ConvertSafe<int>(txtLot2.Text);
            // The send lots are set to the base lots themselves here.
            commodity.SendLot1 = lib.ConvertSafe<ushort>(commodity.BaseLot1);
            commodity.SendLot2 = lib.ConvertSafe<ushort>(commodity.BaseLot2);
            commodity.ReferenceValue1 = lib.ConvertSafe<decimal>(txtReference1.Text);
            commodity.ReferenceValue2 = lib.ConvertSafe<decimal>(txtReference2.Text);
            commodity.Side1 = cbxSide1.SelectedIndex == 1 ? YOrder.SideEnum.賣 : YOrder.SideEnum.買;
            // Each leg's tick value is its base lot times the product's point value, e.g. 2 lots
            // with a point value of 50 gives 100.
            commodity.TickValue1 = commodity.BaseLot1 * Convert.ToDecimal(Formula.getComPointValue(packet1.Commodity));
            commodity.TickValue2 = commodity.BaseLot2 * Convert.ToDecimal(Formula.getComPointValue(packet2.Commodity));
            commodity.Tick = lib.ConvertSafe<decimal>(txtTick.Text);
            commodity.TickCount = lib.ConvertSafe<int>(txtTickCount.Text);
            commodity.Reference = lib.ConvertSafe<decimal>(txtReference.Text);
            commodity.IsOnlyDiff = cbxOnlyDiff.Checked;
            commodity.IsShowCalc = cbxShowCalc.Checked;
            // Selected marks the spread as accepted through this editor.
            commodity.Selected = true;
            // Only a control hosted in a form closes anything.
            if (ParentForm != null)
                ParentForm.Close();
        }
    }
}
