/*
 * Shared constants: the language choice kept in settings, model name strings, and the
 * communication mode and protocol enumerations, whose protocol values are numbered explicitly from
 * 0 to 8.
 */
namespace AlteVik.AppDefines
{
    /// <summary>
    /// Language Country Code
    /// </summary>
    public enum AppCountryCodeName
    {
        /// <summary>
        /// AutoDetect is 0, so it is the value of any unset AppCountryCodeName, including the
        /// static Language property before configuration is loaded.
        /// </summary>
        AutoDetect = 0,
        UN,
        KR,
    };

    public class AppDefines
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public AppDefines()
        {
        }

        /// <summary>
        /// Model name
        /// </summary>
        public class ModelName
        {
            public const string CL1 = "CL-1";
            public const string CL2 = "CL-2";
            public const string CL3 = "CL-3";
            public const string CL_L2 = "CL-L2";
            public const string CL_R2 = "CL-R2";
            public const string CL_HA2 = "CL-HA2";
            public const string CL_HB2 = "CL-HB2";
        }
    }

    public enum CommMode
    {
        RealTime,
        PrintFormat,
    }

    public enum ProtocolType
    {
        CL1_RealTime = 0,
        CL1_PrintFormat = 1,
        CL2_RealTime = 2,
        CL2_PrintFormat = 3,
        CL3_RealTime = 4,
        CL_L2_RealTime = 5,
        CL_R2_RealTime = 6,
        CL_HA2_RealTime = 7,
        CL_HB2_RealTime = 8,
    };
}
