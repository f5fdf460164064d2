// 替身（stand-in）：Access 的 OLE DB 提供程序（Jet/ACE）在 Mono 下没有，这里只实现 DBHelperAcc 用到的成员，
// 把工作交给 SQLite（Mono.Data.Sqlite）。连接串的 Data Source 指数据库文件，Provider 忽略；
// Access 的 "select top N ..." 改写成 SQLite 的 "... limit N"，"@@identity" 改写成 "last_insert_rowid()"。
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal class OleDbConnection : DbConnection
    {
        internal readonly SqliteConnection inner;
        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder { ConnectionString = connectionString };
            // Only Data Source is passed on, so Provider and every other key in the string are
            // dropped, whereas a real OleDbConnection loads the named provider and uses the whole
            // string.
            inner = new SqliteConnection("Data Source=" + b["Data Source"]);
        }
        public override string ConnectionString { get { return inner.ConnectionString; } set { inner.ConnectionString = value; } }
        public override string Database { get { return inner.Database; } }
        public override string DataSource { get { return inner.DataSource; } }
        public override string ServerVersion { get { return inner.ServerVersion; } }
        public override ConnectionState State { get { return inner.State; } }
        public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }
        public override void Open() { inner.Open(); }
        public override void Close() { inner.Close(); }
        public new OleDbCommand CreateCommand() { return new OleDbCommand(null, this); }
        protected override DbCommand CreateDbCommand() { return CreateCommand(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return inner.BeginTransaction(isolationLevel); }
        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }
    }

    internal class OleDbCommand : DbCommand
    {
        private readonly SqliteCommand inner = new SqliteCommand();
        private OleDbConnection connection;
        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }
        public override string CommandText
        {
            get { return inner.CommandText; }
            // The getter gives back the rewritten text rather than what was assigned, unlike the
            // real OleDbCommand; only a TOP at the very start is rewritten, so "select top 3 *
            // from t" becomes "select * from t limit 3", while a TOP in a subquery reaches SQLite
            // unchanged.
            set { inner.CommandText = value == null ? null : Regex.Replace(value, @"^\s*select\s+top\s+(\d+)\s+(.*)$", "select $2 limit $1", RegexOptions.IgnoreCase | RegexOptions.Singleline).Replace("@@identity", "last_insert_rowid()"); }
        }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }
        public new OleDbConnection Connection
        {
            get { return connection; }
            set { connection = value; inner.Connection = value == null ? null : value.inner; }
        }
        protected override DbConnection DbConnection { get { return Connection; } set { Connection = (OleDbConnection)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (SqliteTransaction)value; } }
        public override void Cancel() { inner.Cancel(); }
        public override void Prepare() { inner.Prepare(); }
        public override int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        public override object ExecuteScalar() { return inner.ExecuteScalar(); }
        protected override DbParameter CreateDbParameter() { return inner.CreateParameter(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return inner.ExecuteReader(behavior); }
    }

    internal delegate void OleDbRowUpdatedEventHandler(object sender, OleDbRowUpdatedEventArgs e);

    internal class OleDbRowUpdatedEventArgs : RowUpdatedEventArgs
    {
        public OleDbRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            : base(row, command, statementType, tableMapping) { }
        public new OleDbCommand Command { get { return (OleDbCommand)base.Command; } }
    }

    internal class OleDbDataAdapter : DbDataAdapter
    {
        public event OleDbRowUpdatedEventHandler RowUpdated;
        internal event Action<RowUpdatingEventArgs> RowUpdating;
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection) : this(new OleDbCommand(selectCommandText, selectConnection)) { }
        protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
        {
            return new OleDbRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
        }
        protected override void OnRowUpdating(RowUpdatingEventArgs value) { if (RowUpdating != null) RowUpdating(value); }
        protected override void OnRowUpdated(RowUpdatedEventArgs value) { if (RowUpdated != null) RowUpdated(this, (OleDbRowUpdatedEventArgs)value); }
    }

    internal class OleDbCommandBuilder : DbCommandBuilder
    {
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
            DataAdapter = adapter;
        }
        /// <summary>
        /// Empty here, so generated parameters take no type, size or precision from the schema,
        /// unlike the real OleDbCommandBuilder.
        /// </summary>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return GetParameterName(parameterOrdinal); }
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            OleDbDataAdapter a = (OleDbDataAdapter)adapter;
            if (adapter == DataAdapter) a.RowUpdating -= RowUpdatingHandler; else a.RowUpdating += RowUpdatingHandler;
        }
    }
}
