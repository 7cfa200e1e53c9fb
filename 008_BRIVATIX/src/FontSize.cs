using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace BRIVATIX
{
    /// <summary>
    /// Font-size box of a report screen's title bar: A- and A+ make the text of the grids given to
    /// init one pixel smaller or larger (sizes in pixels, like the screens' 字型大小 options). The
    /// size is kept in the screen's SettingItem (one row per box, under the box's name) and put
    /// back on the grids by init.
    /// </summary>
    public class FontSize : UserControl
    {
        private Label lblSize;
        private Button btnDown;
        private Button btnUp;

        private TBrivatixForm form;
        private C1FlexGrid[] grids = new C1FlexGrid[0];

        public const int MinSize = 8;
        public const int MaxSize = 28;
        public const int DefaultSize = 12;

        public FontSize()
        {
            lblSize = new Label();
            btnDown = new Button();
            btnUp = new Button();
            SuspendLayout();
            lblSize.Location = new Point(0, 0);
            lblSize.Size = new Size(45, 25);
            lblSize.TextAlign = ContentAlignment.MiddleCenter;
            lblSize.Text = "字型" + DefaultSize;
            btnDown.Location = new Point(45, 0);
            btnDown.Size = new Size(28, 25);
            btnDown.Text = "A-";
            btnDown.Click += btnDown_Click;
            btnUp.Location = new Point(73, 0);
            btnUp.Size = new Size(28, 25);
            btnUp.Text = "A+";
            btnUp.Click += btnUp_Click;
            Controls.Add(lblSize);
            Controls.Add(btnDown);
            Controls.Add(btnUp);
            Size = new Size(101, 25);
            ResumeLayout(false);
        }

        private string ItemText
        {
            get { return "字型大小" + (Name == "fontSize1" || Name == "" ? "" : "(" + Name + ")"); }
        }

        private TBrivatixForm Owner
        {
            get { return form ?? FindForm() as TBrivatixForm; }
        }

        /// <summary>
        /// Registers the size option on the screen; setDefault puts it back to 12 and, once init
        /// has run, back on the grids.
        /// </summary>
        public void SettingInit(bool setDefault)
        {
            TBrivatixForm f = Owner;
            if (f == null) return;
            f.InitSettingItem("Int", ItemText, DefaultSize.ToString(), "false", setDefault);
            if (setDefault) Apply();
        }

        /// <summary>
        /// Takes the screen and its grids, and gives the grids the stored size. Called again when a
        /// query has refilled them.
        /// </summary>
        public void init(TBrivatixForm form, params C1FlexGrid[] grids)
        {
            this.form = form;
            this.grids = grids ?? new C1FlexGrid[0];
            Apply();
        }

        private int CurrentSize
        {
            get
            {
                TBrivatixForm f = Owner;
                int size = f == null ? DefaultSize : f.GetSettingItem<int>(ItemText, DefaultSize);
                return Math.Max(MinSize, Math.Min(MaxSize, size));
            }
        }

        private void Apply()
        {
            int size = CurrentSize;
            lblSize.Text = "字型" + size;
            foreach (C1FlexGrid grid in grids)
            {
                if (grid == null) continue;
                Font old = grid.Font;
                grid.Font = new Font(old.FontFamily, size, old.Style, GraphicsUnit.Pixel, old.GdiCharSet);
                grid.Rows.DefaultSize = size + 8;
            }
        }

        private void Change(int step)
        {
            TBrivatixForm f = Owner;
            if (f == null) return;
            int size = Math.Max(MinSize, Math.Min(MaxSize, CurrentSize + step));
            f.SetSettingItem("Int", ItemText, size.ToString(), "false");
            Apply();
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            Change(-1);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            Change(1);
        }
    }
}
