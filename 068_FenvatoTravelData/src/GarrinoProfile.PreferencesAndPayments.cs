using System;
using Fenvato.Smartpoint.InstallationData;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents the class of trip types.
    /// </summary>
    public partial class CorporateTrip : IParser
    {
        /// <summary>
        /// Represents the class of trip types.
        /// </summary>
        public CorporateTripClassCode CorporateTripClassCode { get; set; }
    }

    /// <summary>
    /// Represents the service preferences information within ExMap.
    /// </summary>
    public partial class ServicePreferences
    {
        /// <summary>
        /// An unset value is StructuredData (0).
        /// </summary>
        public CommunicationType CommunicationType { get; set; }
        /// <summary>
        /// An unset value is UnknownOther (0).
        /// </summary>
        public ClientFileMoveIndicator ClientFileMoveIndicator { get; set; }
        /// <summary>
        /// An unset value is UnknownOrNoFiles (0). That value, like MultipleFilesFound, is
        /// described as coming with no profile data.
        /// </summary>
        public ClientFileType ClientFileType { get; set; }
    }

    /// <summary>
    /// Represents preferred method of payment
    /// </summary>
    public partial class FormOfPayment : IParser
    {
        /// <summary>
        /// An unset value is Cash (0), so a default-constructed FormOfPayment cannot be told apart
        /// from an explicit cash choice.
        /// </summary>
        public FormOfPaymentCode FormOfPaymentCode { get; set; }
    }

    public partial class MaiFlight
    {
        /// <summary>
        /// Represents preferrred time of the day
        /// </summary>
        public QuarterDay QuarterDay { get; set; }
    }

    public partial class ChildrenPreferences
    {
        /// <summary>
        /// Represents the relationship type of children
        /// </summary>
        public ChildrenRelationshipCode ChildrenRelationshipCode { get; set; }
    }

    /// <summary>
    /// Represents the travel information contact details
    /// </summary>
    public partial class TravelInformationContactDetails
    {
        /// <summary>
        /// Represents the email type of sender/receipent
        /// </summary>
        public EmailType EmailType { get; set; }
    }
    /// <summary>
    /// Represents the Conferma Van
    /// </summary>
    public partial class ConfermaVan
    {
        /// <summary>
        /// Represents the Conferma Type
        /// </summary>
        public ConfermaType ConfermaType { get; set; }
    }
    /// <summary>
    /// Represents the Deposit Calculation
    /// </summary>
    public partial class DepositCalculation
    {
        /// <summary>
        /// Represents the DepositCalculationRule
        /// </summary>
        public DepositCalculationRule DepositCalculationRule { get; set; }
    }
    /// <summary>
    /// Represents thetransaction fee
    /// </summary>
    public partial class TransactionFee
    {
        /// <summary>
        /// Represents the DepositCalculationRule
        /// </summary>
        public DepositCalculationRule DepositCalculationRule { get; set; }
    }

    /// <summary>
    /// Represents the segment which is specified for DUE OR PAID remark.
    /// </summary>
    public partial class DueOrPaidRelatedSegment
    {
        /// <summary>
        /// Represents the segment type of the remark item.
        /// </summary>
        public DueOrPaidRelatedSegmentType SegmentType { get; set; }
    }
    /// <summary>
    /// Represents DUE OR PAID remark.
    /// </summary>

    public partial class DueOrPaid
    {
        /// <summary>
        /// Represents the type of the remark item.
        /// </summary>
        public DueOrPaidType Type { get; set; }
    }
}
