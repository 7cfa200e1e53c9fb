/*
 * Builds its colour rows by reflection over ColorSetting's public instance Color fields, so adding
 * such a field adds a row with no change here. Each colour button carries its FieldInfo in Tag.
 * Picking a colour writes that field on ColorSetting.Instance at once, so edits live in memory
 * before 儲存, which calls UpdateSetting and then raises Saved.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BRIVATIX.UISetting
{
    /// <summary>
    /// 設定 page of the screen colours (ColorSetting.Instance): one button per colour opens a
    /// colour dialog; 儲存 writes the colours to the server and raises Saved, 預設 restores the
    /// defaults.
    /// </summary>
    public class ColorSettingControl : UserControl
    {
        /// <summary>Raised after the colours were saved.</summary>
        public event EventHandler Saved;

        private FlowLayoutPanel flpColors;
        private Panel panelButtons;
        private Button btnSave;
        private Button btnDefault;

        public ColorSettingControl()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.flpColors = new FlowLayoutPanel();
            this.panelButtons = new Panel();
            this.btnSave = new Button();
            this.btnDefault = new Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // flpColors
            // 
            this.flpColors.AutoScroll = true;
            this.flpColors.Dock = DockStyle.Fill;
            this.flpColors.Name = "flpColors";
            this.flpColors.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(4, 4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 25);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "儲存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new Point(85, 4);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new Size(75, 25);
            this.btnDefault.TabIndex = 1;
            this.btnDefault.Text = "預設";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new EventHandler(this.btnDefault_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnSave);
            this.panelButtons.Controls.Add(this.btnDefault);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(300, 33);
            this.panelButtons.TabIndex = 1;
            // 
            // ColorSettingControl
            // 
            this.Controls.Add(this.flpColors);
            this.Controls.Add(this.panelButtons);
            this.Name = "ColorSettingControl";
            this.Size = new Size(300, 300);
            this.Load += new EventHandler(this.ColorSettingControl_Load);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void ColorSettingControl_Load(object sender, EventArgs e)
        {
            ShowColors();
        }

        /// <summary>One row per Color field of ColorSetting: its name and a button painted in it.</summary>
        private void ShowColors()
        {
            // Clearing first lets 預設 rebuild the rows without duplicates.
            flpColors.Controls.Clear();
            foreach (FieldInfo fi in typeof(ColorSetting).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Fields of other types are skipped, since only a Color can paint a button.
                if (fi.FieldType != typeof(Color)) continue;
                Label lbl = new Label();
                lbl.Text = fi.Name;
                lbl.Size = new Size(150, 22);
                lbl.TextAlign = ContentAlignment.MiddleLeft;
                Button btn = new Button();
                btn.Size = new Size(60, 22);
                btn.Tag = fi;
                btn.BackColor = (Color)fi.GetValue(ColorSetting.Instance);
                btn.Click += new EventHandler(this.btnColor_Click);
                flpColors.Controls.Add(lbl);
                flpColors.Controls.Add(btn);
                // A break after each button keeps one label and button pair per line.
                flpColors.SetFlowBreak(btn, true);
            }
        }

        private void btnColor_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            FieldInfo fi = (FieldInfo)btn.Tag;
            using (ColorDialog dlg = new ColorDialog())
            {
                dlg.Color = (Color)fi.GetValue(ColorSetting.Instance);
                // Cancel leaves both the field and the button as they were.
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                fi.SetValue(ColorSetting.Instance, dlg.Color);
                btn.BackColor = dlg.Color;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            ColorSetting.Instance.UpdateSetting();
            // Saved is raised only after UpdateSetting returns; if it throws, listeners hear
            // nothing.
            if (Saved != null) Saved(this, EventArgs.Empty);
        }

        private void btnDefault_Click(object sender, EventArgs e)
        {
            ColorSetting.Instance.DefalutSetting();
            // The buttons still show the old colours, so the rows are rebuilt from the restored
            // values.
            ShowColors();
        }
    }
}
