/*
 * Changes a column's type by pointing the shared TAccessMdb.MdbFileName at a file and running
 * ALTER TABLE ... ALTER COLUMN through TAccessMdb.Execute.
 */
using System;
using System.Data.OleDb;

namespace BRIVATIX.Boundary
{
    public class MSAccessHelper
    {
        public void AlertColumn(string mdbName, string tableName, string columnName, string type)
        {
            TAccessMdb.MdbFileName = mdbName;
            // Only the table and column names are bracketed; type goes into the SQL text as given.
            TAccessMdb.Execute(string.Format("ALTER TABLE {0} ALTER  COLUMN {1} {2}", QuoteIdentifier(tableName), QuoteIdentifier(columnName), type));
        }

        private static string QuoteIdentifier(string name)
        {
            if (name == null)
                return null;
            // Brackets inside the name are removed, so "a]b" becomes "[ab]".
            return "[" + name.Replace("[", "").Replace("]", "") + "]";
        }
    }
}
