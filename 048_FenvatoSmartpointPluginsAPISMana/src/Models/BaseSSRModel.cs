/*
 * Holds the shared state of an SSR model: it builds a cryptic command string from a configured
 * mapping template and raises property-change notifications for data binding. GetCrypticCommand
 * finds the template in ApisSettings.Mappings whose Name equals XmlName. It then fills each
 * bracketed token with a value read by reflection from the runtime instance, so derived models
 * must supply the properties the tokens name. ValidateInputDateAndConvertToSsrFormat rewrites
 * user-entered dates before they are stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using Fenvato.Smartpoint.CommonLibrary;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.Plugins.APISManager.Settings;
using Fenvato.Smartpoint.Plugins.APISManager.ViewModels;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APISManager.Models
{
    /// <summary>
    /// base SSR model
    /// </summary>
    public class BaseSSRModel : INotifyPropertyChanged
    {
        /// <summary>
        ///  Current Active Booking File
        /// </summary>
        private BookingFile currentBookingFile;

        /// <summary>
        /// Flag indicating the isEnabled value
        /// </summary>
        private Boolean isEnabled;

        /// <summary>
        /// Model Initialiser
        /// </summary>
        public BaseSSRModel()
        {
            // XmlName starts empty rather than null, but it must be set to a mapping name before
            // GetCrypticCommand is called.
            XmlName = string.Empty;
        }

        /// <summary>
        /// Occurs when a property value changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// gets/set isEndabled values
        /// Flag indicating the isEnabled value
        /// </summary>
        public Boolean IsEnabled
        {
            get
            {
                return this.isEnabled;
            }

            // The event is raised on every assignment, including when the value does not change.
            set
            {
                this.isEnabled = value;
                this.OnPropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// Gets or sets XmlName
        /// </summary>
        public string XmlName { get; set; }

        /// <summary>
        ///  GetCrypticCommand   
        /// </summary>
        /// <param name="passengerNumber">passeneger number</param>
        /// <returns>string crypticCommand</returns>
        public string GetCrypticCommand(int passengerNumber)
        {
            StringBuilder returnvalue = new StringBuilder();
            string name = string.Empty;
            // Single throws InvalidOperationException unless exactly one mapping has this XmlName.
            string mappingString = ApisSettings.Mappings.Single(x => x.Name == this.XmlName).MappingString;
            // Tokens are square-bracketed runs of letters, '!' and '-', such as [PassengerNumber]
            // or [!Gender]; the template text around them is kept unchanged.
            MatchCollection matchCollection = Regex.Matches(mappingString, @"\[[!a-z-A-Z]*\]");
            returnvalue.Append(mappingString);
            foreach (var match in matchCollection)
            {
                string mactchString = match.ToString();
                name = mactchString.Replace("[", null).Replace("]", null).Replace("/", null);

                // A '!' marker is removed so that the rest of the token is used as the property
                // name.
                if (name.Contains("!"))
                {
                    name = name.Replace("!", null);
                }

                string value = string.Empty;
                object objectvalue = string.Empty;

                switch (name)
                {
                    case "PassengerNumber":
                        value = passengerNumber.ToString();
                        break;
                    case "DocumentExpiryDate":
                    case "DateOfBirth":
                    case "DateOfIssue":

                        // A nine-character value in the form DDMMMYYYY loses the two characters at
                        // index 5 and 6, which gives DDMMMYY. Values of other lengths are used as
                        // they are, and a null value leaves the token empty.
                        objectvalue = this.GetType().GetProperty(name).GetValue(this, null);
                        if (objectvalue != null)
                        {
                            string objvalue = objectvalue.ToString();
                            value = objvalue.Length == 9 ? objvalue.Remove(5, 2) : objvalue;
                        }

                        break;
                    case "IssueCountry":
                    case "Nationality":
                    case "PlaceOfBirth":
                    case "PlaceOfIssue":
                    case "VisaApplicableCountry":
                    case "RedressCountry":
                    case "Country":
                        // These names must exist as properties on the runtime type. The value is
                        // written as its two-letter ISO code, or as empty when it is not a
                        // Country.
                        objectvalue = this.GetType().GetProperty(name).GetValue(this, null);
                        Country country = objectvalue as Country;
                        if (country != null)
                        {
                            value = country.IsoCodeAlpha2;
                        }

                        break;
                    case "Gender":
                        objectvalue = this.GetType().GetProperty(name).GetValue(this, null);
                        SsrGender gender = objectvalue as SsrGender;
                        if (gender != null)
                        {
                            value = gender.Code;
                        }

                        break;
                    default:
                        // When the instance has no property with this name, GetProperty returns
                        // null and the call throws NullReferenceException. The token is then
                        // replaced with an empty string.
                        try
                        {
                            objectvalue = this.GetType().GetProperty(name).GetValue(this, null);
                            if (objectvalue != null)
                            {
                                // A ComboElement contributes its Value, and any other object uses
                                // ToString.
                                value = objectvalue is ComboElement ? (objectvalue as ComboElement).Value : objectvalue.ToString();
                            }
                        }
                        catch (NullReferenceException)
                        {
                            returnvalue.Replace(mactchString, value);
                        }

                        break;
                }

                // StringBuilder.Replace swaps every occurrence, so a token that appears twice in
                // the template is filled on its first match.
                returnvalue.Replace(mactchString, value);
            }

            // Slashes left at the end by empty trailing tokens are trimmed, so "A/B//" becomes
            // "A/B".
            return returnvalue.ToString().TrimEnd('/');
        }

        /// <summary>
        /// Validate input date and convert to ssr format
        /// </summary>
        /// <param name="inputDate">input date</param>
        /// <returns>true or false</returns>
        internal bool ValidateInputDateAndConvertToSsrFormat(ref string inputDate)
        {
            // The result is true when parsing failed, not when it succeeded. Null or whitespace
            // input is left unchanged and returns false.
            bool hasFormatError = false;
            if (!string.IsNullOrWhiteSpace(inputDate))
            {
                try
                {
                    // Parsing uses the current thread culture, so the same text can be read
                    // differently under different cultures. On success the ref argument is
                    // replaced with the output of ToDDMMMYYFormatString. Only FormatException is
                    // caught.
                    DateTime date = Convert.ToDateTime(inputDate, Thread.CurrentThread.CurrentCulture);
                    inputDate = date.ToDDMMMYYFormatString();
                }
                catch (FormatException)
                {
                    hasFormatError = true;
                }
            }

            return hasFormatError;
        }

        /// <summary>
        /// OnPropertyChanged
        /// </summary>
        /// <param name="propertyName">property Name</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a subscriber that detaches between the
            // null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
