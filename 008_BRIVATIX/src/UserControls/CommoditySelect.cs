using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls
{
    /// <summary>
    /// Symbol picker of a screen's title bar: shows the chosen symbol and its name, the button
    /// opens the symbol dialog, and ChangeSymbolEven tells the screen. SetNoSymbolChange makes it
    /// display only (for a window that follows another window's symbol).
    /// </summary>
    public class CommoditySelect : UserControl
    {
        private Label lblSymbol;
        private Button btnSelect;

        public TMessagePacket Packet = new TMessagePacket();
        public event ChangeSymbol ChangeSymbolEven;

        public CommoditySelect()
        {
            lblSymbol = new Label();
            btnSelect = new Button();
            SuspendLayout();
            lblSymbol.Dock = DockStyle.Fill;
            lblSymbol.TextAlign = ContentAlignment.MiddleLeft;
            lblSymbol.AutoEllipsis = true;
            btnSelect.Dock = DockStyle.Right;
            btnSelect.Width = 44;
            btnSelect.Text = "商品";
            btnSelect.Click += btnSelect_Click;
            Controls.Add(lblSymbol);
            Controls.Add(btnSelect);
            Size = new Size(232, 25);
            ResumeLayout(false);
        }

        /// <summary>
        /// Takes the symbol, fills the rest of the packet from the symbol tables and raises
        /// ChangeSymbolEven.
        /// </summary>
        public void SetSymbol(string symbol)
        {
            if (string.IsNullOrEmpty(symbol)) return;
            TMessagePacket packet = new TMessagePacket();
            packet.Symbol = symbol;
            lib.FillPacketBySymbol(packet);
            Change(packet);
        }

        /// <summary>
        /// The symbol can no longer be picked here; it only shows the one set by SetSymbol.
        /// </summary>
        public void SetNoSymbolChange()
        {
            btnSelect.Visible = false;
        }

        private void Change(TMessagePacket packet)
        {
            Packet = packet;
            lblSymbol.Text = packet.Symbol + " " + (packet.SymbolFullName != "" ? packet.SymbolFullName : packet.中文名稱);
            if (ChangeSymbolEven != null) ChangeSymbolEven(packet);
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            TMessagePacket packet = new TMessagePacket();
            new BRIVATIX_Symbol(packet).ShowDialog();
            // An empty symbol means the dialog was cancelled.
            if (packet.Symbol == "") return;
            Change(packet);
        }
    }
}
