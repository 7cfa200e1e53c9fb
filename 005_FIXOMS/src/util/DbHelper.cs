/*
 * Static helpers for a WinForms client that turn ComboBox choices and raw values into DataView
 * RowFilter text and SQL WHERE pieces, build Code/Desc1 lookup tables, and load reference tables
 * through the RTQry_DT/RTUpdate_DT family. Filter input flows from the combos through GetComValue
 * into GetFilter, then to GetFiltStr, which appends one condition at a time to a growing string
 * that dvFilter assigns to RowFilter. Lookup tables from Mapping_DT and FixedValue_DT share one
 * shape (a case-sensitive Code key plus Desc1) that the binding helpers expect. GetCompID_R_DT_ALL
 * fills shared tables in Global.MsgCodeTables, which the CompSubID and ConfigID helpers later
 * filter for one CompID. Errors are logged through Global.loggerLog and often shown via
 * LogUtil.Msg.MsgWinLog, and the methods return false, '' or partial results instead of throwing.
 */
using System;
using System.Data;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using FIXOMS.util;

namespace FIXOMS.util
{
	public class DbHelper
	{
		public DbHelper()
		{
		}

		/// <summary>
		/// Returns the connection string without any segment that starts with "user id", "uid",
		/// "password" or "pwd", ignoring case and leading spaces, so it can be logged or shown. For example, "Data
		/// Source=X;User Id=a;Password=b" gives "Data Source=X ; ". A blank input gives "".
		/// </summary>
		public static string GetConnInfo(string conn0)
		{
			string strConnInfo = "";
			try 
			{
				if(conn0.Trim().Length >0)
				{
					// A trailing semicolon leaves an empty last segment, and that segment is kept
					// too: "A=1;" gives "A=1 ;  ; ".
					string [] aa = conn0.Trim().Split(';');
					for(int i = 0 ; i < aa.Length ; i++)
					{
						// The match is a prefix test on the segment with leading spaces trimmed, so a
						// segment must begin with the keyword to be dropped.
						if(
						  aa[i].Trim().ToLower().StartsWith("user id")==false &&
						  aa[i].Trim().ToLower().StartsWith("uid")==false &&
						  aa[i].Trim().ToLower().StartsWith("password")==false &&
						  aa[i].Trim().ToLower().StartsWith("pwd")==false 
						  )
						  {
							// The segment is appended untrimmed, so any spaces inside the original
							// text around it stay in the result.
							strConnInfo = strConnInfo + aa[i].ToString() +" ; "; 
						  }
					}
				}
			}
			catch(Exception ex)
			{
				Global.loggerLog.Error("[db][GetConnInfo] " +  ex.ToString()); 
			}						
			return strConnInfo;
		}

		/// <summary>
		/// Defaults to DropDownList, which makes GetComValue read SelectedValue (the Code) rather
		/// than the typed text.
		/// </summary>
		public static void dvFilter_SetComValue(ComboBox comValue0) 
		{
			dvFilter_SetComValue(comValue0,ComboBoxStyle.DropDownList);
		}

		/// <summary>
		/// Prepares the value box of a filter row. A bound combo shows Desc1, yields Code and
		/// starts on its first item. An unbound one switches to Simple so the user can type a free
		/// value.
		/// </summary>
		public static void  dvFilter_SetComValue(ComboBox comValue0 , ComboBoxStyle ComboBoxStyle0 ) 
		{
			if(comValue0.DataSource != null)
			{	
				comValue0.DropDownStyle =ComboBoxStyle0;
				// Code and Desc1 are the columns created by Mapping_DT and FixedValue_DT, so
				// combos filled by those helpers bind here directly.
				comValue0.ValueMember = "Code";
				comValue0.DisplayMember = "Desc1";
				comValue0.SelectedIndex = 0;
			}
			else
			{
				// In Simple style, GetComValue takes the control's text through
				// AccessibilityObject.Value instead of SelectedValue.
				comValue0.DropDownStyle =ComboBoxStyle.Simple;
			}
		}

		/// <summary>
		/// Builds the expression from the name, operator and value combos and assigns it to the
		/// view. Errors from building the expression or from RowFilter rejecting it are logged
		/// instead of thrown.
		/// </summary>
		public static void dvFilter(DataView dv0, string filter0 , ComboBox comName0 , ComboBox comType0 , ComboBox comValue0 )
		{
			try 
			{
				string strFilter = GetFilter(dv0,filter0 , comName0 , comType0 , comValue0 );
				dv0.RowFilter = strFilter;				
			}	
			catch (System.Exception ex)
			{
				Global.loggerLog.Error("[db][dvFilter] " +  ex.ToString()); 
			}			
		}	

		/// <summary>
		/// Builds a filter for one column from scratch, passing '' as the starting filter. It
		/// appends strTail only when something was produced, so a caller can chain pieces without
		/// leaving a dangling joiner. Example: "Side= '1' " with strTail " AND " becomes "Side= '1'
		/// AND ".
		/// </summary>
		public static string  GetFilter(DataView dv0, string strName0, ComboBox comType0 , ComboBox comValueA0,string strTail) 
		{
			string filter1 = "";

			filter1 = GetFilter(dv0,"",strName0 , comType0 , comValueA0 );
			if(filter1.Trim().Length >0)
			{
				filter1 = filter1 + strTail;
			}
			else
			{
				return "";
			}
			return filter1;
		} 
		/// <summary>
		/// Passing null as the second value box means a hyphenated column name makes the inner
		/// GetFilter return filter0 unchanged, because GetComValue returns false for a null combo.
		/// </summary>
		public static string  GetFilter(DataView dv0, string filter0 , ComboBox comName0, ComboBox comType0 , ComboBox comValueA0) 
		{
			return GetFilter(dv0,filter0 , comName0, comType0 , comValueA0 ,null);
		} 
		
		/// <summary>
		/// Reads the column name from comName0. Only a null combo stops here, because GetComValue
		/// otherwise returns true even when it read nothing. A blank name then returns filter0 from
		/// the next overload.
		/// </summary>
		public static string  GetFilter(DataView dv0, string filter0 , ComboBox comName0, ComboBox comType0 , ComboBox comValueA0,ComboBox comValueB0) 
		{
			string strFilter = filter0;
			
			string strName = "";
			if(GetComValue(ref comName0 , "Column",ref strName)==false)
			{
				return strFilter;
			}
			else
			return GetFilter(dv0,filter0,strName , comType0 , comValueA0 , comValueB0);
		} 
		public static string  GetFilter(DataView dv0, string filter0 , string strName0, ComboBox comType0 , ComboBox comValueA0) 
		{
			return  GetFilter(dv0,filter0,strName0, comType0 , comValueA0 , null);
		}
		/// <summary>
		/// Checks that a column name, an operator and a first value can be read, then appends one
		/// condition, or two when the name holds a hyphen. Each blank name or null combo returns
		/// filter0 unchanged. An exception is logged, and whatever strFilter held at that point is
		/// returned.
		/// </summary>
		public static string GetFilter(DataView dv0, string filter0 ,string strName0, ComboBox comType0 , ComboBox comValueA0 , ComboBox comValueB0) 
		{
			string strFilter = filter0;

			try 
			{
				string strName = strName0.Trim();
				string strType="";
				string strValueA="";
				string strValueB="";
				if(strName.Length == 0)
				{
					return strFilter;
				}
				if(GetComValue(ref comType0 , "Operation",ref strType)==false)
				{
					return strFilter;
				}
				if(GetComValue(ref comValueA0 , "Value",ref strValueA)==false)
				{
					return strFilter;
				}
				Global.loggerLog.Info("[db][GetFilter] strName=" + strName + " , strType=" + strType + " , strValueA=" + strValueA);

				// A hyphen splits the name into two columns that share one operator and take the
				// first and second value in turn. Example: name 'BidPx-AskPx', operator '>=',
				// values '10' and '20' give 'BidPx >= 10 AND AskPx >= 20'.
				int intIndex1 = strName.IndexOf('-');
				if(intIndex1 <0 )
				{	
					strFilter = GetFiltStr(dv0,strFilter,strName,strType,strValueA);
				}
				else
				{
					if(GetComValue(ref comValueB0 , "2nd Value",ref strValueB)==false)
					{
						return strFilter;
					}
					Global.loggerLog.Info("[db][GetFilter] strValueB=" + strValueB);


					string strName1 = strName.Substring(0,intIndex1);
					// strName2 takes everything after the first hyphen, so any later hyphens stay
					// in the second column name.
					string strName2 = strName.Substring(intIndex1+1 , strName.Length-intIndex1-1);

					strFilter = GetFiltStr(dv0,strFilter,strName1,strType,strValueA);			
					strFilter = GetFiltStr(dv0,strFilter,strName2,strType,strValueB);
				}						
			}	
			catch (Exception ex)
			{
				Global.loggerLog.Info("[db][GetFilter] " +  ex.ToString()); 
			}			
			return strFilter;
		}	
		/// <summary>
		/// Returns false only for a null combo. Otherwise it returns true and sets strValue0 from
		/// SelectedValue when the combo is a DropDownList with a selection, or else from the
		/// trimmed control text. When neither is available, strValue0 keeps the value the caller
		/// passed in.
		/// </summary>
		public static bool GetComValue(ref ComboBox comValue0 , string comDesc , ref string strValue0)
		{
			if(comValue0 == null)
			{
				return false;
			}
			else
			{
				if(comValue0.DropDownStyle == ComboBoxStyle.DropDownList && comValue0.SelectedValue != null) strValue0 =comValue0.SelectedValue.ToString();
				else if(comValue0.AccessibilityObject.Value!=null)strValue0 =comValue0.AccessibilityObject.Value.Trim();
				
				return true;
			}			
		}

		/// <summary>
		/// Appends one condition for ColName to filter0 and returns the result. Blank operators or
		/// values, unknown operators and caught exceptions leave the input filter in the result.
		/// The blank and exception cases are logged.
		/// </summary>
		public static string GetFiltStr(DataView dv0,string filter0 , string ColName , string ColType , string ColValue)
		{
			string strFilter = filter0;

			try 
			{
				// For string columns, embedded single quotes are doubled so the value stays inside
				// its quoted literal, e.g. O'Neil becomes O''Neil. For other column types the
				// quotes are removed.
				if(dv0.Table.Columns[ColName].DataType == System.Type.GetType("System.String")||
					dv0.Table.Columns[ColName].DataType == System.Type.GetType("String"))
				{
					ColValue = ColValue.Replace("'","''");				
				}
				else{
					ColValue = ColValue.Replace("'","");									
				}
					

				if(dv0.Table.Columns[ColName] == null)
				{
					Global.loggerLog.Info("[db][GetFilter] Column not found : " + ColName);
				}
				else if(ColType.Length <= 0)
				{
					Global.loggerLog.Info("[db][GetFilter] Operation is blank");
				}
				else if(ColValue.Length <= 0)
				{
					Global.loggerLog.Info("[db][GetFilter] Value is blank");
				}
				else
				{
					// The existing filter is trimmed before ' AND ' is added. If the operator then
					// turns out to be unknown, fSQL_CutAND strips that joiner again, giving back
					// the trimmed filter, or '' when there was none.
					if(strFilter.Trim().Length >0)
					{
						strFilter = strFilter.Trim() + " AND ";
					}
				
					// '<>' adds an explicit 'is null' branch so rows with a null cell are matched
					// as well. Example: 'Side', '1' gives "((Side is null ) or (Side<> '1' ))".
					if(ColType == "<>")
					{
						strFilter = strFilter + "((" + ColName + " is null ) or (" + ColName + ColType + " '" + ColValue + "' ))" ;
					}

					else if(ColType == "=")
					{
						// Example: 'Side', '=', '1' gives "Side= '1' ", with a trailing space.
						strFilter = strFilter + ColName + ColType + " '" + ColValue + "' " ;
					}
					else if(ColType == "like")
					{
						// The value is wrapped in % on both sides, so it matches anywhere in the
						// text: 'ab' gives "Col like '%ab%' ".
						strFilter = strFilter + ColName + " " + ColType + " '%" + ColValue + "%' " ;
					}
					else if(ColType == ">" || ColType == "<" || ColType == ">=" || ColType == "<=")
					{
						// The value goes in without quotes, so the expression reads it as a
						// literal, e.g. 'Qty >= 100'.
						strFilter = strFilter + ColName + " " + ColType + " " + ColValue ; //用在數字
					}
					else
					{
						strFilter = fSQL_CutAND(strFilter);
					}
				}
			}	
			catch (System.Exception ex)
			{
				Global.loggerLog.Info("[db][GetFiltStr] " +  ex.ToString()); 
			}			
			return strFilter;
		}
		/// <summary>
		/// Stand-alone variant. It trims all three inputs and returns only the condition, not
		/// joined to any filter, with no column lookup or quote handling, so ColValue must be
		/// escaped beforehand. Any blank input or an unknown operator yields ''.
		/// </summary>
		public static string GetFiltStr(string ColName , string ColType , string ColValue)
		{
			string strFilter = "";
			try 
			{
				ColName = ColName.Trim();
				ColType = ColType.Trim();
				ColValue = ColValue.Trim();

				if(ColName.Length <= 0)
				{
					Global.loggerLog.Info("[db][GetFilter] Column is blank");
				}
				else if(ColType.Length <= 0)
				{
					Global.loggerLog.Info("[db][GetFilter] Operation is blank");
				}
				else if(ColValue.Length <= 0)
				{
					Global.loggerLog.Info("[db][GetFilter] Value is blank");
				}
				else
				{					
					if(ColType == "<>")
					{
						strFilter = "((" + ColName + " is null ) or (" + ColName + ColType + " '" + ColValue + "' ))" ;
					}

					else if(ColType == "=")
					{
						strFilter = ColName + ColType + " '" + ColValue + "' " ;
					}
					else if(ColType == "like")
					{
						strFilter = ColName + " " + ColType + " '%" + ColValue + "%' " ;
					}
					else if(ColType == ">" || ColType == "<" || ColType == ">=" || ColType == "<=")
					{
						strFilter = ColName + " " + ColType + " " + ColValue ; //用在數字
					}
				}
			}	
			catch (System.Exception ex)
			{
				Global.loggerLog.Info("[db][GetFiltStr] " +  ex.ToString()); 
			}			
			return strFilter;
		}


		/// <summary>
		/// Drops the last five characters, the length of ' AND '. Callers build strings that end
		/// with that joiner, e.g. "A='1' AND " becomes "A='1'". An empty input returns ''.
		/// </summary>
		public static string fSQL_CutAND(string strFilter)
		{
			return (strFilter != "" ? strFilter.Substring(0,strFilter.Length-" AND ".Length):"");
		}
		/// <summary>
		/// Works like fSQL_CutAND for any tail. With the tail 'OR ', the space before it stays, as
		/// the GetSQLFilter_DT*OR methods show.
		/// </summary>
		public static string fSQL_CutTail(string strFilter, string strTail)
		{
			return (strFilter != "" ? strFilter.Substring(0,strFilter.Length-strTail.Length):"");
		}
		/// <summary>
		/// Returns '' for a blank value so optional terms drop out. Otherwise the term ends with '
		/// AND ' for chaining and a final fSQL_CutAND. The value is inserted as given, so string
		/// values need fmtSQL or fSQL_StrLike first. Example: ('Qty', '5', '&gt;') gives 'Qty &gt;
		/// 5 AND '.
		/// </summary>
		public static string fSQL_Terms(string DBField0 ,string value0,string op0)
		{
			if(value0.Trim().Length == 0) return "";

			return DBField0 + " " + op0 + " " + value0 + " AND ";
		}
		/// <summary>
		/// Builds a quoted LIKE pattern with % on both sides, trimmed and with quotes doubled: "
		/// o'k " gives '%o''k%'.
		/// </summary>
		public static string fSQL_StrLike(string value0)
		{
			if(value0.Trim().Length == 0) return "";

			return "'%" + value0.Trim().Replace("'", "''") + "%'";
		}
		/// <summary>
		/// Splits on commas, skips blank items and quotes each item with fmtSQL. Example: 'a, b,,c'
		/// gives "('a','b','c')". An input with no non-blank item gives ''.
		/// </summary>
		public static string fSQL_StrIn(string value0)
		{
			string strRT = "";
			string [] strData = value0.Split(',');
			for(int i = 0 ; i < strData.Length ; i++)
			{ 
				if(strData[i].Trim().Length >0)
				{
					strRT = strRT +  fmtSQL(strData[i]) + ",";
					
				}
			}
			// Removes the comma left after the last quoted item.
			strRT = (strRT != "" ? strRT.Substring(0,strRT.Length-",".Length):"");
			if(strRT.Length >0)
			{
					strRT = "(" +strRT + ")";
			}
			return strRT;
		}
		/// <summary>
		/// Trims the value and doubles single quotes so it stays one SQL string literal: it's
		/// becomes 'it''s'.
		/// </summary>
		public static string fmtSQL(string value0)
		{
			return  "'" + value0.Trim().Replace("'","''") + "'";
		}
		/// <summary>
		/// Returns '' for blank input or when DateTime.Parse fails. Otherwise the result is an
		/// Oracle TO_DATE call whose mask matches the formatted text. A type other than '0', 'S' or
		/// 'E' skips reformatting and wraps the original, untrimmed text.
		/// </summary>
		public static string fmtSQL_DateTimeOracle(string value0 ,char type)
		{
			//'0-Only Convert
			//'S-Add start time
			//'E-Add end time
			try
			{
				if(value0.Trim().Length == 0)return "";
				switch(type)
				{
					case '0':
						value0 = DateTime.Parse(value0.Trim()).ToString("yyyy/MM/dd HH:mm:ss");
						break;
					case 'S':
						// 'S' and 'E' replace the time part so one date can bound a whole day,
						// from its first second to its last.
						value0 = DateTime.Parse(value0.Trim()).ToString("yyyy/MM/dd") + " 00:00:00";
						break;
					case 'E':
						value0 = DateTime.Parse(value0.Trim()).ToString("yyyy/MM/dd") + " 23:59:59";
						break;
				}
				value0 = "TO_DATE('" + value0 + "' , 'YYYY/MM/DD HH24:MI:SS')";
			}
			catch(System.Exception ex)
			{
				value0 = "";
				Global.loggerLog.Error("[db][fmtSQL_DateTimeOracle] " +  ex.ToString()); 
			}
			return value0;
		}

		/// <summary>
		/// Builds an OR list of CompID terms from the rows in view order. A value is skipped only
		/// when it equals the previous row's value, so duplicates disappear only when they sit next
		/// to each other. Example: rows A, A, B give "CompID='A' OR CompID='B' ", keeping the space
		/// before the cut 'OR '. Rows A, B, A repeat A. An empty view gives ''.
		/// </summary>
		public static void GetSQLFilter_DTCompIDOR(ref string strSQLFilterRT , DataView dv)
		{
			try
			{
				string strVal = "";
				string strValPre = "";
				// Cleared first. If an exception occurs mid-loop, the partial list, still ending
				// in ' OR ', is left in the ref argument.
				strSQLFilterRT = "";
				for(int i = 0 ; i < dv.Count ; i ++)
				{
					strVal =  dv[i]["CompID"].ToString().Trim().Replace("'","''");
					if(strVal != strValPre)
					{
						strSQLFilterRT = strSQLFilterRT + "CompID='"+strVal+"' OR ";
					}
					strValPre = strVal;
				}
				strSQLFilterRT = fSQL_CutTail(strSQLFilterRT , "OR ");
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + e.Message , true);
			}


		}
		
		/// <summary>
		/// Same as the DataView version, but walks dt.Rows in table order, so no view sort or
		/// filter applies.
		/// </summary>
		public static void GetSQLFilter_DTCompIDOR(ref string strSQLFilterRT , DataTable dt)
		{
			try
			{
				string strVal = "";
				string strValPre = "";
				strSQLFilterRT = "";
				for(int i = 0 ; i < dt.Rows.Count ; i ++)
				{
					strVal =  dt.Rows[i]["CompID"].ToString().Trim().Replace("'","''");
					if(strVal != strValPre)
					{
						strSQLFilterRT = strSQLFilterRT + "CompID='"+strVal+"' OR ";
					}
					strValPre = strVal;
				}
				strSQLFilterRT = fSQL_CutTail(strSQLFilterRT , "OR ");
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + e.Message , true);
			}


		}
		/// <summary>
		/// Same again over a C1FlexGrid RowCollection, read in grid row order by the column name
		/// 'CompID'.
		/// </summary>
		public static void GetSQLFilter_DTCompIDOR(ref string strSQLFilterRT , RowCollection drc)
		{
			try
			{
				string strVal = "";
				string strValPre = "";
				strSQLFilterRT = "";
				for(int i = 0 ; i < drc.Count ; i ++)
				{
					strVal =  drc[i]["CompID"].ToString().Trim().Replace("'","''");
					if(strVal != strValPre)
					{
						strSQLFilterRT = strSQLFilterRT + "CompID='"+strVal+"' OR ";
					}
					strValPre = strVal;
				}
				strSQLFilterRT = fSQL_CutTail(strSQLFilterRT , "OR ");
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + e.Message , true);
			}


		}
		/// <summary>
		/// Same adjacent-duplicate OR list for the Account column: rows X, X, Y give "Account='X'
		/// OR Account='Y' ".
		/// </summary>
		public static void GetSQLFilter_DTAccountOR(ref string strSQLFilterRT , DataView dv)
		{
			try
			{
				string strVal = "";
				string strValPre = "";
				strSQLFilterRT = "";
				for(int i = 0 ; i < dv.Count ; i ++)
				{
					strVal =  dv[i]["Account"].ToString().Trim().Replace("'","''");
					if(strVal != strValPre)
					{
						strSQLFilterRT = strSQLFilterRT + "Account='"+strVal+"' OR ";
					}
					strValPre = strVal;
				}
				strSQLFilterRT = fSQL_CutTail(strSQLFilterRT , "OR ");
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + e.Message , true);
			}


		}
		/// <summary>
		/// Turns every 'C' in ColName into 'O'. The AcceptChanges calls before and after leave the
		/// table with no pending changes, so the flag change does not show up as a row
		/// modification. Any earlier pending edits are committed by the first call as well.
		/// </summary>
		public static void dt_CheckToOK(ref DataTable dt , string ColName)
		{
			dt.AcceptChanges();
			for(int i = 0 ; i < dt.Rows.Count ; i ++)
			{
				if(dt.Rows[i][ColName].ToString() == "C")
				{
					dt.Rows[i][ColName] = "O";
				}
			}
			dt.AcceptChanges();
		}

		/// <summary>
		/// Overload that throws away the count of marked rows.
		/// </summary>
		public static void dt_ResultCheckToOK(ref  DataTable dt , string strAct)
		{
			decimal ProgressS = 0;
			dt_ResultCheckToOK(ref dt , ref ProgressS , strAct);
		}
		/// <summary>
		/// Sets Result to 'O' and Message to 'OK. ' plus strAct on each row whose Result is 'C'. It
		/// adds one to ProgressS per marked row, so the caller's counter continues from its current
		/// value. Example: ProgressS 3 and two 'C' rows end at 5.
		/// </summary>
		public static void dt_ResultCheckToOK(ref  DataTable dt ,ref decimal ProgressS , string strAct)
		{
			dt.AcceptChanges();
			for(int i = 0 ; i < dt.Rows.Count ; i ++)
			{
				if(dt.Rows[i]["Result"].ToString() == "C")
				{
					dt.Rows[i]["Result"] = "O";
					dt.Rows[i]["Message"] = "OK. " +  strAct;
					ProgressS ++;
				}
			}
			dt.AcceptChanges();
		}

		public static void dt_ResultCheck_OtherColumnToAdded(ref  DataTable dt , string ColumnName)
		{
			dt_ResultCheck_OtherColumnToAct(ref dt,ColumnName,"Added");
		}
		public static void dt_ResultCheck_OtherColumnToDeleted(ref  DataTable dt , string ColumnName)
		{
			dt_ResultCheck_OtherColumnToAct(ref dt,ColumnName,"Deleted");
		}
		
		/// <summary>
		/// For rows with Result 'C' whose ColumnName cell is blank after trimming, writes strAct,
		/// such as 'Added' or 'Deleted'. Cells that already hold text are left alone. Because rows
		/// are selected by Result 'C', this must run before dt_ResultCheckToOK changes them to 'O'.
		/// </summary>
		public static void dt_ResultCheck_OtherColumnToAct(ref  DataTable dt , string ColumnName  , string strAct)
		{
			dt.AcceptChanges();
			for(int i = 0 ; i < dt.Rows.Count ; i ++)
			{
				if(dt.Rows[i]["Result"].ToString() == "C" && 
					dt.Rows[i][ColumnName].ToString().Trim().Length ==0)
				{
					dt.Rows[i][ColumnName] = strAct;
				}
			}
			dt.AcceptChanges();
		}

	
		/// <summary>
		/// Chooses which per-character lookup Mapping_DT calls to fill a Code/Desc1 table.
		/// </summary>
		public enum  MappingKind
		{
			DMA_Manual_B,
			DMA_Manual_X,
			Route,
			LastMkt ,
			OrdStatus ,
			OrdType ,
			PassNettermCheck ,
			Role ,
			Side ,
			Side_X ,
			TradeType,
			Pos_SideType , 
			Pos_Channel , 
			Pos_Status ,
			TimeInForce
		}
	
		/// <summary>
		/// Adds a blank first row, with Code and Desc1 both '', so the combo can show no choice.
		/// </summary>
		public static void Mapping_ComboBox_Blank(MappingKind MappingKind0 , ref ComboBox com)
		{
			Mapping_ComboBox(MappingKind0,ref com,true,"");
		}
		/// <summary>
		/// Adds 'ALL' as the first row, as both Code and display text.
		/// </summary>
		public static void Mapping_ComboBox_ALL(MappingKind MappingKind0 , ref ComboBox com)
		{
			Mapping_ComboBox(MappingKind0,ref com,true,"ALL");
		}
		public static void Mapping_ComboBox(MappingKind MappingKind0 , ref ComboBox com)
		{
			Mapping_ComboBox(MappingKind0,ref com,false,"");
		}
		/// <summary>
		/// Builds a new table on every call, so the list is reloaded. Afterward the table is
		/// reachable only through the combo's DataSource.
		/// </summary>
		public static void Mapping_ComboBox(MappingKind MappingKind0 , ref ComboBox com , bool IsAddRow1 , string strAddRow1)
		{
			try
			{
				DataTable dt = new DataTable();
				Mapping_ComboBox(MappingKind0,ref com , ref dt, IsAddRow1 , strAddRow1);
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load " + MappingKind0.ToString() + "] Exception. " + e.Message , true);
			}
		}

		/// <summary>
		/// Lets the caller keep the table. If dt already has columns, Mapping_DT leaves it as it
		/// is, so a cached table is rebound without reloading or gaining a second extra row.
		/// </summary>
		public static void Mapping_ComboBox(MappingKind MappingKind0 , ref ComboBox com ,ref DataTable dt, bool IsAddRow1 , string strAddRow1)
		{
			try
			{
				Mapping_DT(MappingKind0 , ref dt , IsAddRow1 ,  strAddRow1);

				if(com!=null && dt!=null)
				{
					com.DataSource = dt.DefaultView;
					com.ValueMember = "Code";
					com.DisplayMember = "Desc1";
				}
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load " + MappingKind0.ToString() + "] Exception. " + e.Message , true);
			}
		}
		/// <summary>
		/// Builds a case-sensitive table keyed by Code. It tries each character from '0' to 'z'
		/// (ASCII 48 to 122, so the punctuation between digits and letters is tried too) and adds a
		/// row wherever the looked-up Name is non-blank. Code is that one character and Desc1 the
		/// name. A table that already has columns is returned untouched. Exceptions are logged and
		/// shown, leaving a partly filled table.
		/// </summary>
		public static void Mapping_DT(MappingKind MappingKind0 , ref DataTable dt , bool IsAddRow1 , string strAddRow1)
		{
			try
			{
				string strChk ="";
				char c;
				if(dt == null)
				{
					dt = new DataTable();
				}
				if(dt.Columns.Count > 0)
				{
					return;
				}						
				// CaseSensitive applies to the Code key, so 'a' and 'A' are separate codes and
				// both can be present.
				dt.CaseSensitive = true;
				dt.Columns.Add("Code",System.Type.GetType("System.String"));
				dt.Columns.Add("Desc1",System.Type.GetType("System.String"));
				dt.PrimaryKey = new DataColumn[]{dt.Columns["Code"]};
				dt.Clear();

				for ( c = '0'; c <= 'z' ; c++ )
				{			
					switch(MappingKind0)
					{
						case MappingKind.DMA_Manual_B :
							strChk =Mapping.DMA_Manual_B_Info(c).Name;			
							break;
						case MappingKind.DMA_Manual_X : 
							strChk =Mapping.DMA_Manual_X_Info(c).Name;			
							break;
						case MappingKind.Route : 
							strChk =Mapping.COMPANY.Route_Info(c).Name;			
							break;
						case MappingKind.LastMkt : 
							strChk =Mapping.LastMkt_Info(c).Name;			
							break;
						case MappingKind.OrdStatus : 
							strChk =Mapping.OrdStatus_Info(c).Name;			
							break;					
						case MappingKind.OrdType : 
							strChk =Mapping.OrdType_Info(c).Name;			
							break;
						case MappingKind.Role : 
							strChk =Mapping.Role_Info(c).Name;			
							break;
						case MappingKind.Side : 
							strChk =Mapping.Side_Info(c).Name;			
							break;
						case MappingKind.Side_X : 
							strChk =Mapping.Side_X_Info(c).Name;			
							break;					
						case MappingKind.TradeType : 
							strChk =Mapping.COMPANY.TradeType_Info(c).Name;			
							break;
						case MappingKind.Pos_SideType : 
							strChk =Mapping.Pos.SideType_Info(c).Name;			
							break;
						case MappingKind.Pos_Channel : 
							strChk =Mapping.Pos.LockChannel_Info(c).Name;			
							break;
						case MappingKind.Pos_Status  : 
							strChk =Mapping.Pos.LockStatus_Info(c).Name;			
							break;					
						case MappingKind.TimeInForce  : 
							strChk =Mapping.TimeInForce_Info(c).Name;			
							break;					

					}
					

					// For the two _X kinds, a non-blank 'X' entry goes to the top of the list
					// rather than in character order. Every other character is appended at the
					// end.
					DataRow dr = null;
					switch(MappingKind0)
					{
						case MappingKind.DMA_Manual_X :
						case MappingKind.Side_X :
							if(c=='X')
							{
								dr = dt.NewRow();
								dr[0] =c.ToString();
								dr[1] =strChk;
								if(strChk!=null && strChk.Trim().Length>0)
								{
									dt.Rows.InsertAt(dr,0);
								}
							}
							else
							{
								
								if(strChk!=null && strChk.Trim().Length>0)
								{
									dt.Rows.Add(new object[]{c.ToString(),strChk});
								}							
							}
							break;
						default :
							if(strChk!=null && strChk.Trim().Length>0)
							{
								dt.Rows.Add(new object[]{c.ToString(),strChk});
							}
							break;
					}
				}
				
				// The extra row, such as '' or 'ALL', is inserted at index 0 after the mapped
				// rows, so it sits above them, including above 'X' in the _X kinds. Its Code must
				// differ from every one-character code, or the primary key rejects it and the
				// error is logged.
				if(IsAddRow1==true)
				{
					DataRow dr = dt.NewRow();					
					dr["Code"] =strAddRow1.Trim();
					dr["Desc1"] = strAddRow1.Trim();		
					if(dr.RowState==System.Data.DataRowState.Detached)
					{		
						dt.Rows.InsertAt(dr,0);			
					}					
				}
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load " + MappingKind0.ToString() + "] Exception. " + e.Message , true);
			}
		}		

		/// <summary>
		/// Kinds whose rows are written out in FixedValue_DT rather than looked up per character.
		/// </summary>
		public enum  FixedValueKind
		{
			YN,
			Exchange,
			PosLockAction,
			PosReqCommand
		}
		public static void FixedValue_ComboBox_ALL(FixedValueKind FixedValueKind0 , ref ComboBox com)
		{
			FixedValue_ComboBox(FixedValueKind0,ref com,true,"ALL");
		}
		public static void FixedValue_ComboBox(FixedValueKind FixedValueKind0 , ref ComboBox com)
		{
			FixedValue_ComboBox(FixedValueKind0,ref com,false,"");
		}
		/// <summary>
		/// Same binding pattern as Mapping_ComboBox, with a new table on every call.
		/// </summary>
		public static void FixedValue_ComboBox(FixedValueKind FixedValueKind0 , ref ComboBox com , bool IsAddRow1 , string strAddRow1)
		{
			try
			{
				DataTable dt = new DataTable();
				FixedValue_DT(FixedValueKind0,ref dt ,  IsAddRow1 ,  strAddRow1);
				if(com!=null && dt!=null)
				{
					com.DataSource = dt.DefaultView;
					com.ValueMember = "Code";
					com.DisplayMember = "Desc1";
				}
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load " + FixedValueKind0.ToString() + "] Exception. " + e.Message , true);
			}
		}
		/// <summary>
		/// Takes the caller's table. A table that already has columns is bound as it is.
		/// </summary>
		public static void FixedValue_DTComboBox(FixedValueKind FixedValueKind0 , ref ComboBox com , ref DataTable dt , bool IsAddRow1 , string strAddRow1)
		{
			try
			{
				FixedValue_DT(FixedValueKind0 , ref dt , IsAddRow1 ,  strAddRow1);

				if(com!=null && dt!=null)
				{
					com.DataSource = dt.DefaultView;
					com.ValueMember = "Code";
					com.DisplayMember = "Desc1";
				}
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load " + FixedValueKind0.ToString() + "] Exception. " + e.Message , true);
			}
		}

		/// <summary>
		/// Same table shape and early return as Mapping_DT, but the rows come from fixed lists in a
		/// set order. For PosLockAction, Desc1 adds a symbol or note after the code.
		/// </summary>
		public static void FixedValue_DT(FixedValueKind FixedValueKind0 , ref DataTable dt , bool IsAddRow1 , string strAddRow1)
		{
			try
			{
				if(dt == null)
				{
					dt = new DataTable();
				}
				if(dt.Columns.Count > 0)
				{
					return;
				}						
				dt.Constraints.Clear();
				dt.CaseSensitive = true;
				dt.Columns.Add("Code",System.Type.GetType("System.String"));
				dt.Columns.Add("Desc1",System.Type.GetType("System.String"));
				dt.PrimaryKey = new DataColumn[]{dt.Columns["Code"]};
				dt.Clear();

				DataRow dr;
				switch(FixedValueKind0)
				{
					case FixedValueKind.YN : 
						dr =dt.NewRow();
						dr[0] ="Y";
						dr[1] ="Y";
						dt.Rows.Add(dr);
						dr =dt.NewRow();
						dr[0] ="N";
						dr[1] ="N";
						dt.Rows.Add(dr);
						break;
					case FixedValueKind.Exchange : 
						dr =dt.NewRow();
						dr[0] ="HK";
						dr[1] ="HK";
						dt.Rows.Add(dr);
						
						dr =dt.NewRow();
						dr[0] ="TW";
						dr[1] ="TW";
						dt.Rows.Add(dr);					
						break;
					case FixedValueKind.PosLockAction : 
						dr =dt.NewRow();
						dr[0] =Mapping.Pos.LockAction.EQUAL;
						dr[1] =Mapping.Pos.LockAction.EQUAL + " (=)";
						dt.Rows.Add(dr);

						dr =dt.NewRow();
						dr[0] =Mapping.Pos.LockAction.ADD;
						dr[1] =Mapping.Pos.LockAction.ADD + " (+)";
						dt.Rows.Add(dr);

						dr =dt.NewRow();
						dr[0] =Mapping.Pos.LockAction.REDUCE;
						dr[1] =Mapping.Pos.LockAction.REDUCE + " (-)";
						dt.Rows.Add(dr);

						dr =dt.NewRow();
						dr[0] =Mapping.Pos.LockAction.REMAIN;
						dr[1] =Mapping.Pos.LockAction.REMAIN + " (Want to Sell)";
						dt.Rows.Add(dr);

						dr =dt.NewRow();
						dr[0] =Mapping.Pos.LockAction.UNLOCK;
						dr[1] =Mapping.Pos.LockAction.UNLOCK;
						dt.Rows.Add(dr);					
						break;
					case FixedValueKind.PosReqCommand : 
						dr =dt.NewRow();
						dr[0] =Mapping.Pos.ReqCommand.REQUEST;
						dr[1] =Mapping.Pos.ReqCommand.REQUEST;
						dt.Rows.Add(dr);

						dr =dt.NewRow();
						dr[0] =Mapping.Pos.ReqCommand.MAX;
						dr[1] =Mapping.Pos.ReqCommand.MAX;
						dt.Rows.Add(dr);

						dr =dt.NewRow();
						dr[0] =Mapping.Pos.ReqCommand.MIN;
						dr[1] =Mapping.Pos.ReqCommand.MIN;
						dt.Rows.Add(dr);					
						break;
				}
						
				// Inserted at index 0 as in Mapping_DT. A strAddRow1 equal to a fixed code such as
				// 'Y' would violate the primary key, and the exception is logged.
				if(IsAddRow1==true)
				{
					dr = dt.NewRow();					
					dr["Code"] =strAddRow1.Trim();
					dr["Desc1"] = strAddRow1.Trim();		
					if(dr.RowState==System.Data.DataRowState.Detached)
					{		
						dt.Rows.InsertAt(dr,0);			
					}					
				}
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load " + FixedValueKind0.ToString() + "] Exception. " + e.Message , true);
			}
		}


		
		/// <summary>
		/// Selects the back end that RTQry_DT and RTUpdate_DT switch on.
		/// </summary>
		public enum  RTKind
		{
			FIXOMS,
			FIXOMSHK,
			DCFIXOMS,
			FIXOMSFE,
			IOMS
		}

		public static bool RTQry_DT_Show(ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName  , ref string QueryTime , ref string strErrMsg )
		{
			return RTQry_DT_Show(ref dtRT , tbNameRT , strSQLRT ,  strName  , ref QueryTime , ref strErrMsg , false );		
		}
		/// <summary>
		/// Passes RTKind.FIXOMSFE to the RTKind overload for the query.
		/// </summary>
		public static bool RTQry_DT_Show(ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName  , ref string QueryTime , ref string strErrMsg  , bool IsMsgAppend)
		{
			RTKind RTKind0;
			try
			{			
				string strGroup = Global.ConnData.Group;
				RTKind0 = RTKind.FIXOMSFE;
				return RTQry_DT_Show(RTKind0 , ref dtRT , tbNameRT , strSQLRT ,  strName  , ref QueryTime , ref strErrMsg , IsMsgAppend);	
			}
			catch(System.Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true , IsMsgAppend);
			}
			return false;
		}

		/// <summary>
		/// After a successful query, clears the result's constraints and makes string comparisons
		/// case-insensitive. Later Select calls and filters on the result then ignore letter case,
		/// and keys from the query no longer block edits.
		/// </summary>
		public static bool RTQry_DT_Show(RTKind RTKind0 , ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName  , ref string QueryTime , ref string strErrMsg  , bool IsMsgAppend)
		{
			try
			{
				if(RTQry_DT(RTKind0,ref dtRT , tbNameRT , strSQLRT ,  strName , ref QueryTime , ref strErrMsg ,  IsMsgAppend)==false)
					return false;
				dtRT.Constraints.Clear();
				dtRT.CaseSensitive = false;
				return true;
			}
			catch(System.Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true  , IsMsgAppend);
			}
			return false;
			
		}

		public static bool RTQry_DT_Add(ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName  )
		{
			return RTQry_DT_Add(ref dtRT , tbNameRT , strSQLRT , strName , false );
		}
		public static bool RTQry_DT_Add(ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName  , bool IsMsgAppend)
		{
			try
			{			
				string strGroup = Global.ConnData.Group;
				LogUtil.Msg.MsgWinLog("[" + strName +"] Fail. ( Add ) Global.ConnData.Group is invalid." , true  , IsMsgAppend);
				return false;
			}
			catch(System.Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true  , IsMsgAppend);
			}
			return false;			
		}
		/// <summary>
		/// Supplies a local strErrMsg, so the caller never sees the message.
		/// </summary>
		public static bool RTQry_DT_Add(RTKind RTKind0 , ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName  , bool IsMsgAppend)
		{
			string strErrMsg = "";
			return RTQry_DT_Add(RTKind0 , ref dtRT , tbNameRT , strSQLRT ,  strName  , ref strErrMsg , IsMsgAppend);
		}
		/// <summary>
		/// An Add is allowed only when the existence query returns no rows; any row means the key
		/// is already taken. Example: 0 rows gives true, and 1 row gives false with 'Data already
		/// existed !!'. A failed query shows its strErrMsg.
		/// </summary>
		public static bool RTQry_DT_Add(RTKind RTKind0 , ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName  , ref string strErrMsg , bool IsMsgAppend )
		{
			try
			{
				string QueryTime = ""; 
				if(RTQry_DT(RTKind0,ref dtRT , tbNameRT , strSQLRT ,  strName , ref QueryTime , ref strErrMsg ,  IsMsgAppend)==false)
				{
					LogUtil.Msg.MsgWinLog(strErrMsg , true , IsMsgAppend);
					return false;
				}

				if(dtRT.Rows.Count <= 0)
				{
					return true;
				}
				strErrMsg = "[" + strName +"] Fail. ( Add ) Data already existed !!";
				LogUtil.Msg.MsgWinLog(strErrMsg , true  , IsMsgAppend);
				return false;
			}
			catch(System.Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true  , IsMsgAppend);
			}
			return false;
		}

		public static bool RTQry_DT_Modify(ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName  )
		{
			return RTQry_DT_Modify(ref dtRT , tbNameRT , strSQLRT , strName , false );
		}
		public static bool RTQry_DT_Modify(ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName  , bool IsMsgAppend)
		{
			try
			{			
				string strGroup = Global.ConnData.Group;
				LogUtil.Msg.MsgWinLog("[" + strName +"] Fail. ( Modify ) Global.ConnData.Group is invalid." , true  , IsMsgAppend);
				return false;
			}
			catch(System.Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true  , IsMsgAppend);
			}
			return false;			
		}
		/// <summary>
		/// A Modify needs exactly one matching row. One row gives true. Zero rows report 'No data
		/// found' and several report 'Multi Data found', each shown through MsgWinLog.
		/// </summary>
		public static bool RTQry_DT_Modify(RTKind RTKind0 , ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName  , bool IsMsgAppend)
		{
			try
			{
				if(RTQry_DT(RTKind0,ref dtRT , tbNameRT , strSQLRT ,  strName , IsMsgAppend)==false)
					return false;
				if(dtRT.Rows.Count == 1)
				{
					return true;
				}
				else if(dtRT.Rows.Count == 0)
				{
					LogUtil.Msg.MsgWinLog("[" + strName +"] Fail. ( Modify ) No data found." , true , IsMsgAppend);
					return false;
				}
				else if(dtRT.Rows.Count > 1 )
				{
					LogUtil.Msg.MsgWinLog("[" + strName +"] Fail. ( Modify ) Multi Data found." , true  , IsMsgAppend);
					return false;
				}
				
			}
			catch(System.Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true  , IsMsgAppend);
			}
			return false;
		}
		

		public static bool RTQry_DT(ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName )
		{
			return RTQry_DT(ref dtRT , tbNameRT , strSQLRT , strName , false );
		}
		public static bool RTQry_DT(ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName , bool IsMsgAppend)
		{
			try
			{			
				string strGroup = Global.ConnData.Group;
				LogUtil.Msg.MsgWinLog("[" + strName +"] Fail. Global.ConnData.Group is invalid." , true  , IsMsgAppend);
				return false;
			}
			catch(System.Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true  , IsMsgAppend);
			}
			return false;			
		}
		public static bool RTQry_DT(RTKind RTKind0 , ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName   , bool IsMsgAppend)
		{
			string QueryTime=""; string strErrMsg="";
			return RTQry_DT(RTKind0 , ref dtRT , tbNameRT , strSQLRT ,  strName ,  ref QueryTime , ref strErrMsg , IsMsgAppend);
		}
		/// <summary>
		/// Logs the kind, table name and SQL before switching on RTKind0. The default branch
		/// reports an invalid kind.
		/// </summary>
		public static bool RTQry_DT(RTKind RTKind0 , ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strName ,  ref string QueryTime , ref string strErrMsg , bool IsMsgAppend)
		{
			try
			{
				Global.loggerLog.Info("___[SQLQry_DT] " + RTKind0.ToString() + " , " + tbNameRT + " , " + strSQLRT);		
				switch(RTKind0)
				{
					default :
						LogUtil.Msg.MsgWinLog("[" + strName +"] Fail. RTKind is invalid." , true , IsMsgAppend);
						break;
				}//switch End
			}
			catch(System.Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true , IsMsgAppend);
			}
			return false;
		}


		#region Update Remoting
		public static bool RTUpdate_DT_Add(ref DataTable dtRT , ref DataTable dtOther1 , string strSQLRT , 
												string strName , string strPKRT ,string strPKNoChangeRT , bool IsMsgShowWin)
		{
			return RTUpdate_DT_Add( ref dtRT ,ref dtOther1 , strSQLRT , strName , strPKRT ,strPKNoChangeRT , IsMsgShowWin , false);
		}
		public static bool RTUpdate_DT_Add(ref DataTable dtRT , ref DataTable dtOther1 , string strSQLRT , 
												string strName , string strPKRT ,string strPKNoChangeRT , bool IsMsgShowWin , bool IsMsgAppend)
		{
			try
			{
				string strGroup = Global.ConnData.Group;
				LogUtil.Msg.MsgWinLog("[" + strName +"] Fail. Global.ConnData.Group is invalid." , true , IsMsgAppend);
				return false;
			}
			catch(Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true , IsMsgAppend);
			}
			return false;
		}
		public static bool RTUpdate_DT_Add(RTKind RTKind0 ,ref  DataTable dtRT , ref DataTable dtOther1 , string strSQLRT , 
			string strName , string strPKRT ,string strPKNoChangeRT , bool IsMsgShowWin, bool IsMsgAppend)
		{
			string strMsg="";
			// Passes 'Add' as strAct and a local message string the caller does not see.
			return RTUpdate_DT(RTKind0 , ref dtRT , ref dtOther1 , strSQLRT , strName , "Add" , strPKRT ,strPKNoChangeRT , IsMsgShowWin , ref strMsg, IsMsgAppend);
		}
			
		#endregion Update Remoting

		#region Delete Remoting
		public static bool RTUpdate_DT_Delete(ref DataTable dtRT , ref DataTable dtOther1, string strSQLRT , 
			string strName , string strPKRT ,string strPKNoChangeRT , bool IsMsgShowWin)
		{
			return RTUpdate_DT_Delete( ref dtRT , ref dtOther1, strSQLRT , strName , strPKRT ,strPKNoChangeRT , IsMsgShowWin , false);
		}
		public static bool RTUpdate_DT_Delete(ref DataTable dtRT , ref DataTable dtOther1, string strSQLRT , 
												string strName , string strPKRT ,string strPKNoChangeRT , bool IsMsgShowWin , bool IsMsgAppend)
		{
			try
			{
				string strGroup = Global.ConnData.Group;
				LogUtil.Msg.MsgWinLog("[" + strName +"] Fail. Global.ConnData.Group is invalid." , true , IsMsgAppend);
				return false;
			}
			catch(Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true , IsMsgAppend);
			}
			return false;
		}
		public static bool RTUpdate_DT_Delete(RTKind RTKind0 ,ref  DataTable dtRT , ref DataTable dtOther1, string strSQLRT , 
			string strName , string strPKRT ,string strPKNoChangeRT , bool IsMsgShowWin, bool IsMsgAppend)
		{
			string strMsg="";
			// Passes 'Delete' as strAct and a local message string.
			return RTUpdate_DT(RTKind0 , ref dtRT , ref dtOther1 , strSQLRT , strName , "Delete" , strPKRT ,strPKNoChangeRT , IsMsgShowWin , ref strMsg, IsMsgAppend);
		}
		#endregion Delete Remoting

		#region Modify Remoting
		public static bool RTUpdate_DT_Modify(ref DataTable dtRT , ref DataTable dtOther1, string strSQLRT , 
			string strName , string strPKRT ,string strPKNoChangeRT , bool IsMsgShowWin)
		{
			return RTUpdate_DT_Modify( ref dtRT , ref dtOther1, strSQLRT , strName , strPKRT ,strPKNoChangeRT , IsMsgShowWin , false);
		}
		public static bool RTUpdate_DT_Modify(ref DataTable dtRT , ref DataTable dtOther1, string strSQLRT , 
			string strName , string strPKRT ,string strPKNoChangeRT , bool IsMsgShowWin , bool IsMsgAppend)
		{
			try
			{
				string strGroup = Global.ConnData.Group;
				LogUtil.Msg.MsgWinLog("[" + strName +"] Fail. Global.ConnData.Group is invalid." , true , IsMsgAppend);
				return false;
			}
			catch(Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true , IsMsgAppend);
			}
			return false;
		}
		public static bool RTUpdate_DT_Modify(RTKind RTKind0 ,ref  DataTable dtRT , ref DataTable dtOther1, string strSQLRT , 
			string strName , string strPKRT ,string strPKNoChangeRT , bool IsMsgShowWin, bool IsMsgAppend)
		{
			string strMsg="";
			// Passes 'Modify' as strAct and a local message string.
			return RTUpdate_DT(RTKind0 , ref dtRT , ref dtOther1 , strSQLRT , strName , "Modify" , strPKRT ,strPKNoChangeRT , IsMsgShowWin , ref strMsg, IsMsgAppend);
		}
		#endregion Modify Remoting

		#region RTUpdate_DT
		public static bool RTUpdate_DT(ref DataTable dtRT , ref DataTable dtOther1, string strSQLRT , 
			 string strName , string strAct,string strPKRT ,string strPKNoChangeRT , bool IsMsgShowWin)
		{
			try
			{
				string strGroup = Global.ConnData.Group;
				LogUtil.Msg.MsgWinLog("[" + strName +"] Fail. Global.ConnData.Group is invalid." , true);
				return false;
			}
			catch(Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true);
			}
			return false;
		}
		public static bool RTUpdate_DT(RTKind RTKind0 ,ref  DataTable dtRT , ref DataTable dtOther1, string strSQLRT , 
			 string strName , string strAct,string strPKRT ,string strPKNoChangeRT , bool IsMsgShowWin)
		{
			string strMsg="";
			return RTUpdate_DT(RTKind0 , ref dtRT , ref dtOther1 , strSQLRT , strName , strAct , strPKRT ,strPKNoChangeRT , IsMsgShowWin , ref strMsg,false);
		}
		/// <summary>
		/// Switches on RTKind0; strAct carries 'Add', 'Delete' or 'Modify' from the wrappers above.
		/// The default branch reports an invalid kind and returns false.
		/// </summary>
		public static bool RTUpdate_DT(RTKind RTKind0 , ref  DataTable dtRT , ref DataTable dtOther1, string strSQLRT , 
			string strName , string strAct,string strPKRT ,string strPKNoChangeRT , bool IsMsgShowWin , ref string strMsg , bool IsMsgAppend)
		{
			try
			{
				switch(RTKind0)
				{
					default :
						LogUtil.Msg.MsgWinLog("[" + strName +"] Fail. RTKind is invalid." , true , IsMsgAppend);
						return false;
				}//switch End
			}
			catch(System.Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true , IsMsgAppend);
			}
			return false;
		}


		#endregion RTUpdate_DT


		/// <summary>
		/// Variant keyed by a group name. A null strDataDesc is replaced with '' before it goes
		/// into messages.
		/// </summary>
		public static bool RTQry_DT(string Group0 ,ref DataTable dtRT , string tbNameRT , string strSQLRT ,  string strDataDesc , 
		 	ref string strMsg , bool IsMsgAppend)
		{
			try
			{
				Global.loggerLog.Info("___[SQLQry_DT] " + Group0.ToString() + " , " + tbNameRT + " , " + strSQLRT);			

				strDataDesc = strDataDesc == null ? "" : strDataDesc ;			
						
				switch(Group0)
				{
					default :
						LogUtil.Msg.MsgWinLog("Fail " +  strDataDesc+ " Fail. Group is invalid." , true , IsMsgAppend);
						break;
				}//switch End
			}
			catch(System.Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true  , IsMsgAppend);
			}
			return false;
		}

		#region RTUpdate_DT
		public static bool RTUpdate_DT(ref DataTable dtRT , string strSQLRT , 
			string strDataDesc,
			ref string strMsg , bool IsMsgShowWin , bool IsMsgAppend)
		{
			// Uses the current connection group from Global.ConnData.Group.
			return RTUpdate_DT(Global.ConnData.Group, ref dtRT , strSQLRT , strDataDesc, ref strMsg , IsMsgShowWin, IsMsgAppend);
		}
		/// <summary>
		/// strDataDesc gets a trailing space for the message text. When IsMsgShowWin is false,
		/// failures go only to the log. The RTKind overloads above show their messages regardless
		/// of IsMsgShowWin.
		/// </summary>
		public static bool RTUpdate_DT(string Group0, ref DataTable dtRT , string strSQLRT , 
			string strDataDesc,
			ref string strMsg , bool IsMsgShowWin , bool IsMsgAppend)
		{
			strDataDesc = strDataDesc + " ";
			try
			{												
				switch(Group0)
				{
					default :
						Global.loggerLog.Error("Fail. " +  strDataDesc+ " RTKind is invalid.");
						if(IsMsgShowWin)
						{
							LogUtil.Msg.MsgWinLog("Fail. " +  strDataDesc+ " RTKind is invalid." , true , IsMsgAppend);
						}
						return false;
				}//switch End
			}
			catch(System.Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				if(IsMsgShowWin)
				{
					LogUtil.Msg.MsgWinLog("Exception. " + ex.Message , true, IsMsgAppend);
				}
			}
			return false;
		}
		#endregion RTUpdate_DT



		#region MsgCode 
		

		public static bool GetMsgCode_R_DT(ref DataTable dtRT_Qry , bool IsAddRow1 , string strAddRow1 , bool IsMsgShowWin , 
			ref string ErrMsg)
		{
			try
			{
				string strGroup = Global.ConnData.Group;
				
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load MsgCode] Exception. " + e.Message , true);
			}
			return false;			
		}
		#endregion MsgCode CompID



		#region CompID 

		/// <summary>
		/// Fills four shared tables in Global.MsgCodeTables in this order: the CompID list, the
		/// CompID list with a blank first row, CompID/CompSubID pairs, and CompID/ConfigID pairs,
		/// the last two with blank first rows. It stops at the first failure and logs which one
		/// failed, so the tables after it keep their earlier contents. GetCompSubID_ComboBox and
		/// GetConfigID_ComboBox filter the last two.
		/// </summary>
		public static bool GetCompID_R_DT_ALL()
		{
			try
			{
				string ErrMsg = "";
				if(GetCompID_R_DT(ref  Global.MsgCodeTables.DTRT_CompID , false , "" , true  , ref ErrMsg)==false)
				{
					Global.loggerLog.Error("Fail to get data from Remoting Service (GetCompID_R_DT / DT.DTRT_CompID)");
					return false;
				}
			
				if(GetCompID_R_DT(ref Global.MsgCodeTables.DTRT_CompID_Blank , true , "" , true  , ref ErrMsg)==false)
				{
					Global.loggerLog.Error("Fail to get data from Remoting Service (GetCompID_R_DT / DT.DTRT_CompID_Blank)"); 
					return false;
				}
				if(GetCompIDCompSubID_R_DT(ref Global.MsgCodeTables.DTRT_CompIDCompSubID_Blank , true , ref ErrMsg)==false)
				{
					Global.loggerLog.Error("Fail to get data from Remoting Service (GetCompIDCompSubID_R_DT / DT.DTRT_CompIDCompSubID_Blank)"); 
					return false;
				}
				if(GetCompIDConfigID_R_DT(ref  Global.MsgCodeTables.DTRT_CompIDConfigID_Blank , true , ref ErrMsg)==false)
				{
					Global.loggerLog.Error("Fail to get data from Remoting Service (GetCompIDConfigID_R_DT / DT.DTRT_CompIDConfigID_Blank)"); 
					return false;
				}
				return true;
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load CompID-ALL] Exception. " + e.Message , true);
			}
			return false;			
		}



		/// <summary>
		/// Loads into a new table and binds the combo. When the query fails, GetCompID_R_DT puts in
		/// an empty table with a CompID column, so the combo is emptied rather than left with stale
		/// items. Setting AccessibilityObject.Value to '' blanks the combo text.
		/// </summary>
		public static bool GetCompID_R_ComboBox(ref ComboBox comCompID , bool IsAddRow1 , string strAddRow1)
		{

			bool bRT= false;
			try
			{
				string ErrMsg = "";
				DataTable dtCompID = new DataTable();
				bRT = GetCompID_R_DT(ref dtCompID , IsAddRow1 , strAddRow1 , false , ref ErrMsg);
				
				if(comCompID!=null && dtCompID!=null)
				{
					comCompID.DataSource = dtCompID.DefaultView;
					comCompID.ValueMember = "CompID";
					comCompID.DisplayMember = "CompID";
					comCompID.AccessibilityObject.Value = "";
				}

			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load CompID] Exception. " + e.Message , true);
			}
			return bRT;
		}

		/// <summary>
		/// Same as GetCompID_R_ComboBox, but uses the caller's table and passes IsMsgShowWin and
		/// ErrMsg through.
		/// </summary>
		public static bool GetCompID_R_DTComboBox(ref ComboBox comCompID , ref DataTable dtCompID , bool IsAddRow1 , string strAddRow1 , bool IsMsgShowWin , 
												ref string ErrMsg)		
		{
			bool bRT = false;
			try
			{
				bRT = GetCompID_R_DT(ref dtCompID , IsAddRow1 , strAddRow1 , IsMsgShowWin , ref ErrMsg);
				
				if(comCompID!=null && dtCompID!=null)
				{
					comCompID.DataSource = dtCompID.DefaultView;
					comCompID.ValueMember = "CompID";
					comCompID.DisplayMember = "CompID";
					comCompID.AccessibilityObject.Value = "";
				}

			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load CompID] Exception. " + e.Message , true);
			}			
			return bRT;
		}

		/// <summary>
		/// A null table is replaced by an empty CompID table for binding. Because dtCompID is
		/// passed by value, the caller's variable stays null.
		/// </summary>
		public static void GetCompID_ComboBox(ref ComboBox comCompID , DataTable dtCompID)
		{
			
			try
			{
				if(dtCompID == null)
				{
					GetCompID_CreatDT(ref dtCompID);
				}
				if(comCompID!=null && dtCompID!=null)
				{
					comCompID.DataSource = dtCompID.DefaultView;
					comCompID.ValueMember = "CompID";
					comCompID.DisplayMember = "CompID";
					comCompID.AccessibilityObject.Value = "";
				}

			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load CompID] Exception. " + e.Message , true);
			}
		}

		/// <summary>
		/// On success, adds strAddRow1 as row 0 when asked and accepts changes. On failure, dtRT is
		/// replaced by an empty table with a CompID column, so bindings to 'CompID' still find the
		/// column.
		/// </summary>
		public static bool GetCompID_R_DT(ref DataTable dtRT , bool IsAddRow1 , string strAddRow1 , bool IsMsgShowWin , 
			ref string ErrMsg)
		{
			try
			{

				string tbNameRT = "tbClntCompID";
				string strSQLRT = "SELECT DISTINCT CompID as \"CompID\"  FROM tbClntCompID order by CompID";

				Global.loggerLog.Info("___[db][GetCompID_R_DT] ");
				if(DbHelper.RTQry_DT(ref dtRT , tbNameRT , strSQLRT ,  "Load CompID"))
				{
					if(IsAddRow1==true)
					{
						DataRow dr = dtRT.NewRow();					
						dr["CompID"] =strAddRow1;
						if(dr.RowState==System.Data.DataRowState.Detached)
						{	
							dtRT.Rows.InsertAt(dr,0);			
						}					
					}
					// AcceptChanges makes the inserted row Unchanged, so it is not treated as new
					// data.
					dtRT.AcceptChanges();
					return true;
				}
				else
				{
					GetCompID_CreatDT(ref dtRT);
				}
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load CompID] Exception. " + e.Message , true);
			}
			return false;			
		}
			
		
		public static void GetCompID_CreatDT(ref DataTable dt)
		{
			dt = new DataTable();
			dt.Columns.Add("CompID",System.Type.GetType("System.String"));
		}
		/// <summary>
		/// Reads ADServer and PassADCheck from tbSystemPara into the ref arguments, narrowed to
		/// SecurityExchange when one is given. It returns true only when both end up non-blank. The
		/// check reads the ref values, so pass them in as '' to tell 'not found' apart from a
		/// caller default.
		/// </summary>
		public static bool GetSystemParaInfo(string SecurityExchange , ref string ADServer , ref string PassADCheck)
		{
			try
			{
				Global.loggerLog.Info("[AcctMgmt][GetSystemParaInfo]");
				SecurityExchange = SecurityExchange.Trim();
				DataTable dt = null;
				string tbNameRT = "tbSystemPara";
				// The tabs and line breaks in the literal are turned into spaces, so the SQL is a
				// single line.
				string strSQLRT = "select PARANAME , PARAVALUE from tbSystemPara \r\n\t\t\t\t\t\t\t\t\twhere (PARANAME='ADServer' or PARANAME='PassADCheck')".Replace("\t"," ").Replace("\r\n"," ");
				string strSQL = "";

				if(SecurityExchange.Length > 0)
				{
					strSQL = strSQL+ "SecurityExchange='"+SecurityExchange.Replace("'","''")+"' AND ";
				}		
				// fSQL_CutAND strips the joiner. The base query already has a WHERE, so the extra
				// term is joined with ' AND '.
				strSQL = fSQL_CutAND(strSQL);
				if(strSQL != "")
				{
					strSQLRT = strSQLRT +" AND " + strSQL;
				}

				if(DbHelper.RTQry_DT(ref dt , tbNameRT , strSQLRT ,  "SystemPara" , false) && dt != null && dt.Rows.Count >0)
				{
					for(int i = 0 ; i < dt.Rows.Count ; i++)
					{
						// Rows with other PARANAME values are ignored. A later row with the same
						// name overwrites an earlier one.
						switch(dt.Rows[i]["PARANAME"].ToString().Trim())
						{
							case "ADServer" :
								ADServer = dt.Rows[i]["PARAVALUE"].ToString().Trim();
								break;
							case "PassADCheck" :
								PassADCheck = dt.Rows[i]["PARAVALUE"].ToString().Trim();
								break;
						}
					}
					if(ADServer.Length ==0 || PassADCheck.Length == 0)
					{
						Global.loggerLog.Error("[LoadData GetSystemParaInfo] ADServer/PassADCheck Not Found. (1)");
						return false;
					}
					return true;
				}
				else
				{
					Global.loggerLog.Error("[LoadData GetSystemParaInfo] ADServer/PassADCheck Not Found. (2)");
					return false;
				}							
			}
			catch(System.Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[LoadData GetSystemParaInfo] Exception. " + e.Message , true);
			}
			return false;
		}
		/// <summary>
		/// Looks up one tbBrhAuth row by BKNO and OPR, each applied only when non-blank. Anything
		/// other than exactly one row fails without touching the ref outputs; several rows are
		/// possible when a key is blank.
		/// </summary>
		public static bool GetBrhAuthInfo(string BKNO , string OPR , ref string TYPE , ref string EmployeeFlag , ref string ConfigFlag , ref string ADDomain)
		{
			try
			{
				Global.loggerLog.Info("[AcctMgmt][GetBrhAuthInfo]");
				BKNO = BKNO.Trim();
				OPR = OPR.Trim();
				DataTable dt = null;
				string tbNameRT = "tbBrhAuth";
				string strSQLRT	 = "SELECT TYPE as \"TYPE\" , EmployeeFlag as \"EmployeeFlag\" , ConfigFlag as \"ConfigFlag\" , ADDomain as \"ADDomain\" FROM tbBrhAuth ".Replace("\t"," ").Replace("\r\n"," ");
				string strSQL = "";

				if(BKNO.Length > 0)
				{
					strSQL = strSQL+ "BKNO='"+BKNO.Trim().Replace("'","''") +"' AND ";
				}		
				if(OPR.Length > 0)
				{
					strSQL = strSQL+ "OPR='"+OPR.Trim().Replace("'","''") +"' AND ";
				}
				strSQL = fSQL_CutAND(strSQL);
				if(strSQL != "")
				{
					strSQLRT = strSQLRT +" where " + strSQL;
				}

				if(DbHelper.RTQry_DT(ref dt , tbNameRT , strSQLRT ,  "BrhAuth" , false) && dt != null && dt.Rows.Count ==1)
				{
					TYPE = dt.Rows[0]["TYPE"].ToString().Trim();
					ADDomain = dt.Rows[0]["ADDomain"].ToString().Trim();
					EmployeeFlag = dt.Rows[0]["EmployeeFlag"].ToString().Trim();
					ConfigFlag = dt.Rows[0]["ConfigFlag"].ToString().Trim();
					return true;
				}
				else
				{
					Global.loggerLog.Error("[LoadData GetBrhAuthInfo] Login BKNO/OPR Not Found.");
					return false;
				}							
			}
			catch(System.Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[LoadData GetBrhAuthInfo] Exception. " + e.Message , true);
			}
			return false;			
		}

		#endregion  CompID



		#region CompSubID 


		public static void GetCompSubID_ComboBox(ref ComboBox comCompSubID , ComboBox comCompID , bool IsAddRow1Blank, ref string ErrMsg)
		{
			GetCompSubID_ComboBox(ref comCompSubID , comCompID ,  Global.MsgCodeTables.DTRT_CompIDCompSubID_Blank , IsAddRow1Blank ,  ref ErrMsg);
		}
		/// <summary>
		/// Reads the CompID text from comCompID and filters dtCompSubID for it. The inner call's
		/// ErrMsg goes to a local variable, so the caller's ErrMsg is left as it was.
		/// </summary>
		public static void GetCompSubID_ComboBox(ref ComboBox comCompSubID , ComboBox comCompID , DataTable  dtCompSubID , bool IsAddRow1Blank, ref string ErrMsg)
		{
			
			try
			{
				string CompID = "";
				if(comCompID == null)
				{
					CompID = "";
				}
				if(comCompID.AccessibilityObject.Value == null)
				{
					CompID = "";
				}
				else
				{
					CompID= comCompID.AccessibilityObject.Value.Trim();
				}
				string ErrMsg2 = "";
				GetCompSubID_ComboBox(ref comCompSubID , dtCompSubID , CompID , IsAddRow1Blank , ref ErrMsg2);				
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
			}
		}

		/// <summary>
		/// Filters dt.DefaultView to one CompID and binds the combo to it. A blank CompID uses
		/// '1=2', which matches nothing, so only the blank row shows when IsAddRow1Blank is set.
		/// Example: CompID "AB" with IsAddRow1Blank gives "CompID='AB' or CompID=''". A table has a
		/// single DefaultView, so the filter also applies to every other control bound to that
		/// view.
		/// </summary>
		public static void GetCompSubID_ComboBox(ref ComboBox comCompSubID , DataTable dt , string CompID , 
			bool IsAddRow1Blank, ref string ErrMsg)
		{
			
			try
			{
				string filter = "1=2";
				CompID = CompID.Trim();
			
				if(CompID.Length > 0)
				{									
					filter="CompID='"+CompID.Replace("'","''")+"'";
				}
				if(dt == null)
				{
					ErrMsg = "[Load CompSubID] No Data Found. Please reload dtCompSubID" ;
					Global.loggerLog.Error(ErrMsg);
					return;
				}
				if(dt.DefaultView == null)
				{
					ErrMsg = "[Load CompSubID] No Data Found. Please reload dtCompSubID" ;
					Global.loggerLog.Error(ErrMsg);
					return;
				}
				DataView dv =  dt.DefaultView;
				dv.RowFilter = filter;
				if(IsAddRow1Blank==true)
				{
					dv.RowFilter = dv.RowFilter + " or CompID=''"  ;
				}
				if(comCompSubID!=null && dv!=null)
				{
					
					comCompSubID.DataSource = dv;
					comCompSubID.ValueMember = "CompSubID";
					comCompSubID.DisplayMember = "CompSubID";

				}
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
			}
		}
		/// <summary>
		/// Loads distinct CompID/CompSubID pairs ordered by CompID. The optional blank pair at row
		/// 0 is the row that the " or CompID=''" filter in GetCompSubID_ComboBox keeps visible. On
		/// failure, dtRT becomes an empty two-column table.
		/// </summary>
		public static bool GetCompIDCompSubID_R_DT(ref DataTable dtRT , bool IsAddRow1Blank , ref string ErrMsg )
		{
			try
			{

				string tbNameRT = "tbClntCompID";
				string strSQLRT = "SELECT DISTINCT CompID as \"CompID\" , CompSubID as \"CompSubID\" FROM tbClntCompID order by CompID";

				Global.loggerLog.Info("___[db][GetCompIDCompSubID_R_DT] ");
				if(DbHelper.RTQry_DT(ref dtRT , tbNameRT , strSQLRT ,  "Load CompID/CompSubID"))
				{
					if(IsAddRow1Blank==true)
					{
						DataRow dr = dtRT.NewRow();					
						dr["CompID"] ="";
						dr["CompSubID"] ="";
						if(dr.RowState==System.Data.DataRowState.Detached)
						{	
							dtRT.Rows.InsertAt(dr,0);			
						}					
					}
					dtRT.AcceptChanges();
					return true;
				}
				else
				{
					GetCompIDCompSubID_CreatDT(ref dtRT);
				}			
			}catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
			}
			return false;			
		}
		public static void GetCompIDCompSubID_CreatDT(ref DataTable dt)
		{
			dt = new DataTable();
			dt.Columns.Add("CompID",System.Type.GetType("System.String"));
			dt.Columns.Add("CompSubID",System.Type.GetType("System.String"));
		}

		#endregion CompSubID 	


		#region ConfigID 	

		/// <summary>
		/// Reads the CompID text from comCompID and filters the shared
		/// Global.MsgCodeTables.DTRT_CompIDConfigID_Blank table for it. Inner errors go to a local
		/// ErrMsg2.
		/// </summary>
		public static void GetConfigID_ComboBox(ref ComboBox comConfigID , ComboBox comCompID , bool IsAddRow1Blank, ref string ErrMsg)
		{
			try
			{
				string CompID = "";
				if(comCompID == null)
				{
					CompID = "";
				}
				if(comCompID.AccessibilityObject.Value == null)
				{
					CompID = "";
				}
				else
				{
					CompID= comCompID.AccessibilityObject.Value.Trim();
				}
				string ErrMsg2="";
				GetConfigID_ComboBox( ref comConfigID ,  Global.MsgCodeTables.DTRT_CompIDConfigID_Blank , CompID , IsAddRow1Blank , ref  ErrMsg2);
				
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
			}
		}

		/// <summary>
		/// Same filter rules as GetCompSubID_ComboBox, including the effect on the shared view,
		/// with ConfigID as the value and display column.
		/// </summary>
		public static void GetConfigID_ComboBox(ref ComboBox comConfigID , DataTable dt , string CompID , 
			bool IsAddRow1Blank, ref string ErrMsg)
		{
			
			try
			{
				string filter = "1=2";
				CompID = CompID.Trim();
			
				if(CompID.Length > 0)
				{									
					filter="CompID='"+CompID.Replace("'","''")+"'";
				}
				if(dt.DefaultView == null)
				{
					ErrMsg = "[Load ConfigID] No Data Found. Please reload CompID" ;
					Global.loggerLog.Error(ErrMsg);
					return;
				}
				DataView dv =  dt.DefaultView;
				dv.RowFilter = filter;
				if(IsAddRow1Blank==true)
				{
					dv.RowFilter = dv.RowFilter + " or CompID=''"  ;
				}
				if(comConfigID!=null && dv!=null)
				{
					
					comConfigID.DataSource = dv;
					comConfigID.ValueMember = "ConfigID";
					comConfigID.DisplayMember = "ConfigID";

				}
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
			}
		}
		/// <summary>
		/// Loads distinct CompID/ConfigID pairs with an optional blank pair at row 0. On failure,
		/// dtRT becomes an empty two-column table.
		/// </summary>
		public static bool GetCompIDConfigID_R_DT(ref DataTable dtRT , bool IsAddRow1Blank , ref string ErrMsg )
		{
			try
			{

				string tbNameRT = "tbClntCompID";
				string strSQLRT = "SELECT DISTINCT CompID as \"CompID\" , ConfigID as \"ConfigID\" FROM tbClntCompID order by CompID";

				Global.loggerLog.Info("___[db][GetCompIDConfigID_R_DT] ");
				if(DbHelper.RTQry_DT(ref dtRT , tbNameRT , strSQLRT ,  "Load CompID/ConfigID"))
				{
					if(IsAddRow1Blank==true)
					{
						DataRow dr = dtRT.NewRow();					
						dr["CompID"] ="";
						dr["ConfigID"] ="";
						if(dr.RowState==System.Data.DataRowState.Detached)
						{	
							dtRT.Rows.InsertAt(dr,0);			
						}					
					}
					dtRT.AcceptChanges();
					return true;
				}
				else
				{
					GetCompIDConfigID_CreatDT(ref dtRT);
				}			
			}catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
			}
			return false;			
		}
		public static void GetCompIDConfigID_CreatDT(ref DataTable dt)
		{
			dt = new DataTable();
			dt.Columns.Add("CompID",System.Type.GetType("System.String"));
			dt.Columns.Add("ConfigID",System.Type.GetType("System.String"));
		}

		#endregion CompSubID 	








		#region GetStockTSEWarn_R_DT

		/// <summary>
		/// Loads tbTSEEquities rows whose UPDATETIME falls between 00:00:00 and 23:59:59 of
		/// DateTime.Today on the client clock. Only stocks with SetType or MarkW other than '0', or
		/// PrePayMark 'Y', are kept, ordered by StockNo.
		/// </summary>
		public static bool GetStockTSEWarn_R_DT(ref DataTable dtRT_Qry , bool IsAddRow1 , string strAddRow1 , bool IsMsgShowWin , 
			ref string ErrMsg)
		{
			try
			{
				Global.loggerLog.Info("___[db][GetStockTSEWarn_R_DT] ");

				string tbNameRT = "tbTSEEquities";
				// DECODE keeps a zero limit and lowers any other limit by one: 0 stays 0, and 5
				// becomes 4.
				string strSQLRT			= ("select STOCKNO as \"StockNO\" , \r\n" +
					"                    NVL(SetType,'') as \"SetType\" , \r\n" +
					"                    NVL(PrePayMark,'') as \"PrePayMark\" , \r\n" +
					"                    NVL(MarkW,'') as \"MarkW\" , \r\n" +
					"\t\t\t\t\tDECODE(OrderLimit ,0 ,OrderLimit , OrderLimit-1 ) as \"OrderLimit\" , \r\n" +
					"\t\t\t\t\tDECODE(OrdersLimit ,0 ,OrdersLimit , OrdersLimit-1 ) as \"OrdersLimit\" , \r\n" +
					"\t\t\t\t\tUPDATETIME as \"UpdateTime\"  \r\n" +
					"\t\t\t\t\tfrom tbTSEEquities ").Replace("\t"," ").Replace("\r\n"," ");
				strSQLRT = strSQLRT + " where UPDATETIME >= TO_DATE('" + DateTime.Today.ToString("yyyy/MM/dd") + " 00:00:00' , 'YYYY/MM/DD HH24:MI:SS') ";
				strSQLRT = strSQLRT + " AND UPDATETIME <= TO_DATE('" + DateTime.Today.ToString("yyyy/MM/dd") + " 23:59:59' , 'YYYY/MM/DD HH24:MI:SS') ";
				strSQLRT = strSQLRT + " AND (SetType <> '0' or MarkW <> '0' or PrePayMark = 'Y') ";
				strSQLRT = strSQLRT + " order by StockNo".Replace("\t"," ").Replace("\r\n"," ");
				if(DbHelper.RTQry_DT(ref dtRT_Qry , tbNameRT , strSQLRT ,  "Load StockTSEWarn"))
				{
					// The extra row sets only StockNO, so its other columns are null.
					if(IsAddRow1==true)
					{
						DataRow dr = dtRT_Qry.NewRow();					
						dr["StockNO"] =strAddRow1;
						if(dr.RowState==System.Data.DataRowState.Detached)
						{	
							dtRT_Qry.Rows.InsertAt(dr,0);			
						}					
					}
					dtRT_Qry.AcceptChanges();
					return true;
				}
			}
			catch(System.Exception ex)
			{
				Global.loggerLog.Error(ex.ToString());
				LogUtil.Msg.MsgWinLog("[GetStockTSEWarn_R_DT] Exception. " + ex.Message , true);
			}
			return false;			
			
		}

	
		#endregion GetStockTSEWarn_R_DT

		#region GetStockHK_R_DT
		public static int GetStockHK_R_Count()
		{
			try
			{
				string strGroup = Global.ConnData.Group;
				
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[GetStockHK_R_Count] Exception. " + e.Message , true);
			}
			return 0;
		
		}
		public static bool GetStockHK_R_DT(ref DataTable dtRT_Qry )
		{
			try
			{
				string strGroup = Global.ConnData.Group;
				
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[GetStockHK_R_DT] Exception. " + e.Message , true);
			}
			return false;
			
		}
		#endregion GetStockHK_R_DT



		#region ClientCode

		/// <summary>
		/// Binds the combo to the loaded table whether or not the query succeeded, then clears the
		/// combo text.
		/// </summary>
		public static void GetClientCode_R_DTComboBox(ref ComboBox comClientCode , ref DataTable dtClientCode , bool IsAddRow1Blank , bool IsMsgShowWin , 
			ref string ErrMsg)		
		{
			try
			{
				GetClientCode_R_DT(ref dtClientCode , IsAddRow1Blank , IsMsgShowWin , ref ErrMsg);
				
				if(comClientCode!=null && dtClientCode!=null)
				{
					comClientCode.DataSource = dtClientCode.DefaultView;
					comClientCode.ValueMember = "ClientCode";
					comClientCode.DisplayMember = "ClientCode";
					comClientCode.AccessibilityObject.Value = "";
				}

			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load ClientCode] Exception. " + e.Message , true);
			}			
		}
		/// <summary>
		/// Queries tbClient through RTKind.IOMS. The query's return value is not checked, so the
		/// blank row is added to whatever dtRT holds afterward, and that table must have a
		/// ClientCode column.
		/// </summary>
		public static void GetClientCode_R_DT(ref DataTable dtRT , bool IsAddRow1Blank , bool IsMsgShowWin , 
			ref string ErrMsg)
		{
			try
			{

				string tbNameRT = "tbClient";
				string strSQLRT = "SELECT DISTINCT ClientCode as \"ClientCode\" FROM tbClient ORDER BY ClientCode";

				Global.loggerLog.Info("[db][GetClientCode_R_DT] " +  tbNameRT +" : " + strSQLRT);
					
				DbHelper.RTQry_DT(DbHelper.RTKind.IOMS , ref dtRT , tbNameRT , strSQLRT ,  "Load ClientCode" , false);
				if(IsAddRow1Blank==true)
				{
					DataRow dr = dtRT.NewRow();					
					dr["ClientCode"] ="";
					if(dr.RowState==System.Data.DataRowState.Detached)
					{	
						dtRT.Rows.InsertAt(dr,0);			
					}					
				}
				dtRT.AcceptChanges();
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[Load CompID] Exception. " + e.Message , true);
			}			
		}



		#endregion ClientCode


		/// <summary>
		/// Finds ID and AccountName for a broker/account pair, first from tbTradingAcct. When
		/// either result is blank, it looks again in BI0102, whose aliases give the same BrokerID,
		/// Account, ID and AccountName columns, so the same lookup works on both results.
		/// </summary>
		public static void GetTradingAcct_IDName(string BrokerID , string Account ,  ref string ID , 
												ref string AccountName)
		{
			try
			{
				DataTable dtTradingAcct = null;
				string ErrMsg = "";
				GetTradingAcct_R_DT(ref dtTradingAcct , BrokerID , Account ,false , ref ErrMsg);
				GetTradingAcct_IDName(dtTradingAcct,BrokerID , Account ,ref  ID , ref AccountName);
				// The second lookup overwrites both outputs, including one the first lookup
				// already found.
				if(ID.Trim().Length == 0 || AccountName.Trim().Length == 0)
				{
					GetBI0102_R_DT(ref dtTradingAcct , BrokerID , Account , false , ref ErrMsg);
					GetTradingAcct_IDName(dtTradingAcct,BrokerID , Account ,ref  ID , ref AccountName);
				}
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("Exception. " + e.Message , true);
			}
		}
		/// <summary>
		/// Uses the first row that matches both keys. No match sets both outputs to ''. A null
		/// table or a blank key returns with the outputs untouched.
		/// </summary>
		public static void GetTradingAcct_IDName(DataTable dt, string BrokerID , string Account , 
			ref string ID , ref string AccountName)
		{
			try
			{
				if(dt == null)
				{
					return;
				}
				BrokerID = BrokerID.Trim().Replace("'","''");
				Account = Account.Trim().Replace("'","''");
				if(BrokerID.Length <= 0)
				{
					return;
				}
				if(Account.Length <= 0)
				{
					return;
				}

				DataRow [] dr = dt.Select("BrokerID='" + BrokerID.Trim().Replace("'","''")+ "' and Account='" + Account.Trim().Replace("'","''")+"'" ); 
				if(dr.Length ==0)
				{
					ID ="";
					AccountName = "";
				}
				else
				{
					ID = dr[0]["ID"].ToString().Trim();					
					AccountName =dr[0]["AccountName"].ToString().Trim();
				}
			}
			catch(Exception e)
			{
				Global.loggerLog.Info(e.ToString());
				LogUtil.Msg.MsgWinLog("[LoadData TradingAcct-ID/Name] Exception. " + e.Message , true);
			}
		}
		/// <summary>
		/// Builds the tbTradingAcct query, adding a WHERE only for non-blank keys; with both keys
		/// blank, the whole table is loaded. Example: BrokerID 'B1' with a blank Account gives "...
		/// FROM TBTRADINGACCT  where BrokerID='B1'". The result comes back through dtRT, queried
		/// with RTKind.IOMS.
		/// </summary>
		public static void GetTradingAcct_R_DT(ref DataTable dtRT , string BrokerID , string Account , bool IsMsgShowWin , 
			ref string ErrMsg)
		{
			try
			{
				Global.loggerLog.Info("[AcctMgmt][LoadDataTradingAcct]");
				
				string Group = Global.ConnData.Group;

				BrokerID = BrokerID.Trim();
				Account = Account.Trim();

				string tbNameRT = "tbTradingAcct";
				string strSQLRT = "SELECT BrokerID as \"BrokerID\" , Account as \"Account\", ID as \"ID\" , AccountName as \"AccountName\" , PassNettermCheck as \"PassNettermCheck\" FROM TBTRADINGACCT ".Replace("\t"," ").Replace("\r\n"," ");
				string strSQL = "";

				if(BrokerID.Length > 0)
				{
					strSQL = strSQL+ "BrokerID='"+BrokerID.Trim().Replace("'","''") +"' AND ";
				}		
				if(Account.Length > 0)
				{
					strSQL = strSQL+ "Account='"+Account.Trim().Replace("'","''") +"' AND ";
				}		
				strSQL = fSQL_CutAND(strSQL);
				if(strSQL != "")
				{
					strSQLRT = strSQLRT +" where " + strSQL;
				}

				DbHelper.RTQry_DT(DbHelper.RTKind.IOMS , ref dtRT , tbNameRT , strSQLRT ,  "TradingAcct" , false);
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[LoadData TradingAcct] Exception. " + e.Message , true);
			}

		}
		/// <summary>
		/// Same pattern for BI0102. Its base query already has a WHERE with fixed TRADE_KIND,
		/// ID_CHK_NO and LOGIN_TYPE conditions, so the key terms join with ' and '. The aliases
		/// rename BRK_ID, CST_ACCOUNT, Login_ID and CST_SNAME to the tbTradingAcct column names. It
		/// uses the RTQry_DT overload without an RTKind.
		/// </summary>
		public static void GetBI0102_R_DT(ref DataTable dtRT , string BrokerID , string Account , bool IsMsgShowWin , 
			ref string ErrMsg)
		{
			try
			{
				Global.loggerLog.Info("[AcctMgmt][LoadDataTradingAcct]");
				
				string Group = Global.ConnData.Group;

				BrokerID = BrokerID.Trim();
				Account = Account.Trim();

				string tbNameRT = "BI0102";
				string strSQLRT = "select BRK_ID as \"BrokerID\" , CST_ACCOUNT as \"Account\", Login_ID as \"ID\" , CST_SNAME as \"AccountName\" \r\n\t\t\t\t\t\t\t\t\tfrom bi0102 \r\n\t\t\t\t\t\t\t\t\tWHERE TRADE_KIND = '1' AND ID_CHK_NO = '0' AND LOGIN_TYPE = '1' \r\n\t\t\t\t\t\t\t\t\t".Replace("\t"," ").Replace("\r\n"," ");
				string strSQL = "";

				if(BrokerID.Length > 0)
				{
					strSQL = strSQL+ "BRK_ID='"+BrokerID.Trim().Replace("'","''") +"' AND ";
				}		
				if(Account.Length > 0)
				{
					strSQL = strSQL+ "CST_ACCOUNT='"+Account.Trim().Replace("'","''") +"' AND ";
				}		
				strSQL = fSQL_CutAND(strSQL);
				if(strSQL != "")
				{
					strSQLRT = strSQLRT +" and " + strSQL;
				}

				DbHelper.RTQry_DT(ref dtRT , tbNameRT , strSQLRT , "BI0102");
			}
			catch(Exception e)
			{
				Global.loggerLog.Error(e.ToString());
				LogUtil.Msg.MsgWinLog("[LoadData TradingAcct] Exception. " + e.Message , true);
			}

		}
	}
}
