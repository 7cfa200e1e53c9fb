/*
 * Shows the rows of the first table of Global.DsOptionQuote in a plain WinForms DataGrid. The
 * binding is set in the constructor after InitializeComponent, because that call is what creates
 * the grid.
 */
namespace BRIVATIX
{
    using C1.Win.C1FlexGrid;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class BRIVATIX7403 : TBrivatixForm
    {
        private System.ComponentModel.Container components;
        private DataGrid dataGrid1;

        public BRIVATIX7403()
        {
            this.InitializeComponent();
            // The DataMember is taken from the table's own name, so the grid always shows table
            // zero, whatever it is called.
            this.dataGrid1.DataSource = Global.DsOptionQuote;
            this.dataGrid1.DataMember = Global.DsOptionQuote.Tables[0].TableName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dataGrid1 = new DataGrid();
            this.dataGrid1.BeginInit();
            this.SuspendLayout();
            this.dataGrid1.DataMember = "";
            this.dataGrid1.HeaderForeColor = SystemColors.ControlText;
            this.dataGrid1.Location = new Point(0x10, 0x20);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new Size(0x1e8, 0x120);
            this.dataGrid1.TabIndex = 0;
            this.AutoScaleBaseSize = new Size(5, 15);
            base.ClientSize = new Size(520, 0x14e);
            base.Controls.Add(this.dataGrid1);
            base.Name = "BRIVATIX7403";
            this.Text = "BRIVATIX[7403]自選股報價";
            this.dataGrid1.EndInit();
            base.ResumeLayout(false);
        }   
    }
}
