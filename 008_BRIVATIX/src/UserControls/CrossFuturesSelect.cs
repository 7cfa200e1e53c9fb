/*
 * Resolves a commodity and two month suffixes into a pair of futures contracts and raises
 * CommodxClick with them joined by a slash. The host writes the public fields com, IsForeign,
 * lblComName and the month boxes, and the control only reads them back when 確定 is clicked. Ticking
 * or unticking 跨月, or pressing 清除, wipes that selection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UserControls
{
    /// <summary>
    /// Builder of a calendar spread on the symbol table: with 跨月 ticked, the host fills the
    /// commodity and the two months from the contracts clicked; 確定 raises CommodxClick with the
    /// spread symbol "near/far".
    /// </summary>
    public class CrossFuturesSelect : UserControl
    {
        public event ReturnValue CommodxClick;

        public CheckBox chb_enable_cross;
        public Label lblComName;
        public TextBox tb_cross_month1;
        public TextBox tb_cross_month2;
        private Label lblSlash;
        private Button btnOK;
        private Button btnClear;

        /// <summary>Commodity of the spread.</summary>
        public string com = "";
        /// <summary>The commodity is a foreign one.</summary>
        public bool IsForeign = false;

        public CrossFuturesSelect()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.chb_enable_cross = new CheckBox();
            this.lblComName = new Label();
            this.tb_cross_month1 = new TextBox();
            this.lblSlash = new Label();
            this.tb_cross_month2 = new TextBox();
            this.btnOK = new Button();
            this.btnClear = new Button();
            this.SuspendLayout();
            // 
            // chb_enable_cross
            // 
            this.chb_enable_cross.Location = new Point(2, 3);
            this.chb_enable_cross.Name = "chb_enable_cross";
            this.chb_enable_cross.Size = new Size(52, 20);
            this.chb_enable_cross.TabIndex = 0;
            this.chb_enable_cross.Text = "跨月";
            this.chb_enable_cross.CheckedChanged += new EventHandler(this.chb_enable_cross_CheckedChanged);
            // 
            // lblComName
            // 
            this.lblComName.Location = new Point(56, 5);
            this.lblComName.Name = "lblComName";
            this.lblComName.Size = new Size(50, 18);
            this.lblComName.TabIndex = 1;
            // 
            // tb_cross_month1
            // 
            this.tb_cross_month1.Location = new Point(108, 2);
            this.tb_cross_month1.Name = "tb_cross_month1";
            this.tb_cross_month1.Size = new Size(56, 22);
            this.tb_cross_month1.TabIndex = 2;
            // 
            // lblSlash
            // 
            this.lblSlash.Location = new Point(166, 5);
            this.lblSlash.Size = new Size(10, 18);
            this.lblSlash.Text = "/";
            // 
            // tb_cross_month2
            // 
            this.tb_cross_month2.Location = new Point(178, 2);
            this.tb_cross_month2.Name = "tb_cross_month2";
            this.tb_cross_month2.Size = new Size(56, 22);
            this.tb_cross_month2.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(238, 1);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(44, 24);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "確定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new Point(284, 1);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(44, 24);
            this.btnClear.TabIndex = 5;
            this.btnClear.Text = "清除";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // CrossFuturesSelect
            // 
            this.Controls.Add(this.chb_enable_cross);
            this.Controls.Add(this.lblComName);
            this.Controls.Add(this.tb_cross_month1);
            this.Controls.Add(this.lblSlash);
            this.Controls.Add(this.tb_cross_month2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnClear);
            this.Name = "CrossFuturesSelect";
            this.Size = new Size(332, 27);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>Forgets the commodity and the two months.</summary>
        public void clear_cross_setting()
        {
            com = "";
            lblComName.Text = "";
            tb_cross_month1.Text = "";
            tb_cross_month2.Text = "";
        }

        private void chb_enable_cross_CheckedChanged(object sender, EventArgs e)
        {
            // Both directions of the toggle reset the selection, so a spread is never built from
            // months picked before the box last changed.
            clear_cross_setting();
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            clear_cross_setting();
        }

        /// <summary>The futures contract of the commodity whose month ends with month.</summary>
        private string ContractOf(string month)
        {
            // Foreign commodities are looked up in a separate table, but both tables are filtered
            // with the same columns.
            DataTable table = IsForeign ? Global.DtForeignCommodity : Global.DsCommodity.Tables["commodity"];
            // Quotes in com and month are doubled so they cannot end the filter's string literals.
            // Rows are sorted by month, so when several months end with the text (say "202403" and
            // "202503" for "03"), the earliest is taken.
            DataRow[] rows = table.Select("commodity='" + com.Replace("'", "''") + "' AND cp='F' AND month LIKE '%" + month.Replace("'", "''") + "'", "month");
            return rows.Length > 0 ? rows[0]["commodx"].ToString() : null;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Text that is only whitespace counts as empty.
            if (com == "" || tb_cross_month1.Text.Trim() == "" || tb_cross_month2.Text.Trim() == "")
            {
                MessageBox.Show("請點選兩個月份的商品!!", "跨月", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string near = ContractOf(tb_cross_month1.Text.Trim());
            string far = ContractOf(tb_cross_month2.Text.Trim());
            if (near == null || far == null)
            {
                MessageBox.Show("找不到跨月商品!!", "跨月", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The event is raised only when a handler is attached, and a missing contract above
            // stops it being raised at all.
            if (CommodxClick != null)
                CommodxClick(near + "/" + far, 0);
        }
    }
}
