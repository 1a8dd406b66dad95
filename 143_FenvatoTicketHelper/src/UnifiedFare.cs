/*
 * Holds one unified fare: which passengers and segments it covers, the base, equivalent and total
 * fares with their currencies, and its taxes. It also carries the ticket number, fare calculation,
 * payment type, baggage allowance, endorsement, plating carrier, guarantee code and fare type.
 * Every member is a property over a private field with no logic or checks. Reference-typed members
 * therefore start null, and EquivalentFare starts at 0. Several facts appear in two forms, such as
 * segments as a list and as strings, and nothing here keeps those forms in step.
 */
using System.Collections;
using System.Collections.Generic;
using Fenvato.GDTools;

namespace Fenvato.TicketHelper
{
    public class UnifiedFare
    {
        /// <summary>
        /// This is a non-generic Hashtable despite the summary, so keys and values come back as
        /// object and need casts.
        /// </summary>
        private Hashtable _associatedPassenegers;
        /// <summary>
        /// Dictionary包含了该Fare关联的乘机人列表
        /// </summary>
        public Hashtable AssociatedPassengers
        {
            get { return _associatedPassenegers; }
            set { _associatedPassenegers = value; }
        }

        private int _number;
        /// <summary>
        /// fare编号[从1开始计数]
        /// </summary>
        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        /// <summary>
        /// Segment numbers are held as integers here. SegmentNumber and SegmentNumberForDisplay
        /// hold text forms that are set separately, not derived from this list.
        /// </summary>
        private List<int> _associatedSegments;
        /// <summary>
        /// List包含了该Fare关联的航段列表
        /// </summary>
        public List<int> AssociatedSegments
        {
            get { return _associatedSegments; }
            set { _associatedSegments = value; }
        }

        private string _segmentNumber;
        /// <summary>
        /// string包含了关联的航段
        /// </summary>
        public string SegmentNumber
        {
            get { return _segmentNumber; }
            set { _segmentNumber = value; }
        }

        private string _segmentNumberForDisplay;
        /// <summary>
        /// 显示用的航段号格式，为了正确显示连续航段
        /// </summary>
        public string SegmentNumberForDisplay
        {
            get { return _segmentNumberForDisplay; }
            set { _segmentNumberForDisplay = value; }
        }


        private string _passengerName;
        /// <summary>
        /// 姓名[可以是成组编号作为名字，也可以是乘机人姓名]
        /// </summary>
        public string PassengerName
        {
            get { return _passengerName; }
            set { _passengerName = value; }
        }
        /// <summary>
        /// Fare type code as text; its wording lives separately in FareTypeDescription.
        /// </summary>
        private string _fareType;

        public string FareType
        {
            get { return _fareType; }
            set { _fareType = value; }
        }

        /// <summary>
        /// Base and total amounts are strings, kept apart from their currency fields.
        /// </summary>
        private string _baseFare;
        /// <summary>
        /// 基础运价
        /// </summary>
        public string BaseFare
        {
            get { return _baseFare; }
            set { _baseFare = value; }
        }

        private string _baseFareCurrency;
        /// <summary>
        /// 基础运价货币
        /// </summary>
        public string BaseFareCurrency
        {
            get { return _baseFareCurrency; }
            set { _baseFareCurrency = value; }
        }

        /// <summary>
        /// Unlike BaseFare and TotalFare, this amount is a double, so it defaults to 0 and an unset
        /// value cannot be told from a real zero.
        /// </summary>
        private double _equivalentFare;
        /// <summary>
        /// 等值运价
        /// </summary>
        public double EquivalentFare
        {
            get { return _equivalentFare; }
            set { _equivalentFare = value; }
        }

        private string _equivalentFareCurrency;
        /// <summary>
        /// 等值运价货币
        /// </summary>
        public string EquivalentFareCurrency
        {
            get { return _equivalentFareCurrency; }
            set { _equivalentFareCurrency = value; }
        }


        /// <summary>
        /// Itemized taxes. Taxes below is a separate single string, and nothing here keeps the two
        /// in agreement.
        /// </summary>
        private List<Tax> _taxList;
        /// <summary>
        /// 税费REMARK里面显示的税
        /// </summary>
        public List<Tax> TaxList
        {
            get { return _taxList; }
            set { _taxList = value; }
        }
        /// <summary>
        /// 税费
        /// </summary>
        private string _taxes;
        public string Taxes
        {
            get { return _taxes; }
            set { _taxes = value; }
        }

        private string _totalFare;
        /// <summary>
        /// 总价
        /// </summary>
        public string TotalFare
        {
            get { return _totalFare; }
            set { _totalFare = value; }
        }
        private string _totalFareCurrency;
        /// <summary>
        /// 总价货币
        /// </summary>
        public string TotalFareCurrency
        {
            get { return _totalFareCurrency; }
            set { _totalFareCurrency = value; }
        }

        /// <summary>
        /// Plain string with no format check; null until a ticket number is assigned.
        /// </summary>
        private string _ticketNumber;

        public string TicketNumber
        {
            get { return _ticketNumber; }
            set { _ticketNumber = value; }
        }

        private string _fareCalculation;

        public string FareCalculation
        {
            get { return _fareCalculation; }
            set { _fareCalculation = value; }
        }
    
    
        /// <summary>
        /// Payment type is free text; no allowed values are checked.
        /// </summary>
        private string _paymentType;
        public string PaymentType
        {
            get { return _paymentType; }
            set { _paymentType = value; }
        }

        /// <summary>
        /// Another non-generic Hashtable, null until set. Its keys and values are untyped, so
        /// readers cast whatever the caller stored.
        /// </summary>
        private Hashtable _baggageAllowance;
        /// <summary>
        /// 行李额
        /// </summary>
        public Hashtable BaggageAllowance
        {
            get { return _baggageAllowance; }
            set { _baggageAllowance = value; }
        }

        private string _endorsement;

        public string Endorsement
        {
            get { return _endorsement; }
            set { _endorsement = value; }
        }

        private string _platingCarrier;
        /// <summary>
        /// plating航空公司代码
        /// </summary>
        public string PlatingCarrier
        {
            get { return _platingCarrier; }
            set { _platingCarrier = value; }
        }

        private string _fareGuaranteeCode;

        public string FareGuaranteeCode
        {
            get { return _fareGuaranteeCode; }
            set { _fareGuaranteeCode = value; }
        }

        /// <summary>
        /// Free text set independently of FareType; nothing here maps a type code to its
        /// description.
        /// </summary>
        private string _fareTypeDescription;
        /// <summary>
        /// 运价类型的文字描述
        /// </summary>
        public string FareTypeDescription
        {
            get { return _fareTypeDescription; }
            set { _fareTypeDescription = value; }
        }
    }
}
