using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// [7105] 版面控制: keeps named layouts. A layout is a copy of the FormSetting folder (each
    /// screen's SettingItem xml plus LastFormShow.xml, the windows that were open and where) under
    /// FormSetting\Layout\&lt;name&gt;. Loading one copies it back and reopens its windows. The
    /// static members save the running layout for the main window and the screens.
    /// </summary>
    public partial class BRIVATIX7105 : TBrivatixForm
    {
        private const string LastFormShowFile = "LastFormShow.xml";
        private const int KeepVersions = 5;

        public BRIVATIX7105()
        {
            Is顯示右上小框 = false;
            InitializeComponent();
        }

        #region 版面 (static)
        private static string SettingPath
        {
            get { return Path.Combine(Application.StartupPath, "FormSetting"); }
        }

        private static string LayoutPath
        {
            get { return Path.Combine(SettingPath, "Layout"); }
        }

        /// <summary>Writes the table of open windows (Global.FLastFormShowDataTable) into path.</summary>
        public static void SaveLastFormSetting(string path)
        {
            if (Global.FLastFormShowDataTable == null) return;
            Directory.CreateDirectory(path);
            Global.FLastFormShowDataTable.WriteXml(Path.Combine(path, LastFormShowFile), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Reads the table of open windows saved in folder, when one was saved and none is loaded
        /// yet.
        /// </summary>
        public static void LoadLastFormSetting(string folder)
        {
            string file = Path.Combine(folder, LastFormShowFile);
            if (Global.FLastFormShowDataTable != null || !File.Exists(file)) return;
            DataTable dt = new DataTable("tblLastFormShow");
            dt.ReadXml(file);
            if (dt.PrimaryKey.Length == 0 && dt.Columns.Contains("FormName"))
                dt.PrimaryKey = new DataColumn[] { dt.Columns["FormName"] };
            Global.FLastFormShowDataTable = dt;
        }

        /// <summary>
        /// Keeps a dated copy of the settings folder (startupPath\folder) in folder_Backup, one
        /// per day, the last five days.
        /// </summary>
        public static void mm儲存版本(string startupPath, string folder)
        {
            string source = Path.Combine(startupPath, folder);
            if (!Directory.Exists(source)) return;
            string backupRoot = Path.Combine(startupPath, folder + "_Backup");
            CopyFiles(source, Path.Combine(backupRoot, DateTime.Now.ToString("yyyyMMdd")));

            List<string> versions = new List<string>(Directory.GetDirectories(backupRoot));
            versions.Sort(StringComparer.Ordinal);
            for (int i = 0; i < versions.Count - KeepVersions; i++)
                Directory.Delete(versions[i], true);
        }

        /// <summary>
        /// Saves the running layout: each open screen's settings and the position of the main
        /// window and of every window it owns.
        /// </summary>
        public static void 自動儲存()
        {
            MainFrm main = Global.frmMain;
            if (main == null || Global.FLastFormShowDataTable == null) return;
            Global.FLastFormShowDataTable.Clear();
            main.AddNewLastShowFormRecord(main.Name, main.Left, main.Top, main.Width, main.Height, main.WindowState);
            foreach (Form frm in main.OwnedForms)
            {
                if (frm is BRIVATIX7105) continue;
                if (frm is TBrivatixForm) ((TBrivatixForm)frm).SaveFormSetting(SettingPath);
                main.AddNewLastShowFormRecord(frm.Name, frm.Left, frm.Top, frm.Width, frm.Height, frm.WindowState);
            }
            Global.FLastFormShowDataTable.AcceptChanges();
            SaveLastFormSetting(SettingPath);
        }

        /// <summary>
        /// Saves the running layout, closes the windows and opens them again from the saved
        /// layout (after a change of colours or fonts).
        /// </summary>
        public static void 自動儲存並重開版面()
        {
            自動儲存();
            ReopenForms();
        }

        /// <summary>Closes the windows the main window owns and reopens those of the layout table.</summary>
        private static void ReopenForms()
        {
            MainFrm main = Global.frmMain;
            if (main == null || Global.FLastFormShowDataTable == null) return;
            foreach (Form frm in main.OwnedForms)
            {
                if (frm is BRIVATIX7105) continue;
                frm.Close();
            }
            // A copy: a screen that opens here may save the layout again (7301's Load calls
            // 自動儲存, which clears the table).
            foreach (DataRow row in Global.FLastFormShowDataTable.Copy().Select())
            {
                string formName = row["FormName"].ToString().Trim();
                if (formName == main.Name || !Convert.ToBoolean(row["IsShow"])) continue;
                main.OpenLastForm(formName, Convert.ToInt16(row["LeftPos"]), Convert.ToInt16(row["TopPos"]),
                    Convert.ToInt16(row["WSize"]), Convert.ToInt16(row["HSize"]),
                    row["WindowsState"] != DBNull.Value ? Convert.ToInt16(row["WindowsState"]) : 2);
            }
        }

        private static void CopyFiles(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source, "*.xml"))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
        }
        #endregion

        #region 畫面
        private void BRIVATIX7105_Load(object sender, EventArgs e)
        {
            ShowLayouts();
        }

        private void ShowLayouts()
        {
            lbxLayout.Items.Clear();
            if (!Directory.Exists(LayoutPath)) return;
            foreach (string dir in Directory.GetDirectories(LayoutPath))
                lbxLayout.Items.Add(Path.GetFileName(dir));
        }

        private void lbxLayout_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbxLayout.SelectedItem != null) tbxName.Text = lbxLayout.SelectedItem.ToString();
        }

        private string LayoutName()
        {
            string name = tbxName.Text.Trim();
            if (name == "" || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                MessageBox.Show("請輸入版面名稱!!", "注意", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }
            return name;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string name = LayoutName();
            if (name == null) return;
            自動儲存();
            CopyFiles(SettingPath, Path.Combine(LayoutPath, name));
            ShowLayouts();
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            string name = LayoutName();
            if (name == null) return;
            string source = Path.Combine(LayoutPath, name);
            if (!Directory.Exists(source)) return;
            if (MessageBox.Show("載入版面 " + name + " 將關閉目前畫面，是否確定?", "版面控制", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;
            CopyFiles(source, SettingPath);
            Global.FLastFormShowDataTable = null;
            LoadLastFormSetting(SettingPath);
            ReopenForms();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            string name = LayoutName();
            if (name == null) return;
            string dir = Path.Combine(LayoutPath, name);
            if (!Directory.Exists(dir)) return;
            if (MessageBox.Show("刪除版面 " + name + "?", "版面控制", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;
            Directory.Delete(dir, true);
            tbxName.Text = "";
            ShowLayouts();
        }

        private void btnAutoSave_Click(object sender, EventArgs e)
        {
            自動儲存();
        }
        #endregion
    }
}
