// Stand-in for QuickBooks Desktop and its QBFC13 SDK, which can't run here: the value wrappers and
// lists that the SDK hands out. Only the members that the Model library calls are here.
using System;
using System.Collections.Generic;

namespace Interop.QBFC13
{
    public interface IQBStringType { string GetValue(); void SetValue(string value); }
    public interface IQBIDType { string GetValue(); void SetValue(string value); }
    public interface IQBDateType { DateTime GetValue(); void SetValue(DateTime value); }
    public interface IQBAmountType { double GetValue(); void SetValue(double value); }
    public interface IQBPriceType { double GetValue(); void SetValue(double value); }
    public interface IQBQuanType { double GetValue(); void SetValue(double value); }
    public interface IQBPercentType { double GetValue(); void SetValue(double value); }
    public interface IQBFloatType { double GetValue(); void SetValue(double value); }
    public interface IQBBoolType { bool GetValue(); void SetValue(bool value); }
    public interface IQBENMatchCriterionType { ENMatchCriterion GetValue(); void SetValue(ENMatchCriterion value); }

    public enum ENMatchCriterion { mcStartsWith, mcContains, mcEndsWith }

    /// <summary>
    /// A value as QuickBooks keeps it: unset until SetValue is called, and the last value set counts.
    /// </summary>
    public class QBValue<T>
    {
        private T value;
        private bool isSet;

        public QBValue() { }
        public QBValue(T value) { SetValue(value); }

        public T GetValue() { return value; }
        public void SetValue(T value) { this.value = value; isSet = true; }
        public bool IsSet() { return isSet; }
    }

    public class QBString : QBValue<string>, IQBStringType, IQBIDType
    {
        public QBString() { }
        public QBString(string value) : base(value) { }
    }

    public class QBDate : QBValue<DateTime>, IQBDateType
    {
        public QBDate() { }
        public QBDate(DateTime value) : base(value) { }
    }

    public class QBDouble : QBValue<double>, IQBAmountType, IQBPriceType, IQBQuanType, IQBPercentType, IQBFloatType
    {
        public QBDouble(double value) : base(value) { }
    }

    public class QBBool : QBValue<bool>, IQBBoolType { }

    public class QBMatchCriterion : QBValue<ENMatchCriterion>, IQBENMatchCriterionType { }

    /// <summary>
    /// The SDK's lists: Count and GetAt. Being a List, it is filled with a collection initializer.
    /// </summary>
    public class QBList<T> : List<T>
    {
        public QBList() { }
        public QBList(IEnumerable<T> items) : base(items) { }
        public T GetAt(int index) { return this[index]; }
    }
}
