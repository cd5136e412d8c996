// Stand-in for QuickBooks Desktop and its QBFC13 SDK, which can't run here: the records that a
// company file holds and that queries answer with. A caller fills the company with these classes.
namespace Interop.QBFC13
{
    public interface IQBBaseRef { IQBStringType FullName { get; } }
    public interface IORRate { IQBPriceType Rate { get; } }
    public interface IDataExtRet { IQBStringType DataExtName { get; } IQBStringType DataExtValue { get; } }
    public interface IDataExtRetList { int Count { get; } IDataExtRet GetAt(int index); }

    public class QBBaseRef : IQBBaseRef
    {
        public QBBaseRef(string fullName) { FullName = new QBString(fullName); }
        public IQBStringType FullName { get; set; }
    }

    public class ORRate : IORRate
    {
        /// <summary>
        /// QBFC's IORRate can hold a RatePercent instead and tells which through its ortype. This
        /// stub only ever holds a Rate.
        /// </summary>
        public ORRate(double rate) { Rate = new QBDouble(rate); }
        public IQBPriceType Rate { get; set; }
    }

    /// <summary>A custom field of a transaction.</summary>
    public class DataExtRet : IDataExtRet
    {
        public DataExtRet(string name, string value) { DataExtName = new QBString(name); DataExtValue = new QBString(value); }
        public IQBStringType DataExtName { get; set; }
        public IQBStringType DataExtValue { get; set; }
    }

    public class DataExtRetList : QBList<IDataExtRet>, IDataExtRetList { }

    /// <summary>The fields that invoice lines and credit memo lines share.</summary>
    public interface ITxnLineRet
    {
        IQBBaseRef ItemRef { get; }
        IQBStringType Desc { get; }
        IQBQuanType Quantity { get; }
        IQBStringType UnitOfMeasure { get; }
        IORRate ORRate { get; }
        IQBAmountType Amount { get; }
        IQBAmountType TaxAmount { get; }
        IQBBaseRef SalesTaxCodeRef { get; }
    }
    public interface IInvoiceLineRet : ITxnLineRet { }
    public interface ICreditMemoLineRet : ITxnLineRet { }

    public class TxnLineRet : IInvoiceLineRet, ICreditMemoLineRet
    {
        public IQBBaseRef ItemRef { get; set; }
        public IQBStringType Desc { get; set; }
        public IQBQuanType Quantity { get; set; }
        public IQBStringType UnitOfMeasure { get; set; }
        public IORRate ORRate { get; set; }
        public IQBAmountType Amount { get; set; }
        public IQBAmountType TaxAmount { get; set; }
        public IQBBaseRef SalesTaxCodeRef { get; set; }
    }

    /// <summary>One line of an invoice; a group line has no InvoiceLineRet.</summary>
    public interface IORInvoiceLineRet { IInvoiceLineRet InvoiceLineRet { get; } }
    public interface IORInvoiceLineRetList { int Count { get; } IORInvoiceLineRet GetAt(int index); }
    /// <summary>
    /// In QBFC this line also offers InvoiceLineGroupRet and an ortype. This stub holds only
    /// InvoiceLineRet, so a group line can only be modelled as a null InvoiceLineRet.
    /// </summary>
    public class ORInvoiceLineRet : IORInvoiceLineRet { public IInvoiceLineRet InvoiceLineRet { get; set; } }
    public class ORInvoiceLineRetList : QBList<IORInvoiceLineRet>, IORInvoiceLineRetList { }

    public interface IORCreditMemoLineRet { ICreditMemoLineRet CreditMemoLineRet { get; } }
    public interface IORCreditMemoLineRetList { int Count { get; } IORCreditMemoLineRet GetAt(int index); }
    /// <summary>
    /// In QBFC this line also offers CreditMemoLineGroupRet and an ortype. This stub holds only
    /// CreditMemoLineRet, so a group line can only be modelled as a null CreditMemoLineRet.
    /// </summary>
    public class ORCreditMemoLineRet : IORCreditMemoLineRet { public ICreditMemoLineRet CreditMemoLineRet { get; set; } }
    public class ORCreditMemoLineRetList : QBList<IORCreditMemoLineRet>, IORCreditMemoLineRetList { }

    public interface IInvoiceRet
    {
        IQBIDType TxnID { get; }
        IQBDateType TxnDate { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef CustomerRef { get; }
        IQBBaseRef TemplateRef { get; }
        IQBBaseRef TermsRef { get; }
        IQBBaseRef ShipMethodRef { get; }
        IQBDateType DueDate { get; }
        IQBStringType PONumber { get; }
        IQBStringType Memo { get; }
        IQBFloatType ExchangeRate { get; }
        IQBAmountType Subtotal { get; }
        IQBPercentType SalesTaxPercentage { get; }
        IQBAmountType SalesTaxTotal { get; }
        IDataExtRetList DataExtRetList { get; }
        IORInvoiceLineRetList ORInvoiceLineRetList { get; }
    }

    public class InvoiceRet : IInvoiceRet
    {
        public IQBIDType TxnID { get; set; }
        public IQBDateType TxnDate { get; set; }
        public IQBStringType RefNumber { get; set; }
        public IQBBaseRef CustomerRef { get; set; }
        public IQBBaseRef TemplateRef { get; set; }
        public IQBBaseRef TermsRef { get; set; }
        public IQBBaseRef ShipMethodRef { get; set; }
        public IQBDateType DueDate { get; set; }
        public IQBStringType PONumber { get; set; }
        public IQBStringType Memo { get; set; }
        public IQBFloatType ExchangeRate { get; set; }
        public IQBAmountType Subtotal { get; set; }
        public IQBPercentType SalesTaxPercentage { get; set; }
        public IQBAmountType SalesTaxTotal { get; set; }
        public IDataExtRetList DataExtRetList { get; set; }
        public IORInvoiceLineRetList ORInvoiceLineRetList { get; set; }
    }

    public interface ICreditMemoRet
    {
        IQBIDType TxnID { get; }
        IQBDateType TxnDate { get; }
        IQBStringType RefNumber { get; }
        IQBBaseRef CustomerRef { get; }
        IQBBaseRef TermsRef { get; }
        IQBBaseRef ShipMethodRef { get; }
        IQBStringType PONumber { get; }
        IQBStringType Memo { get; }
        IQBFloatType ExchangeRate { get; }
        IQBAmountType Subtotal { get; }
        IQBAmountType SalesTaxTotal { get; }
        IQBAmountType TotalAmount { get; }
        IDataExtRetList DataExtRetList { get; }
        IORCreditMemoLineRetList ORCreditMemoLineRetList { get; }
    }

    public class CreditMemoRet : ICreditMemoRet
    {
        public IQBIDType TxnID { get; set; }
        public IQBDateType TxnDate { get; set; }
        public IQBStringType RefNumber { get; set; }
        public IQBBaseRef CustomerRef { get; set; }
        public IQBBaseRef TermsRef { get; set; }
        public IQBBaseRef ShipMethodRef { get; set; }
        public IQBStringType PONumber { get; set; }
        public IQBStringType Memo { get; set; }
        public IQBFloatType ExchangeRate { get; set; }
        public IQBAmountType Subtotal { get; set; }
        public IQBAmountType SalesTaxTotal { get; set; }
        public IQBAmountType TotalAmount { get; set; }
        public IDataExtRetList DataExtRetList { get; set; }
        public IORCreditMemoLineRetList ORCreditMemoLineRetList { get; set; }
    }

    public interface ICustomerRet
    {
        IQBStringType FullName { get; }
        IQBStringType AltPhone { get; }
        IQBStringType Email { get; }
        IQBStringType AccountNumber { get; }
        IQBBaseRef CustomerTypeRef { get; }
    }

    public class CustomerRet : ICustomerRet
    {
        public IQBStringType FullName { get; set; }
        public IQBStringType AltPhone { get; set; }
        public IQBStringType Email { get; set; }
        public IQBStringType AccountNumber { get; set; }
        public IQBBaseRef CustomerTypeRef { get; set; }
    }

    public interface IInvoiceRetList { int Count { get; } IInvoiceRet GetAt(int index); }
    public interface ICreditMemoRetList { int Count { get; } ICreditMemoRet GetAt(int index); }
    public interface ICustomerRetList { int Count { get; } ICustomerRet GetAt(int index); }
    public class InvoiceRetList : QBList<IInvoiceRet>, IInvoiceRetList { public InvoiceRetList(System.Collections.Generic.IEnumerable<IInvoiceRet> items) : base(items) { } }
    public class CreditMemoRetList : QBList<ICreditMemoRet>, ICreditMemoRetList { public CreditMemoRetList(System.Collections.Generic.IEnumerable<ICreditMemoRet> items) : base(items) { } }
    public class CustomerRetList : QBList<ICustomerRet>, ICustomerRetList { public CustomerRetList(System.Collections.Generic.IEnumerable<ICustomerRet> items) : base(items) { } }
}
