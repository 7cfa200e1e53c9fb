/*
 * Manages the commodities in one combine for one trader through a C1FlexGrid. Each action sends a
 * "CombineCommoditySetting" request through Global.wsRouting as parallel name/value string arrays,
 * tagged with TraderKey, CombineName and an ActionCode (Move, DelCommodity, Add or DelCombine).
 * After a move or an add, ShowItem reapplies the column layout. A single delete removes the grid
 * row locally, while deleting everything unbinds the grid, clears Global.CombineCommoditySetting
 * and calls CommoditySelectList.GetCombineCommodity. FlexGrid, TraderKey and CombineName must be
 * set before any action runs.
 */
using System;
using System.Data;
using C1.Win.C1FlexGrid;
using BRIVATIX.UserControls;

namespace BRIVATIX
{
	public class BRIVATIX73151Control:IAdjustItem
	{
        private C1FlexGrid _FlexGrid;
        public DataTable dt;
        public string TraderKey;
        public string CombineName;
        public C1FlexGrid FlexGrid
        {
            get { return _FlexGrid; }
            set { _FlexGrid = value; }
        }
        /// <summary>
        /// 往上
        /// </summary>
        public void UpItem(int itemIndex)
        {
            // RowSel is -1 when no row is selected. Row 1 is treated as the top, so it cannot move
            // up. For example, selecting row 3 sends row 3's commodity and sequence as the source
            // and row 2's as the target.
            int intSel = FlexGrid.RowSel;
            if (intSel == -1 || intSel == 1)
            {
                return;
            }
            Global.wsRouting.InvokeServiceNonReturn(
                new string[]{"ServiceName","ActionCode","TraderKey","CombineName","Commodity","CommodityName","Sequence","ToCommodity","ToSequence","ExchangeId","CommodityIndex"}
                , new string[]{"CombineCommoditySetting","Move",this.TraderKey,this.CombineName,FlexGrid.Rows[intSel]["commodity"].ToString(),"",FlexGrid.Rows[intSel]["sequence"].ToString(),FlexGrid.Rows[intSel - 1]["commodity"].ToString(),FlexGrid.Rows[intSel - 1]["sequence"].ToString(),"","",""}
            );
            this.ShowItem();
        }
        /// <summary>
        /// 往下
        /// </summary>
        public void DownItem(int itemIndex)
        {
            int intSel = FlexGrid.RowSel;
            // The last row, at index Rows.Count - 1, cannot move down. For example, with Count =
            // 5, row 4 is rejected and row 3 swaps toward row 4.
            if (intSel == -1 || intSel >= FlexGrid.Rows.Count - 1)
            {
                return;
            }
            Global.wsRouting.InvokeServiceNonReturn(
                new string[]{"ServiceName","ActionCode","TraderKey","CombineName","Commodity","CommodityName","Sequence","ToCommodity","ToSequence","ExchangeId","CommodityIndex"}
                , new string[]{"CombineCommoditySetting","Move",this.TraderKey,this.CombineName,FlexGrid.Rows[intSel]["commodity"].ToString(),"",FlexGrid.Rows[intSel]["sequence"].ToString(),FlexGrid.Rows[intSel + 1]["commodity"].ToString(),FlexGrid.Rows[intSel + 1]["sequence"].ToString(),"","",""}
            );
            this.ShowItem();
        }
        /// <summary>
        /// 刪除
        /// </summary>
        public void DeleteItem(int itemIndex)
        {
            int intSel = FlexGrid.RowSel;
            if (intSel == -1)
            {
                return;
            }
            // The row is captured before the call so that its commodityIndex can go to the server
            // and its Index can be used for the local RemoveItem afterwards.
            Row row = FlexGrid.Rows[intSel];
            Global.wsRouting.InvokeServiceNonReturn(
                new string[]{"ServiceName","ActionCode","TraderKey","CombineName","Commodity","CommodityName","Sequence","ToCommodity","ToSequence","ExchangeId","CommodityIndex"}
                , new string[]{"CombineCommoditySetting","DelCommodity",this.TraderKey,this.CombineName,row["commodity"].ToString(),"","","","","",row["commodityIndex"].ToString()}
            );
            // Only the grid row is dropped here; the grid is not reloaded and ShowItem is not
            // called.
            FlexGrid.RemoveItem(row.Index);
        }
        public void ShowItem()
        {
            this.SetGridFiled();
        }
        private void DataBinding(DataTable CombineCommoditySetting)
        {
            // Sorts by GroupID and then SortID through the table's DefaultView, so the grid shows
            // that order without copying the table.
            DataView dv = CombineCommoditySetting.DefaultView;
            dv.Sort = "GroupID ASC,SortID ASC";
            FlexGrid.DataSource = dv;
        }
        private void SetGridFiled()
        {
            Column objColumn = null;

            // Columns are looked up by name, so the bound data must contain Symbol3, ExchangeId,
            // Commodity, CommodityIndex, Sequence and Display.
            objColumn = FlexGrid.Cols["Symbol3"];
            objColumn.Caption = "商品代碼";
            objColumn.Width = 110;
            objColumn.TextAlign = TextAlignEnum.CenterCenter;
            objColumn.TextAlignFixed = TextAlignEnum.CenterCenter;
            objColumn.AllowEditing = false;
            
            objColumn = FlexGrid.Cols["ExchangeId"];
            objColumn.Caption = "交易所";
            objColumn.Width = 80;
            objColumn.TextAlign = TextAlignEnum.CenterCenter;
            objColumn.TextAlignFixed = TextAlignEnum.CenterCenter;
            objColumn.AllowEditing = false;
            
            objColumn = FlexGrid.Cols["Commodity"];
            objColumn.Caption = "商品名稱";
            objColumn.Width = 80;
            objColumn.TextAlign = TextAlignEnum.CenterCenter;
            objColumn.TextAlignFixed = TextAlignEnum.CenterCenter;
            objColumn.AllowEditing = false;

            objColumn = FlexGrid.Cols["CommodityIndex"];
            objColumn.Caption = "月份順序";
            objColumn.Width = 80;
            objColumn.TextAlign = TextAlignEnum.CenterCenter;
            objColumn.TextAlignFixed = TextAlignEnum.CenterCenter;
            objColumn.AllowEditing = false;
            
            // Sequence is only hidden, not removed, because UpItem and DownItem still read it from
            // the rows.
            FlexGrid.Cols["Sequence"].Visible = false;
            FlexGrid.Cols["Display"].Visible = false;
        }
        /// <summary>
        /// 增加一個商品
        /// </summary>
        public void AddItem(params string[] input)
        {
            // Reads input by position: [0] is converted through lib.chg_option into CommodityName,
            // [1] is ExchangeId, [2] is Commodity and [3] is CommodityIndex. Fewer than four
            // elements throws IndexOutOfRangeException.
            Global.wsRouting.InvokeServiceNonReturn(
                new string[] { "ServiceName", "ActionCode", "TraderKey", "CombineName", "Commodity", "CommodityName", "Sequence", "ToCommodity", "ToSequence", "ExchangeId", "CommodityIndex" }
                , new string[] { "CombineCommoditySetting", "Add", this.TraderKey, this.CombineName, input[2], lib.chg_option(input[0]), "", "", "", input[1], input[3] }
            );
            this.ShowItem();
        }
        
        //清除所有集合
        public void DeleteAllItem()
        {
            Global.wsRouting.InvokeServiceNonReturn(
                new string[] { "ServiceName", "ActionCode", "TraderKey", "CombineName", "Commodity", "CommodityName", "Sequence", "ToCommodity", "ToSequence", "ExchangeId", "CommodityIndex" }
                , new string[] { "CombineCommoditySetting", "DelCombine", this.TraderKey, this.CombineName, "", "", "", "", "", "", "" }
            );
            // Unbinds the grid and nulls the global setting before GetCombineCommodity runs, so no
            // stale rows remain bound to the grid.
            FlexGrid.DataSource = null;
            Global.CombineCommoditySetting = null;
            CommoditySelectList.GetCombineCommodity();
        }
    }
}
