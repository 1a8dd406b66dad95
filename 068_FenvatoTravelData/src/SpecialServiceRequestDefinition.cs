using System;
using System.Collections.Generic;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Special service request definition
    /// </summary>
    public class SpecialServiceRequestDefinition
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialServiceRequestDefinition" /> class.
        /// </summary>
        internal SpecialServiceRequestDefinition()
        {
        }

        /// <summary>
        /// Gets or sets the SSR code.
        /// </summary>
        /// <value>The SSR code.</value>
        public string Code { get; internal set; }

        /// <summary>
        /// Gets or sets the full text.
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; internal set; }

        /// <summary>
        /// Gets or sets the type of the request.
        /// </summary>
        /// <value>The type of the request.</value>
        public SpecialServiceRequestType RequestType { get; internal set; }

        /// <summary>
        /// Gets or sets the additional data requirement.
        /// </summary>
        /// <value>The additional data requirement.</value>
        public SpecialServiceRequestAdditionalDataRequirement AdditionalDataRequirement { get; internal set; }

        /// <summary>
        /// Gets or sets the text style.
        /// </summary>
        /// <value>The text style.</value>
        public SpecialServiceRequestAdditionalDataStyle AdditionalDataStyle { get; internal set; }

        /// <summary>
        /// Retrieves the special service requests by looking them up the cache data.
        /// </summary>
        /// <returns>Array of SpecialServiceRequestDefinition.</returns>
        public static IEnumerable<SpecialServiceRequestDefinition> RetrieveAll(Gds gds)
        {
            // Rows are read per GDS, so each GDS can have its own list.
            var specialServiceRequestRows = CacheHelper.GetSpecialServiceRequests(gds);
            var specialServiceRequests = new List<SpecialServiceRequestDefinition>();
            foreach (CacheDataset.SpecialServiceRequestsRow specialServiceRequestRow in specialServiceRequestRows)
            {
                var result = new SpecialServiceRequestDefinition();
                result.Code = specialServiceRequestRow.Code;
                result.Text = specialServiceRequestRow.Description;
                // Type letters are matched ignoring case; an unknown letter leaves RequestType at
                // the enum default.
                if (specialServiceRequestRow.Type.Equals("M", StringComparison.OrdinalIgnoreCase))
                {
                    result.RequestType = SpecialServiceRequestType.MealCode;
                }
                else if (specialServiceRequestRow.Type.Equals("W", StringComparison.OrdinalIgnoreCase))
                {
                    result.RequestType = SpecialServiceRequestType.Wheelchair;
                }
                else if (specialServiceRequestRow.Type.Equals("S", StringComparison.OrdinalIgnoreCase))
                {
                    result.RequestType = SpecialServiceRequestType.SeatRequest;
                }
                else if (specialServiceRequestRow.Type.Equals("O", StringComparison.OrdinalIgnoreCase))
                {
                    result.RequestType = SpecialServiceRequestType.Miscellaneous;
                }

                // Y means required, O optional and N not allowed; any other value keeps the enum
                // default.
                if (specialServiceRequestRow.TextOption.Equals("Y", StringComparison.OrdinalIgnoreCase))
                {
                    result.AdditionalDataRequirement = SpecialServiceRequestAdditionalDataRequirement.AdditionalDataRequired;
                }
                else if (specialServiceRequestRow.TextOption.Equals("O", StringComparison.OrdinalIgnoreCase))
                {
                    result.AdditionalDataRequirement = SpecialServiceRequestAdditionalDataRequirement.AdditionalDataOptional;
                }
                else if (specialServiceRequestRow.TextOption.Equals("N", StringComparison.OrdinalIgnoreCase))
                {
                    result.AdditionalDataRequirement = SpecialServiceRequestAdditionalDataRequirement.AdditionalDataNotAllowed;
                }

                // Only A (freeform) and P (passport) are mapped; other styles keep the enum
                // default.
                if (specialServiceRequestRow.TextStyle.Equals("A", StringComparison.OrdinalIgnoreCase))
                {
                    result.AdditionalDataStyle = SpecialServiceRequestAdditionalDataStyle.FreeformText;
                }
                else if (specialServiceRequestRow.TextStyle.Equals("P", StringComparison.OrdinalIgnoreCase))
                {
                    result.AdditionalDataStyle = SpecialServiceRequestAdditionalDataStyle.PassportText;
                }

                specialServiceRequests.Add(result);
            }
            return specialServiceRequests;
        }

        /// <summary>
        /// If SSR Definition has Code and Text 
        /// return with Code - Text format
        /// ex: AVM - AVML
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Falls back to the type name when either part is missing, so a list never shows a
            // dangling " - ".
            if (string.IsNullOrEmpty(Code) || string.IsNullOrEmpty(Text))
            {
                return base.ToString();
            }
            else
            {
                // For example, Code "AVM" and Text "AVML" give "AVM - AVML".
                return Code + " - " + Text;
            }
        }
    }
}
