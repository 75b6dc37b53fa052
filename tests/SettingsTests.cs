/*
 * Checks how settings are stored and read: INI values through WinAPI, the language kept in the app
 * configuration file, and captions loaded from a caption file into form controls. Each test
 * creates the file it needs and deletes it in a finally block, while the configuration and caption
 * tests also change the shared AppInformation.Default language.
 */
using System.IO;
using System.Windows.Forms;
using AlteVik;
using AlteVik.AppDefines;
using Xunit;

namespace DVWorks.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void WinAPIWritesAndReadsIniValues()
        {
            string strFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            try
            {
                WinAPI.SetInIValue("Port", "Name", "/dev/ttyS0", strFile);
                WinAPI.SetInIValue("Port", "Baud", "9600", strFile);
                // The section and key differ from the first write only in case, and the reads
                // below show they are matched without regard to case, so this write replaces Name
                // with COM3.
                WinAPI.SetInIValue("port", "name", "COM3", strFile);

                Assert.Equal("COM3", WinAPI.GetInIStrValue("Port", "Name", "none", strFile));
                // The integer read parses the stored text 9600, with the section and key again
                // given in a different case.
                Assert.Equal(9600, WinAPI.GetInIIntValue("PORT", "BAUD", 0, strFile));
                // A missing key and a missing file both return the given default, for strings and
                // integers alike.
                Assert.Equal("none", WinAPI.GetInIStrValue("Port", "Parity", "none", strFile));
                Assert.Equal("none", WinAPI.GetInIStrValue("Port", "Name", "none", strFile + ".missing"));
                Assert.Equal(5, WinAPI.GetInIIntValue("Port", "Baud", 5, strFile + ".missing"));
            }
            finally
            {
                File.Delete(strFile);
            }
        }

        [Fact]
        public void LanguageIsSavedAndLoadedAgain()
        {
            // The configuration folder is created first so the save has a directory to write into.
            Directory.CreateDirectory(Path.GetDirectoryName(AppPath.AppConfigFilePath));
            try
            {
                AppInformation.Default.Language = AppCountryCodeName.KR;
                AppConfiguration.SaveAppConfiguration();
                // The language is changed after saving, so the assertion proves that the load read
                // KR back from the file rather than finding the value still in memory.
                AppInformation.Default.Language = AppCountryCodeName.UN;

                AppConfiguration.LoadAppConfiguration();

                Assert.Equal(AppCountryCodeName.KR, AppInformation.Default.Language);
            }
            finally
            {
                // Only the file is removed; the directory created above stays in place.
                File.Delete(AppPath.AppConfigFilePath);
            }
        }

        [Fact]
        public void CaptionsComeFromTheCaptionFile()
        {
            // The caption file sits in a folder named after the language, UN, which the test
            // selects below, and LoadCaption is given only the file name.
            string strCapFile = Path.Combine(AppPath.AppCaptionPath, "UN\\Tests.cap");
            Directory.CreateDirectory(Path.GetDirectoryName(strCapFile));
            // The file has one section for the form plus a MESSAGE section, and the expected
            // Viscosity shows that the spaces around = in the lblTitle entry are trimmed.
            File.WriteAllText(strCapFile, "[FormTest]\nlblTitle = Viscosity\ncolTime=Time\n[MESSAGE]\nPORT=Port error\n");
            try
            {
                AppInformation.Default.Language = AppCountryCodeName.UN;
                // The label sits inside a panel, so LoadCaption has to reach nested controls, and
                // grid column headers are looked up by column name.
                var pnlMain = new Panel();
                var lblTitle = new Label { Name = "lblTitle", Text = "-" };
                pnlMain.Controls.Add(lblTitle);
                var dgvList = new DataGridView();
                dgvList.Columns.Add("colTime", "-");
                dgvList.Columns.Add("colOther", "Other");
                var frmTest = new Form();
                frmTest.Controls.Add(pnlMain);
                frmTest.Controls.Add(dgvList);

                AppFunctions.LoadCaption("FormTest", frmTest.Controls, "Tests.cap");

                Assert.Equal("Viscosity", lblTitle.Text);
                Assert.Equal("Time", dgvList.Columns[0].HeaderText);
                // colOther has no entry in the section, so its header keeps the text it already
                // had.
                Assert.Equal("Other", dgvList.Columns[1].HeaderText);
                Assert.Equal("Port error", AppFunctions.GetCaption("MESSAGE", "PORT", "", "Tests.cap"));
                // A key missing from the section falls back to the given default.
                Assert.Equal("none", AppFunctions.GetCaption("MESSAGE", "MISSING", "none", "Tests.cap"));
            }
            finally
            {
                File.Delete(strCapFile);
            }
        }
    }
}
