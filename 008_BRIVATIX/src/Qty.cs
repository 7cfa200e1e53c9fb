/*
 * Builds one button per entry of Quantities in a flow panel and opens just under the given text
 * box. The form stays on top and keeps Esc as a Cancel key.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// Quantity picker opened by a right click on an order screen's quantity box: a click on one
    /// of the quantity buttons writes that quantity into the box and closes.
    /// </summary>
    public class Qty : Form
    {
        /// <summary>
        /// The array order is the button order, and each value is both the caption and the text
        /// written into the box.
        /// </summary>
        private static readonly int[] Quantities = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 25, 30, 50, 100 };
        private TextBox target;
        private FlowLayoutPanel flowLayoutPanel1;

        public Qty(TextBox txtQty)
        {
            target = txtQty;
            InitializeComponent();
            // With a null box the form keeps its default location, and the buttons only close it.
            if (txtQty != null)
            {
                Point p = txtQty.PointToScreen(new Point(0, txtQty.Height));
                this.Location = p;
            }
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new Padding(2);
            foreach (int q in Quantities)
            {
                Button btn = new Button();
                btn.Name = "btnQty" + q;
                btn.Text = q.ToString();
                btn.Size = new Size(40, 28);
                btn.Margin = new Padding(1);
                btn.Click += new EventHandler(this.btnQty_Click);
                this.flowLayoutPanel1.Controls.Add(btn);
            }
            // 
            // Qty
            // 
            this.ClientSize = new Size(176, 126);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Qty";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "口數";
            this.TopMost = true;
            this.KeyDown += new KeyEventHandler(this.Qty_KeyDown);
            this.ResumeLayout(false);
        }

        private void btnQty_Click(object sender, EventArgs e)
        {
            if (target != null)
            {
                target.Text = ((Button)sender).Text;
                target.Focus();
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// KeyPreview lets the form see Esc even while a button has focus.
        /// </summary>
        private void Qty_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }
    }
}
