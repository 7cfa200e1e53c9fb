/*
 * Symbols reach the screen by two routes. Clicking picSetSymbol gives the BRIVATIX_Symbol dialog a
 * fresh packet and, after the dialog closes, passes it to SetSymbol unless its symbol is empty. A
 * caller that already holds a packet can call SetSymbol directly. Either way Packet, the label and
 * the ChangeSymbolEven handlers all end up with the same packet.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.Lib;

namespace BRIVATIX.UserControls
{
    /// <summary>
    /// Account and symbol picker on top of a screen: the account group box (UcGroupAccount) and
    /// the chosen symbol, with picSetSymbol opening the symbol dialog. ChangeSymbolEven tells the
    /// screen of a new symbol; the screen follows account changes through
    /// UcGroupAccount.Ext_Actno_SelectedIndexChanged.
    /// </summary>
    public class AccoutCommoditySelect : UserControl
    {
        public ucGroupAccount UcGroupAccount;
        public PictureBox picSetSymbol;
        private Label lblSymbol;

        /// <summary>
        /// Starts as an empty packet, so code that reads Packet before any symbol is chosen gets an
        /// object, not null.
        /// </summary>
        public TMessagePacket Packet = new TMessagePacket();
        public event ChangeSymbol ChangeSymbolEven;

        public AccoutCommoditySelect()
        {
            UcGroupAccount = new ucGroupAccount();
            picSetSymbol = new PictureBox();
            lblSymbol = new Label();
            ((System.ComponentModel.ISupportInitialize)(picSetSymbol)).BeginInit();
            SuspendLayout();
            UcGroupAccount.AutoSize = true;
            UcGroupAccount.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            UcGroupAccount.Location = new Point(0, 0);
            UcGroupAccount.Name = "UcGroupAccount";
            UcGroupAccount.Size = new Size(296, 24);
            UcGroupAccount.AccountColumnName = "acno";
            UcGroupAccount.SalesIdColumnName = "sales_id";
            picSetSymbol.BackgroundImage = global::BRIVATIX.Properties.Resources.picSetSymbol;
            picSetSymbol.BackgroundImageLayout = ImageLayout.Stretch;
            picSetSymbol.Cursor = Cursors.Hand;
            // The picker row sits at y 24, just under the account box's 24-pixel design height.
            picSetSymbol.Location = new Point(0, 24);
            picSetSymbol.Name = "picSetSymbol";
            picSetSymbol.Size = new Size(44, 20);
            picSetSymbol.TabStop = false;
            picSetSymbol.Click += new EventHandler(picSetSymbol_Click);
            lblSymbol.AutoEllipsis = true;
            lblSymbol.Location = new Point(48, 24);
            lblSymbol.Name = "lblSymbol";
            lblSymbol.Size = new Size(180, 20);
            lblSymbol.TextAlign = ContentAlignment.MiddleLeft;
            Controls.Add(UcGroupAccount);
            Controls.Add(picSetSymbol);
            Controls.Add(lblSymbol);
            Name = "AccoutCommoditySelect";
            Size = new Size(235, 43);
            ((System.ComponentModel.ISupportInitialize)(picSetSymbol)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Shows the packet's symbol and raises ChangeSymbolEven.
        /// </summary>
        public void SetSymbol(TMessagePacket packet)
        {
            Packet = packet;
            // The symbol is followed by its full name, or by 中文名稱 when the full name is empty.
            lblSymbol.Text = packet.Symbol + " " + (packet.SymbolFullName != "" ? packet.SymbolFullName : packet.中文名稱);
            // Raised only when a handler is attached; each handler gets the packet just stored in
            // Packet.
            if (ChangeSymbolEven != null) ChangeSymbolEven(packet);
        }

        public void picSetSymbol_Click(object sender, EventArgs e)
        {
            TMessagePacket packet = new TMessagePacket();
            // ShowDialog blocks until the dialog closes, so the check below reads the packet as
            // the dialog left it.
            new BRIVATIX_Symbol(packet).ShowDialog();
            // An empty symbol means the dialog was cancelled.
            if (packet.Symbol == "") return;
            SetSymbol(packet);
        }
    }
}
