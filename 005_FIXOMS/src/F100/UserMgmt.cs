/*
 * Provides grid helpers for the user lists and keeps a multi-row selection so it can be reapplied
 * later. CFGrid_RowSelToHT copies the selected rows into the shared HTGridSelected table, keyed by
 * UserID. CFGrid_RowSelFromHT reads that table back and adjusts the grid's selection to match.
 * Both need a UserID column, and saving also needs a Role column. The saved selection therefore
 * has to be taken before the grid's rows change. The two draw handlers map role codes to names;
 * the warning-grid handler also labels flag columns and switches count columns to integers with
 * thousands separators.
 */
using System;
using System.Collections;

namespace FIXOMS.F100
{
    public class UserMgmt
    {
        /// <summary>
        /// 複選使用者
        /// </summary>
        public static Hashtable HTGridSelected = new Hashtable();

        #region  CFGrid 格式
        /// <summary>
        /// The caption defaults to the column name.
        /// </summary>
        public static void CFGrid_AddCols(C1.Win.C1FlexGrid.C1FlexGrid C1FlexGrid0, ref int ColNo, string Name0, bool Visible0, int Width0)
        {
            string Caption0 = Name0;
            CFGrid_AddCols(C1FlexGrid0, ref ColNo, Caption0, Name0, Visible0, Width0);
        }
        /// <summary>
        /// Builds one read-only, left-aligned string column, with width 80 when a negative width is
        /// given. ColNo must hold the last column's index before the call, because the method adds
        /// 1 after appending.
        /// </summary>
        public static void CFGrid_AddCols(C1.Win.C1FlexGrid.C1FlexGrid C1FlexGrid0, ref int ColNo, string Caption0, string Name0, bool Visible0, int Width0)
        {
            try
            {
                C1FlexGrid0.Cols.Add();
                ColNo += 1;
                C1FlexGrid0.Cols[ColNo].Caption = Caption0;
                C1FlexGrid0.Cols[ColNo].Name = Name0;
                C1FlexGrid0.Cols[ColNo].Visible = Visible0;
                if (Width0 >= 0)
                    C1FlexGrid0.Cols[ColNo].Width = Width0;
                else
                    C1FlexGrid0.Cols[ColNo].Width = 80;
                C1FlexGrid0.Cols[ColNo].AllowEditing = false;
                C1FlexGrid0.Cols[ColNo].TextAlignFixed = C1.Win.C1FlexGrid.TextAlignEnum.CenterCenter;
                C1FlexGrid0.Cols[ColNo].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.LeftCenter;
                C1FlexGrid0.Cols[ColNo].DataType = System.Type.GetType("System.String");
            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(ex.ToString());
            }
        }

        /// <summary>
        /// Only the Role and TYPE columns are rewritten, both through the role mapping. Other cells
        /// draw as stored.
        /// </summary>
        public static void CFGrid_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            try
            {
                C1.Win.C1FlexGrid.C1FlexGrid g = (C1.Win.C1FlexGrid.C1FlexGrid)sender; //取得是從那個 Grid 呼叫的
                if (e.Row < g.Rows.Fixed) //如果自訂 style 的欄位位置<Fixed列，則不執行
                    return;

                string ColName = g.Cols[e.Col].Name; //欄位的名稱
                if (g[e.Row, ColName] == null) //欄位位置的值不存在，則結束
                    return;

                switch (ColName)
                {
                    case "Role": //角色代號
                        e.Text = util.Mapping.Role_Info(g[e.Row, "Role"].ToString()).Name; //角色代號
                        break;

                    case "TYPE": //角色設定類型
                        e.Text = util.Mapping.Role_Info(g[e.Row, "Type"].ToString()).Name; //角色代號
                        break;

                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(ex.ToString());
            }
        }//CFGrid_OwnerDrawCell

        /// <summary>
        /// Draw handler for the warning grid. It adds a " -Yes" label to set flags, maps DMA_Manual
        /// codes with the B table, and switches count columns to formatted integers.
        /// </summary>
        public static void CFGrid_OwnerDrawCell_StockTSEWarn(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            try
            {
                C1.Win.C1FlexGrid.C1FlexGrid g = (C1.Win.C1FlexGrid.C1FlexGrid)sender; //取得是從那個 Grid 呼叫的
                if (e.Row < g.Rows.Fixed) //如果自訂 style 的欄位位置<Fixed列，則不執行
                    return;

                string ColName = g.Cols[e.Col].Name; //欄位的名稱
                if (g[e.Row, ColName] == null) //欄位位置的值不存在，則結束
                    return;

                switch (ColName)
                {
                    case "SetType":
                        // Any value other than "0" gets " -Yes" added, so "2" shows as "2 -Yes". A
                        // "0" shows as stored.
                        if (g[e.Row, ColName].ToString() != "0")
                            e.Text = g[e.Row, ColName].ToString() + " -Yes";
                        break;

                    case "PrePayMark":
                        // Only an exact "Y" gets the label; "N" or lowercase "y" shows as stored.
                        if (g[e.Row, ColName].ToString() == "Y")
                            e.Text = g[e.Row, ColName].ToString() + " -Yes";
                        break;

                    case "MarkW":
                        if (g[e.Row, ColName].ToString() != "0")
                            e.Text = g[e.Row, ColName].ToString() + " -Yes";
                        break;

                    case "DMA_Manual": //引進Limiter - 設定不設定
                        e.Text = util.Mapping.DMA_Manual_B_Info(g[e.Row, "DMA_Manual"].ToString()).Name;
                        break;

                    #region 數字變千分位
                    case "OrderLimit":
                    case "OrdersLimit":
                    case "OrderQtyLimit":
                    case "BuyOrderQtyLimit":
                    case "SellOrderQtyLimit":
                    case "CumOrderQtyLimit":
                    case "OrderShares":
                    case "CancelShares":
                    case "BuyOrderShares":
                    case "BuyCancelShares":
                    case "SellOrderShares":
                    case "SellCancelShares":
                        // Changes the whole column's type, alignment and format, not just this
                        // cell, each time one of its cells is drawn. Example: 25000 then shows
                        // right-aligned as 25,000.
                        g.Cols[ColName].DataType = System.Type.GetType("System.Int32");
                        g.Cols[ColName].TextAlign = C1.Win.C1FlexGrid.TextAlignEnum.RightCenter;
                        g.Cols[ColName].Format = "#,##0";
                        break;
                    #endregion

                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                Global.loggerLog.Info(ex.ToString());
            }
        }//CFGrid_OwnerDrawCell_StockTSEWarn

        /// <summary>
        /// 複選使用者
        /// </summary>
        /// <param name="C1FlexGrid0"></param>
        public static void CFGrid_RowSelToHT(C1.Win.C1FlexGrid.C1FlexGrid C1FlexGrid0)
        {
            // Works on the shared static table, so a later CFGrid_RowSelFromHT sees this
            // selection.
            Hashtable ht = HTGridSelected;
            // Clears the table first, so users selected earlier but not now are dropped.
            ht.Clear();

            for (int i = 0; i < C1FlexGrid0.Rows.Selected.Count; i++)
            {
                C1.Win.C1FlexGrid.Row row = C1FlexGrid0.Rows.Selected[i];
                // Keyed by UserID, so rows with the same UserID collapse into one entry, and the
                // last such row's Role is the one kept.
                ht[row["UserID"]] = row["Role"];
            }
        }//CFGrid_RowSelToHT

        /// <summary>
        /// Reapplies the saved selection in two passes. It first deselects selected rows whose
        /// UserID is not in the table, then selects rows whose UserID is, and makes the first match
        /// the current row.
        /// </summary>
        public static void CFGrid_RowSelFromHT(C1.Win.C1FlexGrid.C1FlexGrid C1FlexGrid0)
        {
            Hashtable ht = HTGridSelected;

            //復原選取串列
            for (int j = C1FlexGrid0.Rows.Selected.Count - 1; j >= 0; j--)
            {
                // The backward walk keeps the positions of entries not yet visited valid if
                // deselecting removes rows from the Selected list.
                int index = C1FlexGrid0.Rows.Selected[j].Index;
                C1.Win.C1FlexGrid.Row row = C1FlexGrid0.Rows[index];
                if (ht[row["UserID"]] == null)
                    row.Selected = false;
            }
            //如果資料列中有串單則 Selected
            int c = 0;
            // Stops once it has found as many matches as the table has entries. Example: with 2
            // saved users, the scan ends at the second match.
            for (int i = 0; i < C1FlexGrid0.Rows.Count && c < ht.Count; i++)
            {
                C1.Win.C1FlexGrid.Row row = C1FlexGrid0.Rows[i];
                if (ht[row["UserID"]] != null)
                {
                    row.Selected = true;
                    // Only the first match becomes the grid's current row.
                    if (c == 0)
                        C1FlexGrid0.Row = i;
                    c++;
                }
            }
        }// CFGrid_RowSelFromHT

        #endregion
    }//UserMgmt
}
