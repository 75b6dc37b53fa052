/*
 * Extension helpers that turn strings or objects into enums, numbers or a given type, returning
 * the caller's default instead of throwing when the value does not fit.
 */
using System;

namespace AlteVik
{
    public static class IComparableExtension
    {
        /// <summary>
        /// String을 Enum타입으로 변환
        /// </summary>
        public static TEnum ToEnum<TEnum>(this string strEnumValue, TEnum defaultValue)
        {
            // IsDefined with a string matches member names exactly and case-sensitively, so "1" or
            // "kr" give the default; a null string throws.
            if (!Enum.IsDefined(typeof(TEnum), strEnumValue))
            {
                return defaultValue;
            }

            return (TEnum)Enum.Parse(typeof(TEnum), strEnumValue);
        }

        //임의에 타입을 리턴
        public static DataType ToType<DataType>(this object objValue, DataType defaultValue)
        {
            // Succeeds only for an instance of the type or a boxed value of it; null and other
            // types, such as a boxed int asked for as long, return the default.
            if (objValue is DataType)
            {
                return (DataType)objValue;
            }

            return defaultValue;
        }

        public static int ToInt(this string strValue, int nDefault)
        {
            int nResult;

            if (!int.TryParse(strValue, out nResult))
            {
                return nDefault;
            }

            return nResult;
        }

        public static double ToDouble(this string strValue, int nDefault)
        {
            double dblResult;

            if (!double.TryParse(strValue, out dblResult))
            {
                // The int default is widened to double on return.
                return nDefault;
            }

            return dblResult;
        }
    }
}
