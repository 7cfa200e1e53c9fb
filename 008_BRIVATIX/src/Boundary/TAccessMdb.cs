namespace BRIVATIX.Boundary {
    using System;
    using System.IO;
    using System.Data.OleDb;
    using System.Windows.Forms;

    public class TAccessMdb {
        static String DefaultMdbFilePath = Path.Combine(Global.BRIVATIXPath, "DB");
        public static String MdbFileName;

        /// <summary>
        /// 開啟Access 連線
        /// </summary>
        /// <param name="MdbFilePath"></param>
        /// <returns></returns>
        public static OleDbConnection OpenMdbFile(string MdbFilePath) {
            OleDbConnection myOleDbConnection = new OleDbConnection("Provider = Microsoft.Jet.OLEDB.4.0;Data Source = " + MdbFilePath);
            try {
                // A failed open shows the error and returns null rather than throwing.
                myOleDbConnection.Open();
            } catch (Exception ex) {
                myOleDbConnection = null;
                MessageBox.Show(ex.Message);
            }
            return myOleDbConnection;
        }

        public static void Execute(String SqlText){
            // MdbFileName is resolved under the DB folder of Global.BRIVATIXPath.
            String MdbFilePath = Path.Combine(DefaultMdbFilePath,MdbFileName);
            // The using block closes the connection after the command.
            using (OleDbConnection myConnection = OpenMdbFile(MdbFilePath)) {
                // A failed open skips the command with no further error.
                if (myConnection == null)
                    return;
                OleDbCommand myCommand = myConnection.CreateCommand();
                myCommand.CommandText = SqlText;
                myCommand.ExecuteNonQuery();
            }
        }
    }
}
