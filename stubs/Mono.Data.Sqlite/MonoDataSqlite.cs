// Stand-in for Mono.Data.Sqlite (the SQLite ADO.NET provider shipped with Unity's Mono): a thin
// layer over the Microsoft.Data.Sqlite package with the names the project uses.
// SqliteDataReader keeps the two Mono behaviours the table readers of ZensaRix.Db meet:
//  - GetOrdinal gives -1 for a column that is not there (the following Get* then throws);
//  - the typed getters check the value stored in the current row: GetInt32/GetInt64 want INTEGER,
//    GetFloat/GetDouble take INTEGER or REAL, GetString wants TEXT, and NULL throws
//    InvalidCastException.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using MS = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
    /// <summary>
    /// Only IDisposable here, unlike Mono's SqliteConnection, which derives from DbConnection; code
    /// typed against DbConnection or IDbConnection cannot take this class.
    /// </summary>
    public class SqliteConnection : IDisposable
    {
        internal readonly MS.SqliteConnection inner;

        public SqliteConnection()
        {
            inner = new MS.SqliteConnection();
        }

        /// <summary>connectionString: "Data Source=path".</summary>
        public SqliteConnection(string connectionString)
        {
            inner = new MS.SqliteConnection(Unpooled(connectionString));
        }

        public string ConnectionString
        {
            get { return inner.ConnectionString; }
            set { inner.ConnectionString = Unpooled(value); }
        }

        /// <summary>Like Mono's, Close really closes the file: no connection pool.</summary>
        private static string Unpooled(string connectionString)
        {
            MS.SqliteConnectionStringBuilder builder = new MS.SqliteConnectionStringBuilder(connectionString);
            builder.Pooling = false;
            return builder.ToString();
        }

        public ConnectionState State { get { return inner.State; } }

        public void Open()
        {
            inner.Open();
        }

        public void Close()
        {
            inner.Close();
        }

        public SqliteCommand CreateCommand()
        {
            return new SqliteCommand(null, this);
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    /// <summary>
    /// Mono's SqliteCommand derives from DbCommand. This one is only IDisposable, so it has no
    /// CommandType, Transaction or CommandTimeout.
    /// </summary>
    public class SqliteCommand : IDisposable
    {
        internal readonly MS.SqliteCommand inner = new MS.SqliteCommand();
        private SqliteConnection connection;
        private readonly SqliteParameterCollection parameters;

        public SqliteCommand() : this(null, null) { }

        public SqliteCommand(string commandText) : this(commandText, null) { }

        public SqliteCommand(string commandText, SqliteConnection connection)
        {
            parameters = new SqliteParameterCollection(inner.Parameters);
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText
        {
            get { return inner.CommandText; }
            set { inner.CommandText = value; }
        }

        public SqliteConnection Connection
        {
            get { return connection; }
            set
            {
                connection = value;
                inner.Connection = value == null ? null : value.inner;
            }
        }

        public SqliteParameterCollection Parameters { get { return parameters; } }

        public SqliteDataReader ExecuteReader()
        {
            return new SqliteDataReader(inner.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return inner.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            return inner.ExecuteScalar();
        }

        public void Dispose()
        {
            inner.Dispose();
        }
    }

    /// <summary>
    /// A plain class here, whereas Mono's SqliteParameter derives from DbParameter; only the name
    /// and the value can be set.
    /// </summary>
    public class SqliteParameter
    {
        internal readonly MS.SqliteParameter inner;

        public SqliteParameter(string parameterName, object value)
        {
            inner = new MS.SqliteParameter(parameterName, value ?? DBNull.Value);
        }

        internal SqliteParameter(MS.SqliteParameter p)
        {
            inner = p;
        }

        public string ParameterName
        {
            get { return inner.ParameterName; }
            set { inner.ParameterName = value; }
        }

        public object Value
        {
            get { return inner.Value; }
            set { inner.Value = value ?? DBNull.Value; }
        }
    }

    /// <summary>
    /// Mono's collection derives from DbParameterCollection. This one offers only Count, Add,
    /// AddWithValue and Clear, with no indexer and no removal.
    /// </summary>
    public class SqliteParameterCollection
    {
        private readonly MS.SqliteParameterCollection inner;

        internal SqliteParameterCollection(MS.SqliteParameterCollection inner)
        {
            this.inner = inner;
        }

        public int Count { get { return inner.Count; } }

        public SqliteParameter Add(SqliteParameter parameter)
        {
            inner.Add(parameter.inner);
            return parameter;
        }

        public SqliteParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SqliteParameter(parameterName, value));
        }

        public void Clear()
        {
            inner.Clear();
        }
    }

    public class SqliteDataReader : DbDataReader
    {
        private readonly MS.SqliteDataReader inner;

        internal SqliteDataReader(MS.SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public override bool Read() { return inner.Read(); }
        public override bool NextResult() { return inner.NextResult(); }
        public override bool HasRows { get { return inner.HasRows; } }
        public override int FieldCount { get { return inner.FieldCount; } }
        public override bool IsClosed { get { return inner.IsClosed; } }
        public override int RecordsAffected { get { return inner.RecordsAffected; } }
        public override int Depth { get { return inner.Depth; } }
        public override void Close() { inner.Close(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>The column's index, or -1 when the result has no such column.</summary>
        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < inner.FieldCount; i++)
                if (string.Equals(inner.GetName(i), name, StringComparison.Ordinal)) return i;
            for (int i = 0; i < inner.FieldCount; i++)
                if (string.Equals(inner.GetName(i), name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        public override string GetName(int ordinal) { return inner.GetName(Check(ordinal)); }
        public override string GetDataTypeName(int ordinal) { return inner.GetDataTypeName(Check(ordinal)); }
        public override Type GetFieldType(int ordinal) { return inner.GetFieldType(Check(ordinal)); }
        public override bool IsDBNull(int ordinal) { return inner.IsDBNull(Check(ordinal)); }
        public override object GetValue(int ordinal) { return inner.GetValue(Check(ordinal)); }
        public override int GetValues(object[] values) { return inner.GetValues(values); }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override bool GetBoolean(int ordinal) { return Integer(ordinal) != 0; }
        public override byte GetByte(int ordinal) { return Convert.ToByte(Integer(ordinal)); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(Integer(ordinal)); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(Integer(ordinal)); }
        public override long GetInt64(int ordinal) { return Integer(ordinal); }
        public override float GetFloat(int ordinal) { return (float)Real(ordinal); }
        public override double GetDouble(int ordinal) { return Real(ordinal); }
        public override decimal GetDecimal(int ordinal) { return (decimal)Real(ordinal); }

        public override string GetString(int ordinal)
        {
            Stored(ordinal, typeof(string));
            return inner.GetString(ordinal);
        }

        public override char GetChar(int ordinal) { return GetString(ordinal)[0]; }
        public override DateTime GetDateTime(int ordinal) { return inner.GetDateTime(Check(ordinal)); }
        public override Guid GetGuid(int ordinal) { return inner.GetGuid(Check(ordinal)); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return inner.GetBytes(Check(ordinal), dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return inner.GetChars(Check(ordinal), dataOffset, buffer, bufferOffset, length);
        }

        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        private int Check(int ordinal)
        {
            if (ordinal < 0 || ordinal >= inner.FieldCount) throw new IndexOutOfRangeException("No column at index " + ordinal);
            return ordinal;
        }

        /// <summary>The storage class of the current row's value: long, double, string, byte[] or DBNull.</summary>
        private Type StorageOf(int ordinal)
        {
            Check(ordinal);
            return inner.IsDBNull(ordinal) ? typeof(DBNull) : inner.GetFieldType(ordinal);
        }

        private void Stored(int ordinal, Type wanted)
        {
            Type stored = StorageOf(ordinal);
            if (stored != wanted)
                throw new InvalidCastException("Column " + inner.GetName(ordinal) + " holds " + stored.Name + ", not " + wanted.Name);
        }

        private long Integer(int ordinal)
        {
            Stored(ordinal, typeof(long));
            return inner.GetInt64(ordinal);
        }

        private double Real(int ordinal)
        {
            Type stored = StorageOf(ordinal);
            if (stored == typeof(long)) return inner.GetInt64(ordinal);
            Stored(ordinal, typeof(double));
            return inner.GetDouble(ordinal);
        }
    }
}
