/*
 * Works like InputBox: each button's DialogResult ends the modal dialog, and Enter and Esc press
 * OK and Cancel. numberScroll1 is public so the caller can read the number once ShowDialog
 * returns.
 */
using System.Drawing;
using System.Windows.Forms;
using BRIVATIX.UserControls.CustomControls;

namespace BRIVATIX.Others
{
    /// <summary>
    /// Asks for a whole number (an "Int" item of FormSetting) on a NumberScroll: the caption is the
    /// item's name, OK returns DialogResult.OK with the number in numberScroll1.txtQty.
    /// </summary>
    public class InputNumBox : Form
    {
        public NumberScroll numberScroll1;
        private Button btnOK;
        private Button btnCancel;

        public InputNumBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.numberScroll1 = new NumberScroll();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // numberScroll1
            // 
            this.numberScroll1.Location = new Point(12, 12);
            this.numberScroll1.Name = "numberScroll1";
            this.numberScroll1.Size = new Size(100, 22);
            this.numberScroll1.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(12, 44);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "確定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(93, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            // 
            // InputNumBox
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(180, 78);
            this.Controls.Add(this.numberScroll1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputNumBox";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
