/*
 * Loads one of two editors into the same grid. InitialSetSort builds a fresh table of column names
 * with empty sort numbers, and InitialSetCol binds the caller's style table through a view sorted
 * by Index. frmID and mode record which editor was loaded, and Apply reads them to decide what, if
 * anything, to pass back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace FIXOMS
{
    /// <summary>
    /// [162] Setting: sets the sort order or the column layout (caption, width, visible, order) of
    /// a screen's grid. "Apply" hands the result back to the screen: for 533 the sort goes to
    /// Orders.sortManual and SetSort, the layout to the style table and SetColStyle.
    /// </summary>
    public class FIXOMS162 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Apply acts only when this is "533".
        /// </summary>
        private string frmID = "";
        /// <summary>
        /// Set by whichever Initial method ran last; while it is empty, Apply does nothing beyond
        /// ending the edit.
        /// </summary>
        private string mode = "";
        /// <summary>
        /// This is the caller's table itself, not a copy, so edits made in the grid land in the
        /// table the screen owns.
        /// </summary>
        private DataTable dtStyle;

        internal System.Windows.Forms.DataGridView dgvSetting;
        internal System.Windows.Forms.Panel panel2B;
        internal System.Windows.Forms.Button btnApply;
        internal System.Windows.Forms.Button btn_Close;
        internal System.Windows.Forms.Label lblInfo;

        public FIXOMS162()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.dgvSetting = new System.Windows.Forms.DataGridView();
            this.panel2B = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.panel2B.SuspendLayout();
            this.SuspendLayout();
            //
            // dgvSetting
            //
            this.dgvSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSetting.AllowUserToAddRows = false;
            this.dgvSetting.AllowUserToDeleteRows = false;
            this.dgvSetting.Name = "dgvSetting";
            //
            // lblInfo
            //
            this.lblInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInfo.Height = 24;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Text = "Choose Set Sort or Set Col on a screen.";
            //
            // btnApply
            //
            this.btnApply.Location = new System.Drawing.Point(8, 6);
            this.btnApply.Size = new System.Drawing.Size(80, 24);
            this.btnApply.Name = "btnApply";
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            //
            // btn_Close
            //
            this.btn_Close.Location = new System.Drawing.Point(96, 6);
            this.btn_Close.Size = new System.Drawing.Size(80, 24);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Text = "Close";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            //
            // panel2B
            //
            this.panel2B.Controls.Add(this.btnApply);
            this.panel2B.Controls.Add(this.btn_Close);
            this.panel2B.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2B.Height = 36;
            this.panel2B.Name = "panel2B";
            //
            // FIXOMS162
            //
            this.ClientSize = new System.Drawing.Size(520, 480);
            this.Controls.Add(this.dgvSetting);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.panel2B);
            this.Name = "FIXOMS162";
            this.Text = "[162] Setting";
            this.panel2B.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Lists the grid's columns with an empty sort order; rows given a number (1, 2, ...) make
        /// the sort, "Desc" checked sorts that column descending.
        /// </summary>
        public void InitialSetSort(string FrmID, ref C1FlexGrid c1FlexGrid0)
        {
            frmID = FrmID;
            mode = "Sort";
            DataTable dt = new DataTable("SetSort");
            dt.Columns.Add("Name", Type.GetType("System.String"));
            dt.Columns.Add("Caption", Type.GetType("System.String"));
            dt.Columns.Add("SortNo", Type.GetType("System.Int32"));
            dt.Columns.Add("Desc", Type.GetType("System.Boolean"));
            for (int i = 0; i < c1FlexGrid0.Cols.Count; i++)
            {
                // Unnamed columns are left out, because the sort string is built from column
                // names.
                if (c1FlexGrid0.Cols[i].Name == null || c1FlexGrid0.Cols[i].Name.Length == 0) continue;
                // SortNo starts as DBNull, so a column joins the sort only once the user gives it
                // a number.
                dt.Rows.Add(new object[] { c1FlexGrid0.Cols[i].Name, c1FlexGrid0.Cols[i].Caption, DBNull.Value, false });
            }
            dgvSetting.DataSource = dt;
            dgvSetting.Columns["Name"].ReadOnly = true;
            dgvSetting.Columns["Caption"].ReadOnly = true;
            lblInfo.Text = "[" + FrmID + "] Set Sort";
        }

        /// <summary>
        /// Shows the screen's style table (one row per grid column) for editing.
        /// </summary>
        public void InitialSetCol(string FrmID, ref C1FlexGrid c1FlexGrid0, ref DataTable dtStyle0)
        {
            frmID = FrmID;
            mode = "Col";
            dtStyle = dtStyle0;
            // Rows are ordered by their Index value, and the empty filter keeps every current row.
            dgvSetting.DataSource = new DataView(dtStyle, "", "Index", DataViewRowState.CurrentRows);
            foreach (DataGridViewColumn col in dgvSetting.Columns)
            {
                // Only five columns of the style table are shown; the others stay bound but
                // hidden.
                col.Visible = col.Name == "Name" || col.Name == "Caption" || col.Name == "Width" || col.Name == "Index" || col.Name == "Visible";
            }
            // Name stays fixed, while Caption, Width, Index and Visible remain editable.
            dgvSetting.Columns["Name"].ReadOnly = true;
            lblInfo.Text = "[" + FrmID + "] Set Col";
        }

        /// <summary>
        /// The sort string built from the numbered rows, e.g. "OrderID, Price Desc".
        /// </summary>
        internal string GetSort()
        {
            // The cast needs InitialSetSort to have run; after InitialSetCol the source is a
            // DataView, and the cast throws.
            DataTable dt = (DataTable)dgvSetting.DataSource;
            string strSort = "";
            // With Price numbered 1 and Desc checked, and OrderID numbered 2, the result is "Price
            // Desc, OrderID"; if no row is numbered, the result is empty.
            foreach (DataRow dr in dt.Select("SortNo is not null", "SortNo"))
            {
                strSort += (strSort.Length > 0 ? ", " : "") + dr["Name"].ToString() + ((bool)dr["Desc"] ? " Desc" : "");
            }
            return strSort;
        }

        private void btnApply_Click(object sender, System.EventArgs e)
        {
            // Commits the cell still being edited, so its value is seen by the code below.
            dgvSetting.EndEdit();
            if (frmID != "533" || Global.frm533 == null || Global.frm533.IsDisposed) return;
            switch (mode)
            {
                case "Sort":
                    // The shared static Orders.sortManual is set before SetSort is called.
                    FIXOMS.F500.Orders.sortManual = GetSort();
                    Global.frm533.SetSort();
                    break;
                case "Col":
                    Global.frm533.SetColStyle();
                    break;
            }
        }

        private void btn_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
