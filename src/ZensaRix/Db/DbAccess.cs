using System;
using Mono.Data.Sqlite;

namespace ZensaRix.Db
{
    /// <summary>
    /// One open sqlite connection with at most one reader at a time: each query closes the reader
    /// of the one before. Table and column names are quoted as identifiers; values go in as
    /// parameters.
    /// </summary>
    public class DbAccess
    {
        private SqliteConnection dbConnection;
        private SqliteCommand dbCommand;
        private SqliteDataReader reader;

        /// <summary>
        /// connectionString: "Data Source=path".
        /// </summary>
        public DbAccess(string connectionString)
        {
            OpenDB(connectionString);
        }

        public void OpenDB(string connectionString)
        {
            dbConnection = new SqliteConnection(connectionString);
            dbConnection.Open();
        }

        /// <summary>
        /// Closes the reader and the connection; the object is not used again after this.
        /// </summary>
        public void CloseSqlConnection()
        {
            Close();
            if (dbConnection != null)
            {
                dbConnection.Close();
                dbConnection.Dispose();
                dbConnection = null;
            }
        }

        /// <summary>
        /// Closes the reader of the last query; the connection stays open.
        /// </summary>
        public void Close()
        {
            if (reader != null)
            {
                reader.Close();
                reader.Dispose();
                reader = null;
            }
            if (dbCommand != null)
            {
                dbCommand.Dispose();
                dbCommand = null;
            }
        }

        /// <summary>
        /// Runs sql as given and returns its reader (for a statement with no rows, a reader with
        /// none).
        /// </summary>
        public SqliteDataReader ExecuteQuery(string sqlQuery)
        {
            return Execute(sqlQuery, null);
        }

        public SqliteDataReader ReadFullTable(string tableName)
        {
            return Execute("SELECT * FROM " + Quote(tableName), null);
        }

        /// <summary>
        /// SELECT items FROM tableName WHERE col[i] operation[i] values[i] AND ... ORDER BY
        /// orderItem[i] orderOp[i], ... An operation must be one of = != &lt;&gt; &lt; &lt;= &gt; &gt;=,
        /// an order ASC or DESC; "*" in items means every column.
        /// </summary>
        public SqliteDataReader SelectWhere(string tableName, string[] items, string[] col, string[] operation, string[] values, string[] orderItem, string[] orderOp)
        {
            if (col.Length != operation.Length || col.Length != values.Length)
            {
                throw new ArgumentException("col.Length != operation.Length != values.Length");
            }
            if (orderItem.Length != orderOp.Length)
            {
                throw new ArgumentException("orderItem.Length != orderOp.Length");
            }

            string query = "SELECT ";
            for (int i = 0; i < items.Length; i++)
            {
                query += (i > 0 ? ", " : string.Empty) + ("*" == items[i] ? "*" : Quote(items[i]));
            }
            query += " FROM " + Quote(tableName);

            for (int i = 0; i < col.Length; i++)
            {
                query += (i > 0 ? " AND " : " WHERE ") + Quote(col[i]) + " " + Operation(operation[i]) + " @p" + i;
            }

            for (int i = 0; i < orderItem.Length; i++)
            {
                query += (i > 0 ? ", " : " ORDER BY ") + Quote(orderItem[i]) + " " + Order(orderOp[i]);
            }

            return Execute(query, values);
        }

        private SqliteDataReader Execute(string sql, string[] values)
        {
            Close();
            dbCommand = dbConnection.CreateCommand();
            dbCommand.CommandText = sql;
            if (values != null)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    dbCommand.Parameters.AddWithValue("@p" + i, values[i]);
                }
            }
            reader = dbCommand.ExecuteReader();
            return reader;
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private static string Operation(string op)
        {
            switch (op)
            {
                case "=":
                case "!=":
                case "<>":
                case "<":
                case "<=":
                case ">":
                case ">=":
                    return op;
            }
            throw new ArgumentException("invalid operation: " + op);
        }

        private static string Order(string op)
        {
            string upper = op.ToUpper();
            if ("ASC" == upper || "DESC" == upper)
            {
                return upper;
            }
            throw new ArgumentException("invalid order: " + op);
        }
    }
}
