/*
 * Gathers one filed fare's data: amounts and currencies, fare calculation and endorsement text,
 * guarantee code, status, plating vendor, payment form, and quote and last ticketing dates. It
 * also holds the fare's segments, per-passenger-type records, tour codes, PFC data, tax breakdown
 * and stopovers. Properties only store and return their backing fields, with no parsing or
 * validation. Collection properties backed by private fields start null, while the public fields
 * for PFC data, tax breakdown and stopovers are created with the object.
 */
using System.Collections;
using System.Collections.Generic;
using Fenvato.GDTools;


namespace Fenvato.TicketHelper
{
    public class FiledFare
    {
       
        /// <summary>
        /// The 1-based rule is not enforced here; zero or negative values are stored as given.
        /// </summary>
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
        /// This amount, like EquAmount and Total, is kept as a string, so its format is whatever
        /// the caller wrote and any arithmetic needs parsing first.
        /// </summary>
        private string _fare;
        /// <summary>
        /// Fare金额
        /// </summary>
        public string Fare
        {
            get { return _fare; }
            set { _fare = value; }
        }

        private string _currency;
        /// <summary>
        /// fare的货币单位
        /// </summary>
        public string Currency
        {
            get { return _currency; }
            set { _currency = value; }
        }

        /// <summary>
        /// Nothing here ties this equivalent currency and amount to Fare and Currency or checks
        /// that they agree.
        /// </summary>
        private string _equCurrency;
        /// <summary>
        /// 等值运价货币单位
        /// </summary>
        public string EquCurrency
        {
            get { return _equCurrency; }
            set { _equCurrency = value; }
        }

        private string _equAmount;
        /// <summary>
        /// 等值运价
        /// </summary>
        public string EquAmount
        {
            get { return _equAmount; }
            set { _equAmount = value; }
        }

        private string _fareCalculation;
        /// <summary>
        /// FareCalculation栏输入信息
        /// </summary>
        public string FareCalculation
        {
            get { return _fareCalculation; }
            set { _fareCalculation = value; }
        }

        private string _endorsement;
        /// <summary>
        /// 签注栏输入信息
        /// </summary>
        public string Endorsement
        {
            get { return _endorsement; }
            set { _endorsement = value; }
        }

        private string _fareGuaranteeCode;
        /// <summary>
        /// fare guarantee code
        /// </summary>
        public string FareGuaranteeCode
        {
            get { return _fareGuaranteeCode; }
            set { _fareGuaranteeCode = value; }
        }

        /// <summary>
        /// Status is free text; no set of allowed values is checked here.
        /// </summary>
        private string _status;
        /// <summary>
        /// 运价的BA状态
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _total;
        /// <summary>
        /// 总价
        /// </summary>
        public string Total
        {
            get { return _total; }
            set { _total = value; }
        }

        /// <summary>
        /// Null until assigned, as are PaxInfoList and TourCodeList, so callers check before
        /// iterating.
        /// </summary>
        private List<FiledFareSegment> _segments;
        /// <summary>
        /// 关联的航段
        /// </summary>
        public List<FiledFareSegment> Segments
        {
            get { return _segments; }
            set { _segments = value; }
        }

        private List<FiledFarePaxTypeSpecificInfo> _paxInfoList;
        /// <summary>
        /// 与paxType相关的运价信息
        /// </summary>
        public List<FiledFarePaxTypeSpecificInfo> PaxInfoList
        {
            get { return _paxInfoList; }
            set { _paxInfoList = value; }
        }

        private List<string> _tourCodeList;
        /// <summary>
        /// 旅游代码
        /// </summary>
        public List<string> TourCodeList
        {
            get { return _tourCodeList; }
            set { _tourCodeList = value; }
        }
        /// <summary>
        /// pfc信息
        /// </summary>
        public PFC pFCs=new PFC();
        /// <summary>
        /// 税费细分
        /// </summary>
        public List<TaxBreakdown> TaxBreakDown = new List<TaxBreakdown>();
        /// <summary>
        /// stopover信息hashtable
        /// </summary>
        public Hashtable StopOver = new Hashtable();

        /// <summary>
        /// Plating vendor and payment form are plain strings, stored and returned unchanged.
        /// </summary>
        private string _platingAirVendor;
        /// <summary>
        /// 出票航空公司
        /// </summary>
        public string PlatingAirVendor
        {
            get { return _platingAirVendor; }
            set { _platingAirVendor = value; }
        }

        private string _FOP;
        /// <summary>
        /// FOP付款方式
        /// </summary>
        public string FOP
        {
            get { return _FOP; }
            set { _FOP = value; }
        }

        /// <summary>
        /// Quote and last ticketing dates are held as text; nothing here parses them or checks
        /// their order.
        /// </summary>
        private string _quoteDate;
        /// <summary>
        /// 验价日期
        /// </summary>
        public string QuoteDate
        {
            get { return _quoteDate; }
            set { _quoteDate = value; }
        }

        private string _lastTktDate;
        /// <summary>
        /// 最晚出票日期
        /// </summary>
        public string LastTktDate
        {
            get { return _lastTktDate; }
            set { _lastTktDate = value; }
        }



    }
}
