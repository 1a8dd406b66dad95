/*
 * Binds one tax line of a manual fare and checks it through IDataErrorInfo: a view passes a
 * property name to the indexer and gets back an error text, empty when that property passes.
 */
using System;
using System.ComponentModel;

namespace Fenvato.ContentBrokerProxy.Models
{
    public class ManualFaresTaxes : INotifyPropertyChanged, IDataErrorInfo
    {
        #region Properties

        private string code;
        public string Code 
        {
            get { return code; }
            set { 
                code = value;
                OnPropertyChanged("Code");
            }
        }
        
        private double amount;
        public double Amount
        {
            get { return amount; }
            set { 
                amount = value;
                OnPropertyChanged("Amount");
            }
        }

        private bool exempt;
        public bool Exempt
        {
            get { return exempt; }
            set { 
                exempt = value;
                OnPropertyChanged("Exempt");
            }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    
        public string Error
        {
            // Always empty, so the object as a whole reports no error and only per-property checks
            // apply.
            get { return string.Empty; }
        }

        public string this[string columnName]
        {
            get
            {
                // Starting from an empty string means any property without a rule, such as Exempt,
                // reports no error.
                string valuefield = string.Empty;
                ValidateUserInput(ref valuefield, columnName);
                return valuefield;
            }
        }

        private void ValidateUserInput(ref string pstrMessage, string pstrColumnName)
        {
            switch (pstrColumnName)
            {
                case "Amount":
                    {
                        // The comparison is exact: 0 gets the message, while 0.01 and negative
                        // amounts pass. Exempt is not consulted, so an exempt tax with Amount 0
                        // still reports it.
                        if (Amount == 0)
                            pstrMessage = "Amoult must have a value";
                        break;
                    }

                case "Code":
                    {
                        // Null and "" fail, but a code made only of spaces passes.
                        if (string.IsNullOrEmpty(Code))
                            pstrMessage = "Code is required.";
                        break;
                    }
            } //End switch
        }

        #endregion
    }
}
