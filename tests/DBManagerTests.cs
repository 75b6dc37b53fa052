/*
 * Exercises the database wrapper against a private copy of the Access database shipped beside the
 * test assembly. The constructor copies that file to a random temp path and opens it through the
 * Jet OLE DB provider, and Dispose closes the connection before deleting the copy. Tests read the
 * measure table through SelectMeasures, write rows either as a filled DataTable or as raw SQL, and
 * then check what the table holds.
 */
using System;
using System.Data;
using System.IO;
using JallaLor;
using Xunit;

namespace DVWorks.Tests
{
    public class DBManagerTests : IDisposable
    {
        /// <summary>
        /// The random name gives each test its own file, because xUnit builds a new class instance
        /// for every test, so tests never share or overwrite one database.
        /// </summary>
        readonly string m_strDBFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".mdb");
        readonly CDBManager m_clDBManager = new CDBManager();

        public DBManagerTests()
        {
            // Copying keeps inserts away from the shipped file; File.Copy throws if the target
            // already exists, which a random name makes unlikely.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(DBManagerTests).Assembly.Location), "DV-Works.mdb"), m_strDBFile);
            Assert.True(m_clDBManager.OpenDB("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + m_strDBFile, false));
        }

        public void Dispose()
        {
            // The connection is closed before the delete so the database file is no longer held
            // open when it is removed.
            m_clDBManager.CloseDB();
            File.Delete(m_strDBFile);
        }

        DataTable SelectMeasures()
        {
            DataTable dtData;
            Assert.True(m_clDBManager.SelectCmdByQuery(string.Format("Select * from [{0}]", CTable.NAME_MEASURE), out dtData));
            return dtData;
        }

        [Fact]
        public void MeasurementsAreStoredAndComeBackNumbered()
        {
            DataTable dtData = SelectMeasures();
            // The shipped measure table starts empty, and the numbering checks below depend on
            // that.
            Assert.Equal(0, dtData.Rows.Count);
            var dtTime = new DateTime(2026, 3, 4, 5, 6, 7);
            for (int nRow = 0; nRow < 2; nRow++)
            {
                DataRow drRow = dtData.NewRow();
                drRow[CColumn.tblMeasure.me_Time.ToString()] = dtTime;
                // Each row gets a different viscosity (1234.5 and 1235.5), so the second row can
                // be told apart after the round trip.
                drRow[CColumn.tblMeasure.me_Viscosity.ToString()] = 1234.5 + nRow;
                drRow[CColumn.tblMeasure.me_SamplingTime.ToString()] = "00:01:30";
                dtData.Rows.Add(drRow);
            }

            // The rows are added to the table returned by the select, so they carry its schema;
            // me_No is never set, and the test expects the database to number the rows itself.
            Assert.True(m_clDBManager.ExcuteCmd(CTable.NAME_MEASURE, dtData));

            dtData = SelectMeasures();
            Assert.Equal(2, dtData.Rows.Count);
            // me_No comes back as long values 1 and 2, in the order the rows were added to an
            // empty table.
            Assert.Equal(1L, dtData.Rows[0][CColumn.tblMeasure.me_No.ToString()]);
            Assert.Equal(2L, dtData.Rows[1][CColumn.tblMeasure.me_No.ToString()]);
            Assert.Equal(dtTime, dtData.Rows[1][CColumn.tblMeasure.me_Time.ToString()]);
            Assert.Equal(1235.5, dtData.Rows[1][CColumn.tblMeasure.me_Viscosity.ToString()]);
            Assert.Equal("00:01:30", dtData.Rows[1][CColumn.tblMeasure.me_SamplingTime.ToString()]);
        }

        [Fact]
        public void ExcuteQueryOledbCommitsOnlyAGoodStatement()
        {
            Assert.True(m_clDBManager.ExcuteQueryOledb("INSERT INTO tblMeasure (me_Viscosity) VALUES (12.5)"));
            // An empty statement and one naming a table that does not exist both return false
            // rather than throwing, and the single row counted below shows neither one added
            // anything.
            Assert.False(m_clDBManager.ExcuteQueryOledb(""));
            Assert.False(m_clDBManager.ExcuteQueryOledb("INSERT INTO tblNothing (me_Viscosity) VALUES (1)"));

            DataTable dtData = SelectMeasures();
            Assert.Equal(1, dtData.Rows.Count);
            Assert.Equal(12.5, dtData.Rows[0][CColumn.tblMeasure.me_Viscosity.ToString()]);
        }

        [Fact]
        public void OpenDBFailsForAMissingFile()
        {
            // A fresh manager is used, so the fixture's open connection is left untouched.
            Assert.False(new CDBManager().OpenDB("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + m_strDBFile + ".missing", false));
        }
    }
}
