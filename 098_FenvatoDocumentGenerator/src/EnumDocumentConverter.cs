// The document kinds and output formats the generator and the converter's forms name.
namespace Enumerators.EnumDocumentConverter
{
    /// <summary>Kind of DC document, found from its text by Controller.</summary>
    public enum Doctype
    {
        Default,
        AgentCoupon,
        PassengerReceipt,
        CreditCardCharge,
        RefundNotice,
        ExchangeAuthorization,
        RefundAuthorization,
        AuditCoupon,
        EmdCustomerReceipt
    }

    /// <summary>Output format of a converted document; TEMP is the scratch form of the unconverted-file window.</summary>
    public enum FileFormat
    {
        DOC,
        PDF,
        TXT,
        RTF,
        TEMP
    }

    /// <summary>Formats offered for an unconverted MIR file.</summary>
    public enum FileFormatUnconverterFiles
    {
        DOC,
        PDF,
        TXT,
        RTF
    }
}
