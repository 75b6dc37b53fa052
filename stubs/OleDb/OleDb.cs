// Stand-in for the System.Data.OleDb types that CDBManager uses, off Windows, where Mono has no
// OLE DB and there is no Jet engine: the work is handed on to SQLite through Mono.Data.Sqlite.
// The database file is the connection string's Data Source; every SQLite error is an OleDbException.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Runtime.InteropServices;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Each wrapper holds its SQLite counterpart and forwards calls to it. Calls made through Run
    /// have any DbException rethrown as an OleDbException with the same message and error code, and
    /// Open first checks that the file exists.
    /// </summary>
    internal sealed class OleDbException : ExternalException
    {
        const int E_FAIL = unchecked((int)0x80004005);

        OleDbException(string strMessage, int nErrorCode) : base(strMessage, nErrorCode)
        {
        }

        /// <summary>
        /// Runs the SQLite work, its errors turned into OleDbException
        /// </summary>
        internal static T Run<T>(Func<T> fnWork)
        {
            try
            {
                return fnWork();
            }
            catch (DbException ex)
            {
                throw new OleDbException(ex.Message, ex.ErrorCode);
            }
        }

        internal static OleDbException FileNotFound(string strFile)
        {
            return new OleDbException(string.Format("Could not find file '{0}'.", strFile), E_FAIL);
        }
    }

    internal sealed class OleDbConnection
    {
        internal SqliteConnection m_sqlConnection;

        public string ConnectionString { get; set; }

        public void Open()
        {
            var clBuilder = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            // Only Data Source is read: Provider and every other key are ignored in this stub,
            // whereas OleDb loads the provider that the string names.
            string strFile = clBuilder.ContainsKey("Data Source") ? (string)clBuilder["Data Source"] : "";
            if (File.Exists(strFile) == false)
            {
                throw OleDbException.FileNotFound(strFile);
            }

            m_sqlConnection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = strFile }.ConnectionString);
            OleDbException.Run(() => { m_sqlConnection.Open(); return true; });
        }

        public void Close()
        {
            if (m_sqlConnection != null)
            {
                m_sqlConnection.Close();
            }
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(OleDbException.Run(() => m_sqlConnection.BeginTransaction()));
        }
    }

    internal sealed class OleDbTransaction
    {
        internal readonly SqliteTransaction m_sqlTransaction;

        internal OleDbTransaction(SqliteTransaction sqlTransaction)
        {
            m_sqlTransaction = sqlTransaction;
        }

        public void Commit()
        {
            OleDbException.Run(() => { m_sqlTransaction.Commit(); return true; });
        }

        public void Rollback()
        {
            OleDbException.Run(() => { m_sqlTransaction.Rollback(); return true; });
        }
    }

    internal sealed class OleDbCommand
    {
        internal readonly SqliteCommand m_sqlCommand;

        public OleDbCommand(string strCommandText, OleDbConnection dbConnection)
        {
            m_sqlCommand = new SqliteCommand(strCommandText, dbConnection.m_sqlConnection);
        }

        public OleDbTransaction Transaction
        {
            set { m_sqlCommand.Transaction = value.m_sqlTransaction; }
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(OleDbException.Run(() => m_sqlCommand.ExecuteReader()));
        }

        public int ExecuteNonQuery()
        {
            return OleDbException.Run(() => m_sqlCommand.ExecuteNonQuery());
        }
    }

    internal sealed class OleDbDataAdapter
    {
        internal readonly SqliteDataAdapter m_sqlAdapter = new SqliteDataAdapter();

        public OleDbCommand SelectCommand
        {
            set { m_sqlAdapter.SelectCommand = value.m_sqlCommand; }
        }

        public int Update(DataTable dtData)
        {
            return OleDbException.Run(() => m_sqlAdapter.Update(dtData));
        }
    }

    internal sealed class OleDbCommandBuilder
    {
        public OleDbCommandBuilder(OleDbDataAdapter dbAdapter)
        {
            new SqliteCommandBuilder(dbAdapter.m_sqlAdapter);
        }
    }

    /// <summary>
    /// Forwards to the SQLite reader that it wraps
    /// </summary>
    internal sealed class OleDbDataReader : DbDataReader
    {
        readonly DbDataReader m_sqlReader;

        internal OleDbDataReader(DbDataReader sqlReader)
        {
            m_sqlReader = sqlReader;
        }

        /// <summary>
        /// These members call the SQLite reader directly, without Run, so their errors arrive as
        /// SQLite exceptions rather than the OleDbException that OleDb raises.
        /// </summary>
        public override object this[int ordinal] => m_sqlReader[ordinal];
        public override object this[string name] => m_sqlReader[name];
        public override int Depth => m_sqlReader.Depth;
        public override int FieldCount => m_sqlReader.FieldCount;
        public override bool HasRows => m_sqlReader.HasRows;
        public override bool IsClosed => m_sqlReader.IsClosed;
        public override int RecordsAffected => m_sqlReader.RecordsAffected;
        public override void Close() => m_sqlReader.Close();
        public override bool GetBoolean(int ordinal) => m_sqlReader.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => m_sqlReader.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => m_sqlReader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => m_sqlReader.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => m_sqlReader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => m_sqlReader.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => m_sqlReader.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => m_sqlReader.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => m_sqlReader.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => m_sqlReader.GetEnumerator();
        public override Type GetFieldType(int ordinal) => m_sqlReader.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => m_sqlReader.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => m_sqlReader.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => m_sqlReader.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => m_sqlReader.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => m_sqlReader.GetInt64(ordinal);
        public override string GetName(int ordinal) => m_sqlReader.GetName(ordinal);
        public override int GetOrdinal(string name) => m_sqlReader.GetOrdinal(name);
        public override DataTable GetSchemaTable() => m_sqlReader.GetSchemaTable();
        public override string GetString(int ordinal) => m_sqlReader.GetString(ordinal);
        public override object GetValue(int ordinal) => m_sqlReader.GetValue(ordinal);
        public override int GetValues(object[] values) => m_sqlReader.GetValues(values);
        public override bool IsDBNull(int ordinal) => m_sqlReader.IsDBNull(ordinal);
        public override bool NextResult() => m_sqlReader.NextResult();
        public override bool Read() => m_sqlReader.Read();
    }
}
