/*
 * No click handlers are needed: each button's DialogResult ends the modal dialog, and Enter and
 * Esc press OK and Cancel as AcceptButton and CancelButton.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.Others
{
    /// <summary>
    /// Asks for one line of text (a "String" item of FormSetting): the caption is the item's name,
    /// OK returns DialogResult.OK with the text in tbxInput.
    /// </summary>
    public class InputBox : Form
    {
        public TextBox tbxInput;
        private Button btnOK;
        private Button btnCancel;

        public InputBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.tbxInput = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // tbxInput
            // 
            this.tbxInput.Location = new Point(12, 12);
            this.tbxInput.Name = "tbxInput";
            this.tbxInput.Size = new Size(220, 22);
            this.tbxInput.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(76, 44);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "確定";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(157, 44);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            // 
            // InputBox
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(244, 78);
            this.Controls.Add(this.tbxInput);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBox";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
