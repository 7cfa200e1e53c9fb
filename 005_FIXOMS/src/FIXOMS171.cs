/*
 * Shows one message at a time in a read-only box. Each LoadMsg puts the message type in the title
 * and sets the text and its color.
 */
using System;
using System.Windows.Forms;

namespace FIXOMS
{
    /// <summary>
    /// [171] Message window: shows the message log that LogUtil and the F100/F500 helpers build;
    /// each LoadMsg replaces the text with the log as it now stands.
    /// </summary>
    public class FIXOMS171 : System.Windows.Forms.Form
    {
        internal System.Windows.Forms.TextBox txtMsg;
        internal System.Windows.Forms.Button btn_Close;

        public FIXOMS171()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txtMsg = new System.Windows.Forms.TextBox();
            this.btn_Close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // txtMsg
            //
            this.txtMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMsg.Multiline = true;
            this.txtMsg.ReadOnly = true;
            this.txtMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMsg.Name = "txtMsg";
            //
            // btn_Close
            //
            this.btn_Close.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Text = "Close";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            //
            // FIXOMS171
            //
            this.ClientSize = new System.Drawing.Size(480, 300);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.btn_Close);
            this.Name = "FIXOMS171";
            this.Text = "[171] Message";
            this.ResumeLayout(false);
        }

        public void LoadMsg(Global.Type Type0, string Msg)
        {
            // Without the flag, the message shows as a normal one.
            LoadMsg(Type0, Msg, false);
        }

        public void LoadMsg(Global.Type Type0, string Msg, bool IsErrMsg)
        {
            this.Text = "[171] Message - " + Type0.ToString();
            // The color is set on every call, so a normal message after an error turns the text
            // back from red.
            this.txtMsg.ForeColor = IsErrMsg ? System.Drawing.Color.Red : System.Drawing.SystemColors.WindowText;
            this.txtMsg.Text = Msg;
        }

        private void btn_Close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
    }
}
