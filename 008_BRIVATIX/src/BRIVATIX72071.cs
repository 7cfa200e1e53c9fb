/*
 * Edits named groups of order lines and, for the selected group, its lines: commodity, side, price
 * type, order type, price, lots and account. Both are saved through Global.wsRouting. The group
 * grid shows Global.dsGroup7207. The commodity grid shows tmpCommodx, a working copy of
 * lib.GetCommodx7207 with two display columns added. Saves collect pending edits with GetChanges,
 * send them one row at a time and then reload. Month and contract shifting copies a group under a
 * temporary negative GroupSn and parks its lines in Global.dsCommodx7207; saving the groups then
 * swaps in the number the service assigns and saves the lines under it.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using C1.Win.C1FlexGrid;

#endregion

namespace BRIVATIX
{
    public partial class BRIVATIX72071 : Form
    {              
        /// <summary>
        /// Shared message buffer that every service result is appended to. A non-empty buffer after
        /// a call counts as a failure, so ShowMessage must empty it before the next check.
        /// </summary>
        StringBuilder msg = new StringBuilder();
        
        /// <summary>
        /// Wraps fgGroupList for selection and row-copy helpers; fgCommodxList gets its own wrapper
        /// in hCommodityList.
        /// </summary>
        FlexGridHelper hGroupList;

        FlexGridHelper hCommodityList;

        List<int> groupEditRecord = new List<int>();

        List<int> commodityEditRecord = new List<int>();

        /// <summary>
        /// GroupSn of the group whose lines are in tmpCommodx; -1 means no group is selected.
        /// Temporary new groups use values below -1.
        /// </summary>
        int currentGroupSn = -1;

        /// <summary>
        /// Table bound to fgCommodxList. InitCommodx rebuilds it and calls AcceptChanges, so
        /// GetChanges only returns the user's own edits.
        /// </summary>
        DataTable tmpCommodx = new DataTable();

        #region 判斷值是否改變
        /// <summary>
        /// Cell text captured when an edit starts, so AfterEdit can tell whether the value really
        /// changed.
        /// </summary>
        string groupColValue = "";
        /// <summary>
        /// Trimmed trader id, read once when the form is built and passed to SaveGroup.
        /// </summary>
        string TraderKey = Global.Trader.Id.Trim();
        string commodxColValue = "";
        #endregion

        /// <summary>
        /// The grid helpers are created after InitializeComponent because they need the grid
        /// instances it builds.
        /// </summary>
        public BRIVATIX72071()
        {
            InitializeComponent();
            hGroupList = new FlexGridHelper(fgGroupList);
            hCommodityList = new FlexGridHelper(fgCommodxList);
        }
        #region 共用
        /// <summary>
        /// Shows and logs the buffered text under a caption, then empties the buffer. Empty or
        /// whitespace-only text shows nothing, so callers can call it after every service call.
        /// </summary>
        private void ShowMessage(string caption ,StringBuilder msg)
        {
            string tmp = msg.ToString().Trim();
            if (tmp == "")
                return;
            // Any message containing "primary", in any letter case, is replaced by the
            // duplicate-name text before it is shown.
            if (tmp.ToLower().IndexOf("primary") > -1)
                tmp = "輸入名稱重複!!";
            Logger.TraceLog(caption, tmp);
            MessageBox.Show(caption + " " + tmp);
            // Emptying the shared buffer here is what lets the next non-empty check in the save
            // loops work row by row.
            msg.Remove(0, msg.Length);
        }

        private int GetCurrentGroupSn(C1FlexGrid fg)
        {
            return GetGroupSn(fg, fg.Row);
        }

        private int GetGroupSn(C1FlexGrid fg, int rowIndex)
        {
            return GetSn(fg, rowIndex, HSpreadOrder.Variable.GroupSn);
        }

        /// <summary>
        /// Reads an integer id from a grid cell. A row of -1, or a cell that does not parse (for
        /// example the empty GroupSn of a newly added row), gives -1.
        /// </summary>
        private int GetSn(C1FlexGrid fg, int rowIndex, string columnName)
        {
            int sn = -1;
            if (rowIndex == -1)
                return sn;
            if (!int.TryParse(fg.Rows[rowIndex][columnName].ToString(), out sn))
                sn = -1;
            return sn;
        }

        private int GetCommoditySn(int rowIndex)
        {
            return GetSn(fgCommodxList, rowIndex, HSpreadOrder.Variable.CommoditySn);
        }
        #endregion

        #region 群組

        /// <summary>
        /// Rebinds the group grid and tries to reselect rowIndex. An out-of-range index falls back
        /// to no selection. It then reloads the commodity grid for whatever group ends up selected.
        /// </summary>
        private void InitGroup(int rowIndex)
        {
            fgGroupList.DataSource = lib.GetGroup7207();
            SetGroupStyle();

            // Setting Row to an index past the rows throws, which is why the assignment is wrapped
            // and defaults to -1.
            try
            {
                fgGroupList.Row = rowIndex;
            }
            catch
            {
                fgGroupList.Row = -1;
            }            
            // With no row selected this gives -1, so the commodity grid is loaded for "no group".
            currentGroupSn = GetCurrentGroupSn(fgGroupList);
            InitCommodx(-1);
        }

        /// <summary>
        /// Rebuilds tmpCommodx from the stored lines of currentGroupSn and adds two columns.
        /// IsOption is ◆ for option codes, and Sn is a 1-based display position; three rows get 1,
        /// 2 and 3.
        /// </summary>
        private void InitCommodx(int rowIndex)
        {
            DataTable dt = lib.GetCommodx7207(currentGroupSn.ToString());

            // The copy keeps the added display columns out of the source table.
            tmpCommodx = dt.Copy();

            tmpCommodx.Columns.Add("IsOption");

            tmpCommodx.Columns.Add("Sn");

            for (int i = 0; i < tmpCommodx.Rows.Count; i++)
            {
                tmpCommodx.Rows[i]["IsOption"] = ShowOption(dt.Rows[i]["CommodityId"].ToString());
                tmpCommodx.Rows[i]["Sn"] = i + 1;
            }
            // Accepting here keeps the filled-in IsOption and Sn values from showing up as
            // modifications in btnSave_Click and in the close prompt.
            tmpCommodx.AcceptChanges();

            fgCommodxList.DataSource = tmpCommodx;
            SetCommodityStyle();

            // The row is reselected after binding; -1 leaves nothing selected.
            fgCommodxList.Row = rowIndex;
        }

        /// <summary>
        /// Sets captions, alignment and editability of the bound group columns. Only GroupId and
        /// GroupName can be edited; TraderKey and UpdateDate are hidden.
        /// </summary>
        private void SetGroupStyle()
        {
            //----------------------------------------
            fgGroupList.Cols["TraderKey"].Visible = false;

            //----------------------------------------
            Column column = fgGroupList.Cols["GroupSn"];
            column.Caption = "群組";
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.AllowEditing = false;
            column.Width = 60;
            //----------------------------------------
            column = fgGroupList.Cols["GroupId"];
            column.Caption = "群組代號";
            column.Width = 300;
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.AllowEditing = true;
            //-----------------------------------------
            column = fgGroupList.Cols["GroupName"];
            column.Caption = "群組名稱";
            column.Width = 300;
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.AllowEditing = true;
            //-----------------------------------------
            fgGroupList.Cols["UpdateDate"].Visible = false;
        }

        /// <summary>
        /// Styles the commodity columns after each rebind. It also registers the Buy and Sell row
        /// styles that fgCommodxList_OwnerDrawCell applies by side.
        /// </summary>
        private void SetCommodityStyle()
        {
            Column column = null;

            //---------------------------------------------
            fgCommodxList.Styles.Add("Buy").BackColor = ColorSetting.Instance.ColorBF;
            fgCommodxList.Styles.Add("Sell").BackColor = ColorSetting.Instance.ColorSF;
            //---------------------------------------------
            column = fgCommodxList.Cols["IsOption"];
            column.Caption = "";
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.Width = 20;
            column.AllowEditing = false;
            // IsOption is moved to the first column and Sn to position 3, so the marker and the
            // sequence number lead the row.
            column.Move(0);
            //----------------------------------------
            column = fgCommodxList.Cols["CommoditySn"];
            column.Visible = false;

            //----------------------------------------
            column = fgCommodxList.Cols["GroupSn"];
            column.Caption = "群組";
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.AllowEditing = false;
            column.Width = 60;
            //----------------------------------------
            column = fgCommodxList.Cols["Sn"];
            column.Caption = "序號";
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.Width = 30;
            column.AllowEditing = false;
            column.Move(3);
            //-----------------------------------------
            column = fgCommodxList.Cols["CommodityId"];
            column.Caption = "商品代碼";
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.AllowEditing = false;
            column.Width = 150;
            //-----------------------------------------
            column = fgCommodxList.Cols["Commodx"];
            column.Visible = false;
            //-----------------------------------------
            column = fgCommodxList.Cols["SideEnum"];
            column.Caption = "買賣";
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.ComboList = "買|賣";
            column.Width = 40;
            //-----------------------------------------
            column = fgCommodxList.Cols["LimitEnum"];
            column.Caption = "價格類別";
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.ComboList = "市價|限價";
            column.Width = 60;
            //-----------------------------------------
            column = fgCommodxList.Cols["TmInForceEnum"];
            column.Caption = "委託類別";
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.ComboList = "ROD|IOC|FOK";
            column.Width = 60;
            //-----------------------------------------
            column = fgCommodxList.Cols["Price"];
            column.Caption = "價格";
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.Format = "#########0.##";
            column.Width = 60;
            //-----------------------------------------
            column = fgCommodxList.Cols["Lot"];
            column.Caption = "口數";
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.Width = 60;
            //-----------------------------------------------
            column = fgCommodxList.Cols["FullAccount"];
            column.Caption = "下單帳號";
            column.TextAlign = TextAlignEnum.CenterCenter;
            column.TextAlignFixed = TextAlignEnum.CenterCenter;
            column.StyleFixed.BackColor = Color.Yellow;
            column.Width = 160;
            DataTable dt = Global.DsAccount.Tables[0];
            StringBuilder sbAccount = new StringBuilder();

            foreach (DataRow dr in dt.Rows)
            {
                sbAccount.Append(dr["Display"].ToString() + "|");
            }

            // Builds the account drop-down from every Display value in the account table, joined
            // by '|'. Values A and B give "A|B|", and the trailing bar is trimmed to "A|B".
            column.ComboList = sbAccount.ToString().TrimEnd(new char[] { '|' });
            //----------------------------------------
            column = fgCommodxList.Cols["UpdateDate"];
            column.Visible = false;
        }

        /// <summary>
        /// Marks an id as an option when it ends in P or C: "abcP" gives ◆ and "abcD" gives "". An
        /// empty id gives "" before the length arithmetic runs.
        /// </summary>
        private string ShowOption(string commodityId)
        {
            if (commodityId == "")
                return "";
            // LastIndexOf equal to Length-1 is only true when the letter is the final character.
            if (commodityId.LastIndexOf("P") == commodityId.Length - 1 || commodityId.LastIndexOf("C") == commodityId.Length - 1)
                return "◆";
            return "";
        }

        /// <summary>
        /// Appends to tmpCommodx a copy of sourceRow with its code shifted by action. Returns
        /// false, adding nothing, when CommodxHelper gives an empty code.
        /// </summary>
        private bool ChangeCommodx( Row sourceRow, Action action)
        {
            String commodx = CommodxHelper.ChangeCommodx(sourceRow["Commodx"].ToString(), action);
            if (commodx == "")
            {
                MessageBox.Show("已經是最後一個商品無法再調整");
                return false;
            }
            DataRow dr = tmpCommodx.NewRow();
            hCommodityList.Row2DataRow(sourceRow, dr);
            dr["GroupSn"] = currentGroupSn;
            dr["Commodx"] = commodx;
            dr["CommodityId"] = lib.chg_option(commodx);
            dr["Sn"] = "";
            // A CommoditySn of -1 is what btnSave_Click passes to SaveCommodity for a line that
            // has no stored number yet; Sn is blanked because only InitCommodx numbers rows.
            dr["CommoditySn"] = -1;//新增的
            tmpCommodx.Rows.Add(dr);
            return true;
        }
        #endregion
        #region Event
        private void BRIVATIX72071_Load(object sender, EventArgs e)
        {
            //把輸入法設定為無輸入法
            ImeMode = ImeMode.NoControl;
            // Loads the groups with nothing selected, which also loads an empty commodity list for
            // GroupSn -1.
            InitGroup(-1);
        }

        #region btn
        /// <summary>
        /// Appends one blank group row to the shared group table.
        /// </summary>
        private void btnAddGroup_Click(object sender, EventArgs e)
        {
            EnabledUI(true, false, false, new string[] { this.btnSaveGroup.Name, this.btnExit.Name });
            int count = fgGroupList.Rows.Count;
            // A last row with an empty GroupSn is an unsaved added row, so a second blank row is
            // refused. Count includes the header row.
            if (count != 0 && fgGroupList.Rows[count - 1][HSpreadOrder.Variable.GroupSn].ToString() == "")
            {
                MessageBox.Show("一次只能新增一筆");
                return;
            }
            DataRow dr = Global.dsGroup7207.Tables[0].NewRow();
            Global.dsGroup7207.Tables[0].Rows.Add(dr);
        }

        /// <summary>
        /// Picks a temporary GroupSn below every existing one, for groups not yet saved. Examples:
        /// a minimum of -3 gives -4, while a minimum of 5 is first replaced by -1 and gives -2.
        /// </summary>
        private int GetNewGroupSn()
        {
            Object oGroupSn = Global.dsGroup7207.Tables[0].Compute(String.Format("MIN({0})", HSpreadOrder.Variable.GroupSn), String.Empty);
            int groupSn = 0;
            lib.ConvertSafe<int>(oGroupSn, ref groupSn);
            if (groupSn > 0)
                groupSn = -1;
            return groupSn - 1;
        }

        /// <summary>
        /// Reloads the commodity grid only when the click selects a different group than the one
        /// already shown.
        /// </summary>
        private void fgGroupList_Click(object sender, EventArgs e)
        {
            if (fgGroupList.Rows.Count == 0)
                return;
            int groupSn = GetCurrentGroupSn(fgGroupList);
            if (currentGroupSn == groupSn)
                return;
            currentGroupSn = groupSn;
            InitCommodx(-1);
        }

        /// <summary>
        /// Remembers the cell text before editing so fgGroupList_AfterEdit compares against it.
        /// </summary>
        private void fgGroupList_ChangeEdit(object sender, EventArgs e)
        {
            groupColValue = fgGroupList.Rows[fgGroupList.Row][fgGroupList.Col].ToString();
        }

        /// <summary>
        /// Only an edit that changes the text locks the UI down to save-group and exit.
        /// </summary>
        private void fgGroupList_AfterEdit(object sender, RowColEventArgs e)
        {
            if (groupColValue != fgGroupList.Rows[fgGroupList.Row][fgGroupList.Col].ToString())
            {
                EnabledUI(true, false, false, new string[] { this.btnSaveGroup.Name, this.btnExit.Name });
            }
        }

        /// <summary>
        /// Removes every selected group row; the deletions stay pending until btnSaveGroup_Click
        /// sends them.
        /// </summary>
        private void btnDelGroup_Click(object sender, EventArgs e)
        {
            RowCollection rows = hGroupList.ListBoxSelected();
            if (rows.Count == 0)
                return;
            EnabledUI(false, false, false, new string[] { this.btnSaveGroup.Name, this.btnExit.Name });
            foreach (Row r in rows)
            {
                fgGroupList.Rows.Remove(r);
            }
        }

        /// <summary>
        /// Sets the Enabled state of the buttons on the form, in groupBox1 and in both button
        /// panels, passing the named exceptions to UIHelper. It also enables or disables each grid
        /// separately.
        /// </summary>
        private void EnabledUI(bool groupEnable, bool commodxEnable, bool isEnable, params string[] exceptions)
        {
            UIHelper.EnabledControl(this, typeof(Button), isEnable, exceptions);
            UIHelper.EnabledControl(groupBox1, typeof(Button), isEnable, exceptions);
            UIHelper.EnabledControl(panel1, typeof(Button), isEnable, exceptions);
            UIHelper.EnabledControl(panel2, typeof(Button), isEnable, exceptions);
            fgGroupList.Enabled = groupEnable;
            fgCommodxList.Enabled = commodxEnable;
        }

        /// <summary>
        /// A count of 1 means only the header row is left. Otherwise row 1 is removed count-1
        /// times; with 4 rows, j runs 1 to 3 and three data rows go.
        /// </summary>
        private void btnDelAllGroup_Click(object sender, EventArgs e)
        {
            if (fgGroupList.Rows.Count == 1)
                return;
            EnabledUI(false, false, false, new string[] { this.btnSaveGroup.Name, this.btnExit.Name });
            for (int i = fgGroupList.Rows.Count, j = 1; j < i; j++)
                fgGroupList.Rows.Remove(1);
        }

        /// <summary>
        /// Sends every pending group add, edit and delete to the service and reloads the group
        /// list. New groups that carry a temporary number below -1 then get their parked commodity
        /// lines saved under the real number. Finally the grid is reselected and the UI unlocked.
        /// </summary>
        private void btnSaveGroup_Click(object sender, EventArgs e)
        {
            DataTable dt = Global.dsGroup7207.Tables[0].GetChanges();
            if (dt == null)
                return;
            int groupSn = -1;
            string groupId = "";
            string groupName = "";
            int currentRow = fgGroupList.Row;

            //執行新增商品至新群組的步驟
            bool isNewGroupValue = false;
            // These three lists run in parallel, one entry per new group, and are matched by index
            // after the reload.
            List<int> newGroupSns = new List<int>();
            List<string> newGroupIds = new List<string>();
            List<string> newGroupNames = new List<string>();




            foreach (DataRow dr in dt.Rows)
                switch (dr.RowState)
                {
                    case DataRowState.Added:
                    case DataRowState.Modified:
                        lib.ConvertSafe<int>(dr[HSpreadOrder.Variable.GroupSn], ref groupSn);
                        groupId = dr[HSpreadOrder.Variable.GroupId].ToString();
                        groupName = dr[HSpreadOrder.Variable.GroupName].ToString();
                        // Rejects the whole save when CheckDistinct finds the id and name pair
                        // more than once.
                        if (!CheckDistinct(groupId, groupName))
                        {
                            ShowMessage("儲存失敗", msg.Append("輸入名稱重複!!"));
                            return;
                        }
                        // SaveGroup returns text only on failure; that text lands in msg for the
                        // check below.
                        msg.AppendLine(Global.wsRouting.SaveGroup(TraderKey, groupSn, groupId, groupName));
                        // A refused group is reported and skipped, as a failed delete is: the groups
                        // saved before it still get the reload and their lines below.
                        if (msg.ToString().Trim() != "")
                        {
                            ShowMessage("儲存失敗", msg);
                            groupSn = -1;
                            break;
                        }
                        // Only numbers below -1 came from GetNewGroupSn, so only those groups have
                        // parked lines to move across.
                        if (groupSn < -1)
                        {
                            isNewGroupValue = true;
                            newGroupSns.Add(groupSn);
                            newGroupIds.Add(groupId);
                            newGroupNames.Add(groupName);
                        }
                        groupSn = -1;
                        
                        break;
                    case DataRowState.Deleted:
                        // A deleted DataRow cannot be read in its current version, so the number
                        // is taken from the original values.
                        lib.ConvertSafe<int>(dr[HSpreadOrder.Variable.GroupSn, DataRowVersion.Original], ref groupSn);
                        msg.AppendLine(Global.wsRouting.DeleteGroup(groupSn));
                        ShowMessage("刪除失敗", msg);
                        currentRow = -1;
                        groupSn = -1;
                        break;
                    default:
                        break;
                }
            // After the reload, new groups carry service-assigned numbers and the temporary
            // negatives are gone from the group table.
            Global.dsGroup7207 = Global.wsRouting.GetGroupList(Global.Trader.Id); // 重新抓取資料列，因為商品群組新增後，群組代碼的序號會不一樣

            //執行新增商品至新群組的步驟
            if (isNewGroupValue)
            {
                for (int i = 0; i < newGroupSns.Count; i++)
                { 
                    // Finds the saved new group by its id and name. Single quotes are doubled so
                    // they survive the filter expression.
                    var xTable = Global.dsGroup7207.Tables[0].Select(String.Format("{0}='{1}' AND {2}='{3}'",
                        HSpreadOrder.Variable.GroupId
                        ,newGroupIds[i].Replace("'", "''")
                        ,HSpreadOrder.Variable.GroupName
                        ,newGroupNames[i].Replace("'", "''")
                        ));

                    // Loading under the temporary number brings in the lines ChangeGroup stored
                    // for it. They come back unchanged because InitCommodx accepts them.
                    currentGroupSn = newGroupSns[i];
                    InitCommodx(-1);
                    // Switches to the real number; btnSave_Click reads it as the GroupSn to save
                    // under.
                    lib.ConvertSafe<int>(xTable[0][HSpreadOrder.Variable.GroupSn], ref currentGroupSn);

                    // Rewriting GroupSn turns each accepted row into a Modified row, so GetChanges
                    // in btnSave_Click picks up every line. Their CommoditySn is -1 from
                    // ChangeGroup.
                    foreach (DataRow x in tmpCommodx.Rows)
                        x[HSpreadOrder.Variable.GroupSn] = currentGroupSn;
                    btnSave_Click(null, null);
                }
            }

            // currentRow is -1 if any delete was sent, since the old row position no longer holds.
            InitGroup(currentRow);
            EnabledUI(true, true, true);
        }

        /// <summary>
        /// Scans the grid rows after the header for rows whose GroupId matches. Returns false once
        /// a second row matching both id and name is met. Returns true at the first non-matching
        /// row after a matching one, so only the first run of adjacent matching ids is counted.
        /// Rows (A,x),(A,x) give false; (A,x),(B,y),(A,x) give true.
        /// </summary>
        private bool CheckDistinct(string groupId, string groupName)
        {
            bool state = false;
            int i = 0;
            for (int index = fgGroupList.Rows.Fixed; index < fgGroupList.Rows.Count; index++)
            {
                if (fgGroupList[index, HSpreadOrder.Variable.GroupId].ToString() == groupId)
                {
                    if (fgGroupList[index, HSpreadOrder.Variable.GroupName].ToString() == groupName)
                    {
                        if (++i > 1)
                            return false;
                    }
                    state = true;
                }
                else if (state)
                    return true;
            }
            return true;
        }

        /// <summary>
        /// Appends one blank line to the shown group, then locks the UI to the commodity grid, save
        /// and exit.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (currentGroupSn == -1)
            {
                MessageBox.Show("請先選取群組");
                return;
            }
            int count = fgCommodxList.Rows.Count;
            // A last row with an empty GroupSn is an unsaved added line, so only one can be
            // pending at a time.
            if (count != 0 && fgCommodxList.Rows[count - 1][HSpreadOrder.Variable.GroupSn].ToString() == "")
            {
                MessageBox.Show("一次只能新增一筆");
                return;
            }
            DataRow dr = tmpCommodx.NewRow();
            tmpCommodx.Rows.Add(dr);
            EnabledUI(false, true, false, new string[] { this.btnSave.Name, this.btnExit.Name });
        }

        /// <summary>
        /// Removes the selected commodity rows; the deletes reach the service when btnSave_Click
        /// runs.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            RowCollection rows = hCommodityList.ListBoxSelected();

            if (rows.Count == 0)
                return;
            foreach (Row r in rows)
            {
                fgCommodxList.Rows.Remove(r);
            }
            EnabledUI(false, false, false, new string[] { this.btnSave.Name, this.btnExit.Name });

        }

        /// <summary>
        /// Sends each pending add, edit and delete of tmpCommodx to the service under
        /// currentGroupSn, then replaces that group's table in Global.dsCommodx7207 with a fresh
        /// copy from the service and rebinds. It is also called directly by btnSaveGroup_Click,
        /// with null arguments, to save moved lines.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            DataTable changDt = tmpCommodx.GetChanges();
            if (changDt == null)
                return;
            // The group number is captured once, so every row in this pass is saved under the same
            // group.
            int groupSn = currentGroupSn;
            int commoditySn = -1;
            string commodityId = "";
            string commodx = "";
            string limitEnum = "";
            short lot = 0;
            decimal price = 0;
            string sideEnum = "";
            string tmInForceEnum = "";
            string fullAccount = "";
            // savedCount counts rows accepted before a failure; it decides whether the grid must
            // be refreshed from the service.
            int currentRow = fgCommodxList.Row;
            int savedCount = 0;

            foreach (DataRow dr in changDt.Rows)
                switch (dr.RowState)
                {
                    case DataRowState.Added:
                    case DataRowState.Modified:

                        lib.ConvertSafe<int>(dr[HSpreadOrder.Variable.CommoditySn], ref commoditySn);
                        lib.ConvertSafe<string>(dr[HSpreadOrder.Variable.CommodityId], ref commodityId);
                        lib.ConvertSafe<string>(dr[HSpreadOrder.Variable.Commodx], ref commodx);
                        lib.ConvertSafe<string>(dr[HSpreadOrder.Variable.LimitEnum], ref limitEnum);
                        lib.ConvertSafe<short>(dr[HSpreadOrder.Variable.Lot], ref lot);
                        lib.ConvertSafe<decimal>(dr[HSpreadOrder.Variable.Price], ref price);
                        lib.ConvertSafe<string>(dr[HSpreadOrder.Variable.SideEnum], ref sideEnum);
                        lib.ConvertSafe<string>(dr[HSpreadOrder.Variable.TmInForceEnum], ref tmInForceEnum);
                        lib.ConvertSafe<string>(dr[HSpreadOrder.Variable.FullAccount], ref fullAccount);

                        msg.AppendLine(
                            Global.wsRouting.SaveCommodity(
                                groupSn, commoditySn, commodityId
                                , commodx
                                , limitEnum
                                , lot, price, sideEnum, tmInForceEnum
                                , fullAccount
                                )
                        );
                        if (msg.ToString().Trim() != "")
                        {
                            ShowMessage("儲存失敗", msg);
                            // If some rows were already stored, the grid is reloaded from the
                            // service so it shows what was saved. If none were, the user's edits
                            // stay in place.
                            if (savedCount > 0)
                            {
                                if (Global.dsCommodx7207.Tables.IndexOf(groupSn.ToString()) > -1)
                                    Global.dsCommodx7207.Tables.Remove(groupSn.ToString());
                                DataTable stored = Global.wsRouting.GetCommodityList(groupSn).Tables[0].Copy();
                                stored.TableName = groupSn.ToString();
                                Global.dsCommodx7207.Tables.Add(stored);
                                InitCommodx(-1);
                                EnabledUI(true, true, true);
                            }
                            return;
                        }
                        // Reset so the next row does not start from this row's values.
                        commoditySn = -1;
                        commodityId = "";
                        commodx = "";
                        limitEnum = "";
                        lot = 0;
                        price = 0;
                        sideEnum = "";
                        tmInForceEnum = "";
                        fullAccount = "";
                        savedCount++;
                        break;
                    // Deleted rows are read through their original version, as a deleted DataRow
                    // has no current values.
                    case DataRowState.Deleted:
                        lib.ConvertSafe<int>(dr[HSpreadOrder.Variable.CommoditySn, DataRowVersion.Original], ref commoditySn);

                        msg.AppendLine(Global.wsRouting.DeleteCommodity(currentGroupSn, commoditySn));
                        ShowMessage("刪除失敗", msg);
                        currentRow = -1;
                        commoditySn = -1;
                        break;
                    default:
                        break;
                }
            // Replaces any cached table for this group, since adding a second table with the same
            // name to the DataSet would throw.
            if (Global.dsCommodx7207.Tables.IndexOf(groupSn.ToString()) > -1)
                Global.dsCommodx7207.Tables.Remove(groupSn.ToString());

            DataTable dt = Global.wsRouting.GetCommodityList(groupSn).Tables[0].Copy();
            dt.TableName = groupSn.ToString();
            Global.dsCommodx7207.Tables.Add(dt);
            // A delete sets currentRow to -1, so nothing is reselected when rows have moved.
            InitCommodx(currentRow);
            EnabledUI(true, true, true);
        }

        /// <summary>
        /// Remembers the cell text before editing so fgCommodityList_AfterEdit can detect a real
        /// change.
        /// </summary>
        private void fgCommodxList_ChangeEdit(object sender, EventArgs e)
        {
            commodxColValue = fgCommodxList.Rows[fgCommodxList.Row][fgCommodxList.Col].ToString();
        }

        /// <summary>
        /// Keeps price, price type and order type consistent after a changed cell. A market price
        /// type forces price 0 and IOC, and limit forces ROD. A price of "0" forces market and IOC,
        /// and any other price forces limit and ROD. fgCommodityList_DoubleClick also calls it with
        /// nulls, reading the current row and column from the grid.
        /// </summary>
        private void fgCommodityList_AfterEdit(object sender, RowColEventArgs e)
        {
            if (commodxColValue != fgCommodxList.Rows[fgCommodxList.Row][fgCommodxList.Col].ToString())
            {
                int row = fgCommodxList.Row;
                // Only the column just edited picks the rule; a change in any other column only
                // locks the UI.
                if (fgCommodxList.Cols[fgCommodxList.Col].Name == HSpreadOrder.Variable.LimitEnum)
                {
                    if (fgCommodxList[row, HSpreadOrder.Variable.LimitEnum].ToString() == "市價")
                    {
                        fgCommodxList[row, HSpreadOrder.Variable.Price] = 0;
                        fgCommodxList[row, HSpreadOrder.Variable.TmInForceEnum] = "IOC";
                    }
                    else
                        fgCommodxList[row, HSpreadOrder.Variable.TmInForceEnum] = "ROD";
                }
                else if (fgCommodxList.Cols[fgCommodxList.Col].Name == HSpreadOrder.Variable.Price)
                {
                    // The check is on the cell text, so only a value that displays exactly as "0"
                    // counts as a market order.
                    if (fgCommodxList[row, HSpreadOrder.Variable.Price].ToString() == "0")
                    {
                        fgCommodxList[row, HSpreadOrder.Variable.LimitEnum] = "市價";
                        fgCommodxList[row, HSpreadOrder.Variable.TmInForceEnum] = "IOC";
                    }
                    else
                    {
                        fgCommodxList[row, HSpreadOrder.Variable.LimitEnum] = "限價";
                        fgCommodxList[row, HSpreadOrder.Variable.TmInForceEnum] = "ROD";
                    }
                }
                // Locking is done only while Save is enabled, so repeated edits do not call
                // EnabledUI again once the UI is already locked.
                if (btnSave.Enabled)
                    EnabledUI(false, true, false, new string[] { this.btnSave.Name, this.btnExit.Name });
            }
        }

        /// <summary>
        /// Appends a copy of the current commodity line as a new, unsaved line in the same group.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            Row row = hCommodityList.CurrentRow();
            if (row == null)
            {
                MessageBox.Show("請選擇複製對像");
                return;
            }
            DataRow dr = tmpCommodx.NewRow();
            hCommodityList.Row2DataRow(row, dr);
            // Marks the copy as new, so saving creates another record instead of updating the
            // source.
            dr["CommoditySn"] = -1;//新增的
            dr["Sn"] = "";
            tmpCommodx.Rows.Add(dr);
            EnabledUI(false, true, false, new string[] { this.btnSave.Name, this.btnExit.Name });
        }

        /// <summary>
        /// Double-clicking the commodity id opens a symbol picker. The chosen symbol fills the id,
        /// the option marker and the stored code, and picks a default account.
        /// </summary>
        private void fgCommodityList_DoubleClick(object sender, EventArgs e)
        {
            if (hCommodityList.CurrentColumnName() == HSpreadOrder.Variable.CommodityId)
            {
                // The packet is shared with the picker dialog, which writes the chosen symbol into
                // it.
                TMessagePacket sym = new TMessagePacket();
                BRIVATIX_Symbol symbol = new BRIVATIX_Symbol(sym);
                symbol.IsShowLastMonth = false;
                symbol.IsShowForeignCommodity = false;
                symbol.TopMost = true;
                symbol.ShowDialog();
                if (sym.Symbol != "")
                {
                    //下面為了符合依每個使用者的商品檔做調整
                    string cmdId = lib.chg_option(sym.Symbol);
                    // The shown id is the converted form, while Commodx keeps the raw symbol
                    // returned by the picker.
                    fgCommodxList.Rows[fgCommodxList.Row][HSpreadOrder.Variable.CommodityId] = cmdId;
                    fgCommodxList.Rows[fgCommodxList.Row][HSpreadOrder.Variable.IsOption] = ShowOption(cmdId);
                    fgCommodxList.Rows[fgCommodxList.Row][HSpreadOrder.Variable.Commodx] = sym.Symbol;

                    DataRow[] rows = null;
                    // Non-option lines and option lines look up different account rows. The first
                    // match's Display text becomes the account; with no match the account stays as
                    // it was.
                    if (fgCommodxList.Rows[fgCommodxList.Row][HSpreadOrder.Variable.IsOption].ToString() == "")
                    {
                        rows = Global.DsAccount.Tables[0].Select(String.Format("{0} = '{1}'", "account", "0000000"));
                    }
                    else
                    {
                        rows = Global.DsAccount.Tables[0].Select(String.Format("{0} = '{1}' or {0} = '{2}' or {0} = '{3}' or {0} = '{4}' "
                           , "account"
                           , "8888882" //「期貨交易帳戶」
                           , "8888812" //「選擇權交易帳戶」
                           , "8888825" //「期貨交易帳戶」
                            , "8888838" //「期貨交易帳戶」
                            ));
                    }
                    if (rows.Length > 0)
                    {
                        fgCommodxList.Rows[fgCommodxList.Row][HSpreadOrder.Variable.FullAccount] = rows[0]["Display"].ToString();
                    }

                    // Runs the same consistency and lock step as a manual edit.
                    fgCommodityList_AfterEdit(null, null);
                }
                // Cleared so a later cancelled pick cannot reuse this symbol.
                sym.Symbol = "";
            }
        }

        /// <summary>
        /// Adds a copy of the current option line moved to the previous contract. Lines without the
        /// ◆ marker are ignored.
        /// </summary>
        private void btnMinus100_Click(object sender, EventArgs e)
        {
            if (fgCommodxList.Row == -1)
                return;
            Row row = hCommodityList.CurrentRow();
            // Only option rows can be shifted; CurrentRow is read after confirming a row is
            // selected.
            if (row[HSpreadOrder.Variable.IsOption].ToString() != "◆")
                return;
            if (this.ChangeCommodx(row, Action.PreviousCommodx))//调整改月份商品成功时，才会run下去
                EnabledUI(false, true, false, new string[] { this.btnSave.Name, this.btnExit.Name });
        }

        private void btnPlus100_Click(object sender, EventArgs e)
        {
            if (fgCommodxList.Row == -1)
                return;
            Row row = hCommodityList.CurrentRow();
            if (row[HSpreadOrder.Variable.IsOption].ToString() != "◆")
                return;
            if (this.ChangeCommodx(row, Action.NextCommodx))//调整改月份商品成功时，才会run下去
                EnabledUI(false, true, false, new string[] { this.btnSave.Name, this.btnExit.Name });
        }

        /// <summary>
        /// Copies the selected group into a new unsaved group with its option lines moved to the
        /// next contract.
        /// </summary>
        private void btnGroupPlus100_Click(object sender, EventArgs e)
        {
            this.ChangeGroup(true, Action.NextCommodx);
        }

        private void btnGroupMinus100_Click(object sender, EventArgs e)
        {
            this.ChangeGroup(true, Action.PreviousCommodx);
        }

        /// <summary>
        /// Rolls the selected id, or every group, to the next month, one group at a time. Each old
        /// group gets an unsaved copy. The user then chooses whether to delete the old groups or
        /// keep both and tag the new names.
        /// </summary>
        private void btnChangeMonth_Click(object sender, EventArgs e)
        {
            if (fgGroupList.Rows.Selected.Count == 0 && rbnChageByGroup.Checked)
            {
                MessageBox.Show("請選擇群組代碼");
                return;
            }
            // The queue visits the old rows in ascending order. The stack later removes them from
            // the highest index down, so each removal leaves the lower indices still valid.
            Stack<int> newGroups = new Stack<int>();
            Queue<int> oldGroups = new Queue<int>();
            string groupId = "";

            if (rbnChageByGroup.Checked)
            {
                // Every row sharing the current row's GroupId is included, not only the selected
                // row.
                hGroupList.Cell<string>(HSpreadOrder.Variable.GroupId, ref groupId);
                for (int i = 0; i < fgGroupList.Rows.Count; i++)
                    if (fgGroupList.Rows[i][HSpreadOrder.Variable.GroupId].ToString() == groupId)
                    {
                        newGroups.Push(i);
                        oldGroups.Enqueue(i);
                    }
            }
            else
            {
                // Starting at 1 skips the header row.
                for (int i = 1; i < fgGroupList.Rows.Count; i++)
                {
                    newGroups.Push(i);
                    oldGroups.Enqueue(i);
                }
                groupId = "全部";
            }

            if (MessageBox.Show("您確定要將[" + groupId + "]商品交易月份換月嗎?", "注意", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                return;

            bool action = false;
            // Yes means overwrite: the old groups are removed once their copies exist. No keeps
            // them and adds "[新]" to each copy's name.
            if (MessageBox.Show("是否覆蓋舊檔?\r\n若不覆蓋,將會產生新資料", "選擇", MessageBoxButtons.YesNo) == DialogResult.Yes)
                action = true;

            while (oldGroups.Count > 0)
            {
                // The copies are appended at the end, so the queued indices of the old rows stay
                // valid while this loop runs.
                fgGroupList.Row = oldGroups.Dequeue();
                currentGroupSn = GetCurrentGroupSn(fgGroupList);
                InitCommodx(-1);

                // ChangeGroup copies the currently loaded lines, which is why InitCommodx runs
                // first for each old group.
                ChangeGroup(false, Action.NextMonth);
                // The copy ChangeGroup just added is the last row of the group table, and that is
                // the row being renamed.
                if (!action)
                    Global.dsGroup7207.Tables[0].Rows[Global.dsGroup7207.Tables[0].Rows.Count - 1][HSpreadOrder.Variable.GroupName] = Global.dsGroup7207.Tables[0].Rows[Global.dsGroup7207.Tables[0].Rows.Count - 1][HSpreadOrder.Variable.GroupName] + "[新]";
            }

            // Removing the rows marks them deleted, so the next group save sends the deletes.
            if (action)
                while (newGroups.Count > 0)
                    fgGroupList.Rows.Remove(newGroups.Pop());
        }

        /// <summary>
        /// Adds a copy of the selected group under a temporary negative GroupSn. Its lines are
        /// copied from tmpCommodx, shifted by action and parked in Global.dsCommodx7207 under that
        /// number. With onlyOption set, non-option lines are copied unchanged.
        /// </summary>
        private void ChangeGroup(bool onlyOption, Action action)
        {
            Row src = hGroupList.CurrentRow();
            if (src == null)
            {
                MessageBox.Show("請選擇調整對像");
                return;
            }

            // The group copy keeps the source id and name; only GroupSn is replaced.
            DataRow dr = Global.dsGroup7207.Tables[0].NewRow();
            hGroupList.Row2DataRow(src, dr);

            currentGroupSn = GetNewGroupSn();

            dr[HSpreadOrder.Variable.GroupSn] = currentGroupSn;

            Global.dsGroup7207.Tables[0].Rows.Add(dr);

            // Selects the new group, which is the last grid row.
            fgGroupList.Row = fgGroupList.Rows.Count - 1;
            DataTable itemDt = tmpCommodx.Copy();

            // Accepting after clearing keeps the removed rows from counting as pending deletes of
            // the source group.
            tmpCommodx.Rows.Clear();
            tmpCommodx.AcceptChanges();

            string newCommodx = "";

            // Every line is retargeted to the new group and marked unsaved with CommoditySn -1.
            // Only code-shifted lines get a new Commodx and CommodityId.
            foreach (DataRow x in itemDt.Rows)
            {
                x[HSpreadOrder.Variable.GroupSn] = currentGroupSn;
                x[HSpreadOrder.Variable.Sn] = "";
                x[HSpreadOrder.Variable.CommoditySn] = -1;
                if (onlyOption && x["IsOption"].ToString() != "◆")
                    continue;
                newCommodx = CommodxHelper.ChangeCommodx(x[HSpreadOrder.Variable.Commodx].ToString(), action);
                x[HSpreadOrder.Variable.Commodx] = newCommodx;
                // CommodxHelper returns an empty code when there is no further contract, and the
                // id is blanked to match.
                if (newCommodx == "")
                    x[HSpreadOrder.Variable.CommodityId] = "";
                else
                    x[HSpreadOrder.Variable.CommodityId] = lib.chg_option(newCommodx);
            }

            // The display columns are dropped because InitCommodx adds them again when it loads
            // this table.
            itemDt.Columns.Remove("IsOption");
            itemDt.Columns.Remove("Sn");
            itemDt.TableName = currentGroupSn.ToString();

            // Any table already cached under this number is replaced, since DataSet table names
            // must be unique.
            if (Global.dsCommodx7207.Tables.IndexOf(itemDt.TableName) > -1)
                Global.dsCommodx7207.Tables.Remove(itemDt.TableName);
            Global.dsCommodx7207.Tables.Add(itemDt);

            // Shows the new group's lines and leaves only save-group and exit usable, so the copy
            // gets saved through btnSaveGroup_Click.
            InitCommodx(-1);
            EnabledUI(true, true, false, new string[] { this.btnSaveGroup.Name, this.btnExit.Name });
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Discards unsaved edits so the shared group DataSet and the working table are left as
        /// last loaded or saved.
        /// </summary>
        private void BRIVATIX72071_FormClosed(object sender, FormClosedEventArgs e)
        {
            Global.dsGroup7207.RejectChanges();
            tmpCommodx.RejectChanges();
        }

        /// <summary>
        /// Asks before closing when either the group data or the commodity lines have pending
        /// changes; Cancel keeps the form open.
        /// </summary>
        private void BRIVATIX72071_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Global.dsGroup7207.HasChanges() || tmpCommodx.GetChanges() != null)
            {
                if (MessageBox.Show("資料有修改，是否確定離開", "", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    e.Cancel = true;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Caps the lot count while it is typed: 250 becomes "100", and values up to 100 are left
        /// as entered.
        /// </summary>
        private void fgCommodxList_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            if (fgCommodxList.Cols[e.Col].Name == "Lot")
            {
                int lot = 0;
                lib.ConvertSafe<int>(fgCommodxList.Editor.Text, ref lot);
                if (lot > 100)
                {
                    fgCommodxList.Editor.Text = "100";
                }
            }
        }

        /// <summary>
        /// Colours each data row by side, using the Buy or Sell style registered in
        /// SetCommodityStyle. Rows with another side keep their style, and any exception during
        /// drawing is ignored.
        /// </summary>
        private void fgCommodxList_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
        {
            try
            {
                if (fgCommodxList[e.Row, 0] == null)
                    return;
                //無資料
                if (e.Row < this.fgCommodxList.Rows.Fixed)
                    return;

                if (fgCommodxList[e.Row, HSpreadOrder.Variable.SideEnum].ToString() == "買")
                {

                    // The style is only assigned when it differs, so repainting does not reassign
                    // the same style on every draw.
                    if (fgCommodxList.Rows[e.Row].Style == null || fgCommodxList.Rows[e.Row].Style.Name != "Buy")
                    {
                        fgCommodxList.Rows[e.Row].Style = fgCommodxList.Styles["Buy"];
                    }
                }
                else if (fgCommodxList[e.Row, HSpreadOrder.Variable.SideEnum].ToString() == "賣")
                {

                    if (fgCommodxList.Rows[e.Row].Style == null || fgCommodxList.Rows[e.Row].Style.Name != "Sell")
                    {
                        fgCommodxList.Rows[e.Row].Style = fgCommodxList.Styles["Sell"];
                    }
                }
            }
            catch
            {
            }
        }
    }
}
