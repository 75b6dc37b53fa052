/*
 * Loads and saves the one persisted setting, the interface language, between
 * AppInformation.Default.Language and the APP section of config.ini, creating an empty file on
 * first load.
 */
using System.IO;

namespace AlteVik
{
    public class AppConfiguration
    {
        /// <summary>
        /// Application configuration 정보 읽기
        /// </summary>
        public static bool LoadAppConfiguration()
        {
            //config 파일이 없으면 생성
            if (File.Exists(AppPath.AppConfigFilePath) == false)
            {
                // File.Create returns an open stream; closing it at once releases the handle so
                // the INI API can write the file later. The Config folder must already exist.
                File.Create(AppPath.AppConfigFilePath).Close();
            }

            string strTemp = string.Empty;
            strTemp = WinAPI.GetInIStrValue(AppDefines.AppINIString.SESSION_APP, AppDefines.AppINIString.KEY_LANGUAGE, "",
                        AppPath.AppConfigFilePath);
            // Unknown, empty or differently cased text falls back to AutoDetect; Save writes the
            // enum name, e.g. KR, which this parse reads back.
            AppInformation.Default.Language = strTemp.ToEnum(AppDefines.AppCountryCodeName.AutoDetect);

            return true;
        }

        /// <summary>
        /// Application configuration 정보 저장
        /// </summary>
        public static bool SaveAppConfiguration()
        {
            //언어타입
            string strTemp = string.Empty;
            strTemp = AppInformation.Default.Language.ToString();
            WinAPI.SetInIValue(AppDefines.AppINIString.SESSION_APP, AppDefines.AppINIString.KEY_LANGUAGE, strTemp,
                        AppPath.AppConfigFilePath);

            return true;
        }
    }
}
