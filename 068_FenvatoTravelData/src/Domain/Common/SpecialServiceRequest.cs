using System;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
    /// Represents information about a Special Service Request (SSR).
    /// </summary>
    public class SpecialServiceRequest : IEquatable<SpecialServiceRequest>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialServiceRequest"/> class.
        /// </summary>
        ///<param name="specialServiceRequestCode">The Special Service Request (SSR) code.</param>
        public SpecialServiceRequest(string specialServiceRequestCode)
        {
            // A code that fails validation makes the constructor throw an ArgumentException
            // carrying the helper's message, so an instance never holds an invalid Code.
            string returnMessage = ValidationHelper.ValidateSpecialServiceRequestCode(specialServiceRequestCode);
            if (!string.IsNullOrEmpty(returnMessage))
            {
                throw new ArgumentException(returnMessage);
            }

            this.Code = specialServiceRequestCode;
        }

        #region Properties

        /// <summary>
        /// Gets the Special Service Request (SSR) code.
        /// </summary>
        /// <remarks>
        /// The Special Service Request (SSR) code which uniquely identifies the service.
        /// </remarks>
        public string Code { get; private set; }

        /// <summary>
        /// Gets the carrier code.
        /// </summary>
        /// <value>
        /// The carrier code.
        /// </value>
        public string CarrierCode { get; internal set; }

        /// <summary>
        /// Gets the carrier specific text.
        /// </summary>
        /// <value>
        /// The carrier specific text.
        /// </value>
        public string CarrierSpecificText { get; internal set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; internal set; }

        /// <summary>
        /// Gets the free text.
        /// </summary>
        /// <value>
        /// The free text.
        /// </value>
        public string FreeText { get; internal set; }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets the passive segment reference.
        /// </summary>
        /// <value>
        /// The passive segment reference.
        /// </value>
        public string PassiveSegmentReference { get; internal set; }

        /// <summary>
        /// Gets the type of the provider defined.
        /// </summary>
        /// <value>
        /// The type of the provider defined.
        /// </value>
        public string ProviderDefinedType { get; internal set; }

        /// <summary>
        /// Gets the provider reservation info reference.
        /// </summary>
        /// <value>
        /// The provider reservation info reference.
        /// </value>
        public string ProviderReservationInfoReference { get; internal set; }

        /// <summary>
        /// Gets the segment reference.
        /// </summary>
        /// <value>
        /// The segment reference.
        /// </value>
        public string SegmentReference { get; internal set; }

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        public string Status { get; internal set; }

        /// <summary>
        /// Gets the rule reference.
        /// </summary>
        /// <value>
        /// The rule reference.
        /// </value>
        public string RuleReference { get; internal set; }

        /// <summary>
        /// Gets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        public string Url { get; internal set; }
        #endregion

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object to compare with the current object. </param>
        public bool Equals(SpecialServiceRequest other)
        {
            if (other == null)
            {
                return false;
            }

            // Every string property takes part, so two requests with the same Code but different
            // text or references are not equal.
            return other.CarrierCode == this.CarrierCode
                && other.CarrierSpecificText == this.CarrierSpecificText
                 && other.Code == this.Code
                 && other.Description == this.Description
                 && other.FreeText == this.FreeText
                 && other.Key == this.Key
                 && other.PassiveSegmentReference == this.PassiveSegmentReference
                 && other.ProviderDefinedType == this.ProviderDefinedType
                 && other.ProviderReservationInfoReference == this.ProviderReservationInfoReference
                 && other.RuleReference == this.RuleReference
                 && other.SegmentReference == this.SegmentReference
                 && other.Status == this.Status
                 && other.Url == this.Url;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object. </param>
        public override bool Equals(object obj)
        {
            SpecialServiceRequest p = obj as SpecialServiceRequest;
            if ((object)p == null)
            {
                // This is reached when obj is null or not a SpecialServiceRequest. It can only be
                // true for the same reference.
                return ((object)this == obj);
            }

            return this.Equals(p);
        }
    }
}
