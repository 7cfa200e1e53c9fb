/*
 * Reads and writes single settings in tblPersonSetting of GridStyle.mdb, opening a fresh
 * connection per call and closing it in a finally block. GetMDBPersonalSetting returns the stored
 * text or null. SetMDBPersonalSetting loads the whole table, inserts or replaces one row through
 * SaveDataRow, and writes the change back with a command builder.
 */
using System;
using System.Data;
using Mono.Data.Sqlite;
using System.Linq;
using System.Windows.Forms;
using BRIVATIX.Boundary;

namespace BRIVATIX
{
    public class MDBPersonalSetting
    {
        public static string GetMDBPersonalSetting(string strKey)
        {
            string strMDBFile = Global.BRIVATIXPath + "DB" + System.IO.Path.DirectorySeparatorChar + "GridStyle.mdb";
            SqliteConnection oConn = TAccessMdb.OpenMdbFile(strMDBFile);
            // The key is bound to the single positional ? placeholder rather than pasted into the
            // SQL text.
            SqliteCommand oDbCommand = new SqliteCommand("select SettingValue from tblPersonSetting where SettingKey = ?", oConn);

            oDbCommand.Parameters.Add("@SettingKey", DbType.String).Value = strKey;
            try
            {
                object objSettingValue = oDbCommand.ExecuteScalar();
                // A missing row gives null from ExecuteScalar and a NULL column gives DBNull, and
                // both return null. Any SqliteException, such as a missing table, also returns
                // null, while other exception types leave the method.
                if (objSettingValue != null && objSettingValue != DBNull.Value)
                {
                    return objSettingValue.ToString();
                }
                else{
                    return null;
                }               
            }
            catch (SqliteException )
            {
                return null;
            }
            finally
            {
                if (oConn != null && oConn.State != ConnectionState.Closed) oConn.Close();
            }       
        }

        public static int SetMDBPersonalSetting(string strKey, string strValue)
        {
            SqliteConnection oConn = null;
            try
            {
                string strMDBFile = Global.BRIVATIXPath + "DB" + System.IO.Path.DirectorySeparatorChar + "GridStyle.mdb";
                oConn = TAccessMdb.OpenMdbFile(strMDBFile);
                SqliteDataAdapter objDataAdapter = new SqliteDataAdapter("select * from tblPersonSetting", oConn); //以select指令 
                //MissingSchemaAction.AddWithKey 不可以省掉 
                System.Data.DataTable table = new DataTable();
                // AddWithKey copies the SettingKey primary key onto the DataTable, and Rows.Find
                // in SaveDataRow needs that key. Without it, SaveDataRow's catch leaves the table
                // unchanged.
                objDataAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                objDataAdapter.Fill(table);//執行
                SaveDataRow(table, strKey, strValue);

                //update
                SqliteCommandBuilder cbAccess = new SqliteCommandBuilder(objDataAdapter);
                // The command builder derives INSERT and UPDATE commands from the select, so
                // Update writes the added or changed row. The method returns 0 on success and -1
                // after a warning box on any failure.
                objDataAdapter.Update(table);

                return 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("儲存資料庫失敗\n" + ex.Message, "注意", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
            finally
            {
                if (oConn != null && oConn.State != ConnectionState.Closed) oConn.Close();
            }
        }

        public static void SaveDataRow(System.Data.DataTable datatable, string strKey, string strValue)
        {
            try
            {
                DataRow dr = datatable.Rows.Find(strKey);
                // Rows.Add fills columns by position, so the values follow the column order
                // SettingKey, SettingValue.
                if (dr == null)
                    datatable.Rows.Add(strKey, strValue);
                else
                    dr["SettingValue"] = strValue;
            }
            catch (Exception )
            {
                // Any exception leaves the table as it was and is not passed on to the caller.
                return;
            }
        }
    }
}
