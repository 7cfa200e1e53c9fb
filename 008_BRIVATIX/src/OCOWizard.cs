/*
 * A WinForms panel that switches an OCO mode on and off in a shared WizardSetting and mirrors a
 * clear-option checkbox into that same object. The button's text, its FlatStyle and the panel's
 * background colour show the current state. On load the panel registers itself as s.ocoForm and
 * restores a saved enabled state by running the click handler. Other code can call SendOrder to
 * refresh the display from s.OCOSendOrder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX
{
    public class OCOWizard : UserControl
    {
        private WizardSetting s;
        private IContainer components = null;
        private GroupBox groupBox1;
        private Button btnRun;
        private Label label1;
        private Label label11;
        private CheckBox cbxClearOCO;

        public OCOWizard(WizardSetting setting)
        {
            // The setting is stored before InitializeComponent, so every handler can rely on s
            // being present.
            s = setting;
            InitializeComponent();
        }
        private void cbxOCO_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void OCOWizard_Load(object sender, EventArgs e)
        {
            s.ocoForm = this;
            if (s.IsOCO)
            {
                // The handler ignores its arguments, so passing nulls is fine. The button starts
                // in Standard style, so this call switches it to Popup and sets s.IsOCO back to
                // true.
                btnRun_Click(null, null); 
            }
            // Assigning Checked raises cbxClearOCO_CheckedChanged when the value changes, and that
            // handler writes the same value back to s.IsOCOClear.
            cbxClearOCO.Checked = s.IsOCOClear;            
        }

        /// <summary>
        /// SendOrder changes only the text and colour and leaves FlatStyle alone, so the next click
        /// still toggles from the on/off state that btnRun_Click set.
        /// </summary>
        public void SendOrder()
        {
            if (s.OCOSendOrder)
            {
                btnRun.Text             = "等待";
                this.BackColor          = SystemColors.Control;
            }
            else
            {
                btnRun.Text             = "停用";                    
                this.BackColor          = Color.Orange;
            }
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            Global.TraderStatisticsInfo["OCOWizard"] = "1";

            // FlatStyle is the on/off flag: Standard means off, and Popup means on.
            if (btnRun.FlatStyle == FlatStyle.Standard)
            {
                btnRun.Text             = "停用";                    
                btnRun.FlatStyle        = FlatStyle.Popup;
                this.BackColor          = Color.Orange;
                s.IsOCO                 = true;                
            }
            else
            {
                btnRun.Text             = "啟動";                    
                btnRun.FlatStyle        = FlatStyle.Standard;
                this.BackColor = SystemColors.Control;
                s.IsOCO                 = false;
            }
            // Every toggle, in either direction, clears the send flag and resets OCO觸價口數 to 0.
            s.OCOSendOrder              = false;
            s.OCO觸價口數                = 0;
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void cbxClearOCO_CheckedChanged(object sender, EventArgs e)
        {
            s.IsOCOClear = cbxClearOCO.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.cbxClearOCO = new CheckBox();
            this.label11 = new Label();
            this.btnRun = new Button();
            this.label1 = new Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbxClearOCO);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.btnRun);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(86, 286);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "OCO";
            this.groupBox1.Enter += new EventHandler(this.groupBox1_Enter);
            // 
            // cbxClearOCO
            // 
            this.cbxClearOCO.CheckAlign = ContentAlignment.TopCenter;
            this.cbxClearOCO.Location = new Point(9, 68);
            this.cbxClearOCO.Name = "cbxClearOCO";
            this.cbxClearOCO.Size = new Size(74, 80);
            this.cbxClearOCO.TabIndex = 27;
            this.cbxClearOCO.Text = "空手後\r\n委託單\r\n觸價單\r\n全部刪除";
            this.cbxClearOCO.TextAlign = ContentAlignment.MiddleCenter;
            this.cbxClearOCO.UseVisualStyleBackColor = true;
            this.cbxClearOCO.CheckedChanged += new EventHandler(this.cbxClearOCO_CheckedChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new Point(8, 151);
            this.label11.Name = "label11";
            this.label11.Size = new Size(71, 130);
            this.label11.TabIndex = 24;
            this.label11.Text = "注意：\r\n\r\n1、需使用\r\n     停損模式\r\n\r\n2、若觸價\r\n     未成交前\r\n     會出現\r\n  \"等待\"字樣\r\n\r\n";
            // 
            // btnRun
            // 
            this.btnRun.BackColor = SystemColors.Control;
            this.btnRun.Font = new Font("新細明體", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(136)));
            this.btnRun.Location = new Point(20, 17);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(50, 34);
            this.btnRun.TabIndex = 8;
            this.btnRun.Text = "啟動";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(-6, 53);
            this.label1.Name = "label1";
            this.label1.Size = new Size(201, 12);
            this.label1.TabIndex = 26;
            this.label1.Text = "-------------------------------------------------";
            // 
            // OCOWizard
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "OCOWizard";
            this.Size = new Size(86, 286);
            this.Load += new EventHandler(this.OCOWizard_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
