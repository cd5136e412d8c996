/*
 * Static helpers that take SDK wrapper properties which may be absent, so mapping code can read
 * optional fields without null checks; text comes back as string, dates as DateTime and every
 * numeric wrapper as decimal.
 */
using Interop.QBFC13;
using System;

namespace Model.Concrete
{
    /// <summary>
    /// Turns the SDK's value wrappers into plain values. A missing wrapper gives null for text and
    /// the default for dates and amounts.
    /// </summary>
    public class QBConversorType
    {
        public static string parseToString(IQBStringType value)
        {
            return value?.GetValue();
        }

        public static string parseToString(IQBIDType value)
        {
            return value?.GetValue();
        }

        public static DateTime parseToDate(IQBDateType value)
        {
            // An absent date becomes DateTime.MinValue rather than null, so callers cannot tell it
            // from a stored minimum.
            return value?.GetValue() ?? default(DateTime);
        }

        public static decimal parseToDouble(IQBAmountType value)
        {
            // An absent amount gives 0, the same as a real zero; a present 1130.0 becomes 1130m
            // through the cast to decimal.
            return (decimal)(value?.GetValue() ?? 0);
        }

        public static decimal parseToDouble(IQBPriceType value)
        {
            return (decimal)(value?.GetValue() ?? 0);
        }

        public static decimal parseToDouble(IQBQuanType value)
        {
            return (decimal)(value?.GetValue() ?? 0);
        }

        public static decimal parseToDouble(IQBPercentType value)
        {
            return (decimal)(value?.GetValue() ?? 0);
        }

        public static decimal parseToDouble(IQBFloatType value)
        {
            return (decimal)(value?.GetValue() ?? 0);
        }
    }
}
