/*
 * Application-wide helpers for a Windows Forms program: fixed paths under the startup folder, the
 * current language setting, INI access through the Win32 profile functions, and form utilities.
 * Caption lookup chains together: LoadCaption walks a form's controls, each lookup resolves
 * AutoDetect to the thread culture, builds a path under the Caption folder from the language and
 * an optional file name, and reads the text through WinAPI.GetInIStrValue with the form name as
 * section and the control or column name as key. The other helpers export a grid to CSV or Excel,
 * read the build time from the executable header, count modal forms and turn on grid double
 * buffering.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace AlteVik
{
    public static class AppPath
    {
        /// <summary>
        /// Config.ini파일의 전체경로
        /// </summary>
        public static string AppConfigFilePath
        {
            get
            {
                // Resolves to the startup folder's Config\config.ini and is recomputed on every
                // read.
                return Path.Combine(Path.Combine(Application.StartupPath, "Config"), "config.ini");
            }
        }

        /// <summary>
        /// Caption 파일의 전체경로
        /// </summary>
        public static string AppCaptionPath
        {
            get
            {
                // Folder holding the per-language caption files read by AppFunctions.
                return Path.Combine(Application.StartupPath, "Caption");
            }
        }
    }

    public static class AppFormat
    {
        /// <summary>
        /// 시스템 등록 DateTime String 형식
        /// </summary>
        public static string ShortDateTime
        {
            get
            {
                System.Globalization.DateTimeFormatInfo dfi = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
                // Joins the current culture's short date and short time patterns with a space,
                // e.g. M/d/yyyy h:mm tt under en-US.
                return string.Format("{0} {1}", dfi.ShortDatePattern, dfi.ShortTimePattern);
            }
        }
    }

    public class AppInformation
    {
        public class Default
        {
            //Default Language
            /// <summary>
            /// Default Language
            /// </summary>
            public static AppDefines.AppCountryCodeName Language { get; set; }
        }
    }

    public static class WinAPI
    {
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string sect, string key, string val, string file);
        /// <summary>
        /// Unicode marshalling lets the StringBuilder receive non-ASCII caption text.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string sect, string key, string def, System.Text.StringBuilder val, int size, string file);

        /// <summary>
        /// ini 파일의 string을 읽어옴
        /// </summary>
        /// <param name="strSect">세션명</param>
        /// <param name="strKey">키명</param>
        /// <param name="strDefault">기본값</param>
        /// <param name="strFile">ini파일전체경로</param>
        public static string GetInIStrValue(string strSect, string strKey, string strDefault, string strFile)
        {
            // A missing file returns the default without calling the API.
            if (File.Exists(strFile) == false)
            {
                return strDefault;
            }

            // The API copies at most 254 characters into this 255-character buffer, since the
            // count includes the terminating null, so longer values are cut.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(255);
            GetPrivateProfileString(strSect, strKey, strDefault, sb, 255, strFile);
            // Turns the literal two-character sequences \r\n written in the file into real line
            // breaks, so a single INI line can hold a multi-line caption.
            sb.Replace("\\r\\n", Environment.NewLine); //개행문자 표시용
            return sb.ToString();
        }

        /// <summary>
        /// ini 파일의 integer을 읽어옴
        /// </summary>
        /// <param name="strSect">세션명</param>
        /// <param name="strKey">키명</param>
        /// <param name="nDefault">기본값</param>
        /// <param name="strFile">ini파일전체경로</param>
        public static int GetInIIntValue(string strSect, string strKey, int nDefault, string strFile)
        {
            int nRet = 0;

            if (File.Exists(strFile) == false)
            {
                return nDefault;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder(255);
            // The default is passed as text so a missing key yields it back for the conversion
            // below.
            GetPrivateProfileString(strSect, strKey, nDefault.ToString(), sb, 255, strFile);
            // A non-numeric value in the file makes Convert.ToInt32 throw FormatException, which
            // is not caught here.
            nRet = Convert.ToInt32(sb.ToString());
            return nRet;
        }

        /// <summary>
        /// ini파일의 값을 바꿈
        /// </summary>
        /// <param name="strSect">세션명</param>
        /// <param name="strKey">키명</param>
        /// <param name="strVal">값</param>
        /// <param name="strFile">ini파일전체경로, null이면 Config.INI로 표시</param>
        public static void SetInIValue(string strSect, string strKey, string strVal, string strFile = null)
        {
            // A null path writes to config.ini.
            if (strFile == null)
            {
                strFile = AppPath.AppConfigFilePath;
            }

            // The API creates the file, section or key when absent; its return value is not
            // checked.
            WritePrivateProfileString(strSect, strKey, strVal, strFile);
        }
    }

    public static class AppFunctions
    {
        /// <summary>
        /// ini 파일의 캡션을 읽어옴
        /// </summary>
        /// <param name="enumCountry">국가코드</param>
        /// <param name="strFormName">폼이름</param>
        /// <param name="strControlName">컨트롤 이름</param>
        /// <param name="strCapFileName">캡션파일명</param>
        public static string GetCaptionFromControlName(AppDefines.AppCountryCodeName enumCountry, string strFormName,
            string strControlName, string strCapFileName = "")
        {
            string strFilePath = "";
            string strCaption = "";

            // AutoDetect is resolved on each call from the thread culture, so it never ends up in
            // a file name.
            if (enumCountry == AppDefines.AppCountryCodeName.AutoDetect)
            {
                enumCountry = GetSystemLanguage();
            }

            // With no file name the path is Caption\KR.cap for Korean; with one, e.g. main.cap, it
            // becomes Caption\KR\main.cap inside a language folder.
            if (strCapFileName == "")
            {
                strCapFileName = string.Format("{0}.cap", enumCountry);
            }
            else
            {
                strCapFileName = string.Format("{0}\\{1}", enumCountry, strCapFileName);
            }

            strFilePath = Path.Combine(AppPath.AppCaptionPath, strCapFileName);
            // The empty default makes a missing file or key return empty text, which LoadCaption
            // treats as keeping the current text.
            strCaption = WinAPI.GetInIStrValue(strFormName, strControlName, string.Empty, strFilePath);

            return strCaption;
        }

        /// <summary>
        /// ini 파일의 캡션을 읽어옴
        /// </summary>
        /// <param name="strSession">세션명</param>
        /// <param name="strKey">키명</param>
        /// <param name="strDefault">기본값</param>
        /// <param name="strCapFileName">캡션파일명</param>
        public static string GetCaption(AppDefines.AppCountryCodeName enumCountry, string strSession, string strKey,
            string strDefault, string strCapFileName = "")
        {
            string strFilePath = "";
            string strCaption = "";

            if (enumCountry == AppDefines.AppCountryCodeName.AutoDetect)
            {
                enumCountry = GetSystemLanguage();
            }

            if (strCapFileName == "")
            {
                strCapFileName = string.Format("{0}.cap", enumCountry);
            }
            else
            {
                strCapFileName = string.Format("{0}\\{1}", enumCountry, strCapFileName);
            }

            strFilePath = Path.Combine(AppPath.AppCaptionPath, strCapFileName);
            // Unlike the control-name variant, the caller's default is returned when the file or
            // key is missing.
            strCaption = WinAPI.GetInIStrValue(strSession, strKey, strDefault, strFilePath);

            return strCaption;
        }

        /// <summary>
        /// ini 파일의 캡션을 읽어옴(Language 정보 자동)
        /// </summary>
        /// <param name="strSession">세션명</param>
        /// <param name="strKey">키명</param>
        /// <param name="strDefault">기본값</param>
        /// <param name="strCapFileName">캡션파일명</param>
        public static string GetCaption(string strSession, string strKey, string strDefault, string strCapFileName = "")
        {
            // Uses the stored language, which the overload above turns into the system language
            // when it is AutoDetect.
            AppDefines.AppCountryCodeName enumCountry = AppInformation.Default.Language;
            string strCaption = string.Empty;

            strCaption = GetCaption(enumCountry, strSession, strKey, strDefault, strCapFileName);

            return strCaption;
        }

        /// <summary>
        /// 컨트롤 캡션을 읽어옴(Language 정보 자동)
        /// </summary>
        /// <param name="strParentFormName">폼이름</param>
        /// <param name="ctrlControls">폼클래스</param>
        /// <param name="strCapFileName">캡션파일명</param>
        public static void LoadCaption(string strParentFormName, Control.ControlCollection ctrlControls, string strCapFileName = "")
        {
            // Walks only this collection; deeper children are reached through the container branch
            // of the per-control overload.
            foreach (Control ctrlControl in ctrlControls)
            {
                LoadCaption(strParentFormName, ctrlControl, strCapFileName);
            }
            return;
        }

        /// <summary>
        /// 컨트롤 캡션을 읽어옴(Language 정보 자동)
        /// </summary>
        /// <param name="strParentFormName">폼이름</param>
        /// <param name="ctrlControl">컨트롤클래스</param>
        /// <param name="strCapFileName">캡션파일명</param>
        private static void LoadCaption(string strParentFormName, Control ctrlControl, string strCapFileName = "")
        {
            string strCaption;

            // Exact type comparison: a class derived from Panel or the other listed containers is
            // not recursed into and is captioned as a plain control.
            if (ctrlControl.GetType() == typeof(Panel) ||
                 ctrlControl.GetType() == typeof(GroupBox) ||
                 ctrlControl.GetType() == typeof(TableLayoutPanel) ||
                 ctrlControl.GetType() == typeof(TabControl) ||
                 ctrlControl.GetType() == typeof(TabPage))
            {
                strCaption = GetCaptionFromControlName(AppInformation.Default.Language, strParentFormName, ctrlControl.Name, strCapFileName);

                // An empty lookup leaves the designer text unchanged.
                if (strCaption != "")
                {
                    ctrlControl.Text = strCaption;
                }

                //Container하위의 컨트롤 설정
                foreach (Control child in ctrlControl.Controls)
                {
                    LoadCaption(strParentFormName, child, strCapFileName);
                }

                return;
            }

            // For a grid only the column headers are captioned, not the grid's own Text.
            if (ctrlControl.GetType() == typeof(DataGridView))
            {
                foreach (DataGridViewColumn dataGridViewColumn in ((DataGridView)ctrlControl).Columns)
                {
                    // Section is the form name and key the column Name; the current HeaderText is
                    // the default, so columns without an entry keep their header.
                    strCaption = GetCaption(AppInformation.Default.Language, strParentFormName, dataGridViewColumn.Name, dataGridViewColumn.HeaderText, strCapFileName);
                    if (string.IsNullOrEmpty(strCaption) == false)
                    {
                        dataGridViewColumn.HeaderText = strCaption;
                    }
                }
            }
            else
            {
                // Any other control gets its Text from the key equal to its Name.
                strCaption = GetCaptionFromControlName(AppInformation.Default.Language, strParentFormName, ctrlControl.Name, strCapFileName);

                if (strCaption != "")
                {
                    ctrlControl.Text = strCaption;
                }
            }
        }

        /// <summary>
        /// 시스템 언어 얻기
        /// </summary>
        private static AppDefines.AppCountryCodeName GetSystemLanguage()
        {
            // Culture name such as ko-KR or en-US; this is the formatting culture, not the UI
            // culture.
            string strLanguage = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
            AppDefines.AppCountryCodeName enumCountry;

            // Only the exact name ko-KR maps to KR; every other culture name maps to UN.
            switch (strLanguage)
            {
                case "ko-KR":
                    enumCountry = AppDefines.AppCountryCodeName.KR;
                    break;
                default:
                    enumCountry = AppDefines.AppCountryCodeName.UN;
                    break;
            }
            return enumCountry;
        }

        /// <summary>
        /// 프로그램 빌드 시각 구하기
        /// </summary>
        public static DateTime RetrieveLinkerTimestamp()
        {
            // GetCallingAssembly is the assembly of the method that called this one, so the time
            // read is that assembly's build time.
            string filePath = Assembly.GetCallingAssembly().Location;
            const int c_PeHeaderOffset = 60;
            const int c_LinkerTimestampOffset = 8;
            byte[] b = new byte[2048];
            Stream s = null;

            try
            {
                s = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                // Only the first 2048 bytes are read, so the header fields below must lie within
                // them.
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            // In the PE format, offset 60 of the DOS header holds the file offset of the PE
            // signature; the COFF TimeDateStamp lies 8 bytes after it, past the 4-byte signature
            // and the 2-byte machine and section-count fields.
            int i = BitConverter.ToInt32(b, c_PeHeaderOffset);
            int secondsSince1970 = BitConverter.ToInt32(b, i + c_LinkerTimestampOffset);
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            // TimeDateStamp counts seconds since the Unix epoch in UTC.
            dt = dt.AddSeconds(secondsSince1970);
            // Only the whole-hour part of the local offset is added, e.g. a UTC+9 zone adds 9
            // hours and a UTC+5:30 zone adds 5.
            dt = dt.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(dt).Hours);
            return dt;
        }

        /// <summary>
        /// 현재 열려있는 Modal폼 갯수
        /// </summary>
        public static int GetAppCurrentModalOpenCount()
        {
            FormCollection realOpenedFormCollection = Application.OpenForms;
            int nRet = 0;
            foreach (Form f in realOpenedFormCollection)
            {
                // Counts forms shown with ShowDialog; one dialog open over the main form gives 1.
                if (f.Modal == true)
                {
                    nRet++;
                }
            }
            return nRet;
        }

        /// <summary>
        /// DataGridView Export File
        /// </summary>
        public static bool ExportCSVFile(DataGridView dgvList, string strFilePath, int nStartColumnIndex = 0)
        {
            bool blResult = false;
            bool blComma = false;

            try
            {
                // An empty grid writes no file and returns false without a message.
                if (dgvList.RowCount > 0)
                {
                    string strTemp = "";
                    DataGridViewRow dataGridViewRow = new DataGridViewRow();
                    // Overwrites any existing file and writes in the system's default ANSI code
                    // page.
                    StreamWriter outputFile = new StreamWriter(strFilePath, false, System.Text.Encoding.Default);

                    //ColumnHeaderText Write
                    blComma = false;
                    // Hidden columns and those before nStartColumnIndex are skipped in the header
                    // and in the rows alike, so each data line lines up with the header.
                    for (int nCol = nStartColumnIndex; nCol <= dgvList.ColumnCount - 1; nCol++)
                    {
                        if (dgvList.Columns[nCol].Visible == true)
                        {
                            if (blComma == true)
                            {
                                outputFile.Write(",");
                            }

                            outputFile.Write(dgvList.Columns[nCol].HeaderText);
                            blComma = true;
                        }
                    }
                    outputFile.WriteLine();

                    //DataGridView Content Write
                    for (int nRow = 0; nRow <= dgvList.Rows.Count - 1; nRow++)
                    {
                        blComma = false;
                        // A line break goes before every row after the first, so the last row has
                        // no trailing newline.
                        if (nRow > 0)
                        {
                            outputFile.WriteLine();
                        }

                        dataGridViewRow = dgvList.Rows[nRow];
                        for (int nCol = nStartColumnIndex; nCol <= dgvList.ColumnCount - 1; nCol++)
                        {
                            if (dgvList.Columns[nCol].Visible == true)
                            {
                                if (blComma == true)
                                {
                                    outputFile.Write(",");
                                }

                                strTemp = dataGridViewRow.Cells[nCol].FormattedValue.ToString();
                                // A value with a comma is wrapped in quotes with inner quotes
                                // doubled, e.g. a,"b becomes "a,""b"; values without a comma are
                                // written as they are, quotes included.
                                strTemp = strTemp.Contains(",") ? "\"" + strTemp.Replace("\"", "\"\"") + "\"" : strTemp; //`콤마`가 있으면 `따옴표`로
                                // Line breaks are replaced after quoting so each grid row stays on
                                // one line of the file.
                                strTemp = strTemp.Replace(Environment.NewLine, " "); //`줄바꿈`을       `공백`으로

                                outputFile.Write(strTemp);
                                blComma = true;
                            }
                        }

                    }
                    outputFile.Close();

                    blResult = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                blResult = false;
            }

            return blResult;
        }

        /// <summary>
        /// DataGridView Export File
        /// </summary>
        public static bool ExportExcelFile(DataGridView dgvList, string strFilePath, int nStartColumnIndex = 0)
        {
            Excel.Application objExcel = null;
            Excel.Workbook objWorkbook = null;
            Excel.Worksheet objWorksheet = null;

            bool blResult = false;
            // Index of the last grid column, used as an inclusive loop bound.
            int nColForResult = dgvList.ColumnCount - 1;

            try
            {
                // Starts a hidden Excel instance through COM interop; if it cannot start, the
                // catch shows the error and returns false.
                objExcel = new Excel.Application();
                objExcel.Visible = false;
                objWorkbook = objExcel.Workbooks.Add(Missing.Value);
                objWorksheet = (Excel.Worksheet)objWorkbook.Worksheets[1];

                //******************************
                //제목 쓰기(수정시 .Cells[1, 1] 준수)
                //******************************
                int nXlsCol = 1;
                // nXlsCol advances only for visible columns, so hidden ones leave no gaps; e.g.
                // grid columns 0 to 3 with column 1 hidden fill sheet columns 1 to 3.
                for (int nCol = nStartColumnIndex; nCol <= nColForResult; nCol++)
                {
                    if (dgvList.Columns[nCol].Visible == true)
                    {
                        objWorksheet.Cells[1, nXlsCol] = dgvList.Columns[nCol].HeaderText;
                        nXlsCol++;
                    }
                }

                //******************************
                //그리드 내용
                //******************************
                for (int nRow = 0; nRow < dgvList.Rows.Count; nRow++)
                {
                    nXlsCol = 1;
                    for (int nCol = nStartColumnIndex; nCol <= nColForResult; nCol++)
                    {
                        if (dgvList.Columns[nCol].Visible == true)
                        {
                            // Sheet cells are 1-based and row 1 holds the headers, so grid row 0
                            // lands on sheet row 2.
                            objWorksheet.Cells[2 + nRow, nXlsCol] = dgvList.Rows[nRow].Cells[nCol].FormattedValue;
                            nXlsCol++;
                        }
                    }
                }

                objWorksheet.UsedRange.Columns.AutoFit();
                // SaveCopyAs writes the file without renaming the workbook, and Close(false) then
                // discards it without a save prompt.
                objWorkbook.SaveCopyAs(strFilePath);
                objWorkbook.Close(false, Type.Missing, Type.Missing);

                blResult = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                blResult = false;
            }
            finally
            {
                // Quit runs on both success and failure before the COM references are released, so
                // the hidden Excel process is asked to exit.
                if (objExcel != null)
                {
                    objExcel.Quit();
                }

                if (objWorksheet != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objWorksheet);
                }

                if (objWorkbook != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objWorkbook);
                }

                if (objExcel != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(objExcel);
                }

                objWorksheet = null;
                objWorkbook = null;
                objExcel = null;
            }

            return blResult;
        }

        /// <summary>
        /// DataGridView Flickering 해결
        /// </summary>
        public static void DoubleBuffered(this DataGridView dgv, bool blSetting)
        {
            Type dgvType = dgv.GetType();
            // DoubleBuffered is a protected Control property; GetProperty with NonPublic on the
            // runtime type finds it through inheritance.
            System.Reflection.PropertyInfo pi = dgvType.GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            pi.SetValue(dgv, blSetting, null);
        }
    }
}
