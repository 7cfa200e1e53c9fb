/*
 * Edits the trader's hot keys. On load the kind list is bound to the first table of
 * Global.HotKeyKind and the grid to the first table of Global.HotKeySetting. Choosing a grid row
 * copies its fields into the edit boxes, and the key box's Tag then holds the HotKeyValue that
 * save and delete send. Both save and delete call Global.wsRouting with the trader key, and Reload
 * then fetches the whole setting again and rebinds the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.UISetting
{
    /// <summary>
    /// 設定 page of the trader's hot keys (Global.HotKeySetting, kinds from Global.HotKeyKind):
    /// pick a kind, press the key in the key box, give the value, then 儲存 or 刪除; the list is
    /// read back from the web service after each change.
    /// </summary>
    public class HotKey : UserControl
    {
        private DataGridView dgvHotKey;
        private Panel panelEdit;
        private ComboBox comKind;
        private TextBox tbxHotKey;
        private TextBox tbxValue;
        private Button btnSave;
        private Button btnDelete;
        private Label lblKind;
        private Label lblHotKey;
        private Label lblValue;

        public HotKey()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.dgvHotKey = new DataGridView();
            this.panelEdit = new Panel();
            this.lblKind = new Label();
            this.comKind = new ComboBox();
            this.lblHotKey = new Label();
            this.tbxHotKey = new TextBox();
            this.lblValue = new Label();
            this.tbxValue = new TextBox();
            this.btnSave = new Button();
            this.btnDelete = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHotKey)).BeginInit();
            this.panelEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvHotKey
            // 
            this.dgvHotKey.AllowUserToAddRows = false;
            this.dgvHotKey.AllowUserToDeleteRows = false;
            this.dgvHotKey.Dock = DockStyle.Fill;
            this.dgvHotKey.Name = "dgvHotKey";
            this.dgvHotKey.ReadOnly = true;
            this.dgvHotKey.RowHeadersVisible = false;
            this.dgvHotKey.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvHotKey.TabIndex = 0;
            this.dgvHotKey.SelectionChanged += new EventHandler(this.dgvHotKey_SelectionChanged);
            // 
            // lblKind
            // 
            this.lblKind.Location = new Point(2, 6);
            this.lblKind.Size = new Size(40, 20);
            this.lblKind.Text = "種類";
            // 
            // comKind
            // 
            this.comKind.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comKind.Location = new Point(44, 4);
            this.comKind.Name = "comKind";
            this.comKind.Size = new Size(140, 20);
            this.comKind.TabIndex = 0;
            // 
            // lblHotKey
            // 
            this.lblHotKey.Location = new Point(190, 6);
            this.lblHotKey.Size = new Size(40, 20);
            this.lblHotKey.Text = "快鍵";
            // 
            // tbxHotKey
            // 
            this.tbxHotKey.Location = new Point(232, 4);
            this.tbxHotKey.Name = "tbxHotKey";
            this.tbxHotKey.ReadOnly = true;
            this.tbxHotKey.Size = new Size(80, 22);
            this.tbxHotKey.TabIndex = 1;
            this.tbxHotKey.KeyDown += new KeyEventHandler(this.tbxHotKey_KeyDown);
            this.tbxHotKey.KeyUp += new KeyEventHandler(this.tbxHotKey_KeyUp);
            // 
            // lblValue
            // 
            this.lblValue.Location = new Point(2, 34);
            this.lblValue.Size = new Size(40, 20);
            this.lblValue.Text = "內容";
            // 
            // tbxValue
            // 
            this.tbxValue.Location = new Point(44, 32);
            this.tbxValue.Name = "tbxValue";
            this.tbxValue.Size = new Size(140, 22);
            this.tbxValue.TabIndex = 2;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(190, 31);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(60, 24);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "儲存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new Point(252, 31);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(60, 24);
            this.btnDelete.TabIndex = 4;
            this.btnDelete.Text = "刪除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            // 
            // panelEdit
            // 
            this.panelEdit.Controls.Add(this.lblKind);
            this.panelEdit.Controls.Add(this.comKind);
            this.panelEdit.Controls.Add(this.lblHotKey);
            this.panelEdit.Controls.Add(this.tbxHotKey);
            this.panelEdit.Controls.Add(this.lblValue);
            this.panelEdit.Controls.Add(this.tbxValue);
            this.panelEdit.Controls.Add(this.btnSave);
            this.panelEdit.Controls.Add(this.btnDelete);
            this.panelEdit.Dock = DockStyle.Top;
            this.panelEdit.Name = "panelEdit";
            this.panelEdit.Size = new Size(320, 60);
            this.panelEdit.TabIndex = 1;
            // 
            // HotKey
            // 
            this.Controls.Add(this.dgvHotKey);
            this.Controls.Add(this.panelEdit);
            this.Name = "HotKey";
            this.Size = new Size(320, 260);
            this.Load += new EventHandler(this.HotKey_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvHotKey)).EndInit();
            this.panelEdit.ResumeLayout(false);
            this.panelEdit.PerformLayout();
            this.ResumeLayout(false);
        }

        private void HotKey_Load(object sender, EventArgs e)
        {
            if (Global.HotKeyKind != null && Global.HotKeyKind.Tables.Count > 0)
            {
                DataTable kinds = Global.HotKeyKind.Tables[0];
                comKind.DataSource = kinds;
                // Column 0 serves as both the display and the value, so Kind returns the same text
                // the list shows.
                comKind.DisplayMember = kinds.Columns[0].ColumnName;
                comKind.ValueMember = kinds.Columns[0].ColumnName;
            }
            ShowHotKey();
        }

        private void ShowHotKey()
        {
            if (Global.HotKeySetting != null && Global.HotKeySetting.Tables.Count > 0)
                dgvHotKey.DataSource = Global.HotKeySetting.Tables[0].DefaultView;
        }

        private string Kind
        {
            // Falls back to the combo text when nothing is selected, for example when HotKeyKind
            // was null or had no table and the list was never bound.
            get { return comKind.SelectedValue == null ? comKind.Text : comKind.SelectedValue.ToString(); }
        }

        private void tbxHotKey_KeyDown(object sender, KeyEventArgs e)
        {
            // Key presses are handed to lib, which works on tbxHotKey; because the box is
            // read-only, typing cannot change its text directly.
            lib.HotKeySetting_KeyDown(tbxHotKey, e);
        }

        private void tbxHotKey_KeyUp(object sender, KeyEventArgs e)
        {
            lib.HotKeySetting_KeyUp(tbxHotKey, e);
        }

        /// <summary>Copies the chosen row into the edit boxes.</summary>
        private void dgvHotKey_SelectionChanged(object sender, EventArgs e)
        {
            // A row is copied only when the grid is bound to DataTable rows. Each column is copied
            // only if it exists, so a missing column leaves its box as it was.
            if (dgvHotKey.CurrentRow == null || !(dgvHotKey.CurrentRow.DataBoundItem is DataRowView)) return;
            DataRowView drv = (DataRowView)dgvHotKey.CurrentRow.DataBoundItem;
            DataColumnCollection cols = drv.Row.Table.Columns;
            if (cols.Contains("Kind")) comKind.SelectedValue = drv["Kind"].ToString();
            if (cols.Contains("HotKeyText")) tbxHotKey.Text = drv["HotKeyText"].ToString();
            if (cols.Contains("HotKeyValue")) tbxHotKey.Tag = drv["HotKeyValue"].ToString();
            if (cols.Contains("Value")) tbxValue.Text = drv["Value"].ToString();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The key value sent to the service is Tag, not the displayed Text, so an empty Tag
            // means there is no key to store.
            if (tbxHotKey.Tag == null || tbxHotKey.Tag.ToString() == "")
            {
                MessageBox.Show("請按下要設定的快鍵!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A key keeps one setting per kind: the stored one is removed first.
            Global.wsRouting.DeleteHotKey("", Kind, Global.Trader.Key, tbxHotKey.Tag.ToString());
            Global.wsRouting.SaveHotKey("", Kind, Global.Trader.Key, tbxHotKey.Text, tbxHotKey.Tag.ToString(), tbxValue.Text);
            Reload();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (tbxHotKey.Tag == null || tbxHotKey.Tag.ToString() == "") return;
            Global.wsRouting.DeleteHotKey("", Kind, Global.Trader.Key, tbxHotKey.Tag.ToString());
            Reload();
        }

        private void Reload()
        {
            // Fetching again, instead of editing locally, makes the grid show what the service
            // holds. This requires the returned DataSet to have a first table with a HotKeyValue
            // column.
            Global.HotKeySetting = Global.wsRouting.GetHotKeySetting(Global.Trader.Key);
            Global.HotKeySetting.Tables[0].DefaultView.Sort = "HotKeyValue";
            ShowHotKey();
        }
    }
}
