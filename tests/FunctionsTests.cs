using System;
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
            Assert.Equal(AppCountryCodeName.KR, "KR".ToEnum(AppCountryCodeName.AutoDetect));
            Assert.Equal(AppCountryCodeName.AutoDetect, "XX".ToEnum(AppCountryCodeName.AutoDetect));
            Assert.Equal(42, "42".ToInt(-1));
            Assert.Equal(-1, "4x2".ToInt(-1));
            Assert.Equal(2.5, "2.5".ToDouble(-1));
            Assert.Equal(-1.0, "abc".ToDouble(-1));
            Assert.Equal("text", ((object)"text").ToType("default"));
            Assert.Equal("default", ((object)12).ToType("default"));
        }

        [Fact]
        public void RetrieveLinkerTimestampGivesTheBuildTime()
        {
            DateTime dtBuilt = AppFunctions.RetrieveLinkerTimestamp();

            Assert.InRange(dtBuilt, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
        }
    }
}
