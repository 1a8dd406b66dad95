using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Fenvato.TravelData.ShoppingBroker.Models
{
    [GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class PrePayNumberResponse
    {

        private PrePayNumberResponsePrePayNumber[] prePayNumberField;

        [XmlElementAttribute("PrePayNumber")]
        public PrePayNumberResponsePrePayNumber[] PrePayNumber
        {
            get
            {
                return this.prePayNumberField;
            }
            set
            {
                this.prePayNumberField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class PrePayNumberResponsePrePayNumber
    {

        private PrePayNumberResponsePrePayNumberCustomer customerField;

        private PrePayNumberResponsePrePayNumberAccount accountField;

        private PrePayNumberResponsePrePayNumberTravelerProfile[] travelerProfileField;

        private string idField;

        private string typeField;

        private string statusField;

        public PrePayNumberResponsePrePayNumberCustomer Customer
        {
            get
            {
                return this.customerField;
            }
            set
            {
                this.customerField = value;
            }
        }

        public PrePayNumberResponsePrePayNumberAccount Account
        {
            get
            {
                return this.accountField;
            }
            set
            {
                this.accountField = value;
            }
        }

        [XmlElementAttribute("TravelerProfile")]
        public PrePayNumberResponsePrePayNumberTravelerProfile[] TravelerProfile
        {
            get
            {
                return this.travelerProfileField;
            }
            set
            {
                this.travelerProfileField = value;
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
        public string Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class PrePayNumberResponsePrePayNumberCustomer
    {

        private string firstField;

        private string lastField;

        private string prefixField;

        [XmlAttributeAttribute()]
        public string First
        {
            get
            {
                return this.firstField;
            }
            set
            {
                this.firstField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Last
        {
            get
            {
                return this.lastField;
            }
            set
            {
                this.lastField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Prefix
        {
            get
            {
                return this.prefixField;
            }
            set
            {
                this.prefixField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class PrePayNumberResponsePrePayNumberAccount
    {

        private string descriptionField;

        private string cardNumberField;

        private int currentBalanceField;

        private int initialCreditField;

        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        public string CardNumber
        {
            get
            {
                return this.cardNumberField;
            }
            set
            {
                this.cardNumberField = value;
            }
        }

        public int CurrentBalance
        {
            get
            {
                return this.currentBalanceField;
            }
            set
            {
                this.currentBalanceField = value;
            }
        }

        public int InitialCredit
        {
            get
            {
                return this.initialCreditField;
            }
            set
            {
                this.initialCreditField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public class PrePayNumberResponsePrePayNumberTravelerProfile
    {

        private string firstField;

        private string lastField;

        private string prefixField;

        private uint loyaltyCardField;

        private string relationField;

        [XmlAttributeAttribute()]
        public string First
        {
            get
            {
                return this.firstField;
            }
            set
            {
                this.firstField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Last
        {
            get
            {
                return this.lastField;
            }
            set
            {
                this.lastField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Prefix
        {
            get
            {
                return this.prefixField;
            }
            set
            {
                this.prefixField = value;
            }
        }

        [XmlAttributeAttribute()]
        public uint LoyaltyCard
        {
            get
            {
                return this.loyaltyCardField;
            }
            set
            {
                this.loyaltyCardField = value;
            }
        }

        [XmlAttributeAttribute()]
        public string Relation
        {
            get
            {
                return this.relationField;
            }
            set
            {
                this.relationField = value;
            }
        }
    }
}
