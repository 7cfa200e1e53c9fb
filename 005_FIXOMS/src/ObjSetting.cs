/*
 * Holds shared constants and defines no behaviour: the "N"/"Y" flag values, the names of the audit
 * and row-id fields, the full .NET type names of eight primitive types, and the table and column
 * names of TKIMPORTDB. Other code refers to these names instead of repeating the string literals.
 */
using System;

namespace FIXOMS
{
    public class ObjSetting
    {
        /// <summary>
        /// DELETED_N and DELETED_Y are the one-letter flag values; DELETED, a few lines down, is a
        /// separate name string and not a flag value.
        /// </summary>
        public const string DELETED_N = "N";
        public const string DELETED_Y = "Y";
        public const string DELETED = "DELETED";
        /// <summary>
        /// BDADDUSERID/BDADDDATE and BDMODUSERID/BDMODDATE form two pairs, one for the user and
        /// date of a record's addition and one for its modification.
        /// </summary>
        public const string BDADDUSERID = "BDADDUSERID";
        public const string BDADDDATE = "BDADDDATE";//BDADDDATE 系統檔新增日期
        public const string BDMODUSERID = "BDMODUSERID";
        public const string BDMODDATE = "BDMODDATE";//BDMODDATE 系統檔修改日期
        public const string ROWID = "ROWID";

        public const int TableColumnCount = 7;

        /// <summary>
        /// Each string equals Type.FullName of the matching System type, for example
        /// typeof(decimal).FullName is "System.Decimal", so they can be compared with a type's full
        /// name.
        /// </summary>
        public const string DataTpye_String = "System.String";
        public const string DataTpye_DateTime = "System.DateTime";
        public const string DataTpye_Double = "System.Double";  // 實數 SQL ==> Float
        public const string DataTpye_Decimal = "System.Decimal"; // 實數 SQL ==> Number
        public const string DataTpye_Int32 = "System.Int32";
        public const string DataTpye_Int64 = "System.Int64";
        public const string DataTpye_Byte = "System.Byte";
        public const string DataTpye_Char = "System.Char";

        #region TKIMPORTDB

        /// <summary>
        /// Table name; every TKIMPORTDB_ constant below holds one column name of this table, and
        /// the column string is the suffix of the constant's name.
        /// </summary>
        public const string TKIMPORTDB_TABLE = "TKIMPORTDB";

        public const string TKIMPORTDB_ListID = "ListID";
        public const string TKIMPORTDB_TD_DATE = "TD_DATE";
        public const string TKIMPORTDB_TKCU_NO = "TKCU_NO";
        public const string TKIMPORTDB_TRNO_NO = "TRNO_NO";
        public const string TKIMPORTDB_STK_NO = "STK_NO";
        public const string TKIMPORTDB_COID_NO = "COID_NO";
        public const string TKIMPORTDB_SPNO_NO = "SPNO_NO";
        public const string TKIMPORTDB_CUNO_NO = "CUNO_NO";
        public const string TKIMPORTDB_CKNO_NO = "CKNO_NO";
        public const string TKIMPORTDB_BS_TYPE = "BS_TYPE";
        public const string TKIMPORTDB_STK_NAME = "STK_NAME";
        public const string TKIMPORTDB_QTY_AMT = "QTY_AMT";
        public const string TKIMPORTDB_DISPLAY_CODE = "DISPLAY_CODE";
        public const string TKIMPORTDB_SALE_NO = "SALE_NO";
        public const string TKIMPORTDB_EMP_NAME = "EMP_NAME";
        public const string TKIMPORTDB_CUST_SNAME = "CUST_SNAME";
        public const string TKIMPORTDB_PRICE_AMT = "PRICE_AMT";
        public const string TKIMPORTDB_INVEST_NOTE = "INVEST_NOTE";
        public const string TKIMPORTDB_DEAL_NOTE = "DEAL_NOTE";
        public const string TKIMPORTDB_EXECUTE_NOTE = "EXECUTE_NOTE";
        public const string TKIMPORTDB_UPDT_DATE = "UPDT_DATE";
        public const string TKIMPORTDB_USER_ID = "USER_ID";
        public const string TKIMPORTDB_UPDT_TIME = "UPDT_TIME";
        
        /// <summary>
        /// UPDT_DATE1/UPDT_TIME1/USER_ID1 and the set ending in 2 repeat the
        /// UPDT_DATE/UPDT_TIME/USER_ID trio above as two further numbered sets.
        /// </summary>
        public const string TKIMPORTDB_INVEST_RATE = "INVEST_RATE";
        public const string TKIMPORTDB_PROC_TYPE = "PROC_TYPE";
        public const string TKIMPORTDB_UPDT_DATE1 = "UPDT_DATE1";
        public const string TKIMPORTDB_UPDT_TIME1 = "UPDT_TIME1";
        public const string TKIMPORTDB_USER_ID1 = "USER_ID1";
        public const string TKIMPORTDB_UPDT_DATE2 = "UPDT_DATE2";
        public const string TKIMPORTDB_UPDT_TIME2 = "UPDT_TIME2";
        public const string TKIMPORTDB_USER_ID2 = "USER_ID2";

        #endregion
    }
}
