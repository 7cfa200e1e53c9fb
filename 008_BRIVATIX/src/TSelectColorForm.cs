/*
 * A modal dialog whose only state is ShowLabel's BackColor and ForeColor: each colour button seeds
 * the one shared ColorDialog from the label and writes the pick back only on OK, so a caller sets
 * the label's colours before showing it and reads them afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// Picks the back and fore colour of a grid column (TChangeStyleForm): ShowLabel shows a sample
    /// in the colours chosen; OK returns DialogResult.OK and the colours stay on ShowLabel.
    /// </summary>
    public class TSelectColorForm : Form
    {
        public Label ShowLabel;
        private Button btnBackColor;
        private Button btnForeColor;
        private Button btnOK;
        private Button btnCancel;
        private ColorDialog colorDialog1;

        public TSelectColorForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.ShowLabel = new Label();
            this.btnBackColor = new Button();
            this.btnForeColor = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.colorDialog1 = new ColorDialog();
            this.SuspendLayout();
            // 
            // ShowLabel
            // 
            this.ShowLabel.BorderStyle = BorderStyle.FixedSingle;
            this.ShowLabel.Location = new Point(12, 12);
            this.ShowLabel.Name = "ShowLabel";
            this.ShowLabel.Size = new Size(156, 40);
            this.ShowLabel.TabIndex = 0;
            this.ShowLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnBackColor
            // 
            this.btnBackColor.Location = new Point(12, 60);
            this.btnBackColor.Name = "btnBackColor";
            this.btnBackColor.Size = new Size(75, 23);
            this.btnBackColor.TabIndex = 1;
            this.btnBackColor.Text = "背景色";
            this.btnBackColor.Click += new EventHandler(this.btnBackColor_Click);
            // 
            // btnForeColor
            // 
            this.btnForeColor.Location = new Point(93, 60);
            this.btnForeColor.Name = "btnForeColor";
            this.btnForeColor.Size = new Size(75, 23);
            this.btnForeColor.TabIndex = 2;
            this.btnForeColor.Text = "字體色";
            this.btnForeColor.Click += new EventHandler(this.btnForeColor_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(12, 92);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "確定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(93, 92);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            // 
            // TSelectColorForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(180, 126);
            this.Controls.Add(this.ShowLabel);
            this.Controls.Add(this.btnBackColor);
            this.Controls.Add(this.btnForeColor);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TSelectColorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private void btnBackColor_Click(object sender, EventArgs e)
        {
            // Seeding from the label makes the dialog open on the current colour, and a cancelled
            // pick leaves the label unchanged.
            colorDialog1.Color = ShowLabel.BackColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK) ShowLabel.BackColor = colorDialog1.Color;
        }

        private void btnForeColor_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = ShowLabel.ForeColor;
            if (colorDialog1.ShowDialog() == DialogResult.OK) ShowLabel.ForeColor = colorDialog1.Color;
        }
    }
}
