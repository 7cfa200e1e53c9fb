/*
 * The control keeps two combo boxes in step: the group choice decides which DataView feeds
 * combo_Actno, and every committed change ends in combo_Actno_SelectionChangeCommitted, which
 * refreshes the cached sales id and then calls the host's handler. ReloadAccount moves combo_Actno
 * between one view over all accounts and one over group members, reusing each view and only
 * changing its RowFilter, so the group and the domestic/foreign filter combine. The setters and
 * public methods select items in code and then call the commit handlers themselves, because
 * WinForms raises SelectionChangeCommitted only for user picks. WhereAccount turns the selection
 * into a filter string over configurable column names.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BRIVATIX.Lib
{
    /// <summary>
    /// Account picker of the order and report screens. combo_Group lists Global.DsGroupKey (row 0
    /// "*******" = every account) and is shown only when the trader has groups; combo_Actno lists
    /// Global.DsAccount, or for a chosen group that group's rows of Global.DsGroupAccount, whose
    /// row 0 (account "") stands for the whole group. Items are DataRowViews with account,
    /// sales_id, branch and Display.
    /// </summary>
    public class ucGroupAccount : UserControl
    {
        public ComboBox combo_Group;
        public ComboBox combo_Actno;

        /// <summary>Called after the account selection changed (set by the hosting screen).</summary>
        public EventHandler Ext_Actno_SelectedIndexChanged;

        /// <summary>
        /// These names are used only in the filter strings WhereAccount builds for the caller's
        /// table; the combo items themselves are always read through "account" and "sales_id".
        /// </summary>
        private string accountColumnName = "acno";
        private string salesIdColumnName = "sales_id";
        /// <summary>
        /// Cached sales id of the chosen item, refreshed on every commit and in LoadAccount; the
        /// SalesID setter stores its value even when no item matches it.
        /// </summary>
        private string salesID = "";
        /// <summary>
        /// Either "" or a LEN(sales_id) expression; ReloadAccount adds it to whichever view is
        /// active, so it keeps applying after group changes.
        /// </summary>
        private string accountFilter = "";
        /// <summary>
        /// Both account views are created once, on first need, and reused; dvGroup exists only when
        /// there were groups at construction, so it stays null otherwise.
        /// </summary>
        private DataView dvAccount;
        private DataView dvGroup;
        private DataView dvGroupAccount;

        public ucGroupAccount()
        {
            InitializeComponent();
            // The lists are bound before the control has a parent, so it carries its own
            // binding context (the hosting screens read and select items in their constructors).
            this.BindingContext = new BindingContext();
            // LoadGroup must run first, because ReloadAccount reads Group from combo_Group's
            // selection.
            LoadGroup();
            LoadAccount();
        }

        private void InitializeComponent()
        {
            this.combo_Group = new ComboBox();
            this.combo_Actno = new ComboBox();
            this.SuspendLayout();
            // 
            // combo_Group
            // 
            this.combo_Group.DropDownStyle = ComboBoxStyle.DropDownList;
            this.combo_Group.Location = new Point(0, 0);
            this.combo_Group.Name = "combo_Group";
            this.combo_Group.Size = new Size(90, 20);
            this.combo_Group.TabIndex = 0;
            this.combo_Group.SelectionChangeCommitted += new EventHandler(this.combo_Group_SelectionChangeCommitted);
            // 
            // combo_Actno
            // 
            this.combo_Actno.DropDownStyle = ComboBoxStyle.DropDownList;
            this.combo_Actno.Location = new Point(92, 0);
            this.combo_Actno.Name = "combo_Actno";
            this.combo_Actno.Size = new Size(200, 20);
            this.combo_Actno.TabIndex = 1;
            this.combo_Actno.SelectionChangeCommitted += new EventHandler(this.combo_Actno_SelectionChangeCommitted);
            // 
            // ucGroupAccount
            // 
            this.Controls.Add(this.combo_Actno);
            this.Controls.Add(this.combo_Group);
            this.Name = "ucGroupAccount";
            this.Size = new Size(296, 24);
            this.Resize += new EventHandler(this.ucGroupAccount_Resize);
            this.ResumeLayout(false);
        }

        #region 屬性
        [DefaultValue("acno")]
        public string AccountColumnName
        {
            get { return accountColumnName; }
            set { accountColumnName = value; }
        }

        [DefaultValue("sales_id")]
        public string SalesIdColumnName
        {
            get { return salesIdColumnName; }
            set { salesIdColumnName = value; }
        }

        [DefaultValue(null)]
        public string AdviserID { get; set; }

        /// <summary>The trader has account groups (the group list is shown).</summary>
        public bool hasGroup
        {
            // This is evaluated on every read, whereas combo_Group's visibility is set only once,
            // in LoadGroup.
            get { return Global.DsGroupKey != null && Global.DsGroupKey.Tables[0].Rows.Count > 0; }
        }

        /// <summary>Chosen group name; "" without groups or with "*******".</summary>
        public string Group
        {
            get
            {
                if (!hasGroup || combo_Group.SelectedValue == null) return "";
                string g = combo_Group.SelectedValue.ToString();
                return g == "*******" ? "" : g;
            }
            set
            {
                if (!hasGroup) return;
                // An empty value selects the "*******" row; the commit call then reloads the
                // accounts for the new group and notifies the host, as a user pick would.
                combo_Group.SelectedValue = string.IsNullOrEmpty(value) ? "*******" : value;
                combo_Group_SelectionChangeCommitted(combo_Group, EventArgs.Empty);
            }
        }

        /// <summary>Chosen account; "" when a whole group is chosen.</summary>
        public string Account
        {
            get { return combo_Actno.SelectedValue == null ? "" : combo_Actno.SelectedValue.ToString(); }
            set
            {
                // With no sales id, SelectAccount picks the first item of that account; if nothing
                // matches, the earlier selection stays and the host is still notified.
                SelectAccount(value, null);
                combo_Actno_SelectionChangeCommitted(combo_Actno, EventArgs.Empty);
            }
        }

        /// <summary>Sales id (sub account) of the chosen account.</summary>
        public string SalesID
        {
            get { return salesID; }
            set
            {
                salesID = value;
                // Re-selection happens only when an account is chosen, and it matches account and
                // sales id together, so the same account listed under another sales id can be
                // reached.
                if (!string.IsNullOrEmpty(Account) && SelectAccount(Account, value))
                    combo_Actno_SelectionChangeCommitted(combo_Actno, EventArgs.Empty);
            }
        }

        /// <summary>Branch of the chosen account.</summary>
        public string Broker
        {
            get { return SelectedItemValue("branch"); }
        }

        /// <summary>The chosen account may day-trade (daytrade_flag 'Y').</summary>
        public bool DaytradeFlag
        {
            get
            {
                if (Account == "") return false;
                // Find with two values needs that table's primary key to have two columns, matched
                // in this order to Account and SalesID.
                DataRow r = Global.DsAccount.Tables[0].Rows.Find(new object[] { Account, SalesID });
                return r != null && r["daytrade_flag"].ToString().ToUpper() == "Y";
            }
        }

        /// <summary>
        /// Row filter for the chosen account (AccountColumnName='x' and SalesIdColumnName='y'), or
        /// for every account of the chosen group; "" when every account is meant.
        /// </summary>
        public string WhereAccount
        {
            get
            {
                if (combo_Actno.SelectedIndex < 0) return "";
                if (Account != "")
                    return AccountWhere(Account, SalesID);
                // Reached when item 0 of the full account list has account ""; with no group this
                // means every account.
                if (Group == "") return "";
                string where = "";
                // Starting at 1 skips the group's item 0 (account ""). For example, members
                // A1/0001 and B2/002 give "((acno='A1' and sales_id='0001') or (acno='B2' and
                // sales_id='002'))".
                for (int i = 1; i < combo_Actno.Items.Count; i++)
                {
                    DataRowView drv = (DataRowView)combo_Actno.Items[i];
                    where += (where == "" ? "" : " or ") + "(" + AccountWhere(drv["account"].ToString(), drv["sales_id"].ToString()) + ")";
                }
                // An empty group returns a filter on account '-' instead of "", so it does not
                // widen to every account.
                return where == "" ? AccountColumnName + "='-'" : "(" + where + ")";
            }
        }
        #endregion

        #region 方法
        public string GetAccount()
        {
            return Account;
        }

        public string GetSaleID()
        {
            return SalesID;
        }

        public string GetBroker()
        {
            // Unlike Broker, which reads the selected item's branch column, this looks the branch
            // up by the account number alone.
            return BRIVATIXOrderLib.AcnoGetBranch(Account);
        }

        public string GetBrokerFull()
        {
            return BRIVATIXOrderLib.AcnoGetBranchFull(Account);
        }

        /// <summary>Selects group, account and sales id (a saved choice).</summary>
        public void SetAccount(string group, string account, string salesId)
        {
            if (hasGroup)
            {
                combo_Group.SelectedValue = string.IsNullOrEmpty(group) ? "*******" : group;
                // If the saved group is no longer in the list, the selection falls back to the
                // first group.
                if (combo_Group.SelectedIndex < 0 && combo_Group.Items.Count > 0) combo_Group.SelectedIndex = 0;
                ReloadAccount();
            }
            if (!string.IsNullOrEmpty(account))
                SelectAccount(account, salesId);
            // The host is notified even when the account is empty or not found; combo_Actno then
            // keeps the first item that ReloadAccount selected.
            combo_Actno_SelectionChangeCommitted(combo_Actno, EventArgs.Empty);
        }

        /// <summary>Removes the "*******" (every account) choice from the group list.</summary>
        public void GroupNotSelectAll()
        {
            if (dvGroup == null) return;
            dvGroup.RowFilter = "group_name <> '*******'";
            // After the filter is applied, index 0 is the first real group, and the commit call
            // reloads that group's accounts.
            if (combo_Group.Items.Count > 0) combo_Group.SelectedIndex = 0;
            combo_Group_SelectionChangeCommitted(combo_Group, EventArgs.Empty);
        }

        /// <summary>Lists domestic accounts only (sales id of four characters).</summary>
        public void 切換為國內帳號()
        {
            accountFilter = "LEN(sales_id) <> 3";
            // ReloadAccount resets the selection to item 0, so the previously chosen account is
            // not kept.
            ReloadAccount();
            combo_Actno_SelectionChangeCommitted(combo_Actno, EventArgs.Empty);
        }

        /// <summary>Lists foreign accounts only (sales id of three characters).</summary>
        public void 切換為國外帳號()
        {
            accountFilter = "LEN(sales_id) = 3";
            ReloadAccount();
            combo_Actno_SelectionChangeCommitted(combo_Actno, EventArgs.Empty);
        }

        /// <summary>The domestic accounts of Global.DsAccount.</summary>
        public static DataView 取得國內帳號()
        {
            // Each call returns a new view that does not depend on this control's accountFilter.
            return new DataView(Global.DsAccount.Tables[0], "LEN(sales_id) <> 3", "account", DataViewRowState.CurrentRows);
        }

        public void combo_Group_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ReloadAccount();
            combo_Actno_SelectionChangeCommitted(combo_Actno, EventArgs.Empty);
        }

        public void combo_Actno_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The sales id is refreshed before the host handler runs, so GetSaleID and
            // WhereAccount already return the new value inside it.
            salesID = SelectedItemValue("sales_id");
            if (Ext_Actno_SelectedIndexChanged != null)
                Ext_Actno_SelectedIndexChanged(combo_Actno, EventArgs.Empty);
        }
        #endregion

        #region 內部
        private void LoadGroup()
        {
            combo_Group.Visible = hasGroup;
            if (!hasGroup) return;
            dvGroup = new DataView(Global.DsGroupKey.Tables[0]);
            combo_Group.DataSource = dvGroup;
            combo_Group.ValueMember = "group_name";
            combo_Group.DisplayMember = "group_name";
            if (combo_Group.Items.Count > 0) combo_Group.SelectedIndex = 0;
        }

        private void LoadAccount()
        {
            ReloadAccount();
            // Sets salesID directly without calling the host handler, which has not been assigned
            // yet during construction.
            salesID = SelectedItemValue("sales_id");
            ucGroupAccount_Resize(this, EventArgs.Empty);
        }

        /// <summary>Fills combo_Actno for the chosen group and the domestic/foreign filter.</summary>
        private void ReloadAccount()
        {
            string group = Group;
            DataView dv;
            if (group == "")
            {
                if (dvAccount == null)
                    dvAccount = new DataView(Global.DsAccount.Tables[0], "", "account", DataViewRowState.CurrentRows);
                // Assigning RowFilter re-filters the same view object, so the combo's binding is
                // kept.
                dvAccount.RowFilter = accountFilter;
                dv = dvAccount;
            }
            else
            {
                if (dvGroupAccount == null)
                    dvGroupAccount = new DataView(Global.DsGroupAccount.Tables[0], "", "order_sort ASC", DataViewRowState.CurrentRows);
                // Quotes are doubled for the DataView expression: the group O'Neil becomes
                // 'O''Neil'.
                string filter = "group_name = '" + group.Replace("'", "''") + "'";
                if (accountFilter != "") filter += " and " + accountFilter;
                // The account "" row is kept whatever the domestic/foreign filter is, so the
                // whole-group choice stays available.
                dvGroupAccount.RowFilter = "account = '' or (" + filter + ")";
                dv = dvGroupAccount;
            }
            // Rebinding happens only when the source view changes, so a plain re-filter does not
            // reset DataSource and the member names.
            if (combo_Actno.DataSource != dv)
            {
                combo_Actno.DataSource = dv;
                combo_Actno.ValueMember = "account";
                combo_Actno.DisplayMember = "Display";
            }
            if (combo_Actno.Items.Count > 0)
            {
                // The drop-down shows at most 20 rows: 35 accounts give 20, 5 accounts give 5.
                combo_Actno.MaxDropDownItems = Math.Min(dv.Count, 20);
                // Every reload selects item 0, so callers that want a specific account select it
                // again afterwards, as SetAccount does.
                combo_Actno.SelectedIndex = 0;
            }
        }

        /// <summary>Selects the item of the account (and sales id when given); false if none.</summary>
        private bool SelectAccount(string account, string salesId)
        {
            // This is a linear scan and the first match wins; with an empty salesId that is the
            // first item of the account.
            for (int i = 0; i < combo_Actno.Items.Count; i++)
            {
                DataRowView drv = (DataRowView)combo_Actno.Items[i];
                if (drv["account"].ToString() == account
                    && (string.IsNullOrEmpty(salesId) || drv["sales_id"].ToString() == salesId))
                {
                    combo_Actno.SelectedIndex = i;
                    return true;
                }
            }
            return false;
        }

        private string SelectedItemValue(string column)
        {
            if (combo_Actno.SelectedIndex < 0) return "";
            DataRowView drv = combo_Actno.Items[combo_Actno.SelectedIndex] as DataRowView;
            // Returns "" when nothing is selected or when the bound table has no such column.
            if (drv == null || !drv.Row.Table.Columns.Contains(column)) return "";
            return drv[column].ToString();
        }

        private string AccountWhere(string account, string salesId)
        {
            // Quotes are doubled; with the default names, A1/0001 gives "acno='A1' and
            // sales_id='0001'".
            return AccountColumnName + "='" + account.Replace("'", "''") + "' and "
                + SalesIdColumnName + "='" + salesId.Replace("'", "''") + "'";
        }

        private void ucGroupAccount_Resize(object sender, EventArgs e)
        {
            if (hasGroup)
            {
                combo_Actno.Left = combo_Group.Right + 2;
            }
            else
            {
                combo_Actno.Left = 0;
            }
            // The account box fills the rest of the width, but never less than 60: at width 296
            // with groups, Left is 90+2=92 and Width is 204; without groups it is 296.
            combo_Actno.Width = Math.Max(60, this.Width - combo_Actno.Left);
        }
        #endregion
    }
}
