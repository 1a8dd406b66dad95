using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;
using Verify = Fenvato.TravelData.Helpers.Verify;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Contains information pertaining to the title (Dr, Mr, Ms, Rev, etc.) which may accompany a  
    /// passenger name supported by the current selling service source.
    /// </summary>
    public class PassengerTitleInfo
    {
        /// <summary>
        /// Both title lists are created lazily in pairs, and each read-only property is a view over
        /// the list that the Add methods change.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyAdditionalNamePrefixes;
        private List<string> _underlyingAdditionalNamePrefixes;
        private ReadOnlyCollection<string> _readOnlyStandardNamePrefixes;
        private List<string> _underlyingStandardNamePrefixes;

        private List<string> UnderlyingAdditionalNamePrefixes
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAdditionalNamePrefixes, ref _readOnlyAdditionalNamePrefixes); return _underlyingAdditionalNamePrefixes; }
        }

        private List<string> UnderlyingStandardNamePrefixes
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingStandardNamePrefixes, ref _readOnlyStandardNamePrefixes); return _underlyingStandardNamePrefixes; }
        }

        /// <summary>
        /// The cap of 50 applies only to additional titles; standard titles use 400 even though the
        /// summaries speak of 4.
        /// </summary>
        private const int _maximumAdditionalNamePrefixes = 50;

        /// <summary>
        /// Initializes a new instance of the <see cref="PassengerTitleInfo" /> class.
        /// </summary>
        /// <param name="namePrefixRequired">
        /// Specifies whether the passenger standard name prefix is required by the current selling
        /// service source. A value of 'true' specifies that the passenger standard name prefix is
        /// required; a value of 'false' specifies that the passenger standard name prefix is not
        /// required and can be omitted for passengers.
        /// </param>
        /// <param name="namePrefixSupported">
        /// Specifies whether the particular title (e.g.; "Dr", "Mr", or "Ms")  is supported by the
        /// current selling service source. A value of 'true' specifies that the particular title
        /// supported; a value of 'false' specifies that the particular title is not supported
        /// and cannot be specified for passengers.
        /// </param>
        public PassengerTitleInfo(bool namePrefixRequired, bool namePrefixSupported)
        {
            // The two flags are stored independently, and nothing here prevents a required prefix
            // together with unsupported prefixes.
            NamePrefixRequired = namePrefixRequired;
            NamePrefixSupported = namePrefixSupported;
        }

        /// <summary>
        /// Collection containing additional titles (e.g.; "Rev", or "Ord") supported by the current selling 
        /// service source.
        /// </summary>
        public ReadOnlyCollection<string> AdditionalNamePrefixes
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAdditionalNamePrefixes, ref _readOnlyAdditionalNamePrefixes); return _readOnlyAdditionalNamePrefixes; }
        }

        /// <summary>
        /// When 'True', identifies that the passenger standard name prefix is required by the current selling
        /// service source; when 'False', identifies that the passenger standard name prefix is not required
        /// and can be omitted for passengers.
        /// </summary>
        public bool NamePrefixRequired { get; private set; }

        /// <summary>
        /// When 'True', identifies that the particular passenger titles (e.g.; "Dr", "MR", and "MS") are supported 
        /// by the current selling service source; when 'False', identifies that the particular passenger titles are 
        /// not supported and cannot be specified for passengers.
        /// </summary>
        public bool NamePrefixSupported { get; private set; }

        /// <summary>
        /// Collection containing standard titles (e.g.; "Dr", "Mr", or "Ms") supported by the current selling 
        /// service source.
        /// </summary>
        public ReadOnlyCollection<string> StandardNamePrefixes
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingStandardNamePrefixes, ref _readOnlyStandardNamePrefixes); return _readOnlyStandardNamePrefixes; }
        }

        /// <summary>
        /// Adds the additional title supported by the current selling service source. The maximum number of 
        /// additional titles that can be added is 50.
        /// </summary>
        /// <param name="additionalNamePrefix">String containing the title (e.g.; "Rev", or "Ord") supported by the 
        /// current selling service source.</param>
        /// <returns>
        /// Message indicating the status of the validation related to the number of additional titles. If string.Empty, 
        /// the number of additional titles is valid. Otherwise, a message containing the reason for the invalid count will 
        /// be returned.
        /// </returns>
        public string AddAdditionalNamePrefix(string additionalNamePrefix)
        {
            Verify.ArgumentIsNotNull("additionalNamePrefix", additionalNamePrefix);

            // The additional title is added only when the message is empty; when the count would
            // pass 50, the list is left unchanged and the message is returned.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAdditionalNamePrefixes, string.Empty, "AdditionalNamePrefix",
                                                                                1, _maximumAdditionalNamePrefixes);

            if (string.IsNullOrEmpty(returnMessage))
            {
                UnderlyingAdditionalNamePrefixes.Add(additionalNamePrefix);
            }

            return returnMessage;
        }

        /// <summary>
        /// Adds a the collection of additional titles supported by the current selling service source.  The maximum number of 
        /// additional titles that can be added is 50.
        /// </summary>
        /// <param name="additionalNamePrefixes">String containing the collection of titles (e.g.; "Rev", and "Ord") supported by the current selling service source.
        /// </param>
        /// <returns>
        /// Message indicating the status of the validation related to the number of additional titles. If string.Empty, 
        /// the number of additional titles is valid. Otherwise, a message containing the reason for the invalid count will 
        /// be returned.
        /// </returns>
        public string AddAdditionalNamePrefix(ICollection<string> additionalNamePrefixes)
        {
            Verify.ArgumentIsNotNull("additionalNamePrefixes", additionalNamePrefixes);

            // The whole batch is checked against the cap of 50 together, so 49 existing titles
            // plus 2 new ones rejects both rather than adding one.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAdditionalNamePrefixes, string.Empty, "AdditionalNamePrefix",
                                                                                additionalNamePrefixes.Count, _maximumAdditionalNamePrefixes);

            if (string.IsNullOrEmpty(returnMessage))
            {
                UnderlyingAdditionalNamePrefixes.AddRange(additionalNamePrefixes);
            }

            return returnMessage;
        }

        /// <summary>
        /// Adds a standard title supported by the current selling service source. The maximum number of 
        /// standard titles supported by most selling service sources is 4.
        /// </summary>
        /// <param name="standardNamePrefix">
        /// String containing the title (e.g.; "Dr", "Mr", or "Ms") supported by the current selling service source.
        /// </param>
        /// <returns>
        /// Message indicating the status of the validation related to the number of standard titles. If string.Empty, 
        /// the number of standard titles is valid. Otherwise, a message containing the reason for the invalid count will 
        /// be returned.
        /// </returns>
        public string AddStandardNamePrefix(string standardNamePrefix)
        {
            Verify.ArgumentIsNotNull("standardNamePrefix", standardNamePrefix);

            // The cap passed here is 400, not the 4 named in the summary, so more than four
            // standard titles are accepted.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingStandardNamePrefixes, string.Empty, "StandardNamePrefix",
                                                                                1, 400);

            if (string.IsNullOrEmpty(returnMessage))
            {
                UnderlyingStandardNamePrefixes.Add(standardNamePrefix);
            }

            return returnMessage;
        }

        /// <summary>
        /// Adds the standard titles supported by the current selling service source.  The maximum number of 
        /// standard titles supported by most selling service sources is 4.
        /// </summary>
        /// <param name="standardNamePrefixes">
        /// String containing the collection of titles (e.g.; "Dr", "Mr", or "Ms") supported by the current selling
        /// service source.
        /// </param>
        /// <returns>
        /// Message indicating the status of the validation related to the number of standard titles. If string.Empty, 
        /// the number of standard titles is valid. Otherwise, a message containing the reason for the invalid count will 
        /// be returned.
        /// </returns>
        public string AddStandardNamePrefix(ICollection<string> standardNamePrefixes)
        {
            Verify.ArgumentIsNotNull("standardNamePrefixes", standardNamePrefixes);

            // The batch is added whole or not at all, and duplicates are not filtered, so repeated
            // titles are counted toward the cap.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingStandardNamePrefixes, string.Empty, "StandardNamePrefix",
                                                                                standardNamePrefixes.Count, 400);

            if (string.IsNullOrEmpty(returnMessage))
            {
                UnderlyingStandardNamePrefixes.AddRange(standardNamePrefixes);
            }

            return returnMessage;
        }
    }
}
