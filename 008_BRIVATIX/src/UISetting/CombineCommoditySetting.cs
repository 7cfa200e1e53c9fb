/*
 * Both panes read the same table from CommoditySelectList.GetCombineCommodity: the list holds each
 * distinct Display value, and the grid shows a filtered view of the chosen one's rows. 重新整理 clears
 * Global.CombineCommoditySetting before reloading, and 編輯 runs that refresh after the editor
 * dialog closes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.UserControls;

namespace BRIVATIX.UISetting
{
    /// <summary>
    /// 設定 page of the trader's commodity groups (自選組合): the groups on the left, the
    /// commodities of the chosen group on the right; 編輯 opens the group editor (7315-1).
    /// </summary>
    public class CombineCommoditySetting : UserControl
    {
        private ListBox lbxCombine;
        private DataGridView dgvCommodity;
        private Panel panelButtons;
        private Button btnEdit;
        private Button btnRefresh;

        public CombineCommoditySetting()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lbxCombine = new ListBox();
            this.dgvCommodity = new DataGridView();
            this.panelButtons = new Panel();
            this.btnEdit = new Button();
            this.btnRefresh = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCommodity)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbxCombine
            // 
            this.lbxCombine.Dock = DockStyle.Left;
            this.lbxCombine.Name = "lbxCombine";
            this.lbxCombine.Size = new Size(110, 200);
            this.lbxCombine.TabIndex = 0;
            this.lbxCombine.SelectedIndexChanged += new EventHandler(this.lbxCombine_SelectedIndexChanged);
            // 
            // dgvCommodity
            // 
            this.dgvCommodity.AllowUserToAddRows = false;
            this.dgvCommodity.AllowUserToDeleteRows = false;
            this.dgvCommodity.Dock = DockStyle.Fill;
            this.dgvCommodity.Name = "dgvCommodity";
            this.dgvCommodity.ReadOnly = true;
            this.dgvCommodity.RowHeadersVisible = false;
            this.dgvCommodity.TabIndex = 1;
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new Point(4, 4);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new Size(75, 25);
            this.btnEdit.TabIndex = 0;
            this.btnEdit.Text = "編輯";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new Point(85, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(75, 25);
            this.btnRefresh.TabIndex = 1;
            this.btnRefresh.Text = "重新整理";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnEdit);
            this.panelButtons.Controls.Add(this.btnRefresh);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(320, 33);
            this.panelButtons.TabIndex = 2;
            // 
            // CombineCommoditySetting
            // 
            this.Controls.Add(this.dgvCommodity);
            this.Controls.Add(this.lbxCombine);
            this.Controls.Add(this.panelButtons);
            this.Name = "CombineCommoditySetting";
            this.Size = new Size(320, 240);
            this.Load += new EventHandler(this.CombineCommoditySetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCommodity)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void CombineCommoditySetting_Load(object sender, EventArgs e)
        {
            ShowCombine();
        }

        private void ShowCombine()
        {
            lbxCombine.Items.Clear();
            DataTable dt = CommoditySelectList.GetCombineCommodity();
            // ToTable(true, "Display") keeps one row per distinct Display value, so rows A, A, B
            // give list items A and B.
            foreach (DataRow dr in new DataView(dt).ToTable(true, "Display").Rows)
                lbxCombine.Items.Add(dr["Display"].ToString());
            // Selecting index 0 raises SelectedIndexChanged, which fills the grid; with no groups
            // the grid is emptied instead.
            if (lbxCombine.Items.Count > 0) lbxCombine.SelectedIndex = 0;
            else dgvCommodity.DataSource = null;
        }

        private void lbxCombine_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbxCombine.SelectedItem == null) return;
            // Doubling single quotes keeps a group named A'B from ending the filter's string
            // literal early.
            dgvCommodity.DataSource = new DataView(CommoditySelectList.GetCombineCommodity(),
                "Display='" + lbxCombine.SelectedItem.ToString().Replace("'", "''") + "'", "", DataViewRowState.CurrentRows);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            BRIVATIX73151 frm = new BRIVATIX73151();
            frm.ShowDialog(this.FindForm());
            btnRefresh_Click(sender, e);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Global.CombineCommoditySetting = null;
            ShowCombine();
        }
    }
}
