using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Fenvato.ContentBrokerProxy.Models
{
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public partial class RequiredControl
    {
        private RequiredControlData dataField;

        private RequiredControlKeyAry keyAryField;

        public RequiredControlData Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }

        public RequiredControlKeyAry KeyAry
        {
            get
            {
                return this.keyAryField;
            }
            set
            {
                this.keyAryField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlData
    {
        private string nameField;

        private string displayTextField;

        private bool perPaxField;

        private bool perDirField;

        private bool isOptField;

        private object isOptAdtField;

        private string assocParamField;

        private RequiredControlDataControl controlField;

        private string typeField;

        private bool enabledField;

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public string DisplayText
        {
            get
            {
                return this.displayTextField;
            }
            set
            {
                this.displayTextField = value;
            }
        }

        public bool PerPax
        {
            get
            {
                return this.perPaxField;
            }
            set
            {
                this.perPaxField = value;
            }
        }

        public bool PerDir
        {
            get
            {
                return this.perDirField;
            }
            set
            {
                this.perDirField = value;
            }
        }

        public bool IsOpt
        {
            get
            {
                return this.isOptField;
            }
            set
            {
                this.isOptField = value;
            }
        }

        public object IsOptAdt
        {
            get
            {
                return this.isOptAdtField;
            }
            set
            {
                this.isOptAdtField = value;
            }
        }

        public string AssocParam
        {
            get
            {
                return this.assocParamField;
            }
            set
            {
                this.assocParamField = value;
            }
        }

        public RequiredControlDataControl Control
        {
            get
            {
                return this.controlField;
            }
            set
            {
                this.controlField = value;
            }
        }

        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                this.enabledField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlDataControl
    {
        private object minField;

        private object maxField;

        private object formatField;

        private string controlTypeField;

        private RequiredControlDataControlItemAry itemAryField;

        private RequiredControlDataControlDescAry descAryField;

        private RequiredControlDataControlSeatsPrice seatsPriceField;

        public object Min
        {
            get
            {
                return this.minField;
            }
            set
            {
                this.minField = value;
            }
        }

        public object Max
        {
            get
            {
                return this.maxField;
            }
            set
            {
                this.maxField = value;
            }
        }

        public object Format
        {
            get
            {
                return this.formatField;
            }
            set
            {
                this.formatField = value;
            }
        }

        public string ControlType
        {
            get
            {
                return this.controlTypeField;
            }
            set
            {
                this.controlTypeField = value;
            }
        }

        public RequiredControlDataControlItemAry ItemAry
        {
            get
            {
                return this.itemAryField;
            }
            set
            {
                this.itemAryField = value;
            }
        }

        public RequiredControlDataControlDescAry DescAry
        {
            get
            {
                return this.descAryField;
            }
            set
            {
                this.descAryField = value;
            }
        }

        public RequiredControlDataControlSeatsPrice SeatsPrice
        {
            get
            {
                return this.seatsPriceField;
            }
            set
            {
                this.seatsPriceField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlDataControlItemAry
    {
        private RequiredControlDataControlItemArySeatMap[] seatMapAryField;

        [XmlArrayItemAttribute("SeatMap", IsNullable = false)]
        public RequiredControlDataControlItemArySeatMap[] SeatMapAry
        {
            get
            {
                return this.seatMapAryField;
            }
            set
            {
                this.seatMapAryField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlDataControlItemArySeatMap
    {
        private ushort flightField;

        private string aircraftField;

        private string currencyField;

        private string group;

        private RequiredControlDataControlItemArySeatMapSeatMapTypeArray seatMapTypeArrayField;

        private RequiredControlDataControlItemArySeatMapPax[] valueAryField;

        public ushort Flight
        {
            get
            {
                return this.flightField;
            }
            set
            {
                this.flightField = value;
            }
        }

        public string Aircraft
        {
            get
            {
                return this.aircraftField;
            }
            set
            {
                this.aircraftField = value;
            }
        }

        public string Currency
        {
            get
            {
                return this.currencyField;
            }
            set
            {
                this.currencyField = value;
            }
        }

        public string Group
        {
            get
            {
                return this.group;
            }
            set
            {
                this.group = value;
            }
        }

        public RequiredControlDataControlItemArySeatMapSeatMapTypeArray SeatMapTypeArray
        {
            get
            {
                return this.seatMapTypeArrayField;
            }
            set
            {
                this.seatMapTypeArrayField = value;
            }
        }

        [XmlArrayItemAttribute("Pax", IsNullable = false)]
        public RequiredControlDataControlItemArySeatMapPax[] ValueAry
        {
            get
            {
                return this.valueAryField;
            }
            set
            {
                this.valueAryField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlDataControlItemArySeatMapSeatMapTypeArray
    {
        private RequiredControlDataControlItemArySeatMapSeatMapTypeArraySeatMapType seatMapTypeField;

        public RequiredControlDataControlItemArySeatMapSeatMapTypeArraySeatMapType SeatMapType
        {
            get
            {
                return this.seatMapTypeField;
            }
            set
            {
                this.seatMapTypeField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlDataControlItemArySeatMapSeatMapTypeArraySeatMapType
    {
        private RequiredControlDataControlItemArySeatMapSeatMapTypeArraySeatMapTypeRow[] rowAryField;

        [XmlArrayItemAttribute("Row", IsNullable = false)]
        public RequiredControlDataControlItemArySeatMapSeatMapTypeArraySeatMapTypeRow[] RowAry
        {
            get
            {
                return this.rowAryField;
            }
            set
            {
                this.rowAryField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlDataControlItemArySeatMapSeatMapTypeArraySeatMapTypeRow
    {
        private RequiredControlDataControlItemArySeatMapSeatMapTypeArraySeatMapTypeRowSeat[] seatField;

        private byte numField;

        [XmlElementAttribute("Seat")]
        public RequiredControlDataControlItemArySeatMapSeatMapTypeArraySeatMapTypeRowSeat[] Seat
        {
            get
            {
                return this.seatField;
            }
            set
            {
                this.seatField = value;
            }
        }

        [XmlAttributeAttribute()]
        public byte num
        {
            get
            {
                return this.numField;
            }
            set
            {
                this.numField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlDataControlItemArySeatMapSeatMapTypeArraySeatMapTypeRowSeat
    {
        private string numField;

        private string availableField;

        private string attributeField;

        private decimal priceField;

        private string remarkField;

        public string Num
        {
            get
            {
                return this.numField;
            }
            set
            {
                this.numField = value;
            }
        }

        public string Available
        {
            get
            {
                return this.availableField;
            }
            set
            {
                this.availableField = value;
            }
        }

        public string Attribute
        {
            get
            {
                return this.attributeField;
            }
            set
            {
                this.attributeField = value;
            }
        }

        public decimal Price
        {
            get
            {
                return this.priceField;
            }
            set
            {
                this.priceField = value;
            }
        }

        public string Remark
        {
            get
            {
                return this.remarkField;
            }
            set
            {
                this.remarkField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlDataControlItemArySeatMapPax
    {
        private string idField;

        private string valueField;

        [XmlAttributeAttribute()]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlDataControlDescAry
    {
        private string descField;

        public string Desc
        {
            get
            {
                return this.descField;
            }
            set
            {
                this.descField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlDataControlSeatsPrice
    {
        private decimal minAmountField;

        private decimal maxAmountField;

        private string currencyField;

        public decimal MinAmount
        {
            get
            {
                return this.minAmountField;
            }
            set
            {
                this.minAmountField = value;
            }
        }

        public decimal MaxAmount
        {
            get
            {
                return this.maxAmountField;
            }
            set
            {
                this.maxAmountField = value;
            }
        }

        public string Currency
        {
            get
            {
                return this.currencyField;
            }
            set
            {
                this.currencyField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlKeyAry
    {
        private RequiredControlKeyAryKey[] keyField;

        private string originField;

        private string destinationField;

        [XmlElementAttribute("Key")]
        public RequiredControlKeyAryKey[] Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Origin
        {
            get
            {
                return this.originField;
            }
            set
            {
                this.originField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Destination
        {
            get
            {
                return this.destinationField;
            }
            set
            {
                this.destinationField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public partial class RequiredControlKeyAryKey
    {
        private string airSegmentRefField;

        private string bookingTravelerRefField;

        private string basePriceField;

        private string providerDefinedTypeField;

        private string typeField;

        private string idField;

        private string valueField;

        [XmlAttributeAttribute()]
        public string AirSegmentRef
        {
            get
            {
                return this.airSegmentRefField;
            }
            set
            {
                this.airSegmentRefField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string BookingTravelerRef
        {
            get
            {
                return this.bookingTravelerRefField;
            }
            set
            {
                this.bookingTravelerRefField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string BasePrice
        {
            get
            {
                return this.basePriceField;
            }
            set
            {
                this.basePriceField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string ProviderDefinedType
        {
            get
            {
                return this.providerDefinedTypeField;
            }
            set
            {
                this.providerDefinedTypeField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [XmlTextAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
