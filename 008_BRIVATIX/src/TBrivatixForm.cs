using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BRIVATIX
{
    /// <summary>
    /// Base form of the function screens. Each screen keeps its options in SettingItem, one row per
    /// option (ItemType, ItemText, ItemValue, ItemIndex, IsShow); FormSetting lists the rows whose
    /// IsShow is 'true'. LoadFormSetting reads the table back from FormSetting\&lt;Name&gt;.xml, and
    /// the table is written there again when the form closes (unless built with
    /// isSaveFormSetting false).
    /// </summary>
    public partial class TBrivatixForm : Form
    {
        public static bool isVista;
        public static int baseX;
        public static int baseY;

        public DataTable SettingItem = NewSettingItem();
        public TMessagePacket Packet;
        public string QuickCommand = "";
        public bool Is顯示右上小框 = true;
        public bool Is顯示右上小框按鈕2 = false;

        TFormsTab FFormsTab;
        bool FIsSaveFormSetting = true;

        public TBrivatixForm()
        {
        }

        /// <summary>
        /// isSaveFormSetting false: the form keeps its settings itself (YMFMSG, the announcement
        /// page), the base does not write them when it closes.
        /// </summary>
        public TBrivatixForm(bool isSaveFormSetting)
        {
            FIsSaveFormSetting = isSaveFormSetting;
        }

        static DataTable NewSettingItem()
        {
            DataTable dt = new DataTable("SettingItem");
            dt.Columns.Add("ItemType", typeof(string));
            dt.Columns.Add("ItemText", typeof(string));
            dt.Columns.Add("ItemValue", typeof(string));
            dt.Columns.Add("ItemIndex", typeof(int));
            dt.Columns.Add("IsShow", typeof(string));
            return dt;
        }

        DataRow FindSettingItem(string itemText)
        {
            foreach (DataRow dr in SettingItem.Rows)
            {
                if (dr.RowState != DataRowState.Deleted && dr["ItemText"].ToString() == itemText) return dr;
            }
            return null;
        }

        /// <summary>
        /// Adds the option if the table lacks it; with setDefault the stored value goes back to
        /// itemValue.
        /// </summary>
        public void InitSettingItem(string itemType, string itemText, string itemValue, string isShow, bool setDefault)
        {
            DataRow dr = FindSettingItem(itemText);
            if (dr == null)
            {
                SettingItem.Rows.Add(itemType, itemText, itemValue, SettingItem.Rows.Count, isShow);
            }
            else if (setDefault)
            {
                dr["ItemType"] = itemType;
                dr["ItemValue"] = itemValue;
                dr["IsShow"] = isShow;
            }
        }

        public void SetSettingItem(string itemType, string itemText, string itemValue, string isShow)
        {
            DataRow dr = FindSettingItem(itemText);
            if (dr == null)
            {
                SettingItem.Rows.Add(itemType, itemText, itemValue, SettingItem.Rows.Count, isShow);
                return;
            }
            dr["ItemType"] = itemType;
            dr["ItemValue"] = itemValue;
            dr["IsShow"] = isShow;
        }

        /// <summary>
        /// Changes the value of an option and leaves its type and visibility as InitSettingItem
        /// set them; an option not there yet is added as a hidden string.
        /// </summary>
        public void SetSettingItem(string itemText, string itemValue)
        {
            DataRow dr = FindSettingItem(itemText);
            if (dr == null)
            {
                SettingItem.Rows.Add("String", itemText, itemValue, SettingItem.Rows.Count, "false");
                return;
            }
            dr["ItemValue"] = itemValue;
        }

        public bool CheckSettingItemExist(string itemText)
        {
            return FindSettingItem(itemText) != null;
        }

        /// <summary>
        /// A string option not saved yet reads as "", which the callers compare with.
        /// </summary>
        public T GetSettingItem<T>(string itemText)
        {
            return GetSettingItem<T>(itemText, typeof(T) == typeof(string) ? (T)(object)"" : default(T));
        }

        /// <summary>
        /// FormSetting stores yes/no as 是/否 and a colour as its Color.Name (a known name, or the
        /// ARGB hex digits).
        /// </summary>
        public T GetSettingItem<T>(string itemText, T defValue)
        {
            DataRow dr = FindSettingItem(itemText);
            if (dr == null || dr["ItemValue"] == DBNull.Value || dr["ItemValue"].ToString() == "") return defValue;
            string value = dr["ItemValue"].ToString();

            if (typeof(T) == typeof(bool))
            {
                if (value == "是") return (T)(object)true;
                if (value == "否") return (T)(object)false;
            }
            else if (typeof(T) == typeof(Color))
            {
                int argb;
                if (value.Length == 8 && int.TryParse(value, System.Globalization.NumberStyles.HexNumber, null, out argb))
                {
                    return (T)(object)Color.FromArgb(argb);
                }
                return (T)(object)Color.FromName(value);
            }
            return lib.ConvertSafe<T>(value, defValue);
        }

        public void LoadFormSetting()
        {
            string file = Path.Combine("FormSetting", Name + ".xml");
            if (!File.Exists(file)) return;
            SettingItem.Clear();
            SettingItem.ReadXml(file);
        }

        public void SaveFormSetting(string path)
        {
            // Callers write the folder Windows-style ("FormSetting\\").
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            Directory.CreateDirectory(path);
            SettingItem.WriteXml(Path.Combine(path, Name + ".xml"), XmlWriteMode.WriteSchema);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && FIsSaveFormSetting) SaveFormSetting("FormSetting");
        }

        /// <summary>
        /// Lists the form as a page of the main window's tab strip until it closes.
        /// </summary>
        public void SetFormsTab(TFormsTab formsTab)
        {
            FFormsTab = formsTab;
            FFormsTab.AddPage(this, Text);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (FFormsTab != null)
            {
                foreach (TabPage page in FFormsTab.TabPages)
                {
                    if (page is TTabPage && ((TTabPage)page).FForm == this)
                    {
                        FFormsTab.TabPages.Remove(page);
                        break;
                    }
                }
            }
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Shared key handler: a key pressed on the main window or on a wizard window goes to the
        /// screen it belongs to.
        /// </summary>
        public static void TBrivatixForm_KeyDown(object sender, KeyEventArgs e)
        {
            TBrivatixForm frm = sender as TBrivatixForm;
            if (frm == null && sender is Form) frm = ((Form)sender).ActiveMdiChild as TBrivatixForm;
            if (frm != null) frm.OnKeyDown(e);
        }

        /// <summary>
        /// A screen receives the product chosen elsewhere; the base keeps it in Packet.
        /// </summary>
        public virtual void OnRecvMessage(TMessagePacket Packet)
        {
            this.Packet = Packet;
        }

        public virtual void TitleBarButton_SettingChange() { }
        public virtual void TitleBarButton_Default() { }
        public virtual void TitleBarButton_Button1() { }
        public virtual void TitleBarButton_Button2() { }
        public virtual void TitleBarButton_Button3() { }
        public virtual void TitleBarButton_Button4() { }
        public virtual void TitleBarButton_Button5() { }
        public virtual void TitleBarButton_Button6() { }
        public virtual void TitleBarButton_Button7() { }
        public virtual void btn右上小框按鈕2_Click() { }
    }
}
