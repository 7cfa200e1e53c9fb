/*
 * Wires the form's events into a two-grid view in which the upper summary grid is filtered by the
 * account/group picker and the lower detail grid's DataView filter is rebuilt from the selected
 * summary row, the month combo, the close checkbox and the future/option/all toggle buttons. Every
 * control change funnels into ResetDataViewFilter, which reads the current summary row, so the
 * summary grid must already be filled before any of these handlers run. Changing the account
 * selection also clears the numeric cells of the summary table's first row, can trigger a query,
 * and saves the selection.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;



using C1.Win.C1FlexGrid;
using BRIVATIX.Lib;

namespace BRIVATIX
{
	/// <summary>
	/// Summary description for BRIVATIX7303.
	/// </summary>
	public partial class BRIVATIX7303 : BRIVATIX.TBrivatixForm
	{
		/// <summary>
		/// Grids are filled before AfterSelChange is hooked and before the account picker is
		/// initialised, because the filter handlers read GridOIReportSum rows.
		/// </summary>
		private void BRIVATIX7303_Load(object sender, System.EventArgs e)
		{
			LoadFormSetting();
			SettingInit(false);

            ShowGridOIReportSum();
            ShowGridOIReport();

			GridOIReportSum.AfterSelChange+=new RangeEventHandler(GridOIReportSum_AfterSelChange);

			// Index 0 means no month filter. Duplicate rows are skipped by comparing with the last
			// added item, which works because rows are sorted ascending (months 1,1,2 give
			// *****,1,2).
			combo_Month.Items.Add("*****");
			foreach( DataRow row in Global.DtMonthDistinct.Select("","Month ASC"))
			{
				if( row["Month"].ToString()!=combo_Month.Items[combo_Month.Items.Count-1].ToString())
					combo_Month.Items.Add(row["Month"].ToString());
			}

			combo_Month.SelectedIndex= 0;
		
			ucGroupAccount2.AccountColumnName="Account";
			ucGroupAccount2.SalesIdColumnName="Trader";

			UIHelper.LoadAccount("BRIVATIX7303Account",ucGroupAccount2);
			ucGroupAccount2.Ext_Actno_SelectedIndexChanged=new EventHandler(combo_Actno_SelectedIndexChanged);
			ucGroupAccount2.combo_Actno_SelectionChangeCommitted(null,null);

			// With ClientSize.Height 600 and panel1.Bottom 40 the limit is (600-80)/2=260; a last
			// row ending at 200 gives height 220, one ending at 300 gives 600/2-40=260.
			if ( GridOIReportSum.Rows[GridOIReportSum.Rows.Count-1].Bottom+20<(ClientSize.Height-panel1.Bottom*2)/2)
			{
				GridOIReportSum.Height=GridOIReportSum.Rows[GridOIReportSum.Rows.Count-1].Bottom+20;
			}
			else
			{
				GridOIReportSum.Height=ClientSize.Height/2-panel1.Bottom;
			}

			fontSize1.init(this,new C1FlexGrid[]{GridOIReportSum,GridOIReport});

			// Falls back to 145 when no saved splitter position exists.
			splitter1.SplitPosition=this.GetSettingItem<int>("Splitter",145);

		}

		

		private void GridOIReport_AfterSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			int profitCol = GridOIReport.Cols["Profit"].SafeIndex;
			int accountCol = GridOIReport.Cols["Account"].SafeIndex;
			string Caption = "Total for {0}";

			// Subtotals at level 0, grouped on the account column and summing Profit; {0} in the
			// caption takes each group's value.
			GridOIReport.Subtotal(AggregateEnum.Sum, 0, accountCol, accountCol, profitCol, Caption);
			
		}

		private void combo_Actno_SelectedIndexChanged(object sender,EventArgs  e)
		{
			
			// With one account or none, the ' 總 計' row is hidden; with a picker condition, that
			// row is kept next to the matching accounts; otherwise nothing is filtered.
			if( Global.DsAccount.Tables[0].Rows.Count<=1)
				OIReportSumView.RowFilter = " account <> ' 總 計'";
			else if( ucGroupAccount2.WhereAccount!="")
				OIReportSumView.RowFilter = ucGroupAccount2.WhereAccount+" or account=' 總 計'";
			else
				OIReportSumView.RowFilter = "";

			// Blanks every Decimal, int or double cell of the first row of the summary table.
			foreach( DataColumn column in Global.DsOIReportSum.Tables[0].Columns)
			{
				if( column.DataType==typeof(Decimal) || column.DataType==typeof(int) || column.DataType==typeof(double))
				{
					Global.DsOIReportSum.Tables[0].Rows[0][column]=DBNull.Value;
				}
			}

			// Moves the selection to the first data row so ResetDataViewFilter reads a real row.
			if( GridOIReportSum.Rows.Count>GridOIReportSum.Rows.Fixed)
			{
				GridOIReportSum.Row=GridOIReportSum.Rows.Fixed;
			}

			ResetDataViewFilter();
			UIHelper.SaveAccount("BRIVATIX7303Account",ucGroupAccount2);
			
			fontSize1.init(this,new C1FlexGrid[]{GridOIReportSum,GridOIReport});
			


			// Queries automatically when a group is chosen, the account list has at most five
			// entries, or dv already exists.
			if( ucGroupAccount2.combo_Group.SelectedIndex>0 || 
				ucGroupAccount2.combo_Actno.DataSource is DataTable && (ucGroupAccount2.combo_Actno.DataSource as DataTable).Rows.Count<=5 ||  
				ucGroupAccount2.combo_Actno.DataSource is DataView && (ucGroupAccount2.combo_Actno.DataSource as DataView).Count<=5 ||
				dv!=null)
			{
				btnQuery_Click(butQuery,EventArgs.Empty);
			}

			if( dv!=null)
			{
				// The picker's condition is reused after renaming its columns, so "Account='A1'"
				// becomes "rtn_account='A1'".
				if( ucGroupAccount2.WhereAccount=="")
					dv.RowFilter="rtn_currency='TWD' or equit_float_premium<>0 or withdrawal<>0";	
				else
					dv.RowFilter="(rtn_currency='TWD' or equit_float_premium<>0 or withdrawal<>0) and "+ucGroupAccount2.WhereAccount.Replace("Account","rtn_account").Replace("Trader","rtn_da_ae");
			}


			UIHelper.SaveAccount("BRIVATIX7303_BRIVATIX7309Account",ucGroupAccount2);
		}

		private void combo_Month_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ResetDataViewFilter();
		}

		private void chkFilterClose_Click(object sender, System.EventArgs e)
		{
			ResetDataViewFilter();
		}

		private void btnFilterCom_Click(object sender, System.EventArgs e)
		{
			// The pressed button gets Popup and bold, the others Standard and regular;
			// ResetDataViewFilter reads FlatStyle as the toggle state, and "All" adds no clause.
			if( sender==btnFilterFuture)
			{
				btnFilterFuture.FlatStyle=FlatStyle.Popup;
				btnFilterFuture.Font=new Font(btnFilterFuture.Font,FontStyle.Bold);

				btnFilterOption.FlatStyle=FlatStyle.Standard;
				btnFilterOption.Font=new Font(btnFilterOption.Font,FontStyle.Regular);

				btnFilterAll.FlatStyle=FlatStyle.Standard;
				btnFilterAll.Font=new Font(btnFilterAll.Font,FontStyle.Regular);
			}
			else if( sender==btnFilterOption)
			{
				btnFilterOption.FlatStyle=FlatStyle.Popup;
				btnFilterOption.Font=new Font(btnFilterOption.Font,FontStyle.Bold);

				btnFilterFuture.FlatStyle=FlatStyle.Standard;
				btnFilterFuture.Font=new Font(btnFilterFuture.Font,FontStyle.Regular);

				btnFilterAll.FlatStyle=FlatStyle.Standard;
				btnFilterAll.Font=new Font(btnFilterAll.Font,FontStyle.Regular);
			
			}
			else if( sender==btnFilterAll)
			{
				btnFilterAll.FlatStyle=FlatStyle.Popup;
				btnFilterAll.Font=new Font(btnFilterAll.Font,FontStyle.Bold);
			
				btnFilterFuture.FlatStyle=FlatStyle.Standard;
				btnFilterFuture.Font=new Font(btnFilterFuture.Font,FontStyle.Regular);

				btnFilterOption.FlatStyle=FlatStyle.Standard;
				btnFilterOption.Font=new Font(btnFilterOption.Font,FontStyle.Regular);
			}

			ResetDataViewFilter();
		}

		private void ResetDataViewFilter()
		{
			if( Global.DsOIReportSum==null ||
				GridOIReportSum.Rows.Count<=GridOIReportSum.Rows.Fixed )
			{	
				// "1=2" matches no row, leaving the detail view empty when there is no summary
				// data.
				OIReportView.RowFilter="1=2";
				return;
			}
			string strFilter="";
				
			if( GridOIReportSum[GridOIReportSum.Row,"account"].ToString()==" 總 計")
			{
                // Parentheses keep an OR in the summary filter from binding across the following
                // AND clauses.
                if (OIReportSumView.RowFilter != "")
                {
                    strFilter = "(" + OIReportSumView.RowFilter + ") AND ";
                }
			}
			else
			{
				strFilter="[Account]='"+GridOIReportSum[GridOIReportSum.Row,"account"]+"' AND ";
				strFilter+="[Trader]='"+GridOIReportSum[GridOIReportSum.Row,"trader"]+"' AND ";
			}
			
			if( combo_Month.SelectedIndex!=0)
				strFilter+="[Month]="+combo_Month.Text+" AND ";

			
			if( chkFilterClose.Checked==true)
				strFilter+="[lots]>0 AND ";

			if( btnFilterFuture.FlatStyle==FlatStyle.Popup)
				strFilter+="[cp]='F' AND ";

			if( btnFilterOption.FlatStyle==FlatStyle.Popup)
				strFilter+="([cp]='C' OR [cp]='P') AND ";

			// Every clause ends with " AND ", so the trailing one is cut; with no clauses the
			// filter is empty and shows all rows.
			if(strFilter.EndsWith(" AND "))
				strFilter=strFilter.Substring(0,strFilter.Length-" AND ".Length);

			OIReportView.RowFilter=strFilter;

		}

		private void GridOIReportSum_AfterSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			// Ignores selection changes that land on fixed rows.
			if( GridOIReportSum.Rows.Count<GridOIReportSum.Rows.Fixed || GridOIReportSum.Row<GridOIReportSum.Rows.Fixed)
				return;
			ResetDataViewFilter();
		}

	}
}
