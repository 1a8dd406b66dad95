/*
 * Holds a manually entered fare for a bound view: base, equivalent and total amounts, taxes,
 * passengers, segments, endorsements, validity dates and baggage. Each property except
 * DecimalPoint stores its backing field and then raises PropertyChanged under its own name,
 * without checking whether the value changed. The endorsement setters form a chain: clearing one
 * hides and clears the fields after it, and filling one sets the next Show flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class ManualFaresModel : INotifyPropertyChanged
    {
        #region Properties

        private double baseAmount;
        public double BaseAmount
        {
            get { return baseAmount; }
            set 
            { 
                // Storing before notifying means a handler that reads BaseAmount already gets the
                // new value.
                baseAmount = value;
                OnPropertyChanged("BaseAmount");
            }
        }

        private string baseCurrency;
        public string BaseCurrency
        {
            get { return baseCurrency; }
            set { 
                baseCurrency = value;
                OnPropertyChanged("BaseCurrency");
            }
        }

        private string endorsement_1;
        public string Endorsement_1
        {
            get { return endorsement_1; }
            set {
                endorsement_1 = value;
                // IsNullOrEmpty treats null and "" alike, but a string of spaces counts as filled
                // and shows the second endorsement.
                if (string.IsNullOrEmpty(value))
                {
                    // Example: with all three endorsements filled, setting Endorsement_1 to ""
                    // turns both Show flags off and clears Endorsement_2 and Endorsement_3 through
                    // their setters, so their notifications fire before Endorsement_1 is announced
                    // last.
                    this.ShowEndorsement_2 = false;
                    this.ShowEndorsement_3 = false;
                    // Clearing Endorsement_2 through its setter runs its own empty branch, which
                    // again sets ShowEndorsement_3 false and clears Endorsement_3, raising those
                    // notifications a second time.
                    this.Endorsement_2 = String.Empty;
                    this.Endorsement_3 = String.Empty;
                }
                else this.ShowEndorsement_2 = true;
                OnPropertyChanged("Endorsement_1");
            }
        }

        private string endorsement_2;
        public string Endorsement_2
        {
            get { return endorsement_2; }
            set
            {
                endorsement_2 = value;
                // This setter does not look at Endorsement_1, so setting it directly to a
                // non-empty value shows the third field even when the first is empty.
                if (String.IsNullOrEmpty(value)) 
                { 
                    this.ShowEndorsement_3 = false;
                    this.Endorsement_3 = String.Empty;
                }
                else this.ShowEndorsement_3 = true;
                OnPropertyChanged("Endorsement_2");
            }
        }

        private string endorsement_3;
        public string Endorsement_3
        {
            get { return endorsement_3; }
            set { 
                endorsement_3 = value;
                OnPropertyChanged("Endorsement_3");
            }
        }
        
        private string fareConstructor;
        public string FareConstructor
        {
            get { return fareConstructor; }
            set {
                fareConstructor = value;
                OnPropertyChanged("FareConstructor");
            }
        }

        private string fareBasis;
        public string FareBasis
        {
            get { return fareBasis; }
            set {
                fareBasis = value;
                OnPropertyChanged("FareBasis");
            }
        }

        /// <summary>
        /// Assigning a new list raises PropertyChanged, but adding or removing items in a
        /// List&lt;T&gt; raises nothing; Passengers and Segments behave the same way.
        /// </summary>
        private List<ManualFaresTaxes> taxes;
        public List<ManualFaresTaxes> Taxes
        {
            get { return taxes; }
            set 
            {
                taxes = value;
                OnPropertyChanged("Taxes");
            }
        }

        private List<ManualFaresPassenger> passengers;
        public List<ManualFaresPassenger> Passengers
        {
            get { return passengers; }
            set { 
                passengers = value;
                OnPropertyChanged("Passengers");
            }
        }

        private List<ManualFaresSegment> segments;
        public List<ManualFaresSegment> Segments
        {
            get { return segments; }
            set { 
                segments = value;
                OnPropertyChanged("Segments");
            }
        }

        /// <summary>
        /// Null means no date was given; nothing here checks that NotValidBefore comes before
        /// NotValidAfter.
        /// </summary>
        private DateTime? notValidBefore;
        public DateTime? NotValidBefore 
        {
            get { return notValidBefore; }
            set { 
                notValidBefore = value;
                OnPropertyChanged("NotValidBefore");
            }
        }
        
        private DateTime? notValidAfter;
        public DateTime? NotValidAfter 
        {
            get { return notValidAfter; }
            set { 
                notValidAfter = value;
                OnPropertyChanged("NotValidAfter");
            }
        }
        
        private string ticketDesignator;
        public string TicketDesignator
        {
            get { return ticketDesignator; }
            set { 
                ticketDesignator = value;
                OnPropertyChanged("TicketDesignator");
            }
        }
				
		/// <summary>
		/// An auto-property with no notification, so a bound view won't see later changes to it.
		/// </summary>
		public int DecimalPoint { get; set; }

		private string equivCurrency;
        public string EquivCurrency
        {
            get { return equivCurrency; }
            set { 
                equivCurrency = value;
                OnPropertyChanged("EquivCurrency");
            }
        }

        private double equivAmount;
        public double EquivAmount
        {
            get { return equivAmount; }
            set { 
                equivAmount = value;
                OnPropertyChanged("EquivAmount");
            }
        }

        /// <summary>
        /// totaTax backs TotalTax; nothing here sums the Taxes list into it, and TotalAmount is
        /// likewise stored rather than computed.
        /// </summary>
        private double totaTax;
        public double TotalTax
        {
            get { return totaTax; }
            set { 
                totaTax = value;
                OnPropertyChanged("TotalTax");
            }
        }
        
        private double totalAmount;
        public double TotalAmount
        {
            get { return totalAmount; }
            set { 
                totalAmount = value;
                OnPropertyChanged("TotalAmount");
            }
        }

        private string totalCurrency;
        public string TotalCurrency
        {
            get { return totalCurrency; }
            set { 
                totalCurrency = value;
                OnPropertyChanged("TotalCurrency");
            }
        }

        private string platingCarrier;
        public string PlatingCarrier
        {
            get { return platingCarrier; }
            set {
                platingCarrier = value;
                OnPropertyChanged("PlatingCarrier");
            }
        }

        private string bagAllowance;
        public string BagAllowance
        {
            get { return bagAllowance; }
            set { 
                bagAllowance = value;
                OnPropertyChanged("BagAllowance");
            }
        }

        private string bagMeasure;
        public string BagMeasure
        {
            get { return bagMeasure; }
            set { 
                bagMeasure = value;
                OnPropertyChanged("BagMeasure");
            }
        }

        private string tourCodes;
        public string TourCodes
        {
            get { return tourCodes; }
            set {
                tourCodes = value;
                OnPropertyChanged("TourCodes");
            }
        }

        /// <summary>
        /// The Show flags are public, so code can also set them directly, apart from the
        /// endorsement text.
        /// </summary>
        private bool showEndorsement_2;
        public bool ShowEndorsement_2
        {
            get { return showEndorsement_2; }
            set { 
                showEndorsement_2 = value;
                OnPropertyChanged("ShowEndorsement_2");
            }
        }

        private bool showEndorsement_3;
        public bool ShowEndorsement_3
        {
            get { return showEndorsement_3; }
            set { 
                showEndorsement_3 = value;
                OnPropertyChanged("ShowEndorsement_3");
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void OnPropertyChanged(String propertyName)
        {
            // The null check skips raising when no handler is attached; the name string must match
            // a property name exactly for a binding to refresh.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        
        #endregion
    }
}
