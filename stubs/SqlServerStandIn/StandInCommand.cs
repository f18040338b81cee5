// A stand-in for SQL Server's client (System.Data.SqlClient) over PostgreSQL through Npgsql:
// the command rewrites LINQ to SQL's T-SQL and runs it on Npgsql (bools go as 0/1 for smallint Bit
// columns); the reader converts leniently (smallint -> bool, bigint -> int, double -> int ...).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace SqlServerStandIn
{
    public sealed class StandInCommand : DbCommand
    {
        private readonly NpgsqlCommand inner = new NpgsqlCommand();
        private StandInConnection connection;
        private StandInTransaction transaction;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (StandInConnection)value; } }
        protected override DbTransaction DbTransaction { get { return transaction; } set { transaction = (StandInTransaction)value; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbParameter CreateDbParameter() { return new NpgsqlParameter(); }
        public override void Cancel() { inner.Cancel(); }
        /// <summary>
        /// Does nothing, where SqlCommand.Prepare makes a prepared statement on the server;
        /// commands here always run unprepared.
        /// </summary>
        public override void Prepare() { }
        public override int ExecuteNonQuery() { return Ready().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Ready().ExecuteScalar(); }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new StandInDataReader(Ready().ExecuteReader(behavior));
        }

        private NpgsqlCommand Ready()
        {
            inner.Connection = connection.Inner;
            inner.Transaction = transaction == null ? null : transaction.Inner;
            // The text is rewritten on each run, and each bool parameter is replaced in place by a
            // smallint 0 or 1, so it keeps that value after the call; SqlCommand sends a bool as
            // bit without changing the parameter.
            inner.CommandText = TSqlRewriter.Rewrite(CommandText);
            foreach (NpgsqlParameter p in inner.Parameters)
            {
                if (p.Value is bool) { p.Value = (short)((bool)p.Value ? 1 : 0); p.DbType = DbType.Int16; }
            }
            return inner;
        }
    }

    public sealed class StandInDataReader : DbDataReader
    {
        private readonly DbDataReader r;

        internal StandInDataReader(DbDataReader inner) { r = inner; }

        public override int Depth { get { return r.Depth; } }
        public override int FieldCount { get { return r.FieldCount; } }
        public override bool HasRows { get { return r.HasRows; } }
        public override bool IsClosed { get { return r.IsClosed; } }
        public override int RecordsAffected { get { return r.RecordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(r.GetOrdinal(name)); } }
        public override bool Read() { return r.Read(); }
        public override bool NextResult() { return r.NextResult(); }
        public override void Close() { r.Close(); }
        // smallint holds only Bit columns: it reads as bool, also when LINQ to SQL buffers the reader
        // into a DataTable (a query run while another's reader is open).
        public override DataTable GetSchemaTable()
        {
            DataTable schema = r.GetSchemaTable();
            if (schema != null && schema.Columns.Contains("DataType"))
                foreach (DataRow row in schema.Rows)
                    if (Equals(row["DataType"], typeof(short))) row["DataType"] = typeof(bool);
            return schema;
        }
        public override IEnumerator GetEnumerator() { return r.GetEnumerator(); }
        public override string GetName(int ordinal) { return r.GetName(ordinal); }
        public override int GetOrdinal(string name) { return r.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return r.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { Type type = r.GetFieldType(ordinal); return type == typeof(short) ? typeof(bool) : type; }
        public override bool IsDBNull(int ordinal) { return r.IsDBNull(ordinal); }
        /// <summary>
        /// Any smallint reads as a bool, true for every nonzero value, where SqlDataReader returns
        /// a smallint as short.
        /// </summary>
        public override object GetValue(int ordinal) { object value = r.GetValue(ordinal); return value is short ? (object)((short)value != 0) : value; }
        public override int GetValues(object[] values)
        {
            int count = Math.Min(values.Length, r.FieldCount);
            for (int i = 0; i < count; i++) values[i] = GetValue(i);
            return count;
        }
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(r.GetValue(ordinal)); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(r.GetValue(ordinal)); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(r.GetValue(ordinal)); }
        /// <summary>
        /// The typed getters convert whatever Npgsql returns, so a bigint or double read as int
        /// succeeds unless it overflows, where SqlDataReader throws InvalidCastException when the
        /// column's type differs.
        /// </summary>
        public override int GetInt32(int ordinal) { return Convert.ToInt32(r.GetValue(ordinal)); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(r.GetValue(ordinal)); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(r.GetValue(ordinal)); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(r.GetValue(ordinal)); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(r.GetValue(ordinal)); }
        public override char GetChar(int ordinal) { return Convert.ToChar(r.GetValue(ordinal)); }
        public override string GetString(int ordinal) { return Convert.ToString(r.GetValue(ordinal)); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(r.GetValue(ordinal)); }
        public override Guid GetGuid(int ordinal) { return r.GetGuid(ordinal); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return r.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return r.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) r.Dispose();
            base.Dispose(disposing);
        }
    }
}
