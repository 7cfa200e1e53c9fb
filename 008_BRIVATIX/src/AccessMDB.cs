/*
 * Holds one shared SQLite connection for the program and runs SQL text through it. Connect must
 * succeed before doSQL or doQuerySQL are called, because they all use the static conn, and each
 * Connect call builds a new connection. Errors in Connect and in the query methods are written to
 * Global.swLog and flushed instead of being thrown. Callers therefore see only a false return, an
 * unchanged ref value, or a result set that may be empty.
 */
using System;
using System.Data;
using Mono.Data.Sqlite;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using System.Windows.Forms;

namespace BRIVATIX
{
    public class AccessMDB
    {

        /// <summary>
        /// Set only by a successful Connect and read through isConnect.
        /// </summary>
        private static bool isConn;
        public static SqliteConnection conn;
        /// <summary>
        /// Each doQuerySQL call replaces this with a fresh DataSet, so a set returned earlier is
        /// not touched by later queries.
        /// </summary>
        private static DataSet dataSet;

        public static bool Connect(string mdbFile)
        {
            string ConnectionString = "Data Source=" + mdbFile;
            conn = new SqliteConnection(ConnectionString);
            try
            {
                conn.Open();
                // A new (empty) file gets its tables from the schema beside it (DB/BRIVATIX.sql).
                if (new System.IO.FileInfo(mdbFile).Length == 0) new SqliteCommand(System.IO.File.ReadAllText(System.IO.Path.ChangeExtension(mdbFile, ".sql")), conn).ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Global.swLog.WriteLine("MDB Error : " + e.Message + "\r\n" + e.StackTrace + "\r\n" + ConnectionString);
                Global.swLog.Flush();
                // On failure the field is cleared, so later doSQL calls run against a null
                // connection and end in their own catch blocks.
                conn = null;
                return false;
            }
            isConn = true;
            return true;
        }

        public static bool isConnect()
        {
            return isConn;
        }

        public static void Disconnect()
        {
            conn.Close();
        }

        public static void doSQL(string sqlCmd)
        {
            try
            {
                SqliteCommand command = new SqliteCommand(sqlCmd, conn);
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Global.swLog.WriteLine("Access doSQL ERROR:" + sqlCmd + e.Message);
                Global.swLog.WriteLine(e.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        public static void doSQL(string sqlCmd, ref object rtnExecuteScalar)
        {
            try
            {
                SqliteCommand command = new SqliteCommand(sqlCmd, conn);
                // When the command throws, the ref argument keeps the value the caller passed in.
                // A query with no rows gives null from ExecuteScalar.
                rtnExecuteScalar = command.ExecuteScalar();
            }
            catch (Exception e)
            {
                Global.swLog.WriteLine("Access doSQL ERROR:" + sqlCmd + e.Message);
                Global.swLog.WriteLine(e.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
        }

        public static DataSet doQuerySQL(string targetTable, string sqlCmd)
        {
            try
            {
                dataSet = new DataSet();
                var adapter = new SqliteDataAdapter(sqlCmd, conn);
                // The rows land in a table named targetTable inside the new DataSet. On an error
                // the set built so far is still returned, so the result is never null.
                adapter.Fill(dataSet, targetTable);
            }
            catch (Exception e)
            {
                Global.swLog.WriteLine("Access doSQL ERROR:" + sqlCmd + e.Message);
                Global.swLog.WriteLine(e.StackTrace);
                Global.swLog.WriteLine("");
                Global.swLog.Flush();
            }
            return dataSet;
        }

    }
}
