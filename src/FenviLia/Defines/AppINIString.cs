namespace AlteVik.AppDefines
{
    /// <summary>
    /// INI string 정의
    /// </summary>
    public class AppINIString
    {
        /// <summary>
        /// 기본 세션 이름
        /// </summary>
        public const string SESSION_APP = "APP";

        /// <summary>
        /// 언어 키 이름
        /// </summary>
        public const string KEY_LANGUAGE = "LANGUAGE";
    }
}
