/*
 * Opens SQLite connections to database files and runs one non-query statement per Execute call.
 * Execute joins the static MdbFileName onto the DB folder under Global.BRIVATIXPath, so callers
 * set MdbFileName first; that field is shared by every caller. OpenMdbFile shows any failure in a
 * message box and returns null, which Execute turns into a silent return.
 */
namespace BRIVATIX.Boundary {
    using System;
    using System.IO;
    using Mono.Data.Sqlite;
    using System.Windows.Forms;

    public class TAccessMdb {
        /// <summary>
        /// Computed once, when the class is first initialized, so later changes to
        /// Global.BRIVATIXPath are not seen.
        /// </summary>
        static String DefaultMdbFilePath = Path.Combine(Global.BRIVATIXPath, "DB");
        public static String MdbFileName;

        /// <summary>
        /// 開啟Access 連線
        /// </summary>
        /// <param name="MdbFilePath"></param>
        /// <returns></returns>
        public static SqliteConnection OpenMdbFile(string MdbFilePath) {
            SqliteConnection myOleDbConnection = new SqliteConnection("Data Source=" + MdbFilePath);
            try {
                myOleDbConnection.Open();
                // A new (empty) file gets its tables from the schema beside it (DB/GridStyle.sql).
                if (new FileInfo(MdbFilePath).Length == 0) new SqliteCommand(File.ReadAllText(Path.ChangeExtension(MdbFilePath, ".sql")), myOleDbConnection).ExecuteNonQuery();
            } catch (Exception ex) {
                // Callers must check for null; Execute returns without running anything in that
                // case.
                myOleDbConnection = null;
                MessageBox.Show(ex.Message);
            }
            return myOleDbConnection;
        }

        public static void Execute(String SqlText){
            // MdbFileName is resolved under the DB folder of Global.BRIVATIXPath.
            String MdbFilePath = Path.Combine(DefaultMdbFilePath,MdbFileName);
            using (SqliteConnection myConnection = OpenMdbFile(MdbFilePath)) {
                if (myConnection == null)
                    return;
                // Runs inside the using block, so the connection is disposed after the statement,
                // even if it throws.
                SqliteCommand myCommand = myConnection.CreateCommand();
                myCommand.CommandText = SqlText;
                myCommand.ExecuteNonQuery();
            }
        }
    }
}
