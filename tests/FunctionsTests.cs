/*
 * Checks the shared helper functions: string and object conversions with fallbacks, the build
 * timestamp, CSV export from a grid, the culture-based short date-time format and the count of
 * open modal dialogs. The grid and dialog tests build real WinForms controls, and the format test
 * swaps the current culture and restores it in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using AlteVik;
using AlteVik.AppDefines;
using Xunit;

namespace DVWorks.Tests
{
    public class FunctionsTests
    {
        [Fact]
        public void ConversionsGiveTheValueOrTheDefault()
        {
            // Each conversion returns the parsed value, or the given default when the text does
            // not parse: XX is not a member of the enum, and 4x2 is not an int.
            Assert.Equal(AppCountryCodeName.KR, "KR".ToEnum(AppCountryCodeName.AutoDetect));
            Assert.Equal(AppCountryCodeName.AutoDetect, "XX".ToEnum(AppCountryCodeName.AutoDetect));
            Assert.Equal(42, "42".ToInt(-1));
            Assert.Equal(-1, "4x2".ToInt(-1));
            Assert.Equal(2.5, "2.5".ToDouble(-1));
            Assert.Equal(-1.0, "abc".ToDouble(-1));
            // ToType returns the object only when it already has the default's type; a boxed int
            // asked for as a string gives the default.
            Assert.Equal("text", ((object)"text").ToType("default"));
            Assert.Equal("default", ((object)12).ToType("default"));
        }

        [Fact]
        public void RetrieveLinkerTimestampGivesTheBuildTime()
        {
            DateTime dtBuilt = AppFunctions.RetrieveLinkerTimestamp();

            // The timestamp must fall within a day either side of now, so the test assembly has to
            // have been built recently.
            Assert.InRange(dtBuilt, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
        }

        [Fact]
        public void ExportCSVFileWritesTheVisibleColumnsOverAnEarlierFile()
        {
            string strFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".csv");
            // With AllowUserToAddRows off, the grid holds only the rows added below and no blank
            // new-row line.
            var dgvList = new DataGridView { AllowUserToAddRows = false };
            dgvList.Columns.Add("colNo", "No.");
            dgvList.Columns.Add("colHidden", "Hidden");
            dgvList.Columns.Add("colViscosity", "Viscosity");
            dgvList.Columns[1].Visible = false;
            try
            {
                // With no rows, the export returns false and creates no file.
                Assert.False(AppFunctions.ExportCSVFile(dgvList, strFile));
                Assert.False(File.Exists(strFile));

                dgvList.Rows.Add("1", "secret", "1,234.5");
                dgvList.Rows.Add("2", "secret", "25.3");
                Assert.True(AppFunctions.ExportCSVFile(dgvList, strFile));
                // A second export to the same path still succeeds, and the three expected lines
                // show that it replaces the file rather than appending to it.
                Assert.True(AppFunctions.ExportCSVFile(dgvList, strFile));

                // The hidden column is dropped from both the header and the rows, and a value
                // containing a comma is wrapped in double quotes.
                Assert.Equal(new[] { "No.,Viscosity", "1,\"1,234.5\"", "2,25.3" }, File.ReadAllLines(strFile));
            }
            finally
            {
                File.Delete(strFile);
            }
        }

        [Fact]
        public void ShortDateTimeIsTheCurrentCulturesFormat()
        {
            CultureInfo clCulture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");

                // The expected value is de-DE's short date pattern dd.MM.yyyy joined by a space to
                // its short time pattern HH:mm.
                Assert.Equal("dd.MM.yyyy HH:mm", AppFormat.ShortDateTime);
            }
            finally
            {
                CultureInfo.CurrentCulture = clCulture;
            }
        }

        [Fact]
        public void GetAppCurrentModalOpenCountCountsADialog()
        {
            int nModalCount = -1;
            var frmDialog = new Form();
            // The count is taken inside Shown, while ShowDialog is still blocking, and the dialog
            // then closes itself so that ShowDialog returns.
            frmDialog.Shown += (sender, e) =>
            {
                nModalCount = AppFunctions.GetAppCurrentModalOpenCount();
                frmDialog.Close();
            };

            frmDialog.ShowDialog();

            Assert.Equal(1, nModalCount);
            // Once the dialog has closed, the count is back to zero.
            Assert.Equal(0, AppFunctions.GetAppCurrentModalOpenCount());
        }
    }
}
