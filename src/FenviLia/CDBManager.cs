/*
 * Wraps one OLE DB connection: OpenDB opens it, then queries, transacted statements and DataTable
 * write-backs all run on it until CloseDB. Errors are mostly caught as OleDbException and turned
 * into a message box and a false return, while ExcuteQueryOledb rolls back without a message.
 * CompactAccessDB works on a file path and does not touch the shared connection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.IO;

namespace JallaLor
{
    public class  CDBManager
    {
        /// <summary>
        /// The one connection shared by every method; OpenDB must have opened it before any other
        /// call uses it.
        /// </summary>
        OleDbConnection m_dbConnection = new OleDbConnection();

        /// <summary>
        /// DB Open
        /// </summary>
        /// <param name="blShowError">에러메세지박스 출력여부</param>
        public bool OpenDB(string strConnectionString, bool blShowError = true)
        {
            bool blResult = false;

            try
            {
                // The connection string can only be set while the connection is closed; on an open
                // one this throws an exception other than OleDbException, which is not caught
                // here.
                m_dbConnection.ConnectionString = strConnectionString;
                m_dbConnection.Open();
                blResult = true;
            }
            catch (OleDbException ex)
            {
                if (blShowError == true)
                {
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                blResult = false;
            }

            return blResult;
        }


        /// <summary>
        /// CloseDB
        /// </summary>
        public void CloseDB()
        {
            try
            {
                if (m_dbConnection == null)
                {
                    return;
                }

                m_dbConnection.Close();
            }
            catch (OleDbException)
            {
            }
        }

        // <summary>
        // 질의문 Retrun DataTable
        // </summary>
        public bool SelectCmdByQuery(string strQuery, out DataTable dtData)
        {
            bool blResult = false;

            // Created before the try so callers get an empty table, never null, when the query
            // fails.
            dtData = new DataTable();

            try
            {
                OleDbCommand cmdCom = new OleDbCommand(strQuery, m_dbConnection);

                OleDbDataReader cOleDbReader = cmdCom.ExecuteReader();

                dtData.Load(cOleDbReader);

                blResult = true;
            }
            catch (OleDbException ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return blResult;
        }

        // <summary>
        // Excute
        // </summary>
        public bool ExcuteCmd(string strTableName, DataTable dtData)
        {
            bool blResult = false;

            try
            {
                blResult = ExcuteByDataTableOledb(dtData, strTableName);
            }
            catch (OleDbException ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return blResult;
        }

        // <summary>
        // 질의문 Excute
        // </summary>
        public bool ExcuteQueryOledb(string strQuery)
        {
            bool blResult = false;

            // The transaction starts before the empty check, so an empty or null query is rolled
            // back and returns false.
            OleDbTransaction trans = m_dbConnection.BeginTransaction();

            if (string.IsNullOrEmpty(strQuery))
            {
                trans.Rollback();
                return blResult;
            }

            try
            {
                OleDbCommand cmdCom = new OleDbCommand(strQuery, m_dbConnection);
                // An OLE DB command on a connection with a pending local transaction must be
                // enlisted in it, otherwise ExecuteNonQuery throws.
                cmdCom.Transaction = trans;
                cmdCom.ExecuteNonQuery();

                trans.Commit();

                blResult = true;
            }
            catch (OleDbException)
            {
                trans.Rollback();
            }

            return blResult;
        }

        /// <summary>
        /// Access DB Compact
        /// </summary>
        public void CompactAccessDB(String strConnectionString, String strSourceFileName)
        {
            object oJetEngine = System.Activator.CreateInstance(System.Type.GetTypeFromProgID("JRO.JetEngine"));
            string tempDB = System.IO.Path.GetTempFileName();
            // GetTempFileName creates an empty file; deleting it leaves the path free for the
            // compacted copy that CompactDatabase writes there.
            System.IO.File.Delete(tempDB);
            object[] args = new object[] { strConnectionString, string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Jet OLEDB:Engine Type = 5", tempDB) };

            oJetEngine.GetType ().InvokeMember ("CompactDatabase", System.Reflection.BindingFlags.InvokeMethod, null, oJetEngine , args);
            // The source is replaced only after CompactDatabase returns, so a failed compaction
            // leaves it untouched.
            System.IO.File.Delete(strSourceFileName);
            System.IO.File.Move(tempDB, strSourceFileName);

            System.Runtime.InteropServices.Marshal.ReleaseComObject(oJetEngine);
            oJetEngine = null;
        }

        #region 기능부
        private bool ExcuteByDataTableOledb(DataTable dtData, string strTableName)
        {
            bool blResult = false;

            // Bracket-quotes the table name with any ] doubled, e.g. a]b becomes [a]]b]; a null
            // name gives [].
            string strQuery = string.Format("Select * from [{0}]", (strTableName ?? string.Empty).Replace("]", "]]"));

            if (Convert.IsDBNull(dtData))
            {
                return blResult;
            }

            try
            {
                OleDbDataAdapter DataAdapter = new OleDbDataAdapter();

                DataAdapter.SelectCommand = new OleDbCommand(strQuery, m_dbConnection);
                // The builder attaches itself to the adapter and derives INSERT, UPDATE and DELETE
                // commands from the SELECT; its variable is never read, but without it Update
                // fails on changed rows.
                OleDbCommandBuilder cmdBuilder = new OleDbCommandBuilder(DataAdapter);

                // Rows are sent according to their RowState; UPDATE and DELETE can only be
                // generated when the table has a primary key or unique column.
                DataAdapter.Update(dtData);

                blResult = true;
            }
            catch (OleDbException ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return blResult;
        }
        #endregion
    }
}
